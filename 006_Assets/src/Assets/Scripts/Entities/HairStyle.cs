/*
 * Sixteen hair styles, numbered from zero in declaration order, so BALD is the default value and
 * SHAVED is fifteen.
 */
using UnityEngine;

namespace Renlavex.Entities
{
    public enum HairStyles
    {
        BALD,
        BUN,
        STRAIGHT,
        SHORT,
        SHORT_BEARD,
        SHORT_FULL,
        LONG,
        SPIKY,
        PONYTAIL,
        MAGE,
        MAGE_BEARD,
        MAGE_FULL,
        MUSKETEER,
        MUSKETEER_BEARD,
        MUSKETEER_FULL,
        SHAVED
    }
}
