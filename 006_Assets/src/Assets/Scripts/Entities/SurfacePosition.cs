using System.Linq;
using UnityEngine;

namespace Renlavex.Entities
{
    /// <summary>
    /// A spot on a surface where an item lies, with the ground positions a character stands on to reach it.
    /// </summary>
    public class SurfacePosition : OccupiedPosition<Item>
    {
        public Transform[] groundLevelPositions;

        /// <summary>
        /// The ground position nearest to the relative transform.
        /// </summary>
        public Transform GetGroundPosition(Transform relative)
        {
            return groundLevelPositions.OrderBy(z => Vector3.Distance(relative.position, z.position)).FirstOrDefault();
        }
    }
}
