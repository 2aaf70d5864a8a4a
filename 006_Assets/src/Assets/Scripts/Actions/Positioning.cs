namespace Renlavex.Actions
{
    using Entities;
    using Renlavex.Extensions;
    using System;
    using UnityEngine;
    using UI;

    /// <summary>
    /// This subsequence handles positioning of entities
    /// </summary>
    /// <seealso cref="Renlavex.Actions.Subaction" />
    public class Positioning : Subaction
    {
        /// <summary>
        /// The positioning process
        /// </summary>
        private PositionObject positioning;

        /// <summary>
        /// The name of the object
        /// </summary>
        private string name;

        /// <summary>
        /// The position it would go to
        /// </summary>
        private string position;

        /// <summary>
        /// The target object
        /// </summary>
        private GameObject target;

        /// <summary>
        /// The original place
        /// </summary>
        private GameObject originalPlace;

        /// <summary>
        /// The original position
        /// </summary>
        private Vector3 originalPosition;

        /// <summary>
        /// Occurs when [place has changed].
        /// </summary>
        internal static event Action<Character> PlaceHasChanged;

        /// <summary>
        /// Gets the name of the subaction
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public override string Name => "Positioning";

        /// <summary>
        /// Gets the count of action arguments
        /// </summary>
        /// <value>
        /// The count of action arguments.
        /// </value>
        public override int ArgumentCount => 1;

        /// <summary>
        /// The hand to use, default is left
        /// </summary>
        private string hand = "left";

        /// <summary>
        /// Initializes a new instance of the <see cref="Positioning"/> class.
        /// </summary>
        /// <param name="arguments">The arguments.</param>
        [Arguments(typeof(Entity),typeof(Optional<IPosition>))]
        public Positioning(params string[] arguments) : base(arguments)
        {
            // Arguments are the entity name, an optional destination and an optional hand that
            // defaults to "left".
            this.name = arguments[0];
            if (arguments.Length > 1) this.position = arguments[1];
            if (arguments.Length > 2) this.hand = arguments[2];
        }


        /// <summary>
        /// Called when [start].
        /// </summary>
        protected override void OnStart()
        {
            this.target = Place.Find(this.name);
            // The origin must be recorded before PositionObject moves the target, since OnStop
            // restores from it.
            this.SetOrigin();
            this.positioning = new PositionObject(this.target, this.FindDestination(), this.hand);
            this.positioning.Handle();

            //used for event completion manager
            if (target.Character()) PlaceHasChanged?.Invoke(this.target.Character());
            // The move is handled within start, so the action succeeds in the same call.
            Succeed();
        }

        /// <summary>
        /// Finds the destination.
        /// </summary>
        /// <returns>Target game object</returns>
        private GameObject FindDestination()
        {
            GameObject dest = null;
            // Without a destination argument the destination passed on is null.
            if (this.position != null) dest = Place.Find(this.position);
            return dest;
        }


        /// <summary>
        /// Sets the origin.
        /// </summary>
        private void SetOrigin()
        {
            // An item in limbo remembers Place.Limbo as its origin; otherwise the entity's current
            // place is used. With neither, the original place stays null and stop restores only
            // the local position.
            if (this.target.GetComponent<Item>() &&
                this.target.GetComponent<Item>().IsInLimbo)
                this.originalPlace = Place.Limbo;
            else if (this.target.Entity().CurrentPlace != null)
                this.originalPlace = this.target.Entity().CurrentPlace.gameObject;
            originalPosition = this.target.transform.localPosition;
        }


        protected override void OnStop()
        {
            // Re-parent before restoring localPosition, because the saved local position is
            // relative to the old parent.
            if(this.originalPlace)
                this.target.transform.SetParent(this.originalPlace.transform);
            this.target.transform.localPosition = this.originalPosition;
            base.OnStop();
        }

        protected override void OnSucceed()
        {
            base.OnSucceed();
        }
    }
}
