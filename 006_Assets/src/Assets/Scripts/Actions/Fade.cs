using UnityEngine;
using Renlavex.UI;

namespace Renlavex.Actions
{
    /// <summary>
    /// Fades the screen (UIManager.fadeScreen) towards an opacity over a second.
    /// </summary>
    public abstract class Fade : Action
    {
        /// <summary>
        /// Every fade lasts one second, even when it starts from an alpha already at or near the
        /// target.
        /// </summary>
        private const float duration = 1f;
        private CanvasGroup screen;
        private float from;
        private float start;

        protected abstract float target { get; }
        public override int ArgumentCount => 0;

        public Fade() : base() { }

        protected override void OnStart()
        {
            screen = UIManager.fadeScreen.GetComponent<CanvasGroup>();
            // Starts from the current alpha, which OnStop restores if the fade is interrupted.
            from = screen.alpha;
            start = Time.time;
        }

        protected override void OnUpdate()
        {
            // t is clamped to 0..1. Half a second into a fade from 1 to 0, alpha is 0.5.
            float t = Mathf.Clamp01((Time.time - start) / duration);
            screen.alpha = Mathf.Lerp(from, target, t);
            if (t >= 1) Succeed();
        }

        protected override void OnStop()
        {
            screen.alpha = from;
        }
    }

    /// <summary>
    /// Fades the screen in from black.
    /// </summary>
    public class FadeIn : Fade
    {
        public override string Name => "FadeIn";
        protected override float target => 0;
    }

    /// <summary>
    /// Fades the screen out to black.
    /// </summary>
    public class FadeOut : Fade
    {
        public override string Name => "FadeOut";
        protected override float target => 1;
    }
}
