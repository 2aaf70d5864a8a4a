/*
 * Seats a character on a piece of furniture. Input is disabled and the character walks to the
 * furniture. Then, inside Using with the sitter, CheckSeat runs before Align and the sit
 * animation, which ends when there is no transition or it is fully finished. Input is restored as
 * the last step, outside the Using block.
 */
using System.Collections.Generic;
using Renlavex.Entities;
using Renlavex.Misc;
using UnityEngine;

namespace Renlavex.Actions
{
    [System.Serializable]
    public class Sit: MultiAction
    {
        public override string Name { get { return "Sit"; } }
        public override int ArgumentCount { get { return 2; } }

        public Sit(params string[] arguments) : base(arguments){ }

        protected override List<Action> GetActions()
        {
            string sitter = Arguments[0];
            string furniture = Arguments[1];
            
            var actions = new List<Action>();
            actions.Add(new DisableTargetInput(sitter));
            actions.Add(new WalkTo(sitter, furniture));

            actions.Add(new Using(new Sequence(
                new CheckSeat(sitter, furniture),
                new Align(sitter, furniture),
                new Animate(
                    sitter,
                    Character.Animations.Sit,
                    Controls.CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished
                    ) 
                ),
            sitter));
            
            actions.Add(new EnableTargetInput(sitter));

            return actions;
        }
    }
}
