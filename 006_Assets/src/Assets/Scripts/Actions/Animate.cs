namespace Renlavex.Actions
{
    using Entities;
    using Renlavex.Controls;
    using Renlavex.Extensions;
    using UnityEngine;

    /// <summary>
    /// This subsequence performs an animation
    /// </summary>
    public class Animate : Subaction
    {
        /// <summary>
        /// Target character 
        /// </summary>
        private Character character;
        /// <summary>
        /// Target character to perform action
        /// </summary>
        private string characterName;
        /// <summary>
        /// Animation to be performed
        /// </summary>
        private Character.Animations animation;
        /// <summary>
        /// Callback event given when exiting the animation state
        /// </summary>
        private CharacterAnimation.AnimationExitEvent exitEvent;

        /// <summary>
        /// Gets the name of the subaction
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public override string Name => "Animate";

        /// <summary>
        /// Gets the count of action arguments
        /// </summary>
        /// <value>
        /// The count of action arguments.
        /// </value>
        public override int ArgumentCount => 2;

        /// <summary>
        /// The timeout amount
        /// </summary>
        private float timeout = 30.0f;

        /// <summary>
        /// The time at which the action times out
        /// </summary>
        private float deadline = 0;

        /// <summary>
        /// Initializes a new instance of the <see cref="Animate"/> class.
        /// </summary>
        /// <param name="character">The character.</param>
        /// <param name="animation">The animation.</param>
        /// <param name="exitEvent">The animation exit event that completes the action</param>
        [Arguments(typeof(Character))]
        public Animate(string character, Character.Animations animation = Character.Animations.Idle, CharacterAnimation.AnimationExitEvent exitEvent = CharacterAnimation.AnimationExitEvent.OnNoTransitionOrFullyFinished) : base(character, animation.ToString())
        {
            this.characterName = character;
            this.animation = animation;
            this.exitEvent = exitEvent;
            this.deadline = 0;

            // Getup and Die change the character's state here in the constructor, before the
            // action starts, so just building this action already affects the character.
            if (animation == Character.Animations.Getup)
            {
                Place.Find(Arguments[0]).Character().Standing = true;
                Place.Find(Arguments[0]).Character().animation.setDead(false);
                Place.Find(Arguments[0]).Character().animation.setGetup(true);
            }
            if (animation == Character.Animations.Die)
            {
                Place.Find(Arguments[0]).Character().animation.setDead(true);
            }
        }

        protected override void OnStart()
        {
            this.character = Place.Find(this.characterName).Character();
   
            // With exit event None the action does not wait for the animation and succeeds at
            // once; otherwise it waits for the matching exit callback or the deadline.
            switch (this.exitEvent)
            {
                case CharacterAnimation.AnimationExitEvent.None:
                    this.character.Animate(this.animation,null,true);
                    this.Succeed(); break;
                default:
                    this.character.Animate(this.animation, e => Event(e),true);
                    // The deadline is absolute; started at Time.time 12.5 with the default 30
                    // second timeout, it fails once Time.time passes 42.5.
                    this.deadline = Time.time + this.timeout; break;
            }
        }

        protected override void OnUpdate()
        {
            if (Status == Status.Running)
            {
                // Only checked while running; a timeout of 0 or less turns the check off.
                if (timeout > 0 && this.deadline < Time.time)
                {
                    Fail("Action timed out! Possible reasons maybe that the character is sitting, sleeping, or kneeling that prevent them from performing other actions");
                }
            }
        }

        private void Event(CharacterAnimation.AnimationExitEvent exit)
        {
            // Callbacks for other exit events, or ones arriving after the action has stopped
            // running, are ignored.
            if (exit == this.exitEvent && Status == Status.Running)
                Succeed();
        }

        protected override void OnStop()
        {
            this.character.animation.StopPlayingAnimation();
            this.character = Place.Find(characterName).Character();
            // After a Die animation is stopped the eyes are closed, so the character stays in the
            // dead look.
            if (this.animation == Character.Animations.Die)
            {
                var customization = character.GetComponentInChildren<Customization>();
                customization.closeEyes();
            }
        }


    }


}
