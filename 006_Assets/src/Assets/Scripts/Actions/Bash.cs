/*
 * Builds a bash of a piece of furniture by a character. Input is disabled and the character walks
 * to the furniture. Inside UsingLocal with both names, it aligns, faces the furniture, and plays
 * an attack sound alongside the attack animation. Input is then enabled again. Unlike Attack,
 * nothing checks that the two names differ.
 */
using Renlavex.Extensions;
using UnityEngine;

namespace Renlavex.Actions {
    public class Bash : MultiAction {
        public override string Name => "Bash";
        public override int ArgumentCount => 2;

        [Arguments(typeof(Entities.Character), typeof(Furniture))]
        public Bash(params string[] arguments) : base(arguments) {

        }

        protected override System.Collections.Generic.List<Action> GetActions() {
            string character = Arguments[0];
            string furnitureName = Arguments[1];
            // The character must resolve through Place.Find; a Female child found under it selects
            // ATTACK1, otherwise ATTACK2.
            Transform characterFemaleTag = Renlavex.Entities.Place.Find(Arguments[0]).transform.Find("Female", true);

            return new System.Collections.Generic.List<Action>
            {
                new DisableTargetInput(character),
                new WalkTo(character, furnitureName),
                new UsingLocal(
                    new Sequence(
                        new Align(character, furnitureName),
                        new Face(character, furnitureName),
                        new Parallel(
                            new PlaySound(characterFemaleTag ? "ATTACK1" : "ATTACK2", character),
                            new Animate(character, Entities.Character.Animations.Attack,
                                Controls.CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished)
                        )
                    ),
                    character, furnitureName),
                new EnableTargetInput(character)
            };
        }
    }
}
