namespace Renlavex.Actions
{
    using Renlavex.Controls;
    using Renlavex.Entities;
    using Renlavex.Extensions;
    using Renlavex.Subactions;
    using System;


    /// <summary>
    /// This action enables the user to use keys to
    /// control an already focused character
    /// </summary>
    /// <seealso cref="Renlavex.Actions.Subaction" />
    public class EnableTargetInput : Subaction
    {
        /// <summary>
        /// The character
        /// </summary>
        private Renlavex.Entities.Character character;

        /// <summary>
        /// Gets the name of the subaction
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public override string Name => "EnableTargetInput";

        /// <summary>
        /// Gets the count of action arguments
        /// </summary>
        /// <value>
        /// The count of action arguments.
        /// </value>
        public override int ArgumentCount => 0;

        /// <summary>
        /// Initializes a new instance of the <see cref="EnableTargetInput"/> class.
        /// </summary>
        /// <param name="arguments">The arguments.</param>
        [Arguments(typeof(Entity))]
        public EnableTargetInput (params string[] arguments) : base(arguments) { }

        /// <summary>
        /// Called when [start].
        /// </summary>
        protected override void OnStart()
        {
            // Input is enabled only when this character is the camera's current target; otherwise
            // nothing changes, and the action succeeds either way.
            this.character = Place.Find(this.Arguments[0])?.Character();
            if (this.character)
            {
                if (CameraControl.Target != null && CameraControl.Target.Equals(this.character)) Renlavex.Controls.Input.isEnabled = true;
            }
            Succeed();
        }

        /// <summary>
        /// Called when [stop].
        /// </summary>
        protected override void OnStop()
        {
            // Stopping disables input again, and again only if the character is still the camera
            // target at that moment.
            if (this.character)
            {
                if(CameraControl.Target != null && CameraControl.Target.Equals(this.character)) Renlavex.Controls.Input.isEnabled = false;
            }
        }
    }
}
