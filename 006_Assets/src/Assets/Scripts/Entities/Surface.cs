/*
 * Furniture that exposes SurfacePosition slots for items; if the serialized list is empty at
 * validation, it is filled from child components.
 */
using Renlavex.Actions;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Renlavex.Entities
{
    public class Surface : Furniture, IOccupiable<SurfacePosition, Item>
    {
        [SerializeField]
        private List<SurfacePosition> positions = null;

        public new void OnValidate()
        {
            base.OnValidate();

            // Fills only an empty list, so slots set in the inspector are kept.
            if (positions.Count == 0)
                positions = GetComponentsInChildren<SurfacePosition>()?.ToList();
        }

        public List<SurfacePosition> Positions 
        { 
            get
            {
                return positions;
            }
        }

        public SurfacePosition GetPosition(Transform transform = null)
        {
            // Without a transform the first slot is returned; otherwise it returns the slot whose
            // ground-level positions contain that transform, or null.
            if (transform == null)
                return Positions.FirstOrDefault();
            else
                return Positions.FirstOrDefault(z => z.groundLevelPositions != null &&
                z.groundLevelPositions.Length > 0 &&
                z.groundLevelPositions.FirstOrDefault(x => x.Equals(transform)));
        }
    }
}
