/*
 * The win object that carries respin records from the director to the displayer. The fixed win
 * type and side win type route it to the respin displayer, and the after-lines flag selects the
 * popup-only branch there.
 */
using System.Collections.Generic;
using UnityEngine;
namespace MelriRia
{
    public class RespinSideExperienceWin : ISideExperienceWin
    {
        public ReelSystem reelSystem;
        private long winAmount;
        private List<RespinSideExperienceSymbolData> symbolsSideExperienceData;
        private bool isAfterLinesWereShown;

        public RespinSideExperienceWin (
            long winAmount,
            List<RespinSideExperienceSymbolData> symbolsSideExperienceData,
            ReelSystem reelSystem,
            bool isAfterLinesWereShown)
        {
            this.reelSystem = reelSystem;
            this.winAmount = winAmount;
            this.symbolsSideExperienceData = symbolsSideExperienceData;
            this.isAfterLinesWereShown = isAfterLinesWereShown;
        }

        public SIDE_WIN_TYPE getSideWinType ()
        {
            return SIDE_WIN_TYPE.RESPIN_WIN;
        }

        public WIN_TYPE getWinType ()
        {
            return WIN_TYPE.SIDE_EXPERIENCE;
        }

        public long getWinAmount ()
        {
            return this.winAmount;
        }

        public bool getIfWinIsAfterLinesShow ()
        {
            return this.isAfterLinesWereShown;
        }

        public List<RespinSideExperienceSymbolData> getSymbolsSideExperienceData ()
        {
            // Returns a copy of the list, so callers that add or remove entries do not change the
            // stored list; the entries themselves are shared.
            return new List<RespinSideExperienceSymbolData> (this.symbolsSideExperienceData);
        }

    }
}
