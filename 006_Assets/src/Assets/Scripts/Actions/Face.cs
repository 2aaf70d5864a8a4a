/*
 * Turns a character toward a position by running FacePosition inside Using with the character,
 * with its input disabled for the duration and re-enabled afterwards; Arguments[0] is the
 * character and Arguments[1] the position.
 */
using System.Collections.Generic;
using Renlavex.Entities;

namespace Renlavex.Actions
{
    public class Face : MultiAction
    {
        public override string Name { get { return "Face"; } }
        public override int ArgumentCount { get { return 2; } }

        [Arguments(typeof(Character), typeof(IPosition))]
        public Face(params string[] arguments) : base(arguments)
        {
        }

        protected override List<Action> GetActions()
        {
            var actions = new List<Action>();

            actions.Add(new Using(new Sequence(
            new DisableTargetInput(Arguments[0]),
            new FacePosition(Arguments[0], Arguments[1]),
            new EnableTargetInput(Arguments[0])),
            Arguments[0]));

            return actions;
        }

    }
}
