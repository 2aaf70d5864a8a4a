using UnityEngine;
using Renlavex.Entities;
using Renlavex.Extensions;
using Renlavex.Actions;

namespace Renlavex.Actions {
    [System.Serializable]
    public class StopMovement : Action {
        Character character;
        public override string Name {
			get => "StopMovement";
		}

        public override int ArgumentCount {
			get => 1;
		}

        public StopMovement(params string[] arguments) : base(arguments) {
		}
		
		protected override void OnStart() {
            // A name that finds nothing still succeeds. The obstacle is enabled only when a
            // character is found.
            character = Place.Find(Arguments[0])?.Character();
            if (character) character.controls.EnableNavMeshObstacle();
			Succeed();
		}
	}
}
