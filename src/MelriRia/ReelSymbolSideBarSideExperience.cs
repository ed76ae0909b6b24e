/*
 * Links symbol-side-bar side-experience data to the reel symbol that shows it. HandleResultSymbol
 * stores the symbol on every matching entry and skips other types. Reset destroys the non-null
 * objects held in _symbolSideBars and empties the list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	public class ReelSymbolSideBarSideExperience : ISideExperienceOnReel
	{
		private List<GameObject> _symbolSideBars = new List<GameObject>();

		private string _resourceRequestTag = string.Empty;

		public ReelSymbolSideBarSideExperience(string resourceRequestTag)
		{
			_resourceRequestTag = resourceRequestTag;
		}

		public void OnReelMovementStop(int reelIndex)
		{
		}

		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			foreach (ISideExperienceSymbolData sideExperienceSymbolData in symbolData.sideExperiences)
			{
				if (sideExperienceSymbolData.type == SideExperienceDataType.SYMBOL_SIDE_BAR_EXPERIENCE)
				{
					SymbolSideBarSideExperienceData symbolSideBarSideExperienceData = (SymbolSideBarSideExperienceData)sideExperienceSymbolData;
					symbolSideBarSideExperienceData.symbol = symbol;
				}
			}
		}

		public void Reset()
		{
			// Unity's null check also skips objects that were already destroyed.
			foreach (GameObject symbolSideBar in _symbolSideBars)
			{
				if (symbolSideBar != null)
				{
					UnityEngine.Object.Destroy(symbolSideBar);
				}
			}
			_symbolSideBars.Clear();
		}

		public bool shouldAnimateReel(ISpinResult previousSpinResult, ISpinResult currentSpinResult, int reelIndex)
		{
			return true;
		}
	}
}
