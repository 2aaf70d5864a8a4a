/*
 * Plays a laugh on one character with a matching face, inside Using with the character. Input is
 * disabled, and the expression is set to "happy" with a second argument of "false". The laugh
 * animation runs until it has no transition or is fully finished. SetExpression with only the
 * character is then called before input returns.
 */
using System.Collections.Generic;
using Renlavex.Entities;
using Renlavex.Misc;

namespace Renlavex.Actions
{
    [System.Serializable]
    public class Laugh: MultiAction
    {
        public override string Name { get { return "Laugh"; } }
        public override int ArgumentCount { get { return 1; } }

        [Arguments(typeof(Character))]
        public Laugh(params string[] arguments): base(arguments){ }

        protected override List<Action> GetActions()
        {
            var actions = new List<Action>();

            actions.Add(new Using(new Sequence(
                new DisableTargetInput(Arguments[0]),
                new SetExpression(Arguments[0], "happy", "false"),
                new Animate(
                    Arguments[0],
                    Character.Animations.Laugh,
                    Controls.CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished
                ),
                new SetExpression(Arguments[0]),
                new EnableTargetInput(Arguments[0])),
            Arguments[0]));

            return actions;
        }
    }
}
