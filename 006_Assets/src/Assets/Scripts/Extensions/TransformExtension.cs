using System.Collections.Generic;
using UnityEngine;

namespace Renlavex.Extensions
{
    /// <summary>
    /// Extension methods for Transform.
    /// </summary>
    public static class TransformExtension
    {
        /// <summary>
        /// Searches for a child game object by name.
        /// </summary>
        /// <param name="transform">Parent transform.</param>
        /// <param name="name">The name of the Transform of the child.</param>
        /// <param name="deepSearch">Should this search deeper than the direct children.</param>
        /// <returns>The transform of the child.</returns>
        public static Transform Find(this Transform transform, string name, bool deepSearch = false)
        {
            Transform child = transform.Find(name);
            // Direct children are checked before any recursion, so a shallow match beats a deeper
            // one with the same name.
            if (child || !deepSearch) return child;
            // Depth-first in child index order. The first match found in any subtree is returned.
            for (int i = 0; i < transform.childCount; i++)
                if (child = transform.GetChild(i).Find(name, deepSearch))
                    return child;
            return null;
        }
        
        /// <summary>
        /// Retrieves all the children of a transform.
        /// </summary>
        /// <param name="transform">The transform to retrieve the children from.</param>
        /// <returns>The children with transform.</returns>
        public static IEnumerable<Transform> Children(this Transform transform)
        {
            // Lazy, and childCount is re-read on each step. Take a snapshot with ToList before
            // removing or destroying children.
            for (int i = 0; i < transform.childCount; i++)
                yield return transform.GetChild(i);
        }
    }
}
