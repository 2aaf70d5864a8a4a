/*
 * Places a character at a target; without a second argument, Positioning receives a null target.
 * Inside Using with the character, input is disabled and an obstacle enabled before the move.
 * Input is then re-enabled, and the obstacle is disabled and enabled again in that order.
 */
using System.Collections.Generic;
using Renlavex.Entities;

namespace Renlavex.Actions
{
    [System.Serializable]
    public class SetPosition : MultiAction
    {
        public override string Name { get { return "SetPosition"; } }
        public override int ArgumentCount { get { return 1; } }

        public SetPosition(params string[] arguments) : base(arguments) { }

        protected override List<Action> GetActions()
        {
            var character = Arguments[0];
            string target = null;
            if (Arguments.Length > 1)
                target = Arguments[1];

            var actions = new List<Action>();

            actions.Add(new Using(new Sequence(
                new DisableTargetInput(character),
                new EnableObstacle(character),
                new Positioning(character, target),
                new EnableTargetInput(character),
                new DisableObstacle(character),
                new EnableObstacle(character)),
            character));

            return actions;
        }
    }
}
