/*
 * Moves a target object to a destination object and chooses how by what each of them is. Handle is
 * the public entry point. With no destination the target is banished. An item goes into a
 * character's hand or onto a surface. Any other target is teleported to a place, or to the place
 * that contains the destination. Each route that cannot find a spot falls back to banishing the
 * target.
 */
using Renlavex.Extensions;
using System.Collections.Generic;
using UnityEngine;

namespace Renlavex.Entities
{
    public class PositionObject
    {
        private static Dictionary<Transform, Dictionary<int, GameObject>> usedPositions = new Dictionary<Transform, Dictionary<int, GameObject>>();
        private GameObject target;
        private GameObject position;
        private int positionIndex;
        private bool rightHand;
        private GameObject random;

        public PositionObject(GameObject target, GameObject position, string hand = "left", int positionIndex = -1)
        {
            this.target = target;
            this.position = position;
            this.positionIndex = positionIndex;
            // Any value other than exactly "left" selects the right hand, including "Left" and
            // "right".
            rightHand = hand == "left" ? false : true;
        }

        public void Handle()
        {
            // Uses Unity's bool conversion, so a destroyed destination also counts as missing.
            if (!position)
            {
                target.Banish();
            }
            else
            {
                if (target.Item())
                {
                    // An item sent to a character is held in a hand rather than set down.
                    if (position.Character())
                    {
                        Hold(position);
                        return;
                    }

                    PutOnSurface(position);
                }
                else
                {
                    if (position.Place())
                    {
                        Teleport(position);
                    }
                    else
                    {
                        // The destination is not itself a place, so the target is moved into the
                        // place that contains it, and FindPosition then uses the destination as
                        // the exact spot.
                        var where = position.CurrentPlace();
                        if (where)
                            Teleport(position.CurrentPlace().gameObject, position);
                        else
                            target.Banish();
                    }
                }
            }
        }

        private void PutOnSurface(GameObject position)
        {
            SurfacePosition surface = null;
            Surface s = position.GetComponent<Surface>();
            Item item = target.Item();
            if (s)
            {
                // The destination is the surface itself, so its first position is used.
                surface = s.GetPosition();
            }
            else if ((s = position.GetComponentInParent<Surface>()))
            {
                // The destination is a child of a surface, so the position is the one whose
                // ground-level transforms include it.
                surface = s.GetPosition(position.transform);
            }

            if (!surface)
            {
                target.Banish();
                return;
            }

            // The chosen position is freed and reused instead of searching for another one.
            if (!surface.CanOccupy(item))
            {
                surface.FreePosition();
            }

            // The item is parented first and its local pose zeroed, so it sits at the position's
            // pivot before the surface offset is applied.
            item.transform.SetParent(surface.transform);
            item.transform.localRotation = new Quaternion();
            item.transform.localPosition = new Vector3();

            surface.Occupy(item);
            item.AdjustSurfaceOffset();
        }

        private void Teleport(GameObject location, GameObject position = null)
        {
            Transform t = FindPosition(location, ref position);
            if (!t)
            {
                target.Banish();
                return;
            }

            Character character = target.Character();
            if (character)
            {
                // A character is told to StandUp before it is moved.
                character.StandUp();
            }

            target.transform.position = t.position;
            target.transform.rotation = t.rotation;
            // Parented after the world pose is set; SetParent keeps world position by default, so
            // the pose survives.
            target.transform.SetParent(location.transform);
        }

        /// <summary>
        /// Uses the destination's own transform unless the destination is an entity without a
        /// Position component; such an entity gives a path portal's In or the entity's
        /// DefaultPosition instead. With no destination, the location's Spawn is used. Returns null
        /// if none applies.
        /// </summary>
        private Transform FindPosition(GameObject location, ref GameObject position)
        {
            Transform t = null;
            if (position)
            {
                t = position.transform;
                if (!position.GetComponent<Position>() && position.Entity())
                {
                    if (position.GetComponent<Portal>() && position.GetComponent<Portal>().isPath)
                        t = position.GetComponent<Portal>().In;
                    else
                        t = position.Entity().DefaultPosition;
                } 
            }
            else
            {
                if (location.Place())
                    t = location.Place().Spawn;
            }
            return t;
        }

        private void Hold(GameObject character)
        {
            // Only the flag chosen in the constructor decides which hand holds the item.
            if (rightHand)
                character.Character().HoldRight(target);
            else
                character.Character().HoldLeft(target);
        }
    }
}
