namespace Renlavex.Actions
{
    using Entities;
    using System;
    using UnityEngine;

    /// <summary>
    /// This class opens a Furniture object
    /// </summary>
    /// <seealso cref="Renlavex.Actions.Action" />
    /// <seealso cref="Renlavex.Actions.Subaction" />
    public class Open : Subaction
    {

        /// <summary>
        /// Furniture to be opened
        /// </summary>
        private Furniture furniture;

        /// <summary>
        /// Gets the name of the subaction
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public override string Name => "Open";

        /// <summary>
        /// Gets the count of action arguments
        /// </summary>
        /// <value>
        /// The count of action arguments.
        /// </value>
        public override int ArgumentCount => 1;
        /// <summary>
        /// Absolute Time.time at which the open animation counts as done; 0 means no deadline has
        /// been set.
        /// </summary>
        private float timeOut = 0f;

        /// <summary>
        /// Initializes a new instance of the <see cref="Open" /> class.
        /// </summary>
        /// <param name="arguments">The arguments.</param>
        [Arguments(typeof(Furniture))]
        public Open(params string[] arguments) : base(arguments) { }

        /// <summary>
        /// Called when [start].
        /// </summary>
        protected override void OnStart()
        {
            this.furniture = Place.Find(this.Arguments[0]).GetComponent<Furniture>();
            if (this.furniture.HasAnimation)
            {
                // Success comes from the callback or from the deadline built from the returned
                // duration, whichever comes first; at Time.time 10 and 1.5 returned, the deadline
                // is 11.5.
                timeOut = Time.time + (float)this.furniture.Open(()=>Succeed());
            }
            else
            {
                Succeed();
            }
        }
        protected override void OnUpdate()
        {
            // The Running check keeps the deadline from calling Succeed again after the callback
            // already did.
            if (Status == Status.Running)
                if (timeOut > 0 && this.timeOut < Time.time)
                {
                    
                    Succeed();
                }
        }


        /// <summary>
        /// Called when [stop].
        /// </summary>
        protected override void OnStop()
        {
            // Stopping undoes the open by closing again, but only for animated furniture.
            if (this.furniture && this.furniture.HasAnimation) this.furniture.Close();
        }
    }
}
