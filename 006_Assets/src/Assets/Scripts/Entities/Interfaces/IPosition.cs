namespace Renlavex.Entities
{
    /// <summary>
    /// Something an action can use as a position: a place, an entity or a named position.
    /// </summary>
    public interface IPosition
    {
    }
}
