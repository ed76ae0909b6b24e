/*
 * Starts from the machine configuration's swapping values and lets a JSON entry override them.
 * getOddsUniqueName and getDataType both derive from SYMBOL_SWAPPING_EXPERIENCE, so Parse matches
 * entries whose uniqueName is that enum name.
 */
using System.Linq;

namespace MelriRia
{
    /// <summary>
    /// Odds that symbols are swapped after a spin, and weights for swapping 1, 2, ... symbols,
    /// starting from the machine's configuration.
    /// </summary>
    public class SymbolSwappingSideExperienceOdds : ISideExperienceOdds
    {
        public float symbolSwappingOdds;
        public int[] oddsPerNumberOfSymbols = new int[0];
        private SideExperiencesConfiguration configuration;

        public SymbolSwappingSideExperienceOdds(MachineSettings machineSettings)
        {
            configuration = machineSettings.data.sideExperiencesConfiguration;
            _SetOddsToOriginal();
        }

        void _SetOddsToOriginal()
        {
            symbolSwappingOdds = configuration.symbolSwappingOdds;
            // This assigns the configuration's own array, so changing an element of
            // oddsPerNumberOfSymbols changes the configuration too. Parse replaces the array
            // instead of writing into it.
            oddsPerNumberOfSymbols = configuration.symbolSwappingOddsPerNumberOfSymbols;
        }

        /// <summary>
        /// Only an entry whose uniqueName matches is applied. If either field is missing, both
        /// values return to the configured ones; entries with another name leave values untouched.
        /// </summary>
        public void Parse(JSONObject jsonObject)
        {
            bool succeeded = true;

            // An entry without a string uniqueName leaves succeeded true, so it changes nothing
            // and logs nothing.
            if (jsonObject.hasFieldOfType("uniqueName", JSONObject.Type.STRING))
            {
                if (string.Equals(jsonObject.GetField("uniqueName").str, getOddsUniqueName()))
                {
                    if (jsonObject.hasFieldOfType("symbolSwappingOdds", JSONObject.Type.NUMBER))
                    {
                        // If this field parses but the array is missing, the odds set here are
                        // still reset below.
                        symbolSwappingOdds = jsonObject.GetField("symbolSwappingOdds").f;
                    }
                    else
                    {
                        succeeded = false;
                    }

                    if (jsonObject.hasFieldOfType("oddsPerNumberOfSymbols", JSONObject.Type.ARRAY))
                    {
                        // Each number is cut toward zero by the int cast: [3.7, 2] becomes [3, 2].
                        oddsPerNumberOfSymbols = jsonObject.GetField("oddsPerNumberOfSymbols").list.Select(odds => (int)odds.n).ToArray();
                    }
                    else
                    {
                        succeeded = false;
                    }
                }
            }
            if (!succeeded)
            {
                LogManager.sharedManager.LogError("Couldn't Parse Symbol Swapping Side Experience Odds, Resetting To Default");
                _SetOddsToOriginal();
            }
        }

        public string getOddsUniqueName()
        {
            return SideExperienceDataType.SYMBOL_SWAPPING_EXPERIENCE.ToString();
        }

        public SideExperienceDataType getDataType()
        {
            return SideExperienceDataType.SYMBOL_SWAPPING_EXPERIENCE;
        }
    }
}
