/*
 * Redraws each reel symbol that carries wild-dragon data using the original identifier, then
 * stores the symbol on that data. Every wild-dragon entry triggers a redraw, with no identifier
 * exception. Reset and reel stop do nothing, and every reel animates.
 */
using System.Collections.Generic;

namespace MelriRia
{
	public class ReelWildDragonSideExperience : ISideExperienceOnReel
	{
		private MachineSettings _machineSettings;

		private string _resourceRequestTag = string.Empty;

		public ReelWildDragonSideExperience(string resourceRequestTag, MachineSettings machineSettings)
		{
			_resourceRequestTag = resourceRequestTag;
			_machineSettings = machineSettings;
		}

		public void OnReelMovementStop(int reelIndex)
		{
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			foreach (ISideExperienceSymbolData sideExperienceSymbolData in symbolData.sideExperiences)
			{
				if (sideExperienceSymbolData.type == SideExperienceDataType.WILD_DRAGON_EXPERIENCE)
				{
					WildDragonSideExperienceSymbolData wildDragonSideExperienceSymbolData = (WildDragonSideExperienceSymbolData)sideExperienceSymbolData;
					int origSymbolIdentifier = wildDragonSideExperienceSymbolData.origSymbolIdentifier;
					List<string> symbolSpriteNames = _machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames((OddsData.SYMBOLS)origSymbolIdentifier);
					// With several wild-dragon entries on one symbol, each redraw replaces the
					// last, so the final entry's identifier is what stays shown.
					symbol.setSymbol(origSymbolIdentifier, symbolSpriteNames, _machineSettings.HEIGHT_CONFIGURATION);
					wildDragonSideExperienceSymbolData.symbol = symbol;
				}
			}
		}

		public void Reset()
		{
		}

		public bool shouldAnimateReel(ISpinResult previousSpinResult, ISpinResult currentSpinResult, int reelIndex)
		{
			return true;
		}
	}
}
