using UnityEngine;
using System.Collections.Generic;
using Renlavex.Entities;
using Renlavex.Extensions;
using Renlavex.Actions;
using System.Linq;
using System;
using Renlavex.Api;

namespace Renlavex.Actions {
    [System.Serializable]
    public class MoveAway : Action {
        /// <summary>
        /// Horizontal distance under which a mover counts as arrived.
        /// </summary>
        const float DISTANCETHRESHOLD = 0.2f;
        const float distance = 1.75f;
        Entity entity;
        int reachedPosition = 0;
        bool listening;

        Dictionary<Character, Mover> characters;

        class Mover {
            public bool canSucceed { get; set; }
            public bool reached { get; set; } = false;
            public int stopCounter { get; set; } = 0;
            public Vector3 destination { get; set; }
        }

        public override string Name {
			get => "MoveAway";
		}

        public override int ArgumentCount {
			get => 1;
		}

        /// <summary>
        /// Number of "stopped walking" messages a mover may take. The sixth message marks it
        /// reached anyway.
        /// </summary>
        const int stopThreshold = 5;

        [Arguments(typeof(Entity))]
		public MoveAway(params string[] arguments) : base(arguments) {
            entity = Place.Find(arguments[0]).Entity();
		}
               
		/// <summary>
		/// Drops height so that distance checks are horizontal only.
		/// </summary>
		public Vector3 ZeroY(Vector3 t) {
			return new Vector3(t.x, 0, t.z);
		}

		private bool reachCondition(Transform character, Vector3 destination) {
			float currentDistance = Vector3.Distance(ZeroY(character.position), ZeroY(destination));
			return currentDistance < DISTANCETHRESHOLD;
		}

		protected override void OnStart() {
            characters = new Dictionary<Character, Mover>();

            List<Character> allCharacters = UnityEngine.Object.FindObjectsOfType<Character>().ToList();

            foreach (var arrow in entity.Interactable.arrows) {
                // "Near" means within 0.5 units of an arrow.
                var proximityCharacters = allCharacters.Where(z => Vector3.Distance(arrow.position, z.transform.position) < 0.5f);
                if (proximityCharacters.Count() > 0) foreach (var character in proximityCharacters) {
                        // A character near several arrows is added once, with the destination from
                        // its first arrow.
                        if (!characters.Keys.Any(z => z == character)) {
                            // Example: entity at the origin and character at (1,0,0) give (1,0,0)
                            // * 1.75 + (1,0,0) = (2.75,0,0).
                            var destination = (character.transform.position - entity.transform.position).normalized * distance + character.transform.position;
                            characters.Add(character, new Mover { destination = destination });
                        }

                    }
            }
            // Nobody nearby: succeed at once without subscribing to messages.
            if (characters.Count == 0) {
                Succeed();
            }
            else {
                foreach (var pair in characters) {

                    var character = pair.Key;
                    var mover = pair.Value;

                    character.controls.onKeyboardInterrupted = StopMoving;
                    // Setting destination marks the character as claimed by this action. A
                    // character already heading elsewhere ends setup for it and for every
                    // character after it.
                    if (character.controls.destination == null) character.controls.destination = entity.transform;
                    else return;

                    // A character locked by another root keeps the claim but is moved only once
                    // OnUpdate finds it free.
                    if (!Locks.IsLocked(character.name, root)) {
                        character.animation.StopPlayingAnimation();
                        // canSucceed stays false until TryMoveTo calls back, so a mover cannot
                        // finish partway through a move.
                        pair.Value.canSucceed = false;
                        character.TryMoveTo(mover.destination, () => {
                            pair.Value.canSucceed = true;
                        });
                        if (!listening) {
                            listening = true;
                            Messenger.Listen += OnStoppedWalking;
                        }
                    }
                }

            }
            
		}

        void StopMoving() {
            if (this.Status == Status.Running) {
                Fail("Action was interrupted by keyboard input");
            }
        }

		protected override void OnUpdate() {
            if (this.Status == Status.Running) {
                // Every mover needs both flags set; a mover marked reached but still waiting on
                // its move callback holds up success.
                if (characters.All(z => z.Value.reached && z.Value.canSucceed)) {
                    Succeed();
                } else {


                    foreach (var pair in characters) {

                        var character = pair.Key;
                        var mover = pair.Value;

                        if (mover.reached) {
                            continue;
                        }

                        if (Locks.IsLocked(character.name, root)) continue;

                        // A character that has left the entity's place counts as done.
                        if (entity.gameObject.CurrentPlace() != character.gameObject.CurrentPlace()) {
                            mover.reached = true;
                            continue;
                        }

                        // Another action owns this character's destination, so it is left alone
                        // this frame.
                        if (character.controls.destination != null && character.controls.destination != entity.transform) {
                            continue;
                        }

                        if (reachCondition(character.transform, mover.destination)) {
                            mover.reached = true;
                        }
                        else {
                            // Reclaims the destination and issues the move again every frame until
                            // the character arrives.
                            character.controls.destination = entity.transform;

                            if (character.Standing) {
                                UpdateRotation(character, mover.destination);
                            }

                            if (!listening) {
                                listening = true;
                                Messenger.Listen += OnStoppedWalking;
                            }

                            mover.canSucceed = false;
                            character.TryMoveTo(mover.destination, () => {
                                mover.canSucceed = true;
                            });
                        }
                    }
                }
            }
		}
        void OnStoppedWalking(string message) {
            if (this.Status == Status.Running) {
                foreach (var pair in characters) {
                    // Matches any message containing the character's name and, ignoring case,
                    // "stopped walking".
                    if (message.Contains(pair.Key.name) && message.ToLower().Contains("stopped walking") && 
                        !Locks.IsLocked(pair.Key.name, root) &&
                        !pair.Value.reached) {
                        if (pair.Value.stopCounter < stopThreshold) pair.Value.stopCounter++;
                        else {
                            pair.Value.reached = true;
                        }
                    }
                }
            }
        }

        protected void UpdateRotation(Character character, Vector3 target) {
            // Keeping only y and w limits the turn to the vertical axis. The blend factor is 6 *
            // deltaTime capped at 1, so 60 fps gives 0.1 per frame.
            var targetRotation = Quaternion.LookRotation(-character.transform.position + target);
            targetRotation = new Quaternion(0, targetRotation.y, 0, targetRotation.w);
            var delta = Mathf.Min(6 * Time.deltaTime, 1f);
            character.transform.rotation = Quaternion.Lerp(character.transform.rotation, targetRotation, delta);
        }


		protected override void OnStop() {
            WrapUp();
		}

        /// <summary>
        /// Shared by stop, fail and succeed. It clears only destinations this action set. Removing
        /// a handler that was never added does nothing.
        /// </summary>
        private void WrapUp() {
            foreach (var character in characters.Keys) {
                if (character.controls.destination == entity.transform) character.controls.destination = null;
                character.controls.EnableNavMeshObstacle();
            }
            Messenger.Listen -= OnStoppedWalking;
        }

        protected override void OnFail() {
            WrapUp();
        }

        protected override void OnSucceed() {
            WrapUp();
        }

    }
}
