using UnityEngine;
using Renlavex.Entities;
using Renlavex.Extensions;
using Renlavex.Actions;
using Renlavex.Controls;

namespace Renlavex.Actions {
	public class Sheathe : Action {
        GameObject item;
        Character character;

        public override string Name {
			get => "Sheathe";
		}

        public override int ArgumentCount {
			get => 2;
		}
        
        [Arguments(typeof(Character), typeof(Item))]
        public Sheathe(params string[] args) : base (args) {}
		
		protected override void OnStart() {
            character = Place.Find(Arguments[0]).Character();
            item = Place.Find(Arguments[1]);

            // The item is banished when the animation finishes. Success waits for the transition
            // to end, and both happen only while running.
            character.Animate(Character.Animations.Sheathe, animationEvent => {
                if (Status == Status.Running && animationEvent == CharacterAnimation.AnimationExitEvent.OnFinished) item.Banish();
                if (Status == Status.Running && animationEvent == CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished) Succeed();
            }, true);
        }

        protected override void OnStop() {
           // Stopping puts the item back in the right hand. Both objects are checked first, since
           // either may have been destroyed.
           if (character && item) character.HoldRight(item);
        }
	}
}
