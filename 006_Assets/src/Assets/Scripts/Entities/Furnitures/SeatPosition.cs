namespace Renlavex.Entities
{
    /// <summary>
    /// A place on a seat (or bed) where one character sits or lies.
    /// </summary>
    public class SeatPosition : OccupiedPosition<Character>
    {
        public override void Occupy(Character character)
        {
            base.Occupy(character);
            character.occupiedPosition = this;
        }

        /// <summary>
        /// Names the position after its seat, as CreatePlace names entities after their place.
        /// </summary>
        internal void UpdateName()
        {
            name = string.Format("{0}.{1}", GetComponentInParent<Seat>().name, name);
        }
    }
}
