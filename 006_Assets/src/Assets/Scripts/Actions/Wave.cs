/*
 * Plays the wave animation on one character inside Using with it. Input is disabled first and
 * re-enabled once the animation has no transition or is fully finished. The single argument is
 * declared as a Character by the Arguments attribute.
 */
using System.Collections.Generic;
using Renlavex.Entities;

namespace Renlavex.Actions
{
    [System.Serializable]
    public class Wave : MultiAction
    {
        public override string Name { get { return "Wave"; } }
        public override int ArgumentCount { get { return 1; } }

        [Arguments(typeof(Character))]
        public Wave(params string[] arguments) : base(arguments)
        {
        }

        protected override List<Action> GetActions()
        {
            var actions = new List<Action>();

            actions.Add(new Using(new Sequence(
                new DisableTargetInput(Arguments[0]),
                new Animate(
                    Arguments[0], 
                    Character.Animations.Wave,
                    Controls.CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished
                ),
                new EnableTargetInput(Arguments[0])),
            Arguments[0]));


            return actions;
        }
    }
}
