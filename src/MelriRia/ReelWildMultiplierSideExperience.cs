/*
 * Applies wild-multiplier data to reel symbols and resets the multiplier animations.
 * HandleResultSymbol redraws each symbol from the original identifier unless it is 10 and disables
 * the symbol's own animation. It also gives each entry both the symbol and the Reel this instance
 * was built with. Reset looks for a WildMultiplierAnimationController in the scene and resets it
 * if one exists; reel stop does nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class ReelWildMultiplierSideExperience : ISideExperienceOnReel
	{
		private MachineSettings _machineSettings;

		/// <summary>
		/// This is the reel passed to the constructor, which is handed on to every wild-multiplier
		/// entry.
		/// </summary>
		private Reel _reelObject;

		private string _resourceRequestTag = string.Empty;

		public ReelWildMultiplierSideExperience(string resourceRequestTag, MachineSettings machineSettings, Reel reelObject)
		{
			_reelObject = reelObject;
			_resourceRequestTag = resourceRequestTag;
			_machineSettings = machineSettings;
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			// This is reset to true on every call. Only wild-multiplier entries switch it off, so
			// other symbols keep animating.
			symbol.shouldAnimate = true;
			foreach (ISideExperienceSymbolData sideExperienceSymbolData in symbolData.sideExperiences)
			{
				if (sideExperienceSymbolData.type == SideExperienceDataType.WILD_MULTIPLIER_EXPERIENCE)
				{
					WildMultiplierSideExperienceSymbolData wildMultiplierSideExperienceSymbolData = (WildMultiplierSideExperienceSymbolData)sideExperienceSymbolData;
					int origSymbolIdentifier = wildMultiplierSideExperienceSymbolData.origSymbolIdentifier;
					List<string> symbolSpriteNames = _machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames((OddsData.SYMBOLS)origSymbolIdentifier);
					// Identifier 10 keeps the current sprites. For example, an original identifier
					// of 4 is redrawn as 4 before the symbol's animation is turned off.
					if (origSymbolIdentifier != 10)
					{
						symbol.setSymbol(origSymbolIdentifier, symbolSpriteNames, _machineSettings.HEIGHT_CONFIGURATION);
					}
					symbol.shouldAnimate = false;
					wildMultiplierSideExperienceSymbolData.symbol = symbol;
					wildMultiplierSideExperienceSymbolData.reelObject = _reelObject;
				}
			}
		}

		public void OnReelMovementStop(int reelIndex)
		{
		}

		public void Reset()
		{
			WildMultiplierAnimationController wildMultiplierAnimationController = UnityEngine.Object.FindObjectOfType<WildMultiplierAnimationController>();
			if (wildMultiplierAnimationController != null)
			{
				wildMultiplierAnimationController.resetAnimations();
			}
		}

		public bool shouldAnimateReel(ISpinResult previousSpinResult, ISpinResult currentSpinResult, int reelIndex)
		{
			return true;
		}
	}
}
