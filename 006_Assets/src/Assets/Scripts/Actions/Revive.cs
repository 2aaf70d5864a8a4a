/*
 * Gets a character back up by playing the get-up animation to its end inside Using with the
 * character. Unlike StandUp, it does not touch input, check Standing, or set it afterwards.
 */
using System.Collections.Generic;
using Renlavex.Entities;

namespace Renlavex.Actions
{
    [System.Serializable]
    public class Revive : MultiAction
    {
        public override string Name { get { return "Revive"; } }
        public override int ArgumentCount { get { return 1; } }

        public Revive(params string[] arguments): base(arguments){ }

        protected override List<Action> GetActions()
        {
            var actions = new List<Action>();

            actions.Add(new Using(
                new Animate(
                    Arguments[0],
                    Character.Animations.Getup,
                    Controls.CharacterAnimation.AnimationExitEvent.OnFinished
                ),
            Arguments[0]));

            return actions;
        }
    }
}
