/*
 * Moves a character toward a target entity, place, position or character, and succeeds once the
 * character is close enough on the ground plane. The target is searched within the character's
 * current place and found again every update, while Position chooses the ground point to walk to.
 * controls.destination acts as a claim: this action sets it to the target's transform and yields
 * while something else is set. Messenger stop notices are counted to detect a blocked path, and
 * every end path calls WrapUp to drop the claim and unsubscribe.
 */
using UnityEngine;
using Renlavex.Entities;
using Renlavex.Api;
using System;
using Renlavex.Extensions;

namespace Renlavex.Actions
{
    /// <summary>
    /// Directs a character to walk towards an entity or another character
    /// You can also modify whether the character should continue following in real time
    /// </summary>
    /// <example>
    /// WalkTo(John, Jane)
    /// </example>
    [Serializable]
    public class WalkTo : Action
    {
        private const float DISTANCETHRESHOLD = 0.05f;

        private Character character;
        private GameObject target;

        /// <summary>
        /// Found by a global name search. Its transform is the value this action writes to
        /// controls.destination as its claim.
        /// </summary>
        private GameObject originalTarget;

        public override string Name
        {
            get { return "WalkTo"; }
        }

        public override int ArgumentCount
        {
            get { return 2; }
        }

        private int stopCounter = 0;
        private const int stopThreshold = 5;      

        [Arguments(typeof(Character), typeof(IPosition))]
        public WalkTo(params string[] arguments)
            : base(arguments)
        {
            character = Place.Find(arguments[0]).Character();
            // The search is limited to the character's current place, so a target elsewhere is
            // rejected.
            target = Place.Find(arguments[1], character.CurrentPlace);

            if(!target)
                throw new ActionArgumentException(this, ErrorMessages.targetNotInPlace, arguments[1]);
        }

        public Vector3 ZeroY(Vector3 t)
        {
            return new Vector3(t.x, 0f, t.z);
        }

        private float threshold
        {
            get 
            {
                // The radius of 0.05 grows to 0.3 for a place, a non-entity Position or a path
                // portal. Other targets keep 0.05.
                return DISTANCETHRESHOLD * ((target.Place() ||(!target.Entity() && target.GetComponent<Position>())
                    || (target.GetComponent<Portal>() && target.GetComponent<Portal>().isPath)) 
                    ? 6f : 1f);
            }
        }

        private bool reachCondition
        {
            get
            {
                // Compares flattened positions, using the ground point from Position rather than
                // the target's own transform.
                return Vector3.Distance(ZeroY(character.transform.position), ZeroY(Position(character.transform).position)) < threshold;
            }
        }

