/*
 * Same shape as Sit, but with a bed and the lying animation, which runs until fully finished.
 * CheckSeat checks the bed before the character aligns with it. Only the sleeper is passed to
 * Using, not the bed.
 */
using System.Collections.Generic;
using Renlavex.Entities;
using Renlavex.Misc;

namespace Renlavex.Actions
{
    [System.Serializable]
    public class Sleep: MultiAction
    {
        public override string Name { get { return "Sleep"; } }
        public override int ArgumentCount { get { return 2; } }

        public Sleep(params string[] arguments) : base(arguments){ }

        protected override List<Action> GetActions()
        {
            string character = Arguments[0];
            string bed = Arguments[1];

            var actions = new List<Action>();
            actions.Add(new DisableTargetInput(character));
            actions.Add(new WalkTo(character, bed));

            actions.Add(new Using(new Sequence(
                new CheckSeat(character, bed),
                new Align(character, bed),
                new Animate(
                    character,
                    Character.Animations.Lying,
                    Controls.CharacterAnimation.AnimationExitEvent.OnFinished
                    )
                ),
            character));

            actions.Add(new EnableTargetInput(character));

            return actions;
        }
    }
}
