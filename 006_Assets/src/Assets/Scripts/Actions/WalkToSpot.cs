/*
 * Moves a character to fixed world coordinates given as three invariant-culture numbers. A
 * temporary GameObject at the spot serves as this action's claim on controls.destination, and stop
 * notices are counted to detect a blocked path. The move request is sent again each update until
 * arrival. WrapUp then releases the claim, destroys the temporary object and unsubscribes.
 */
using UnityEngine;
using Renlavex.Entities;
using Renlavex.Api;
using System;
using System.Globalization;
using Renlavex.Extensions;
using Renlavex.Controls;

namespace Renlavex.Actions
{
    /// <summary>
    /// Directs a character to walk towards specified coordinates
    /// </summary>
    /// <example>
    /// WalkToSpot(John, -5, 1, -3)
    /// </example>
    [Serializable]
    public class WalkToSpot : Action
    {
        /// <summary>
        /// Arrival radius for the full 3D distance. Unlike WalkTo, the y coordinate counts, so the
        /// given y must be within 0.5 of the character's position.
        /// </summary>
        private const float DISTANCETHRESHOLD = 0.5f;

        private Character character;
        private Vector3 target;

        private const int stopThreshold = 5;
        private int stopCounter = 0;

        public override string Name
        {
            get { return "WalkToSpot"; }
        }

        public override int ArgumentCount
        {
            get { return 4; }
        }

        private float x = 0f, y = 0f, z = 0f;

        [Arguments(typeof(Character))]
        public WalkToSpot(params string[] arguments)
            : base(arguments)
        {
            // Parsing uses the invariant culture, so "-5" and "1.5" parse but "1,5" does not. If
            // any coordinate fails, Error is called with RequiresFloats, and unparsed coordinates
            // stay 0.
            if (!(float.TryParse(Arguments[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(Arguments[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) || !float.TryParse(Arguments[3], NumberStyles.Float, CultureInfo.InvariantCulture, out z))
                Error(ErrorMessages.RequiresFloats);
        }

        private bool reachCondition
        {
            get
            {
                return Vector3.Distance(character.transform.position, target) < DISTANCETHRESHOLD;
            }
        }
        bool listening = false;
        bool canSucceed = false;
        CharacterControls controls;
        GameObject targetObject;

        protected override void OnStart()
        {
            character = Place.Find(Arguments[0])?.Character();
            target = new Vector3(x, y, z);
            character.controls.onKeyboardInterrupted = StopMoving;

            // Any playing animation is stopped before the arrival check, even when the character
            // already stands at the spot.
            character.animation.StopPlayingAnimation();
            controls = character.controls;

            if (reachCondition)
            {
                Succeed();
                return;
            }

            // When another action owns the destination, no temporary object is created here.
            // OnUpdate creates one once the destination is free.
            if (character.controls.destination != null) return;

            // destination takes a Transform, so an empty GameObject placed at the spot serves as
            // the target.
            targetObject = new GameObject();
            targetObject.transform.position = target;
            character.controls.destination = targetObject.transform;

            // If the character is locked, the temporary object and the claim stay in place, and
            // movement starts later from OnUpdate.
            if ( Locks.IsLocked(character.name, root))
                return;

            listening = true;
            Messenger.Listen += OnStoppedWalking;

            character.TryMoveTo(target, ()=> { canSucceed = true; });

        }

        private void OnStoppedWalking(string message)
        {
            if (Status == Status.Running)
            {
                // Unlike WalkTo, only the character's lock is checked. Five stops short of the
                // spot are tolerated, and the sixth fails the action.
                if (message.Contains(character.name) && message.ToLower().Contains("stopped walking")
                    && !Locks.IsLocked(character.name, root))
                {
                    if(!reachCondition)
                    {
                        if (stopCounter < stopThreshold)
                            stopCounter++;
                        else
                            Fail("The path to the target is blocked");
                    }
                }
            }
        }

        private void StopMoving()
        {
            if (Status == Status.Running)
            {
                Fail("Action was interrupted by keyboard input");
            }
        }

        protected override void OnUpdate()
        {
            if (Status == Status.Running)
            {
                if (Locks.IsLocked(Arguments[0], root))
                {
                    return;
                }

                // Yields while a destination other than this action's temporary object is set,
                // including when no such object has been made yet.
                if (character.controls.destination != null && (targetObject == null || character.controls.destination != targetObject.transform))
                    return;

                if (reachCondition && canSucceed)
                {
                    Succeed();
                }
                else
                {
                    // Reached when OnStart found the destination taken and it has since been
                    // cleared.
                    if (character.controls.destination == null)
                    {
                        targetObject = new GameObject();
                        targetObject.transform.position = target;
                        character.controls.destination = targetObject.transform;
                    }

                    if (character.Standing)
                    {
                        UpdateRotation(targetObject.transform);
                    }

                    if(!listening)
                    {
                        listening = true;
                        Messenger.Listen += OnStoppedWalking;
                    }

                    canSucceed = false;
                    character.TryMoveTo(target, ()=> { canSucceed = true; });
                }
            }
        }

        protected void UpdateRotation(Transform target)
        {
            var newDir = Quaternion.LookRotation(-character.transform.position + target.transform.position);

            newDir = new Quaternion(0f, newDir.y, 0f, newDir.w);

            // delta is capped at 1, so the turn never overshoots. At 60 frames per second each
            // frame covers about a tenth of the remaining angle.
            float delta = Mathf.Min(6f * Time.deltaTime, 1f);

            character.transform.rotation = Quaternion.Lerp(character.transform.rotation, newDir, delta);
        }

        private void WrapUp()
        {
            if (targetObject != null && character.controls.destination == targetObject.transform)
                character.controls.destination = null;

            character.controls.EnableNavMeshObstacle();
            // The temporary object is destroyed on every end path, so no empty objects are left in
            // the scene.
            GameObject.Destroy(targetObject);
            Messenger.Listen -= OnStoppedWalking;
        }

        protected override void OnStop()
        {
            if (character)
            {
                WrapUp();
            }
        }

        protected override void OnFail()
        {
            if (character)
            {
                WrapUp();
            }
        }

        protected override void OnSucceed()
        {
            if (character)
            {
                WrapUp();
            }
        }
    }
}
