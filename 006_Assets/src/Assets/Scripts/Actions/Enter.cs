/*
 * Builds the sequence that takes a character through a portal. The portal found by the second
 * argument supplies two transforms. The character is first positioned at Out, the door opens, and
 * the character walks through to In. The door then closes while the obstacle is disabled and input
 * is restored, and a final step enables the obstacle again.
 */
using System.Collections.Generic;
using UnityEngine;
using Renlavex.Entities;
using System;

namespace Renlavex.Actions
{
    public class Enter : MultiAction
    {
        public override string Name { get { return "Enter"; } }
        public override int ArgumentCount { get { return 2; } }

        [Arguments(typeof(Character), typeof(Portal), typeof(Optional<string>))]
        public Enter(params string[] arguments) : base(arguments)
        {
        }

        protected override List<Action> GetActions()
        {
            string character = Arguments[0];
            string doorName = Arguments[1];
            Portal door = Place.Find(Arguments[1]).GetComponent<Portal>();
            Transform doorIn = door.In;
            Transform doorOut = door.Out;



            var actions = new List<Action>();

            actions.Add(new Using(new Sequence(
                new DisableTargetInput(character),
                new EnableObstacle(character),
                new Positioning(character, doorOut.name),
                new Open(doorName),
                new Conditional(Arguments.Length > 2 && Arguments[2] == "true", 
                () => new Parallel(
                    new FadeIn(),
                    new WalkThrough(character, doorIn.name)
                ),
                () => new WalkThrough(character, doorIn.name)
                ),
                new Parallel(
                    new Close(doorName),
                    new DisableObstacle(character),
                    new EnableTargetInput(character)
                ),
                new EnableObstacle(character)),
            character, doorName));

            return actions;
        }
    }
}
