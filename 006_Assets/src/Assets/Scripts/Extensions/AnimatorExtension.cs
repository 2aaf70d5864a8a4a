using UnityEngine;

namespace Renlavex.Extensions
{
    /// <summary>
    /// Makes it possible to transition from an animation of a species (based on default animations of the species).
    /// </summary>
    public static class AnimatorExtension
    {
        /// <summary>
        /// The duration in seconds for a default transition.
        /// </summary>
        public const float DEFAULT_TRANSITION_TIME = .1f;

        /// <summary>
        /// Crossfades an animate to another animation with a specified time duration.
        /// </summary>
        /// <param name="animator">The animator of the species.</param>
        /// <param name="stateName">The name of the animation.</param>
        public static void CrossFade(this Animator animator, string stateName)
        {
            // Converts the fixed time into a fraction of the current layer 0 state. A 0.5 s state
            // gives 0.1 / 0.5 = 0.2. A zero-length state divides by zero and yields a non-finite
            // value.
            float normalisedTransitionDuration = DEFAULT_TRANSITION_TIME /
                                                 animator.GetCurrentAnimatorStateInfo(0).length;
            // The -1 layer and negative-infinity time are Unity's own default arguments, so only
            // the duration differs from a plain crossfade.
            animator.CrossFade(stateName, normalisedTransitionDuration, -1, float.NegativeInfinity);
        }

        /// <summary>
        /// Retrieves the animation with the given name.
        /// </summary>
        /// <param name="animator">The animator of the species.</param>
        /// <param name="clipName">The name of the animation.</param>
        /// <returns>The animation clip</returns>
        public static AnimationClip GetAnimationClip(this Animator animator, string clipName)
        {
            // Linear scan by exact name. With duplicate names the first clip wins. No match falls
            // through to null.
            foreach (AnimationClip clip in animator.runtimeAnimatorController.animationClips)
                if (clip.name == clipName)
                    return clip;
            return null;
        }

        /// <summary>
        /// Retrieves the length of the indicated animation.
        /// </summary>
        /// <param name="animator">The animator of the species.</param>
        /// <param name="clipName">The name of the animation.</param>
        /// <returns>The length of the animation in seconds</returns>
        public static float ClipLength(this Animator animator, string clipName)
        {
            AnimationClip clip = animator.GetAnimationClip(clipName);
            // NaN marks a missing clip. Every comparison with NaN is false, so callers need
            // float.IsNaN to detect it.
            return clip ? clip.length : float.NaN;
        }
    }
}
