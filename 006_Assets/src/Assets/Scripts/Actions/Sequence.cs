/*
 * Hands its child actions to MultiAction through GetActions. The base constructor receives the
 * children's string forms as its arguments; nulls are dropped there but kept in the returned list.
 */
using System.Linq;
using System.Collections.Generic;

namespace Renlavex.Actions
{
    public class Sequence : MultiAction
    {
        private List<Action> actions;
        public override string Name => "Sequence";
        public override int ArgumentCount => 0;

        public Sequence(params Action[] actions) : base(
            actions.Where(z => z != null).Select(z => z.ToString()).ToArray()
        )
        {
            this.actions = actions.ToList();
        }

        protected override List<Action> GetActions()
        {
            return actions;
        }
    }
}
