namespace Renlavex.Actions
{
    using Renlavex.Controls;
    using Renlavex.Entities;
    using Renlavex.Extensions;
    using System;

    /// <summary>
    /// This action prevents the user from using keys to
    /// control an already focused character
    /// </summary>
    /// <seealso cref="Renlavex.Actions.Subaction" />
    public class DisableTargetInput : Subaction
    {
        /// <summary>
        /// The character
        /// </summary>
        private Character character;
        private UnityEngine.GameObject characterObj;

        /// <summary>
        /// Gets the name of the subaction
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public override string Name => "DisableTargetInput";

        /// <summary>
        /// Gets the count of action arguments
        /// </summary>
        /// <value>
        /// The count of action arguments.
        /// </value>
        public override int ArgumentCount => 0;

        /// <summary>
        /// Initializes a new instance of the <see cref="DisableTargetInput"/> class.
        /// </summary>
        /// <param name="arguments">The arguments.</param>
        [Arguments(typeof(Entity))]
        public DisableTargetInput(params string[] arguments) : base(arguments) { }

        /// <summary>
        /// Called when [start].
        /// </summary>
        protected override void OnStart()
        {
            // Input is disabled only when this character is the camera's current target; otherwise
            // nothing changes, and the action succeeds either way.
            this.character = Place.Find(this.Arguments[0])?.Character();
            if (this.character)
            {
                if (CameraControl.Target != null && CameraControl.Target.Equals(this.character)) Controls.Input.isEnabled = false;
            }
            Succeed();
        }
        
        /// <summary>
        /// Called when [stop].
        /// </summary>
        protected override void OnStop()
        {
            // Stopping enables input again, and again only if the character is still the camera
            // target at that moment.
            if (this.character)
            {
                if (CameraControl.Target != null && CameraControl.Target.Equals(this.character)) Controls.Input.isEnabled = true;
            }
        }
    }
}
