using UnityEngine;

namespace Renlavex.Controls
{
    /// <summary>
    /// Turns a character's head towards a target (LookAt), through the animator's inverse kinematics.
    /// </summary>
    public class CharacterIK : MonoBehaviour
    {
        private Transform target;

        internal void LookAt(Transform target)
        {
            this.target = target;
        }

        /// <summary>
        /// Unity calls this only for animator layers with IK Pass enabled. A weight of 0 releases
        /// the head when there is no target.
        /// </summary>
        private void OnAnimatorIK(int layerIndex)
        {
            Animator animator = GetComponent<Animator>();
            animator.SetLookAtWeight(target ? 1f : 0f);
            if (target) animator.SetLookAtPosition(target.position);
        }
    }
}
