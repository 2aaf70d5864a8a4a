/*
 * Action built by DomainTranslator from action and axiom lines; it only forwards to Action, and
 * the name-only form gets an empty argument list.
 */
namespace Library
{
    using System.Collections.Generic;
    public class MacroAction : Action
    {
        public MacroAction() : base() { }
        public MacroAction(string name, IEnumerable<Argument> args = null) : base(name, args) { }
        public MacroAction(string name, IEnumerable<Type> args) : base(name, args) { }
        public MacroAction(string name) : base(name, new List<Argument>()) { }
    }
}
