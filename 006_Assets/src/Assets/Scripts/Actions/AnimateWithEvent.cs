namespace Renlavex.Actions
{
    using Renlavex.Controls;
    using Renlavex.Extensions;
    using System;
    using UnityEngine;
    using static Renlavex.Entities.Character;

    /// <summary>
    /// This is subsequence that triggers an action 
    /// </summary>
    /// <seealso cref="Renlavex.Actions.Subaction" />
    public class AnimateWithEvent : Subaction
    {
        /// <summary>
        /// Action triggered
        /// </summary>
        private Action action;

        private Entities.Character.Animations animation;
        private string characterName;
        private Entities.Character character;
        private bool animationCompleted = false;

        /// <summary>
        /// Gets the name of the subaction
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public override string Name => "AnimateWithEvent";
        /// <summary>
        /// Gets the count of action arguments
        /// </summary>
        /// <value>
        /// The count of action arguments.
        /// </value>
        public override int ArgumentCount => 3;

        /// <summary>
        /// The timeout amount
        /// </summary>
        private float timeout = 30.0f;

        /// <summary>
        /// The time at which the action times out
        /// </summary>
        private float deadline = 0;

        /// <summary>
        /// Initializes a new instance of the <see cref="AnimateWithEvent"/> class.
        /// </summary>
        /// <param name="characterName">Name of the character.</param>
        /// <param name="animation">The animation.</param>
        /// <param name="action">The action triggered</param>
        [Arguments(typeof(Entities.Character))]
        public AnimateWithEvent(string characterName, Entities.Character.Animations animation, Action action) : base(characterName, animation.ToString(), action.ToString())
        {
            // The nested action is not started here or in OnStart; it starts only from the
            // animation callback.
            this.characterName = characterName;
            this.action = action;
            this.animation = animation;
            this.deadline = 0;
        }

        protected override void OnStart()
        {
            character = Entities.Place.Find(characterName).Character();
            character.Animate(this.animation, HandleEvents, true);
            // The deadline is fixed at start, so the animation and the nested action together must
            // finish within 30 seconds.
            this.deadline = Time.time + this.timeout;
        }

        /// <summary>
        /// OnNoTransitionOrFullyFinished starts the nested action; OnTwoPartAnimationFinished only
        /// marks the animation done. Other exit events are ignored.
        /// </summary>
        private void HandleEvents(CharacterAnimation.AnimationExitEvent animationEvent)
        {
            if (animationEvent == CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished)
            {
                this.action.Start();
            }else if(animationEvent == CharacterAnimation.AnimationExitEvent.OnTwoPartAnimationFinished)
            {
                this.animationCompleted = true;
            }
        }
        


        protected override void OnUpdate()
        {
            if (Status == Status.Running)
            {
                if (timeout > 0 && this.deadline < Time.time)
                {
                    Fail("Action timed out! Possible reasons maybe that the character is sitting, sleeping, or kneeling that prevent them from performing other actions");
                }
                else
                {
                    // A nested action still in Ready, not yet triggered by the animation, matches
                    // no case, so this action simply waits.
                    switch (action.Status)
                    {
                        case Status.Running: action.Update(); break;
                        // Success needs both the nested action to have succeeded and the two-part
                        // animation to have finished; either one alone keeps the action running
                        // until the deadline.
                        case Status.Succeeded: if(this.animationCompleted) Succeed(); break;
                        case Status.Failed: Fail(action.StatusMessage); break;
                    }
                }
            }
        }
        

        protected override void OnStop()
        {
            // Only a running nested action is stopped; the character's animation is left as it is.
            if (action != null &&
                action.Status == Status.Running)
                action.Stop();
        }

    }
}
