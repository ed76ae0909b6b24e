/*
 * Restores reel symbols affected by the genie to their original look and hands each symbol to its
 * genie data entry. Only entries flagged IsNeedsToBeChanged are redrawn from the original
 * identifier, but every genie entry receives the symbol reference. Reset and reel stop need no
 * work here, and every reel animates.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class ReelGenieSideExperience : ISideExperienceOnReel
	{
		private string _resourceRequestTag;

		private MachineSettings _machineSettings;

		public ReelGenieSideExperience(string resourceRequestTag, MachineSettings machineSettings)
		{
			_resourceRequestTag = resourceRequestTag;
			_machineSettings = machineSettings;
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			foreach (ISideExperienceSymbolData sideExperienceSymbolData in symbolData.sideExperiences)
			{
				if (sideExperienceSymbolData.type == SideExperienceDataType.GENIE_SIDE_EXPERIENCE)
				{
					GenieSideExperienceSymbolData genieSideExperienceSymbolData = (GenieSideExperienceSymbolData)sideExperienceSymbolData;
					// Unflagged entries leave the symbol showing whatever it already shows, yet
					// still receive the symbol reference below.
					if (genieSideExperienceSymbolData.IsNeedsToBeChanged)
					{
						int origSymbolIdentifier = genieSideExperienceSymbolData.OrigSymbolIdentifier;
						List<string> symbolSpriteNames = _machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames((OddsData.SYMBOLS)origSymbolIdentifier);
						symbol.setSymbol(origSymbolIdentifier, symbolSpriteNames, _machineSettings.HEIGHT_CONFIGURATION);
					}
					genieSideExperienceSymbolData.Symbol = symbol;
				}
			}
		}

		public void Reset()
		{
		}

		public void OnReelMovementStop(int reelIndex)
		{
		}

		public bool shouldAnimateReel(ISpinResult previousSpinResult, ISpinResult currentSpinResult, int reelIndex)
		{
			return true;
		}
	}
}
