/*
 * Builds a draw action for a character and an item, wrapped in Using with the character. It
 * disables the character's input and plays the draw animation. At the animation's event, it plays
 * the draw sound and moves the item to the character's right side in parallel, then restores
 * input.
 */
using System.Collections.Generic;
using Renlavex.Entities;

namespace Renlavex.Actions
{
    public class Draw : MultiAction
    {
        public override string Name { get { return "Draw"; } }
        public override int ArgumentCount { get { return 2; } }

        [Arguments(typeof(Character), typeof(Item))]
        public Draw(params string[] arguments) : base(arguments)
        {
        }

        protected override List<Action> GetActions()
        {
            string character = Arguments[0];
            string item = Arguments[1];

            var actions = new List<Action>();

            actions.Add(new Using(new Sequence(
            new DisableTargetInput(character),
            new AnimateWithEvent(character, Character.Animations.Draw,
                    new Parallel(
                        new PlaySound("DRAW", character),
                        new Positioning(item, character, "right")
                        )
                ),
            new EnableTargetInput(character)),
            character));

            return actions;
        }
    }
}
