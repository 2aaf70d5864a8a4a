namespace Renlavex.Actions
{
    using Renlavex.Entities;
    using Renlavex.Extensions;
    using System;
    using UnityEngine;

    /// <summary>
    /// This subsequence checks whether the seat is valid or not
    /// </summary>
    /// <seealso cref="Renlavex.Actions.Action" />
    /// <seealso cref="Renlavex.Actions.Subaction" />
    public class CheckSeat : Subaction
    {
        /// <summary>
        /// Get name of the action
        /// </summary>
        /// <value>
        /// The name of the action.
        /// </value>
        public override string Name => "CheckSeat";

        /// <summary>
        /// Gets a number representing how many arguments an action can have
        /// </summary>
        /// <value>
        /// The argument count.
        /// </value>
        public override int ArgumentCount => 2;

        /// <summary>
        /// Initializes a new instance of the <see cref="CheckSeat"/> class.
        /// </summary>
        [Arguments(typeof(Character), typeof(Seat))]
        public CheckSeat(params string[] args) : base(args) { }

        /// <summary>
        /// Called when action starts
        /// </summary>
        protected override void OnStart()
        {
            // The second argument may name a Seat or a single SeatPosition; when a Seat is present
            // its default position always wins.
            var character = Place.Find(this.Arguments[0]).Character();
            var obj = Place.Find(this.Arguments[1]);
            var seat = obj.GetComponent<Seat>();
            var position = obj.GetComponent<SeatPosition>();

            if (seat)
            {
                position = seat.GetPosition(seat.DefaultPosition);
            }
            
            // The check also claims the seat: a free position is occupied for the character before
            // succeeding.
            if (position.CanOccupy(character))
            {
                position.Occupy(character);
                Succeed();
            }
            else
            {
                // Fails when the position cannot be occupied by this character.
                Fail("The chair is already occupied by another entity");
            }
        }

    }
}
