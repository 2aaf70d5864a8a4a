/*
 * Wraps a one-character drink in Using with that character: input is disabled, the drink animation
 * plays until it has no transition or is fully finished, and then input is re-enabled. Only the
 * first argument is read, so no item or target takes part.
 */
using System.Collections.Generic;
using Renlavex.Entities;
using UnityEngine;
using Renlavex.Controls;

namespace Renlavex.Actions
{
    [System.Serializable]
    public class Drink: MultiAction
    {
        public override string Name { get { return "Drink"; } }
        public override int ArgumentCount { get { return 1; } }

        public Drink(params string[] arguments) : base(arguments) { }

        protected override List<Action> GetActions()
        {
            string character = Arguments[0];
            
            var actions = new List<Action>();

            actions.Add(new Using(new Sequence(
                new DisableTargetInput(character),
                new Animate(
                    character,
                    Character.Animations.Drink,
                    CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished
                    ),
                new EnableTargetInput(character)),
            character));

            return actions;
        }
    }
}
