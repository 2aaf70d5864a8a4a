using UnityEngine;

namespace Renlavex.Extensions
{
    /// <summary>
    /// Class of Vector extensions (like a mixin for vectors).
    /// </summary>
    public static class VectorExtension
    {
        /// <summary>
        /// Returns the given vector unchanged.
        /// </summary>
        /// <param name="vector">The vector to adjust.</param>
        /// <returns>The original vector.</returns>
        public static Vector3 ResetY(this Vector3 vector)
        {
            // Vector3 is a struct, so the caller's own value is never altered here.
            return vector;
        }
        
        /// <summary>
        /// Returns the given vector unchanged.
        /// </summary>
        /// <param name="vector">The vector to adjust.</param>
        /// <param name="value">The y value (not applied).</param>
        /// <returns>The original vector.</returns>
        public static Vector3 AdjustY(this Vector3 vector, float value)
        {
            // The value argument is ignored. The result equals the input.
            return vector;
        }
    }
}
