/*
 * Drives the Animator found under a Character by setting parameters named after
 * Character.Animations values. While not running, Update feeds the agent's velocity, turned into
 * local space, into VelocityX and VelocityZ. Run takes over VelocityZ and stops those updates.
 * Play sets a bool for the looping states and fires a trigger for the rest, clearing older
 * triggers first. It stores the completion callback under the state's hash in OnAnimationFinished.
 */
using System;
using System.Collections.Generic;
using Renlavex.Entities;
using UnityEngine;
using static Renlavex.Entities.Customization;

namespace Renlavex.Controls
{
    [RequireComponent(typeof(Character))]
    public class CharacterAnimation : MonoBehaviour
    {
        private Character _character;
        private Animator _animator;

        /// <summary>
        /// Looked up once on first use and cached; both accessors search again only while the
        /// cached reference is null.
        /// </summary>
        private Character character
        {
            get
            {
                if (_character == null)
                    _character = GetComponent<Character>();
                return _character;
            }
        }

        private Animator animator
        {
            get
            {
                if (_animator == null)
                    _animator = GetComponentInChildren<Animator>();
                return _animator;
            }
        }

        public void setDead(bool isDead)
        {
            animator.SetBool("Die", isDead);
        }

        public void setGetup(bool getup)
        {
            animator.SetBool("Getup", getup);
        }

        public enum AnimationExitEvent { OnStart, OnNoTransitionOrFullyFinished, OnFinished, OnTwoPartAnimationFinished, None };

        /// <summary>
        /// Keyed by Animator.StringToHash of the animation name. Each Play replaces the entry for
        /// that key, so only the latest callback per animation is kept, null included.
        /// </summary>
        public Dictionary<int, Action<AnimationExitEvent>> OnAnimationFinished = new Dictionary<int, Action<AnimationExitEvent>>();

        private bool running = false;

        private void Update()
        {
            // While Run drives VelocityZ, the velocity feed is skipped so it does not overwrite
            // the value Run set.
            if (!running)
            {
                animator.SetFloat("VelocityX", GetVelocity().x);
                animator.SetFloat("VelocityZ", GetVelocity().z);
            }
        }

        public void Run(float value = 1.0f)
        {
            // Any value above zero counts as running; for example, Run(0.5f) holds VelocityZ at
            // 0.5, and Run(0) hands VelocityZ back to Update.
            running = value > 0.0f;
            animator.SetFloat("VelocityZ", value);
        }

        public void Turn(bool left = true, bool turn = true)
        {
            animator.SetBool(left ? Character.Animations.TurnLeft.ToString() : Character.Animations.TurnRight.ToString(), turn);
        }

        private Vector3 GetVelocity()
        {
            // InverseTransformDirection turns the agent's world velocity into this object's axes,
            // so z is forward speed and x is sideways speed.
            return transform.InverseTransformDirection(character.controls.GetVelocity());
        }

        public void Play(Character.Animations animation, Action<AnimationExitEvent> OnDonePlaying = null, bool resetTriggers = true)
        {
            // Run, Walk and Standing are bool parameters that stay set; every other animation is a
            // one-shot trigger.
            if (animation == Character.Animations.Run || animation == Character.Animations.Walk || animation == Character.Animations.Standing)
            {
                animator.SetBool(animation.ToString(), true);
            }
            else
            {
                // Clearing pending triggers keeps one that was set earlier but not yet consumed
                // from firing after this one.
                if (resetTriggers) Reset();
                animator.SetTrigger(animation.ToString());
            }

            int hash = Animator.StringToHash(animation.ToString());
            if (!OnAnimationFinished.ContainsKey(hash))
            {
                OnAnimationFinished.Add(hash, OnDonePlaying);
            }
            else
            {
                OnAnimationFinished[hash] = OnDonePlaying;
            }
        }

        internal void SetExpression(Expressions expression)
        {
            animator.SetInteger("Expression", (int)expression);
        }

        private void Reset()
        {
            foreach (string anim in System.Enum.GetNames(typeof(Character.Animations)))
            {
                // Standing is handled as a bool through SetStanding, and None is skipped as well,
                // so neither gets ResetTrigger.
                if (anim == Character.Animations.Standing.ToString() || anim == Character.Animations.None.ToString())
                    continue;
                animator.ResetTrigger(anim);
            }
        }

        public void StopPlayingAnimation()
        {
            // Fires Idle and clears both movement bools, so the Animator leaves Run or Walk.
            animator.SetTrigger(Character.Animations.Idle.ToString());
            animator.SetBool(Character.Animations.Run.ToString(), false);
            animator.SetBool(Character.Animations.Walk.ToString(), false);
        }

        internal bool IsStanding()
        {
            return animator.GetBool(Character.Animations.Standing.ToString());
        }

        internal void SetStanding(bool value)
        {
            animator.SetBool(Character.Animations.Standing.ToString(), value);
        }
    }
}
