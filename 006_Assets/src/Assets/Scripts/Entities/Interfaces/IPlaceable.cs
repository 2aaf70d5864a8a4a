/*
 * Contract with one method that returns an OccupiedPosition typed by entity T.
 */
namespace Renlavex.Entities
{
    public interface
        IPlaceable<T>
        where T : Entity
    {
        OccupiedPosition<T> GetOccupiedPosition();
    }
}
