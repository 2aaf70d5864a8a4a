namespace Renlavex.Subactions
{
    /// <summary>
    /// A subaction that locks the entities it uses (<see cref="Renlavex.Actions.Locks"/> keeps it as their owner).
    /// </summary>
    public interface IUsing
    {
    }
}
