/*
 * Turns respin data attached to a spin's symbols into a displayable win. Both public entry points
 * scan each symbol's side experience list and collect the RESPIN_EXPERIENCE entries. If any are
 * found, they are wrapped with the spin's side experience win amount, the reel system, and a flag
 * saying whether the win is shown after line wins; otherwise the result is null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
    public class RespinSideExperienceDirector : ISideExperienceDirector
    {
        private ReelSystem reelSystem;

        public RespinSideExperienceDirector(ReelSystem reelSystem)
        {
            this.reelSystem = reelSystem;
        }

        public IWin getExperienceWin(ISpinResult spinResult)
        {
            return makeWinFromWinExperience(spinResult, false);
        }

        public IWin getExperienceWinAfterLines(ISpinResult spinResult)
        {
            return makeWinFromWinExperience(spinResult, true);
        }

        private IWin makeWinFromWinExperience(ISpinResult spinResult,bool shouldDisplayAfterLines)
        {
            // A flat list of every symbol in the result, so the column and row are not needed to
            // find the data.
            List<ResultSymbolData> symbolsDataList = spinResult.resultSet.actualSymbolsArray.getResultSymbolsList();

            List<RespinSideExperienceSymbolData> specialSymbolsList = new List<RespinSideExperienceSymbolData> ();

            foreach (ResultSymbolData symbol in symbolsDataList)
            {
                foreach (ISideExperienceSymbolData sideExperienceSymbol in symbol.sideExperiences)
                {

                    switch (sideExperienceSymbol.type)
                    {

                        case SideExperienceDataType.RESPIN_EXPERIENCE:
                            // The cast is valid because only RespinSideExperienceSymbolData
                            // reports this type in this code.
                            RespinSideExperienceSymbolData defaultSideExperienceSymbol = 
                                (RespinSideExperienceSymbolData)sideExperienceSymbol;
                            specialSymbolsList.Add(defaultSideExperienceSymbol);
                            break;
                        default:
                            break;
                    }
                }
            }

            if (specialSymbolsList.Count > 0)
            {
                return new RespinSideExperienceWin(
                    spinResult.sideExperincesWins,
                    specialSymbolsList,
                    this.reelSystem,
                    shouldDisplayAfterLines);
            }

            // Null means this spin carries no respin stage for the displayer.
            return null;
        }

    }
}
