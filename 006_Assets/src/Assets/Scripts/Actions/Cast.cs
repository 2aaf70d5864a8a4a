/*
 * Builds a spell cast by one character, either at a second entity or on itself, as a single Using
 * step over the caster and the optional target. With a target, the target's input is disabled, its
 * movement is stopped and the caster faces it. A Projectile, given the optional color, is then
 * fired from the cast animation's event, and the target's input is enabled again. Without a
 * target, the caster plays the self-cast animation.
 */
using Renlavex.Entities;
using Renlavex.Extensions;

namespace Renlavex.Actions {
    public class Cast : MultiAction {
        public override string Name => "Cast";
        public override int ArgumentCount => 1;
        public Cast(params string[] arguments) : base(arguments) {
            // Only checks for self-targeting when a second argument is present, since
            // ArgumentCount asks for one and the target is optional.
            if (arguments.Length > 1 && arguments[0].Equals(arguments[1]))
                throw new ActionArgumentException(this, "Target must not be the same entity");
        }

        protected override System.Collections.Generic.List<Action> GetActions() {
            bool hasCastingTarget = Arguments.Length > 1;
            // A missing second or third argument leaves castingTarget or color null; castingTarget
            // is still passed to Using in that case.
            string castingTarget = hasCastingTarget ? Arguments[1] : null;
            string color = Arguments.Length > 2 ? Arguments[2] : null;

            return new System.Collections.Generic.List<Action>
            {
                new Using(
                    new Sequence(
                        new DisableTargetInput(Arguments[0]),
                        new Conditional(
                            hasCastingTarget,
                            () => new Sequence(
                                new DisableTargetInput(castingTarget),
                                new StopMovement(castingTarget),
                                new Face(Arguments[0], castingTarget),
                                new AnimateWithEvent(
                                    Arguments[0],
                                    Entities.Character.Animations.Cast,
                                    new Sequence(
                                        new Renlavex.Actions.Basic.Projectile(
                                            Arguments[0],
                                            castingTarget,
                                            color
                                            ),
                                        new EnableTargetInput(castingTarget)
                                        )
                                    )
                            ),
                            () => new Animate(
                                    Arguments[0],
                                    Entities.Character.Animations.CastSelf,
                                    Controls.CharacterAnimation.AnimationExitEvent.OnFinished
                                    )
                        ),
                        new EnableTargetInput(Arguments[0])
                    ),
                    Arguments[0], castingTarget)
            };
        }
    }
}
