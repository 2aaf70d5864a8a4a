/*
 * Opens a piece of furniture for a character. The furniture component is looked up when the
 * actions are built, to decide the shape of the sequence. After input is disabled and the
 * character walks there, an obstacle is enabled. The character aligns only if the furniture has an
 * animation, and then the furniture opens.
 */
using Renlavex.Entities;
using System.Collections.Generic;
using UnityEngine;
using Renlavex.Controls;
using Renlavex.Extensions;

namespace Renlavex.Actions
{
    [System.Serializable]
    public class OpenFurniture : MultiAction
    {
        public override string Name { get { return "OpenFurniture"; } }
        public override int ArgumentCount { get { return 2; } }

        [Arguments(typeof(Character), typeof(Furniture))]
        public OpenFurniture(params string[] arguments) : base(arguments)
        {
        }

        protected override List<Action> GetActions()
        {
            string character = Arguments[0];
            var furnitureName = Arguments[1];
            Furniture furniture = Place.Find(furnitureName).Furniture();

            var actions = new List<Action>();
            actions.Add(new DisableTargetInput(character));
            actions.Add(new WalkTo(character, furnitureName));

            // When the furniture requires an agent, the furniture's own open animation plays on
            // the character alongside Open; otherwise Open runs alone. Both flags are read once,
            // when the list is built.
            actions.Add(new Using(new Sequence(
                new EnableObstacle(character),
                new Conditional(furniture.HasAnimation, () => new Align(character, furnitureName)),
                new Conditional(furniture.RequiresAgentToOpen,
                  () => new Parallel(
                      new Animate(
                          character,
                          furniture.agentOpenAnimation, 
                          CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished
                          ),
                      new Open(furnitureName)),
                    () => new Open(furnitureName))
                ),
            character, furnitureName));

            actions.Add(new EnableTargetInput(character));

            return actions;
        }
    }
}
