/*
 * Collects every symbol-swapping tag from the spin's result symbols into one list and wraps it in
 * a SymbolSwappingSideExperienceWin. It returns null when no cell carries a tag, and
 * getExperienceWinAfterLines always returns null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class SymbolSwappingSideExperienceDirector : ISideExperienceDirector
    {
        public IWin getExperienceWin(ISpinResult spinResult)
        {
            List<ResultSymbolData> resultSymbols = spinResult.resultSet.actualSymbolsArray.getResultSymbolsList();
            List<SymbolSwappingSideExperienceSymbolData> symbolSwappingSideExperienceDatas = new List<SymbolSwappingSideExperienceSymbolData>();
            foreach (ResultSymbolData symbolData in resultSymbols)
            {
                foreach (ISideExperienceSymbolData sideExperienceData in symbolData.sideExperiences)
                {
                    if (sideExperienceData.type == SideExperienceDataType.SYMBOL_SWAPPING_EXPERIENCE)
                    {
                        // The cast relies on this type value being reported only by
                        // SymbolSwappingSideExperienceSymbolData.
                        SymbolSwappingSideExperienceSymbolData data =
                            (SymbolSwappingSideExperienceSymbolData) sideExperienceData;
                        symbolSwappingSideExperienceDatas.Add(data);
                    }
                }
            }
            if (symbolSwappingSideExperienceDatas.Count > 0)
            {
                // The amount is taken from spinResult.sideExperincesWins. The experience's own
                // getReward returns 0.
                return new SymbolSwappingSideExperienceWin(spinResult.sideExperincesWins,
                    symbolSwappingSideExperienceDatas);
            }
            return null;
        }

        public IWin getExperienceWinAfterLines(ISpinResult spinResult)
        {
            return null;
        }
    }
}
