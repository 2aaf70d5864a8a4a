/*
 * Represents a location in the scene. It locates its Spawn child and lets objects be found by
 * name, starting from the place of the current camera target and falling back to a shared Limbo
 * object.
 */
using Renlavex.Controls;
using Renlavex.Extensions;
using UnityEngine;

namespace Renlavex.Entities
{
    public class Place : MonoBehaviour, IPosition
    {
        public const string LimboString = "Limbo";
        private static GameObject limbo;
        private Transform spawn;

        /// <summary>
        /// The Limbo object is cached after the first successful GameObject.Find. While it is not
        /// found, each access searches again.
        /// </summary>
        public static GameObject Limbo
        {
            get
            {
                if (limbo == null) limbo = GameObject.Find(LimboString);
                return limbo;
            }
        }

        public Transform Spawn
        {
            get
            {
                if (spawn == null)
                {
                    spawn = transform.Find("Spawn", true);
                }
                return spawn;
            }
        }

        public Cinemachine.CinemachineVirtualCameraBase Camera;
        private static Place current
        {
            get
            {
                if (CameraControl.Target == null) return null;
                return CameraControl.Target.CurrentPlace;
            }
        }

        /// <summary>
        /// With a place given, only that place is searched. Otherwise the search goes through the
        /// camera target's place, then Limbo, then a scene-wide GameObject.Find, returning the
        /// first match or null.
        /// </summary>
        public static GameObject Find(string name, Place place = null)
        {
            GameObject searched = null;
            if (place != null) return place.gameObject.FindRecursive(name);
            else
            {
                if (current != null) searched = current.gameObject.FindRecursive(name);
                if (!searched) searched = GameObject.Find(LimboString)?.gameObject.FindRecursive(name);
                if (!searched) searched = GameObject.Find(name);
                return searched;
            }
        }
    }
}
