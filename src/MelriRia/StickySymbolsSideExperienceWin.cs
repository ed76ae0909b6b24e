/*
 * Side-experience win holding a fixed amount, the sticky symbol records of one spin, and the reel
 * system the displayer animates them on.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class StickySymbolsSideExperienceWin : ISideExperienceWin
	{

		long _winAmount;

		List<StickySymbolsSideExperienceSymbolData> _symbolsSideExperienceData;

        public ReelSystem reelSystem;

        public StickySymbolsSideExperienceWin(long winAmount, List<StickySymbolsSideExperienceSymbolData> symbolsSideExperienceData, ReelSystem reelSystem)
		{

            this.reelSystem = reelSystem;
			_winAmount = winAmount;
			_symbolsSideExperienceData = symbolsSideExperienceData;
		}

		public SIDE_WIN_TYPE getSideWinType()
		{
			return SIDE_WIN_TYPE.STICKY_SYMBOLS_WIN;
		}

		public WIN_TYPE getWinType()
		{
			return WIN_TYPE.SIDE_EXPERIENCE;
		}

		public long getWinAmount()
		{
			return _winAmount;
		}

		public List<StickySymbolsSideExperienceSymbolData> getSymbolsSideExperienceData()
		{
			// Returns a new list on each call, so callers can change it without changing the win's
			// own list; the records in it are shared.
			return new List<StickySymbolsSideExperienceSymbolData>(_symbolsSideExperienceData);
		}
	}
}
