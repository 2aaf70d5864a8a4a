using UnityEngine;

namespace Renlavex.Actions.Basic
{
    /// <summary>
    /// The curve a projectile follows from its source to its target.
    /// </summary>
    public class AnimationCurveInstance : MonoBehaviour
    {
        public AnimationCurve curve;

        /// <summary>
        /// Time is passed to the curve unchanged. Projectile feeds it elapsed seconds times speed.
        /// </summary>
        public float Evaluate(float time)
        {
            return curve.Evaluate(time);
        }
    }
}
