/*
 * A piece of furniture with entry and exit points. The editor draws a line between the two.
 */
using UnityEngine;

namespace Renlavex.Entities
{
    public class Portal : Furniture
    {
        public bool isPath;
        [SerializeField] private Transform outPosition;
        [SerializeField] private Transform inPosition;

        private void OnDrawGizmos()
        {
            if (inPosition != null && outPosition != null) Gizmos.DrawLine(inPosition.position, outPosition.position);
        }

        /// <summary>
        /// Null while the exit point is inactive in the hierarchy.
        /// </summary>
        public Transform Out
        {
            get
            {
                return outPosition.gameObject.activeInHierarchy ? outPosition : null;
            }
        }

        /// <summary>
        /// Falls back to DefaultPosition when the entry point is missing or inactive.
        /// </summary>
        public Transform In
        {
            get
            {
                return inPosition == null || !inPosition.gameObject.activeInHierarchy ? DefaultPosition : inPosition;
            }
        }
    }
}
