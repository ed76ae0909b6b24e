/*
 * Declares two enums naming side features, one for win kinds and one for experience data, whose
 * values are fixed explicitly.
 */
namespace MelriRia
{
    /// <summary>
    /// Values are implicit, 0 to 12 in order, so inserting a member renumbers every later one;
    /// RESPIN_WIN is 12.
    /// </summary>
    public enum SIDE_WIN_TYPE
    {
        PUZZLE_WIN,
        WILD_DRAGON_WIN,
        SYMBOL_SIDEBAR_WIN,
        COIN_RAIN_WIN,
        EXPANDED_WILDS_WIN,
        MULTIPLIER_WILDS_WIN,
        SCATTER_CHANGE_REEL_WIN,
        MATCH_ANY_WIN,
        GENIE_WIN,
        ALLWAYS_WILD_WIN,
        STICKY_SYMBOLS_WIN,
		SYMBOL_SWAPPING_WIN,
        RESPIN_WIN
    }

    public enum SideExperienceDataType
    {
        PUZZLE_EXPERIENCE = 0,
        WILD_DRAGON_EXPERIENCE = 1,
        SYMBOL_SIDE_BAR_EXPERIENCE = 2,
        COIN_RAIN = 3,
        EXPANDED_WILD_EXPERIENCE = 4,
        /// <summary>
        /// These two entries have no win-type counterpart, so each later value sits two above its
        /// win-type match, e.g. RESPIN_EXPERIENCE is 14.
        /// </summary>
        CASCADE_MACHINE = 5,
        BURSTING_MACHINE = 6,
        WILD_MULTIPLIER_EXPERIENCE = 7,
        SCATTER_CHANGE_REEL_EXPERIENCE = 8,
        MATCH_ANY_EXPERIENCE = 9,
        GENIE_SIDE_EXPERIENCE = 10,
        ALL_WAYS_WILD_EXPERIENCE = 11,
        STICKY_SYMBOLS_EXPERIENCE = 12,
        SYMBOL_SWAPPING_EXPERIENCE = 13,
        RESPIN_EXPERIENCE = 14,

    }
}
