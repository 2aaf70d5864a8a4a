/*
 * Contract for objects that hold a list of positions of type T, each an OccupiedPosition of entity
 * type E, and pick one for a transform.
 */
using UnityEngine;
using System.Collections.Generic;
using Renlavex.Actions;
using Assets.Scripts.Entities;

namespace Renlavex.Entities
{
    public interface
        IOccupiable<T, E>
        where T : OccupiedPosition<E>
        where E : Entity
    {
        List<T> Positions { get; }
        T GetPosition(Transform transform);
    }
}
