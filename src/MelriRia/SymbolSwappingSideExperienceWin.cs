/*
 * Holds a win amount and the swap tags for one spin. It identifies itself as a side-experience win
 * of the symbol-swapping kind, which is what the displayer checks before running the animation.
 */
using System.Collections.Generic;

namespace MelriRia
{
    public class SymbolSwappingSideExperienceWin : ISideExperienceWin, IWin
    {
        private long winAmount;
        private List<SymbolSwappingSideExperienceSymbolData> symbolsSideExperienceData;
        public SymbolSwappingSideExperienceWin(long winAmount, List<SymbolSwappingSideExperienceSymbolData> symbolsSideExperienceData)
        {
            this.winAmount = winAmount;
            this.symbolsSideExperienceData = symbolsSideExperienceData;
        }


        public SIDE_WIN_TYPE getSideWinType()
        {
            return SIDE_WIN_TYPE.SYMBOL_SWAPPING_WIN;
        }

        public WIN_TYPE getWinType()
        {
            return WIN_TYPE.SIDE_EXPERIENCE;
        }

        public long getWinAmount()
        {
            return winAmount;
        }

        public List<SymbolSwappingSideExperienceSymbolData> getSymbolsSideExperienceData()
        {
            // Each call returns a new list, so callers cannot change the stored one, but the tag
            // objects inside are shared.
            return new List<SymbolSwappingSideExperienceSymbolData>(symbolsSideExperienceData);
        }
    }
}
