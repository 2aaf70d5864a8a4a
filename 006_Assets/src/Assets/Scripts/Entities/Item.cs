/*
 * A portable entity that sits either on a surface or in a character's hand. Its mesh is re-posed
 * from a HandPosition or SurfacePosition child. When re-parented, it takes over the focus camera
 * of its new holder and re-applies the camera mode if the item is the camera target.
 */
using Renlavex.Controls;
using Renlavex.Extensions;
using System.Linq;
using UnityEngine;

namespace Renlavex.Entities
{
    [RequireComponent(typeof(Interactable))]
    public class Item : Entity, IPlaceable<Item>
    {
        public Texture2D image;
        [SerializeField] private Transform mesh;
        [SerializeField] internal Transform handPosition;
        [SerializeField] internal Transform surfacePosition;


        public SurfacePosition Surface
        {
            get
            {
                return GetComponentInParent<SurfacePosition>();
            }
        }

        /// <summary>
        /// True only when the direct parent is the Limbo object.
        /// </summary>
        public bool IsInLimbo
        {
            get
            {
                return transform.parent && transform.parent.gameObject.Equals(Place.Limbo);
            }
        }

        /// <summary>
        /// Looks for the named direct children when the references are unset.
        /// </summary>
        private void OnValidate()
        {
            if (handPosition == null) handPosition = transform.Find("HandPosition");
            if (surfacePosition == null) surfacePosition = transform.Find("SurfacePosition");
            if (mesh == null) mesh = transform.Find("Mesh");
        }

        /// <summary>
        /// Copies the local position, rotation and scale of the adjustment transform onto the mesh.
        /// </summary>
        internal void Set(Transform adjustment)
        {
            mesh.localPosition = adjustment.localPosition;
            mesh.localEulerAngles = adjustment.localEulerAngles;
            mesh.localScale = adjustment.localScale;
        }

        /// <summary>
        /// Reuses an existing arrow that has the same x and z as relative, so arrows at different
        /// heights count as the same spot. Otherwise it creates a new Arrow child. Either way, the
        /// arrow takes relative's position and rotation.
        /// </summary>
        internal void AddArrow(Transform relative)
        {
            Transform arrow = Interactable.arrows.FirstOrDefault(z => z.transform.position.x == relative.transform.position.x && z.transform.position.z == relative.transform.position.z);
            if (!arrow)
            {
                arrow = new GameObject("Arrow").AddComponent<Arrow>().transform;
                arrow.SetParent(transform);
            }
            arrow.position = relative.position;
            arrow.rotation = relative.rotation;
        }

        /// <summary>
        /// Assigning CameraControl.Mode its own value goes through the Mode setter again, now with
        /// the item's new FocusCamera.
        /// </summary>
        internal void AdjustSurfaceOffset()
        {
            Surface surface = GetComponentInParent<Surface>();
            if (surface)
            {
                FocusCamera = surface.FocusCamera;
                if (CameraControl.Target == this)
                {
                    CameraControl.Mode = CameraControl.Mode;
                }
            }
            Set(surfacePosition);
        }

        internal void AdjustHandOffset()
        {
            Character character = GetComponentInParent<Character>();
            if (character)
            {
                FocusCamera = character.FocusCamera;
                if (CameraControl.Target == this)
                {
                    CameraControl.Mode = CameraControl.Mode;
                }
            }
            Set(handPosition);
        }

        public OccupiedPosition<Item> GetOccupiedPosition()
        {
            return GetComponentInParent<SurfacePosition>();
        }
    }
}
