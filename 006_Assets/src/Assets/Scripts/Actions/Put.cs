/*
 * Places an item, optionally at a target named by a third argument. Input is disabled and WalkTo
 * receives the target, which is null without a third argument. Inside Using over the character,
 * item and target, the character aligns with and looks at the target only when one is given. The
 * give animation then plays, the item is positioned in the target's left slot, and LookAt with
 * only the character follows.
 */
using System.Collections.Generic;
using Renlavex.Entities;
using Renlavex.Controls;
using Renlavex.Misc;

namespace Renlavex.Actions
{
    public class Put : MultiAction
    {
        public override string Name { get { return "Put"; } }
        public override int ArgumentCount { get { return 2; } }

        [Arguments(typeof(Character), typeof(Item), typeof(Optional<IPosition>))]
        public Put(params string[] arguments) : base(arguments) { }

        protected override List<Action> GetActions()
        {
            var actions = new List<Action>();

            var character = Arguments[0];
            var item = Arguments[1];
            string target = null;
            // The target stays null unless a third argument exists, and later steps branch on that
            // null.
            if (Arguments.Length > 2)
            {
                target = Arguments[2];
            }

            {
                actions.Add(new DisableTargetInput(character));
                actions.Add(new WalkTo(character, target));

                actions.Add(new Using(new Sequence(
                    new Conditional(target != null, 
                        () => new Sequence(
                            new Align(character, target),
                            new LookAt(character, target)
                        )
                    ),
                    new Animate(
                        character,
                        Character.Animations.Give,
                        CharacterAnimation.AnimationExitEvent.OnFinished),
                    new Positioning(
                        item,
                        target,
                        "left"
                    ),
                    new LookAt(character)
                ), character, item, target));

                actions.Add(new EnableTargetInput(character));
            }

            return actions;
        }
    }
}
