/*
 * Action built by UnityActionTranslator and copied into each UAction; it only forwards its
 * constructors to Action.
 */
namespace Library
{
    using System.Collections.Generic;
    public class MicroAction : Action
    {
        public MicroAction() : base() { }
        public MicroAction(string name, IEnumerable<Type> args) : base(name, args) { }
        public MicroAction(string name, IEnumerable<Argument> args) : base(name, args) { }
    }
}
