/*
 * Holds the side-bar goal and the per-symbol total-bet multiplier, which default to 750 symbols
 * and 0.01. Parse reads both from a JSON object whose uniqueName equals this type's name. If a
 * matching object lacks either number, Parse logs an error and restores both defaults.
 */
namespace MelriRia
{
	public class SymbolSideBarSideExperienceOdds : ISideExperienceOdds, ISideExperienceOddsDebug
    {
        float _defaultTotalBetModifier;
        public int goal { get; private set; }
        public float totalBetModifier { get; private set; }


        public SymbolSideBarSideExperienceOdds()
        {
            _SetOddsToOriginal();
        }

        void _SetOddsToOriginal()
        {
            goal = 750;
            totalBetModifier = .01f;
        }

        public void Parse(JSONObject jsonObject)
        {
            bool succeeded = true;

            if (jsonObject.hasFieldOfType("uniqueName", JSONObject.Type.STRING))
            {
                // An object with a different uniqueName, or none, changes nothing and is not
                // treated as an error, because succeeded stays true.
                if (string.Equals(jsonObject.GetField("uniqueName").str, getOddsUniqueName()))
                {
                    // GOAL
                    if (jsonObject.hasFieldOfType("goal", JSONObject.Type.NUMBER))
                    {
                        goal = (int)(jsonObject.GetField("goal").n);
                    }
                    else
                    {
                        // The multiplier is still read after a missing goal, but the reset below
                        // then overwrites both values.
                        succeeded = false;
                    }

                    // MULTIPLIER
                    if (jsonObject.hasFieldOfType("totalBetMultiplier", JSONObject.Type.NUMBER))
                    {
                        totalBetModifier = jsonObject.GetField("totalBetMultiplier").f;
                    }
                    else
                    {
                        succeeded = false;
                    }
                }
            }
            if (!succeeded)
            {
                LogManager.sharedManager.LogError("Couldn't Parse Symbol Side Bar Side Experience Odds, Resetting To Default");
                _SetOddsToOriginal();
            }
            _defaultTotalBetModifier = totalBetModifier;
        }

        public string getOddsUniqueName()
        {
            // The name is the enum member's text, which JSON odds must match in uniqueName.
            return SideExperienceDataType.SYMBOL_SIDE_BAR_EXPERIENCE.ToString();
        }

        public SideExperienceDataType getDataType()
        {
            return SideExperienceDataType.SYMBOL_SIDE_BAR_EXPERIENCE;
        }
    }
}
