/*
 * Reverse of Pocket, inside Using with the character and item. The unpocket animation plays to its
 * end, the unpocket sound plays, and the item is positioned in the character's left slot. Like
 * Pocket, it leaves input untouched.
 */
using System.Collections.Generic;
using Renlavex.Entities;

namespace Renlavex.Actions
{
    public class Unpocket: MultiAction
    {
        public override string Name { get { return "Unpocket"; } }
        public override int ArgumentCount { get { return 2; } }

        [Arguments(typeof(Character), typeof(Item))]
        public Unpocket(params string[] args) : base(args) { }

        protected override List<Action> GetActions()
        {
            var actions = new List<Action>();

            actions.Add(new Using(new Sequence(
                new Animate (
                    Arguments[0], 
                    Character.Animations.Unpocket,
                    Controls.CharacterAnimation.AnimationExitEvent.OnFinished
                ),
                new PlaySound("UNPOCKET", Arguments[0]),
                new Positioning(Arguments[1], Arguments[0], "left")
                ), Arguments[0], Arguments[1]));

            return actions;
        }
    }
}
