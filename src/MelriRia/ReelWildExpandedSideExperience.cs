/*
 * Applies expanded-wild data to reel symbols and clears expanded wilds when a reel stops.
 * HandleResultSymbol first marks the symbol animatable. Then, for each expanded-wild entry, it
 * redraws the symbol from the original identifier unless that is 10, turns the symbol's own
 * animation off and stores it on the entry. OnReelMovementStop asks the scene's
 * WildExpandedAnimationController to destroy expanded wilds for that reel, and Reset asks it to
 * reset animations.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class ReelWildExpandedSideExperience : ISideExperienceOnReel
	{
		private MachineSettings _machineSettings;

		private string _resourceRequestTag = string.Empty;

		public ReelWildExpandedSideExperience(string resourceRequestTag, MachineSettings machineSettings)
		{
			_resourceRequestTag = resourceRequestTag;
			_machineSettings = machineSettings;
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			// This is set before the loop so that a symbol reused from an earlier spin animates
			// again, unless an expanded-wild entry turns it off below.
			symbol.shouldAnimate = true;
			foreach (ISideExperienceSymbolData sideExperienceSymbolData in symbolData.sideExperiences)
			{
				if (sideExperienceSymbolData.type == SideExperienceDataType.EXPANDED_WILD_EXPERIENCE)
				{
					WildExpandedSideExperienceSymbolData wildExpandedSideExperienceSymbolData = (WildExpandedSideExperienceSymbolData)sideExperienceSymbolData;
					int origSymbolIdentifier = wildExpandedSideExperienceSymbolData.origSymbolIdentifier;
					List<string> symbolSpriteNames = _machineSettings.SYMBOL_SPRITES_DEFINITIONS.GetSymbolSpriteNames((OddsData.SYMBOLS)origSymbolIdentifier);
					if (origSymbolIdentifier != 10)
					{
						symbol.setSymbol(origSymbolIdentifier, symbolSpriteNames, _machineSettings.HEIGHT_CONFIGURATION);
					}
					// Symbols that carry expanded-wild data do not run their own animation.
					symbol.shouldAnimate = false;
					wildExpandedSideExperienceSymbolData.symbol = symbol;
				}
			}
		}

		public void OnReelMovementStop(int reelIndex)
		{
			WildExpandedAnimationController wildExpandedAnimationController = UnityEngine.Object.FindObjectOfType<WildExpandedAnimationController>();
			if (wildExpandedAnimationController != null)
			{
				// Only the stopped reel's expanded wilds are destroyed, selected by the index
				// passed in.
				wildExpandedAnimationController.destroyExpandedWildSymbols(reelIndex);
			}
		}

		public void Reset()
		{
			WildExpandedAnimationController wildExpandedAnimationController = UnityEngine.Object.FindObjectOfType<WildExpandedAnimationController>();
			if (wildExpandedAnimationController != null)
			{
				wildExpandedAnimationController.resetAnimations();
			}
		}

		public bool shouldAnimateReel(ISpinResult previousSpinResult, ISpinResult currentSpinResult, int reelIndex)
		{
			return true;
		}
	}
}
