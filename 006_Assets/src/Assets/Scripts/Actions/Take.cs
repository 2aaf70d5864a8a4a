/*
 * Takes an item, either from an owner named by a third argument or from where it lies. The
 * character walks to the owner if one is given, otherwise to the item. Inside UsingLocal over the
 * character, item and owner, the character looks at and faces the owner or the item. It then plays
 * the take animation, moves the item to its left, and calls LookAt with only the character.
 */
using System.Collections.Generic;
using Renlavex.Entities;
using Renlavex.Extensions;
using Renlavex.Misc;

namespace Renlavex.Actions
{
    public class Take: MultiAction
    {
        public override string Name { get { return "Take"; } }
        public override int ArgumentCount { get { return 2; } }
        

        [Arguments(typeof(Character), typeof(Item), typeof(Optional<IPosition>))]
        public Take(params string[] arguments) : base(arguments)
        {
        }

        protected override List<Action> GetActions()
        {
            Character ownerCharacter = null;
            string character = Arguments[0];
            string item = Arguments[1];
            string owner = Arguments.Length > 2 ? Arguments[2] : null;
            // The owner is resolved as a Character only when a third argument exists.
            if (owner != null) { 
                ownerCharacter = Place.Find(owner).Character();
            }
            var actions = new List<Action>();
            actions.Add(new DisableTargetInput(character));
            actions.Add(new WalkTo(character, owner != null?Arguments[2]:Arguments[1]));
            // An owner is aligned with only when ownerCharacter is null; an item with no owner is
            // always aligned with.
            actions.Add(new UsingLocal(new Sequence(
                new Conditional(owner != null,
                () => new Sequence(
                    new LookAt(character, owner),
                    new Face(character, owner),
                    new Conditional(ownerCharacter == null, () => new Align(character, owner))
                    ),
                () => new Sequence(         
                    new LookAt(character,item),
                    new Face(character,item),
                    new Align(character, item)
                )),

                new Animate(
                        character,
                        Character.Animations.Take,
                        Controls.CharacterAnimation.AnimationExitEvent.OnFinished),
                new Positioning(
                    item,
                    character,
                    "left"
                ),
                new LookAt(character)
            ), character, item, owner));

            actions.Add(new EnableTargetInput(character));

            return actions;
        }
    }
}
