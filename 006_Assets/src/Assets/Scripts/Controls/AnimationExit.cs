using Renlavex.Entities;
using UnityEngine;
using static Renlavex.Controls.CharacterAnimation;

namespace Renlavex.Controls
{
    /// <summary>
    /// Sits on the states of a character's animator and reports them to CharacterAnimation.OnAnimationFinished, keyed
    /// by the state's name hash as CharacterAnimation.Play keys them: OnStart when the state is entered; when it is left,
    /// OnFinished, OnNoTransitionOrFullyFinished and, for an animation in two parts, OnTwoPartAnimationFinished.
    /// A posture (sitting, lying, kneeling, dead) leaves the character no longer standing.
    /// </summary>
    public class AnimationExit : StateMachineBehaviour
    {
        public bool twoPart;
        public bool posture;

        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // The animator needs a bool parameter named by Character.Animations.Standing. It is
            // cleared before the OnStart callback runs.
            if (posture) animator.SetBool(Character.Animations.Standing.ToString(), false);
            Send(animator, stateInfo, AnimationExitEvent.OnStart);
        }

        public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            Send(animator, stateInfo, AnimationExitEvent.OnFinished);
            // Every exit sends both events in this order, with the two-part event last.
            Send(animator, stateInfo, AnimationExitEvent.OnNoTransitionOrFullyFinished);
            if (twoPart) Send(animator, stateInfo, AnimationExitEvent.OnTwoPartAnimationFinished);
        }

        private static void Send(Animator animator, AnimatorStateInfo stateInfo, AnimationExitEvent exitEvent)
        {
            // Looked up on every call, so a CharacterAnimation must be on this object or a parent.
            // States with no registered handler are skipped.
            CharacterAnimation animation = animator.GetComponentInParent<CharacterAnimation>();
            if (animation.OnAnimationFinished.TryGetValue(stateInfo.shortNameHash, out var onFinished) && onFinished != null)
                onFinished(exitEvent);
        }
    }
}
