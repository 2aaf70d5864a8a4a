/*
 * Validates a new character's name and optional body-type letter when the action is built, then on
 * start instantiates the matching prefab and names the copy. A taken name or an unknown letter
 * throws before the action runs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Renlavex.Entities;
using Renlavex.Extensions;

namespace Renlavex.Actions
{
    public class CreateCharacter : Action
    {
        public string name;

        private string type;

        public override string Name
        {
            get { return "CreateCharacter"; }
        }

        public override int ArgumentCount
        {
            get { return 1; }
        }
        
        public CreateCharacter(params string []args) : base (args)
        {
            name = args[0];

            // Letters A to H map to prefab names. The lookup key is the upper-cased second
            // argument, so "b" selects "Male16".
            var types =  new Dictionary<string, string>();
            types.Add("A", "Female16");
            types.Add("B", "Male16");
            types.Add("C", "Female25");
            types.Add("D", "Male25");
            types.Add("E", "Female40");
            types.Add("F", "Male40");
            types.Add("G", "Female70");
            types.Add("H", "Male70");

            var character = Place.Find(args[0]);

            if(character)
                throw new ActionArgumentException(this, ErrorMessages.entityAlreadyExists, null);

            type = types["A"];
            // Without a second argument the A body type stays. The else below pairs with the inner
            // if, so only an unknown letter throws.
            if (args.Length > 1)
            if (types.ContainsKey(args[1].ToUpper()))
            {
                type = types[args[1].ToUpper()];
            }
            else
            {
                throw new ActionArgumentException(this, ErrorMessages.bodyTypeNotExisting, null);
            }
        }

        protected override void OnStart()
        {
            var prefab = PrefabManager.Get(type);
            var newCharacter = GameObject.Instantiate(prefab);

            newCharacter.name = name;
            
            Succeed();
        }
    }
}
