/*
 * Makes one character dance alone. Within a Using step on that character, input is disabled, it
 * stands up and its nav-mesh obstacle is switched off. It then plays the female or male dance
 * depending on a Female child, and input is enabled again.
 */
using Renlavex.Extensions;
using UnityEngine;

namespace Renlavex.Actions {
    using System;

    [Serializable]
    public class Dance : MultiAction {
        public override string Name => "Dance";

        public override int ArgumentCount => 1;

        [Arguments(typeof(Entities.Character))]
        public Dance(params string[] arguments) : base(arguments) {
        }

        protected override System.Collections.Generic.List<Action> GetActions() {
            // Place.Find must find the character, since .transform is read directly.
            Transform characterFemaleTag = Renlavex.Entities.Place.Find(Arguments[0]).transform.Find("Female", true);

            // EnableObstacle sits outside the Using step as a second list entry, so the obstacle
            // returns only after the Using step has succeeded.
            return new System.Collections.Generic.List<Action>()
            {
                new Using(
                    new Sequence(
                        new DisableTargetInput(Arguments[0]),
                        new StandUp(Arguments[0]),
                        new DisableObstacle(Arguments[0]),
                        new Conditional(
                            characterFemaleTag,
                            () => new Animate(Arguments[0], Entities.Character.Animations.FDance,
                                Controls.CharacterAnimation.AnimationExitEvent.OnFinished),
                            () => new Animate(Arguments[0], Entities.Character.Animations.MDance,
                                Controls.CharacterAnimation.AnimationExitEvent.OnFinished)
                        ),
                        new EnableTargetInput(Arguments[0])
                    ),
                    Arguments[0]
                ),
                new EnableObstacle(Arguments[0])
            };
        }
    }
}
