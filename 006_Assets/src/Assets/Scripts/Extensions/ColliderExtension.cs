using UnityEngine;

namespace Renlavex.Extensions
{
    /// <summary>
    /// Extension methods for colliders.
    /// </summary>
    public static class ColliderExtension
    {
        /// <summary>
        /// Whether the point lies within the collider's bounds.
        /// </summary>
        public static bool Contains(this Collider collider, Vector3 point)
        {
            // Tests the world-space axis-aligned bounds, not the collider's shape, so a point in a
            // sphere's empty corner region still counts.
            return collider.bounds.Contains(point);
        }
    }
}
