namespace Renlavex.Actions
{
    using Renlavex.Entities;
    using Renlavex.Extensions;
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// This class makes the target character walks to a specific position, walking through walls
    /// </summary>
    /// <seealso cref="Renlavex.Actions.Subaction" />
    public class WalkThrough : Subaction
    {
        /// <summary>
        /// The target character
        /// </summary>
        private Character character;

        /// <summary>
        /// The destination
        /// </summary>
        private Transform destination;

        /// <summary>
        /// The start position of the character
        /// </summary>
        private Vector3 start;

        /// <summary>
        /// The end position
        /// </summary>
        private Vector3 dest;

        /// <summary>
        /// Gets the name of the subaction
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public override string Name => "WalkThrough";

        /// <summary>
        /// Gets the count of action arguments
        /// </summary>
        /// <value>
        /// The count of action arguments.
        /// </value>
        public override int ArgumentCount => 2;

        /// <summary>
        /// The walking speed
        /// </summary>
        private float speed = 2;

        /// <summary>
        /// Initializes a new instance of the <see cref="WalkThrough"/> class.
        /// </summary>
        /// <param name="arguments">The arguments.</param>
        [Arguments(typeof(Character))]
        public WalkThrough(params string[] arguments) : base(arguments)
        {
        }

        /// <summary>
        /// Called when [start].
        /// </summary>
        protected override void OnStart()
        {
            this.character = Place.Find(this.Arguments[0]).Character();
            this.destination = Place.Find(this.Arguments[1]).transform;
            // The destination is read once at start; if the target moves later, the character
            // still walks to the old spot.
            this.dest = this.destination.transform.position;
            this.start = this.character.transform.position;
            this.character.Animate(Character.Animations.Run);
            // The character faces the destination once here and is not re-aimed while moving.
            this.character.transform.LookAt(this.dest);
            // All colliders of the character are turned off so it can pass through walls; succeed,
            // fail and stop each turn them back on.
            this.character.GetComponentsInChildren<Collider>().ToList().ForEach(z => z.enabled = false);
            // The speed from the character's controls replaces the default of 2 before the first
            // update.
            speed = this.character.controls.GetSpeed();
        }
        
        /// <summary>
        /// Called upon every frame
        /// </summary>
        protected override void OnUpdate()
        {
            // At speed 2 and a 0.02 second frame the character moves 0.04 units this frame.
            float step = Time.deltaTime * speed;
            this.character.transform.position = Vector3.MoveTowards(character.transform.position, dest, step);
            // A squared distance under 0.1 means the character is within about 0.32 units of the
            // destination.
            if (Vector3.SqrMagnitude(dest - character.transform.position) < 0.1f)
            {
                Succeed();
            }
        }

        /// <summary>
        /// Called when [fail].
        /// </summary>
        protected override void OnFail()
        {
            // Restores the colliders and stops the run animation, the same as on success and stop.
            this.character.GetComponentsInChildren<Collider>().ToList().ForEach(z => z.enabled = true);
            this.character.animation.StopPlayingAnimation();
        }

        /// <summary>
        /// Called when [succeed].
        /// </summary>
        protected override void OnSucceed()
        {
            this.character.GetComponentsInChildren<Collider>().ToList().ForEach(z => z.enabled = true);
            this.character.animation.StopPlayingAnimation();
        }

        /// <summary>
        /// Called when [stop].
        /// </summary>
        protected override void OnStop()
        {
            this.character.GetComponentsInChildren<Collider>().ToList().ForEach(z => z.enabled = true);
            this.character.animation.StopPlayingAnimation();
        }
    }
}
