/*
 * Moves and turns a standing character onto a spot beside a target over successive updates, and
 * ends by itself after at most 50 of them. The constructor resolves the target and rejects items
 * that are not on a surface. OnStart resolves the character, succeeds at once if either party is
 * not standing, and picks the spot to reach. OnUpdate then eases position and yaw toward that
 * spot, while Normalize turns the remaining distance into a run-animation speed.
 */
using UnityEngine;
using Renlavex.Entities;
using Renlavex.Extensions;
using System;

namespace Renlavex.Actions
{
    public class Align : Action
    {
        public override string Name => "Align";
        public override int ArgumentCount => 2;
        protected Transform target;
        protected Transform targetPosition;
        protected Character character;
        /// <summary>
        /// Together with maxDistance, this bounds the distance band that Normalize maps onto
        /// animation speed.
        /// </summary>
        const float minDistance = 0.005f;
        const float maxDistance = 0.5f;
        /// <summary>
        /// Counts OnUpdate calls while running; it is checked against maxUpdates so the action ends
        /// even if the character never settles.
        /// </summary>
        int updateCounter = 0;
        private int maxUpdates = 50;

        [Arguments(typeof(Character), typeof(IPosition))]
        public Align(params string[] args) : base(args)
        {
            target = Place.Find(args[1]).transform;
            // An item target is accepted only while its Surface is set; other kinds of target pass
            // unchecked.
            if (target.gameObject.Item() is Item item)
            {
                if (!item.Surface)
                {
                    throw new ActionArgumentException(this, "Item must be already placed on a surface", args[1]);
                }
            }
        }

        protected override void OnStart()
        {
            character = Place.Find(Arguments[0]).Character();

            // A character that is not standing succeeds without moving, and so does one whose
            // target is a character that is not standing.
            if (!character.Standing)
            {
                Succeed();
            }
            else
            if (target.Character() && !target.Character().Standing)
            {
                Succeed();
            }
            else
            {
                // The spot is chosen in this order: the surface position's ground spot for this
                // character, an interactable's arrow for the character's transform, an entity's
                // default position, or the target's own transform.
                Surface targetSurface = target.GetComponentInParent<Surface>();
                SurfacePosition targetSurfacePosition = null;
                if (targetSurface && (targetSurfacePosition = targetSurface.GetPosition(target.transform)))
                {
                    targetPosition = targetSurfacePosition.GetGroundPosition(character.transform);
                }
                else if (target.Interactable())
                {
                    if (
                        target.Interactable().arrows.Count > 0
                        )
                        targetPosition = target.Interactable().Arrow(character.transform);
                    else if (target.Entity())
                    {
                        targetPosition = target.Entity().DefaultPosition;
                         
                    }
                }
                else targetPosition = target;
                float dist = Vector3.Distance(character.transform.position, targetPosition.position);
                               
                // Starts the run animation at a speed scaled to the initial gap.
                character.animation.Run(Normalize(dist));
            }
        }

        protected override void OnUpdate()
        {
            if (Status == Status.Running)
            {
                // Post-increment compares the old count, so calls 0 to 49 do work and the 51st
                // call stops the run animation and succeeds.
                if (!(updateCounter++ < maxUpdates))
                {
                    character.animation.Run(0);
                    Succeed();
                    return;
                }

                // Target spot at the character's own height, so the movement stays horizontal.
                var charPos = new Vector3(
                   targetPosition.position.x,
                    character.transform.position.y,
                    targetPosition.position.z
                );
                // Each frame covers 2×deltaTime of the remaining gap; at a deltaTime of 0.02 that
                // is 4%, so the approach slows as it closes.
                character.transform.position = Vector3.Lerp(character.transform.position, charPos, 2f * Time.deltaTime);
                var dist = Vector3.Distance(character.transform.position, charPos);


                var charAlpha = character.transform.eulerAngles.y;
                // Blend factor is 6×deltaTime capped at 1; at a deltaTime of 0.02 the rotation
                // closes 12% of its gap.
                var alpha = Mathf.Min(6 * Time.deltaTime, 1f);
                character.transform.rotation = Quaternion.Lerp(character.transform.rotation, targetPosition.rotation, alpha);
                // Zeroes the x and z components, keeping only rotation about the vertical axis.
                character.transform.rotation = new Quaternion(0, character.transform.rotation.y, 0, character.transform.rotation.w);
                // Succeeds within 0.2 units once this frame's blend left the yaw exactly
                // unchanged; otherwise the run speed is refreshed on even counts only.
                if (dist < 0.2f && (character.transform.eulerAngles.y == charAlpha))
                {
                    character.animation.Run(0);
                    Succeed();
                }
                else if (updateCounter %2 == 0) 
                    character.animation.Run(Normalize(dist));
            }
        }

        /// <summary>
        /// Linear map of distance onto speed. For example, 0.25 gives (0.25 − 0.005) / 0.495 ≈
        /// 0.49, anything under 0.005 gives 0.001, and anything over 0.5 gives 1.
        /// </summary>
        private float Normalize(float distance)
        {
            if (distance < minDistance)
                return 0.001f;
            else
            if (distance > maxDistance)
                return 1f;
            else
                return Math.Min(1, (distance - minDistance) / (maxDistance - minDistance));
        }
    }
}
