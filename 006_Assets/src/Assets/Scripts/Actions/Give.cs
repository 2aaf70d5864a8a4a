/*
 * Hands an item from one character to another. Both characters lose input, and the giver walks to
 * the receiver. Inside UsingLocal over both, they look at and face each other, the giver aligns,
 * and the item is placed at the giver's left. The give and take animations then play together, and
 * the item moves to the receiver's left alongside single-argument LookAt calls for both
 * characters.
 */
using System.Collections.Generic;
using Renlavex.Entities;

namespace Renlavex.Actions
{
    [System.Serializable]
    public class Give: MultiAction
    {
        public override string Name { get { return "Give"; } }
        public override int ArgumentCount { get { return 3; } }

        public Give(params string[] arguments) : base(arguments){
            // Giving to oneself is rejected at construction, using an exact, case-sensitive string
            // match on the names.
            if (arguments[0].Equals(arguments[2]))
                throw new ActionArgumentException(this, "Target must not be the same entity");
        }

        protected override List<Action> GetActions()
        {
            string character = Arguments [0];
            string item = Arguments[1];
            string target = Arguments[2];
            var actions = new List<Action>();
            actions.Add(new DisableTargetInput(character));
            actions.Add(new DisableTargetInput(target));
            actions.Add(new WalkTo(character, target));
            // The receiver turns while both look at each other; the giver turns only afterwards,
            // then aligns.
            actions.Add(new UsingLocal(new Sequence(
                new Parallel(
                    new LookAt(target, character),
                    new LookAt(character, target),
                    new Face(target,character)
                ),
                new Face(character,target),
                new Align(character, target),
                new Positioning(item, character, "left"),
                new Parallel(
                    new Animate(
                        character,
                        Character.Animations.Give,
                        Controls.CharacterAnimation.AnimationExitEvent.OnFinished),
                    new Animate(
                        target,
                        Character.Animations.Take,
                        Controls.CharacterAnimation.AnimationExitEvent.OnFinished)
                ),
                new Parallel(
                   new Positioning(item, target, "left"),
                   new LookAt(target),
                   new LookAt(character)
                )),
            target, character));

            actions.Add(new EnableTargetInput(target));
            actions.Add(new EnableTargetInput(character));

            return actions;
        }
    }
}
