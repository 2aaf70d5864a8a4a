using UnityEngine;

namespace Renlavex.Entities
{
    /// <summary>
    /// Put on a child (e.g. a collider) of an interactable so that the child counts as the interactable.
    /// </summary>
    public class InteractableMouseEvent : MonoBehaviour
    {
        public Interactable Interactable()
        {
            return GetComponentInParent<Interactable>();
        }
    }
}
