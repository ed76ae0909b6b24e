/*
 * Applies the constant-reel-change side experience to reel symbols and cleans up its animation
 * controller. HandleResultSymbol redraws a symbol with the identifier carried in the
 * side-experience data and stores the symbol back on that data. OnReelMovementStop and Reset each
 * look for a ConstReelsChangedSideExperienceAnimationController in the scene. If one exists, they
 * ask it to destroy wild symbols or to reset animations.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class ReelConstReelChangeSideExperience : ISideExperienceOnReel
	{
		private MachineSettings _machineSettings;

		private string _resourceRequestTag = string.Empty;

		public ReelConstReelChangeSideExperience(string resourceRequestTag, MachineSettings machineSettings)
		{
			_resourceRequestTag = resourceRequestTag;
			_machineSettings = machineSettings;
		}

		public void OnReelMovementStop(int reelIndex)
		{
			// The controller is found by scene search on every stop rather than cached; if the
			// scene has none, the call does nothing.
			ConstReelsChangedSideExperienceAnimationController constReelsChangedSideExperienceAnimationController = UnityEngine.Object.FindObjectOfType<ConstReelsChangedSideExperienceAnimationController>();
			if (constReelsChangedSideExperienceAnimationController != null)
			{
				constReelsChangedSideExperienceAnimationController.destroyWildSymbols();
			}
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			foreach (ISideExperienceSymbolData sideExperienceSymbolData in symbolData.sideExperiences)
			{
				if (sideExperienceSymbolData.type == SideExperienceDataType.SCATTER_CHANGE_REEL_EXPERIENCE)
				{
					// The cast trusts the type tag; a mismatched tag and class would throw
					// InvalidCastException.
					ConstReelsChangedDuringFreeSpinsSymbolData constReelsChangedDuringFreeSpinsSymbolData = (ConstReelsChangedDuringFreeSpinsSymbolData)sideExperienceSymbolData;
					// The replacement identifier comes from the nested result data, not from the
					// outer symbolData being handled.
					int symbolIdentifier = constReelsChangedDuringFreeSpinsSymbolData.resultSymbolData.symbolIdentifier;
					List<string> symbolSpriteNames = _machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames((OddsData.SYMBOLS)symbolIdentifier);
					// Identifier 10 keeps the symbol's current sprites. Any other identifier is
					// drawn with its sprite names and the machine's height configuration.
					if (symbolIdentifier != 10)
					{
						symbol.setSymbol(symbolIdentifier, symbolSpriteNames, _machineSettings.HEIGHT_CONFIGURATION);
					}
					// The symbol is recorded even when it was not redrawn, so the entry always
					// holds its on-screen symbol.
					constReelsChangedDuringFreeSpinsSymbolData.symbol = symbol;
				}
			}
		}

		public void Reset()
		{
			ConstReelsChangedSideExperienceAnimationController constReelsChangedSideExperienceAnimationController = UnityEngine.Object.FindObjectOfType<ConstReelsChangedSideExperienceAnimationController>();
			if (constReelsChangedSideExperienceAnimationController != null)
			{
				constReelsChangedSideExperienceAnimationController.resetAnimations();
			}
		}

		public bool shouldAnimateReel(ISpinResult previousSpinResult, ISpinResult currentSpinResult, int reelIndex)
		{
			return true;
		}
	}
}
