/*
 * Builds the leaving counterpart of Enter. The character walks to the portal and, unless the
 * portal is a path, opens it as furniture. It then walks through to the portal's Out transform and
 * the door is closed. Input is disabled before these steps and re-enabled after them.
 */
using System.Collections.Generic;
using Renlavex.Entities;
using System;

namespace Renlavex.Actions
{
    public class Exit : MultiAction
    {
        public override string Name { get { return "Exit"; } }
        public override int ArgumentCount { get { return 2; } }

        [Arguments(typeof(Character), typeof(Portal), typeof(Optional<string>))]
        public Exit(params string[] arguments) : base(arguments)
        {
        }

        protected override List<Action> GetActions()
        {
            Portal door = Place.Find(Arguments[1]).GetComponent<Portal>();
            string character = Arguments[0];
            // doorName is taken from the found Portal's object name rather than the raw argument.
            string doorName = door.name;
            var doorOut = door.Out;
            var isPath = door.isPath;
            var actions = new List<Action>();

            actions.Add(new DisableTargetInput(character));
            actions.Add(new WalkTo(character, doorName));
            // With exactly two arguments the condition is false and only the plain walk runs; the
            // fade-out is paired with the walk for a third argument of "true" or for fewer than
            // two arguments.
            actions.Add(new Using(new Sequence(
                new Conditional(!isPath, () => new OpenFurniture(character, doorName)), 
                new Conditional(Arguments.Length <2 || Arguments.Length > 2 && Arguments[2] == "true", 
                () => new SucceedOn(
                    new FadeOut(),
                    new WalkThrough(
                        character, 
                        doorOut.name
                        )
                    ),
                () => new WalkThrough(
                        character, 
                        doorOut.name
                    )), 
                new Close(doorName)), 
                character, doorName));
            
            actions.Add(new EnableTargetInput(character));

            return actions;
        }
    }
}
