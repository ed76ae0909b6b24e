/*
 * Prepares symbol-swapping data with the reel symbol and, when a swap is due, the sprite names of
 * the original symbol. The symbol itself is not redrawn here; the sprite names are left on the
 * data entry. Reset looks for a SymbolSwappingAnimationController in the scene and resets its
 * animations if one exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class ReelSymbolSwappingSideExperience : ISideExperienceOnReel
	{
		private string _resourceRequestTag;

		private Reel _reel;

		private MachineSettings _machineSettings;

		public ReelSymbolSwappingSideExperience(string resourceRequestTag, MachineSettings machineSettings, Reel reel)
		{
			_reel = reel;
			_resourceRequestTag = resourceRequestTag;
			_machineSettings = machineSettings;
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			foreach (ISideExperienceSymbolData sideExperienceSymbolData in symbolData.sideExperiences)
			{
				if (sideExperienceSymbolData.type == SideExperienceDataType.SYMBOL_SWAPPING_EXPERIENCE)
				{
					SymbolSwappingSideExperienceSymbolData symbolSwappingSideExperienceSymbolData = (SymbolSwappingSideExperienceSymbolData)sideExperienceSymbolData;
					// Only entries flagged shouldChangeSymbol get new sprite names. The rest keep
					// whatever symbolNames they had but still receive the symbol.
					if (symbolSwappingSideExperienceSymbolData.shouldChangeSymbol)
					{
						List<string> symbolSpriteNames = _machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames((OddsData.SYMBOLS)symbolSwappingSideExperienceSymbolData.originalSymbolIdentifier);
						symbolSwappingSideExperienceSymbolData.symbolNames = symbolSpriteNames;
					}
					symbolSwappingSideExperienceSymbolData.symbol = symbol;
				}
			}
		}

		public void OnReelMovementStop(int reelIndex)
		{
		}

		public void Reset()
		{
			// The controller is found by scene search on each reset; if there is none, there is
			// nothing to reset.
			SymbolSwappingAnimationController symbolSwappingAnimationController = UnityEngine.Object.FindObjectOfType<SymbolSwappingAnimationController>();
			if (symbolSwappingAnimationController != null)
			{
				symbolSwappingAnimationController.resetAnimations();
			}
		}

		public bool shouldAnimateReel(ISpinResult previousSpinResult, ISpinResult currentSpinResult, int reelIndex)
		{
			return true;
		}
	}
}
