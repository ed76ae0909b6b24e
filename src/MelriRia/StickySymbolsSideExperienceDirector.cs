/*
 * Gathers every sticky-symbol entry attached to the spin's result symbols and wraps them in a
 * StickySymbolsSideExperienceWin for display, or returns null when there are none. Any entry that
 * carries a win amount sets the spin's big-win type to NONE.
 */
using System.Collections.Generic;

namespace MelriRia
{
	public class StickySymbolsSideExperienceDirector : ISideExperienceDirector {

		ReelSystem _reelSystem;

		public StickySymbolsSideExperienceDirector (ReelSystem reelSystem)
		{
			_reelSystem = reelSystem;
		}

		public IWin getExperienceWin (ISpinResult spinResult)
		{
			List<ResultSymbolData> symbols = spinResult.resultSet.actualSymbolsArray.getResultSymbolsList();

            List<StickySymbolsSideExperienceSymbolData> stickySymbolData = new List<StickySymbolsSideExperienceSymbolData>();

            foreach (var symbol in symbols) {

            	foreach (var sideExperience in symbol.sideExperiences) { 

            		if(sideExperience.type == SideExperienceDataType.STICKY_SYMBOLS_EXPERIENCE) {

            			StickySymbolsSideExperienceSymbolData data = sideExperience as StickySymbolsSideExperienceSymbolData;
            			stickySymbolData.Add(data);

                        if(data.winAmount > 0) {

                            spinResult.bigWinType = MelriRia.BIG_WIN_TYPE.NONE;

                        }
                    }
                }
            }

            if (stickySymbolData.Count > 0) {
                // The win amount passed in is spinResult.sideExperincesWins, not the sum of the
                // entries' winAmount values.
                return new StickySymbolsSideExperienceWin(spinResult.sideExperincesWins, stickySymbolData, _reelSystem);
            }

            return null;
		}

		public IWin getExperienceWinAfterLines (ISpinResult spinResult)
		{
			return null;
		}
	}
}
