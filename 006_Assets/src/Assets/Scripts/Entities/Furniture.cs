using UnityEngine;
using Renlavex.Actions;
using Renlavex.Entities;
using Renlavex.Extensions;

// In Renlavex itself: both Renlavex.Entities (Portal, Surface, Seat) and Renlavex.Actions (Bash) name it unqualified.
namespace Renlavex
{
    /// <summary>
    /// An entity that can be opened and closed (doors, chests), hidden and shown, sat on or put things on.
    /// </summary>
    public class Furniture : Entity
    {
        [SerializeField] private Animator animator;
        public Character.Animations agentOpenAnimation = Character.Animations.None;
        public Character.Animations agentCloseAnimation = Character.Animations.None;

        public void OnValidate()
        {
            animator = GetComponentInChildren<Animator>();
        }

        public bool HasAnimation
        {
            get { return animator != null; }
        }

        public bool RequiresAgentToOpen
        {
            get { return agentOpenAnimation != Character.Animations.None; }
        }

        public bool RequiresAgentToClose
        {
            get { return agentCloseAnimation != Character.Animations.None; }
        }

        /// <summary>
        /// Plays the opening animation; returns its length in seconds. The animation's event calls onFinished.
        /// </summary>
        public double Open(System.Action onFinished = null)
        {
            return Play(FurnitureAnimation.Animation.Open.ToString(), onFinished);
        }

        public double Close(System.Action onFinished = null)
        {
            return Play(FurnitureAnimation.Animation.Close.ToString(), onFinished);
        }

        private double Play(string state, System.Action onFinished)
        {
            var animationEvent = GetComponentInChildren<ActionEvent>(true);
            if (animationEvent) animationEvent.action = onFinished;
            animator.Play(state, -1, 0);
            return animator.ClipLength(state);
        }

        public void Hide()
        {
            Visible(false);
        }

        public void Show()
        {
            Visible(true);
        }

        private void Visible(bool visible)
        {
            foreach (Renderer renderer in GetComponentsInChildren<Renderer>(true)) renderer.enabled = visible;
            foreach (Collider collider in GetComponentsInChildren<Collider>(true)) collider.enabled = visible;
        }
    }
}
