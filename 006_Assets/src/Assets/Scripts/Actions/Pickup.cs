/*
 * Picks up an item, optionally from an entity named by a third argument. Without that argument,
 * the character neither walks nor aligns; with it, the character walks to and aligns with that
 * entity. StandUp runs first inside Using with the character and item. At the pickup animation's
 * event, the item moves to the character's left.
 */
using System.Collections.Generic;
using Renlavex.Entities;
using UnityEngine;

namespace Renlavex.Actions
{
    public class Pickup : MultiAction
    {
        public override string Name { get { return "Pickup"; } }
        public override int ArgumentCount { get { return 2; } }

        [Arguments(typeof(Character), typeof(Item), typeof(Optional<Entity>))]
        public Pickup(params string[] arguments) : base(arguments)
        {
        }

        protected override List<Action> GetActions()
        {
            var actions = new List<Action>();

            actions.Add(new DisableTargetInput(Arguments[0]));
            actions.Add(new Conditional(Arguments.Length>2,() => new WalkTo(Arguments[0], Arguments[2])));
            
            actions.Add(new Using(new Sequence(
                new StandUp(Arguments[0]),
                new Conditional(Arguments.Length > 2, () => new Align(Arguments[0], Arguments[2])),
                new AnimateWithEvent(
                    Arguments[0],
                    Character.Animations.Pickup,
                    new Positioning(Arguments[1], Arguments[0], "left")
                )), Arguments[0], Arguments[1]));

            actions.Add(new EnableTargetInput(Arguments[0]));

            return actions;
        }
    }
}
