/*
 * Abstract base for scene objects the player can interact with. It lazily finds the required
 * Interactable, supplies positions for effects and looking, and exposes a child camera used to
 * render an icon of the entity. CurrentPlace is the nearest Place up the hierarchy.
 */
using UnityEngine;
using Cinemachine;
using Renlavex.Extensions;

namespace Renlavex.Entities
{
    [RequireComponent(typeof(Interactable))]
    public abstract class Entity : MonoBehaviour, IPosition
    {
        private Interactable interactable;
        [SerializeField] protected Transform effectPosition;
        [SerializeField] private Camera icon;

        public CinemachineVirtualCamera FocusCamera;

        public virtual Transform DefaultPosition
        {
            get
            {
                return transform;
            }
        }

        /// <summary>
        /// The result of the lookup is cached after the first access.
        /// </summary>
        public Interactable Interactable
        {
            get
            {
                if (!interactable)
                    interactable = gameObject.Interactable();
                return interactable;
            }
        }

        public Transform EffectPosition
        {
            get
            {
                return effectPosition;
            }
        }

        public virtual Transform LookPosition
        {
            get
            {
                return transform;
            }
        }

        /// <summary>
        /// When unassigned, it is found through the first child that has a FocusCamera. That child
        /// must also carry a Camera.
        /// </summary>
        public Camera Icon
        {
            get
            {
                if (icon == null)
                    icon = GetComponentInChildren<FocusCamera>().GetComponent<Camera>();
                return icon;
            }
        }

        /// <summary>
        /// Returns null when no icon camera is assigned. Otherwise it adds a FocusCamera to that
        /// camera if one is missing.
        /// </summary>
        public FocusCamera Render
        {
            get
            {
                var render = icon?.GetComponent<FocusCamera>();
                if (render == null) {
                    render = icon?.gameObject.AddComponent<FocusCamera>();
                }
                return render;
            }
        }

        /// <summary>
        /// Resolved on every access, so it follows the entity when it is re-parented into another
        /// place.
        /// </summary>
        public Place CurrentPlace 
        {
            get
            {
                return GetComponentInParent<Place>();
            }
        }

        internal virtual Transform GetEffectPosition()
        {
            return EffectPosition;
        }
    }
}
