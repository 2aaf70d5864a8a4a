/*
 * Lists twenty lowercase effect names with no explicit values, so they are numbered from zero:
 * heartbroken is the default and blood is nineteen.
 */
using UnityEngine;

namespace Assets.Scripts.Entities
{
    public enum Effects
    {
        heartbroken,
        heart,
        death,
        poof,
        diamond,
        explosion,
        aura,
        resurrection,
        skulls,
        magic,
        brew,
        force,
        flame,
        campfire,
        blackflame,
        spiralflame,
        wildfire,
        smallwildfire,
        poison,
        blood
    }
}
