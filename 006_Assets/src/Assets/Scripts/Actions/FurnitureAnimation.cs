using Renlavex.Entities;
using UnityEngine;

namespace Renlavex.Actions
{
    /// <summary>
    /// Performs an animation on a furniture object
    /// </summary>
    public class FurnitureAnimation : Subaction
    {
        /// <summary>
        /// Animation to perform
        /// </summary>
        public enum Animation { Open, Close }

        /// <summary>
        /// Furniture targeted
        /// </summary>
        private Furniture furniture;

        /// <summary>
        /// Gets the name of the subaction
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public override string Name => "FurnitureAnimation";

        /// <summary>
        /// Gets the count of action arguments
        /// </summary>
        /// <value>
        /// The count of action arguments.
        /// </value>
        public override int ArgumentCount => 1;

        /// <summary>
        /// Initializes a new instance of the <see cref="FurnitureAnimation"/> class.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="animationType">Type of the animation.</param>
        [Arguments(typeof(Furniture))]
        public FurnitureAnimation(string name, Animation animationType = Animation.Open) : base (name, animationType.ToString())
        {
        }

        /// <summary>
        /// Called when [start].
        /// </summary>
        protected override void OnStart()
        {
            // Opens or closes furniture and waits for the furniture's own completion callback
            // instead of a time-based deadline.
            this.furniture = Place.Find(this.Arguments[0]).GetComponent<Furniture>();
            if (this.furniture.HasAnimation)
            {
                
                // Arguments[1] holds the enum name given in the constructor, so the direction is
                // compared as a string.
                if (this.Arguments[1] == Animation.Open.ToString())
                {
                    // Succeed is passed as the callback, so the action finishes when the furniture
                    // reports its animation done.
                    this.furniture.Open(Succeed);
                }
                else
                {
                    this.furniture.Close(Succeed);
                }
            }
            else
                Succeed();
        }

        /// <summary>
        /// Stopping plays the opposite animation to undo the one requested.
        /// </summary>
        protected override void OnStop()
        {
            if (this.furniture)
                if (this.Arguments[1] == Animation.Open.ToString())
                {
                    this.furniture.Close();
                }
                else
                {
                    this.furniture.Open();
                }
        }
    }
}
