using UnityEngine;
using Renlavex.Entities;
using Renlavex.Extensions;
using Renlavex.Actions;
using Renlavex.Api;

namespace Renlavex.Actions {
	public class LookAt : Action {
        Character character;
        GameObject target;

        public override string Name {
			get => "LookAt";
		}

        public override int ArgumentCount {
			get => 1;
		}

        [Arguments(typeof(Character), typeof(Optional<IPosition>))]
        public LookAt(params string[] args) : base(args) {
            // The args.Length check keeps args[1] from being read when only the character is
            // given. Only the raw argument strings are compared.
            if (args.Length > 1 && args[0] == args[1]) 
                throw new ActionArgumentException(this, "Target must not be the same entity");
        }

		protected override void OnStart() {
			character = Place.Find(Arguments[0]).Character();
            // With no second argument, target stays null and LookAt receives null. OnFail and
            // OnStop use that same value to clear the look.
            if (Arguments.Length > 1) target = Place.Find(Arguments[1]);
            character.IK.LookAt(Target(target));
			Succeed();
		}

        /// <summary>
        /// Checked in this order and the first match wins: Character, then Entity, then a Surface
        /// in the parents (its position for this transform), then the object's own transform.
        /// </summary>
        Transform Target(GameObject target) {
            Entity entity = null;
            Character character = null;
            if (target) {
                if (character = target.Character()) {
                    return character.LookPosition;
                }
                else if (entity = target.Entity()) {
                    return entity.LookPosition;
                }
                else if (target.GetComponentInParent<Surface>()) {
                    var surface = target.GetComponentInParent<Surface>();
                    return surface.GetPosition(target.transform).transform;
                }
                else {
                    return target.transform;
                }
            }
            else return null;
        }

        /// <summary>
        /// Clears the look target only if OnStart got as far as resolving the character.
        /// </summary>
        protected override void OnFail() {
            if (character) character.IK.LookAt(null);
        }

		protected override void OnStop() {
            if (character) character.IK.LookAt(null);
		}
	}
}
