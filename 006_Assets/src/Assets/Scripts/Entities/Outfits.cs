/*
 * Thirteen outfit kinds numbered from zero, so BEGGAR is the default value.
 */
namespace Renlavex.Entities
{
    public enum Outfits
    {
        BEGGAR,
        PEASANT,
        HEAVYARMOUR,
        LIGHTARMOUR,
        NAKED,
        NOBLE,
        MERCHANT,
        PRIEST,
        QUEEN,
        KING,
        WITCH,
        WARLOCK,
        BANDIT
    }
}
