/*
 * Furniture whose seat positions are the SeatPosition components found among its children,
 * gathered when Unity validates it and exposed through IOccupiable.
 */
using Renlavex.Actions;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Renlavex.Entities
{
    public class Seat : Furniture, IOccupiable<SeatPosition, Character>
    {
        [SerializeField]
        private List<SeatPosition> positions = null;

        public new void OnValidate()
        {
            base.OnValidate();
            // Rebuilt on every validation, which replaces any list set in the inspector.
            positions = GetComponentsInChildren<SeatPosition>()?.ToList();
        }

        public List<SeatPosition> Positions 
        { 
            get
            {
                return positions;
            }
        }

        /// <summary>
        /// Ignores the transform and returns the first position, or null when the list is empty.
        /// </summary>
        public SeatPosition GetPosition(Transform transform)
        {
            return Positions.FirstOrDefault();
        }
    }
}
