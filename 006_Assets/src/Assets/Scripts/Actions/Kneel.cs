/*
 * Makes a character kneel inside Using with the character. Input is disabled, and StandUp runs
 * first so that a character who is not standing gets up. An obstacle is then enabled and the kneel
 * animation plays to its end. Input is re-enabled by a separate step after the Using block.
 */
using System.Collections.Generic;
using Renlavex.Entities;
using Renlavex.Misc;
using UnityEngine;

namespace Renlavex.Actions
{
    [System.Serializable]
    public class Kneel: MultiAction
    {
        public override string Name { get { return "Kneel"; } }
        public override int ArgumentCount { get { return 1; } }

        public Kneel(params string[] arguments): base(arguments){ }

        protected override List<Action> GetActions ()
        {
            var actions = new List<Action>();

            actions.Add(new Using(new Sequence(
            new DisableTargetInput(Arguments[0]),
            new StandUp(Arguments[0]),
            new EnableObstacle(Arguments[0]),
            new Animate(
                Arguments[0],
                Character.Animations.Kneel,
                Controls.CharacterAnimation.AnimationExitEvent.OnFinished
            )),
            Arguments[0]));

            actions.Add(new EnableTargetInput(Arguments[0]));

            return actions;
        }
    }
}
