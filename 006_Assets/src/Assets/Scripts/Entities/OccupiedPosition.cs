using UnityEngine;

namespace Renlavex.Entities
{
    /// <summary>
    /// A spot that one entity at a time can occupy (a seat for a character, a spot on a surface for an item).
    /// </summary>
    public abstract class OccupiedPosition<T> : MonoBehaviour where T : Entity
    {
        protected T occupant;

        /// <summary>
        /// The spot is free, or already held by this entity, or its occupant has left it.
        /// </summary>
        public bool CanOccupy(T entity)
        {
            return occupant == null || occupant == entity || ((IPlaceable<T>)occupant).GetOccupiedPosition() != this;
        }

        public virtual void Occupy(T entity)
        {
            occupant = entity;
        }

        public void FreePosition()
        {
            occupant = null;
        }
    }
}