        private bool PathCheck
        {
            get
            {
                var portal = target.GetComponent<Portal>();
                // Standing inside a path portal's default-position box counts as arrival whatever
                // the distance.
                if (portal && portal.isPath && portal.DefaultPosition.GetComponent<BoxCollider>().Contains(character.transform.position))
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// listening keeps OnUpdate from subscribing twice. canSucceed is set by the TryMoveTo
        /// callback and gates success by distance.
        /// </summary>
        bool listening = false;
        bool canSucceed = false;

        protected override void OnStart()
        {
            character = Place.Find(Arguments[0]).Character();
            originalTarget = Place.Find(Arguments[1]);
            target = Place.Find(Arguments[1], character.CurrentPlace);

            character.controls.onKeyboardInterrupted = StopMoving;

            if (reachCondition || PathCheck
                || (target.Character() && target.GetComponentInChildren<SphereCollider>().Contains(character.transform.position)))
            {
                Succeed();
                return;
            }

            // If another action holds the destination, no claim is made here. OnUpdate yields
            // until the destination is free or matches originalTarget.
            if (character.controls.destination != null) return;

            character.controls.destination = originalTarget.transform;

            // While the character is locked, the claim stays set but movement waits for OnUpdate.
            if (Locks.IsLocked(Arguments[0], root))
                return;

            character.animation.StopPlayingAnimation();

            canSucceed = false;
            character.TryMoveTo(Position(character.transform).transform.position, () => { canSucceed = true; });
            stopCounter = 0;
            listening = true;
            Messenger.Listen += OnStoppedWalking;
        }

        private void OnStoppedWalking(string message)
        {
            if (Status == Status.Running)
            {
                // An arrival notice naming both characters, in the exact form "input arrived John
                // position Jane", ends the action at once.
                if (target.Character() && message.Equals(string.Format("input arrived {0} position {1}", character.name, target.name)))
                {
                    Succeed();
                    return;
                }

                // Only this character's stop notices count, and not while the character or the
                // target is locked. Five stops short of the goal are tolerated, and the sixth
                // fails with the text of ErrorMessages.pathBlocked.
                if (message.Contains(character.name) && message.ToLower().Contains("stopped walking")
                    && !Locks.IsLocked(character.name, root)
                    && !Locks.IsLocked(target.name, root))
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

        /// <summary>
        /// Chooses the ground point in this order: the surface slot holding the target; else the
        /// interactable's arrow toward the character, or the entity's default position; else a
        /// place's spawn; else the target's own transform.
        /// </summary>
        private Transform Position(Transform relative)
        {
            Transform transform = null;

            var surface = target.GetComponentInParent<Surface>();
            SurfacePosition position = null;
            if(surface && (position = surface.GetPosition(target.transform)))
            {
                transform = position.GetGroundPosition(relative);
            }
            else if(target.Interactable())
            {
                var arrow = target.Interactable().Arrow(relative);
                if (arrow != null)
                    transform = arrow;
                else if (target.Entity())
                {
                    transform = target.Entity().DefaultPosition;
                }
            }
            else
            if (target.Place())
                transform = target.Place().Spawn;
            else
                transform = target.transform;

            return transform;
        }

        protected override void OnUpdate()
        {
            if (Status == Status.Running)
            {
                if (Locks.IsLocked(Arguments[0], root))
                {
                    return;
                }

                // Finding the target again by name each frame fails the action once the target
                // leaves the character's place.
                target = Place.Find(target.name, character.CurrentPlace);
                
                if(!target)
                    Fail("Specified target is no longer in the place");

                else if (character.controls.destination != null && character.controls.destination != originalTarget.transform)
                    return;

                else if(reachCondition && canSucceed)
                {
                    Succeed();
                }
                else if(target.Character() && target.GetComponentInChildren<SphereCollider>().Contains(character.transform.position))
                {
                    Succeed();
                }
                else
                {
                    // Not yet arrived: renew the claim, turn while standing, and send the move
                    // request again every frame.
                    character.controls.destination = originalTarget.transform;
                    if(character.Standing)
                    {
                        UpdateRotation(Position(character.transform));
                    }

                    if(!listening)
                    {
                        listening = true;
                        Messenger.Listen += OnStoppedWalking;
                    }

                    canSucceed = false;
                    character.TryMoveTo(Position(character.transform).transform.position, () => { canSucceed = true; });
                }
            }
        }

        protected void UpdateRotation(Transform target)
        {
            var newDir = Quaternion.LookRotation(-character.transform.position + target.transform.position);

            // Keeping only y and w leaves a turn about the vertical axis.
            newDir = new Quaternion(0f, newDir.y, 0f, newDir.w);

            // At 60 frames per second delta is about 0.1. A frame longer than 1/6 s snaps straight
            // to the new heading.
            float delta = Mathf.Min(6f * Time.deltaTime, 1f);
                             
            character.transform.rotation = Quaternion.Lerp(character.transform.rotation, newDir, delta);
        }

        protected override void OnStop()
        {
            if(character)
            {
                WrapUp();
            }
        }

        private void WrapUp()
        {
            // Clears the destination only while it is still this action's claim, so another
            // action's destination survives.
            if (originalTarget != null && character.controls.destination == originalTarget.transform)
                character.controls.destination = null;

            character.controls.EnableNavMeshObstacle();
            Messenger.Listen -= OnStoppedWalking;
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
            if(character)
            {
                WrapUp();
            }
        }
    }
}
