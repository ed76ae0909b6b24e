/*
 * Links all-ways-wild side-experience data to the reel symbols that show it, and decides for each
 * reel whether it should animate. HandleResultSymbol stores each symbol on its matching data
 * entry. shouldAnimateReel compares the same reel in the previous and current spin results against
 * a marker identifier. When the machine settings turn the feature off, every reel animates.
 */
using UnityEngine;

namespace MelriRia
{
	public class ReelAllWaysWildSideExperience : ISideExperienceOnReel
	{
		private MachineSettings _machineSettings;

		public ReelAllWaysWildSideExperience(MachineSettings machineSettings)
		{
			_machineSettings = machineSettings;
		}

		/// <summary>
		/// Only all-ways-wild entries get the symbol reference, so later animation code can reach
		/// the on-screen symbol; other entry types are skipped.
		/// </summary>
		public void HandleResultSymbol(Symbol symbol, ResultSymbolData symbolData)
		{
			foreach (ISideExperienceSymbolData sideExperienceSymbolData in symbolData.sideExperiences)
			{
				if (sideExperienceSymbolData.type == SideExperienceDataType.ALL_WAYS_WILD_EXPERIENCE)
				{
					AllWaysWildSideExperienceSymbolData allWaysWildSideExperienceSymbolData = (AllWaysWildSideExperienceSymbolData)sideExperienceSymbolData;
					allWaysWildSideExperienceSymbolData.Symbol = symbol;
				}
			}
		}

		public void Reset()
		{
		}

		public void OnReelMovementStop(int reelIndex)
		{
		}

		/// <summary>
		/// Returns true when every row of the reel carries the marker identifier; an empty row
		/// array also yields true.
		/// </summary>
		private bool isReelScatter(ResultSymbolData[] resultSymbolData, string markerSymbolIdentifier)
		{
			if (!_machineSettings.data.sideExperiencesConfiguration.hasAllWaysWildSideExperience)
			{
				return true;
			}
			foreach (ResultSymbolData rowSymbolData in resultSymbolData)
			{
				if (rowSymbolData.itemIdentifier != markerSymbolIdentifier)
				{
					return false;
				}
			}
			return true;
		}

		public bool shouldAnimateReel(ISpinResult previousSpinResult, ISpinResult currentSpinResult, int reelIndex)
		{
			if (!_machineSettings.data.sideExperiencesConfiguration.hasAllWaysWildSideExperience)
			{
				return true;
			}
			if (previousSpinResult == null)
			{
				return true;
			}
			string markerSymbolIdentifier = "freespins_start_animation_symbol_id";
			// Animation is skipped only when the reel is all marker symbols in both spins. For
			// example, three marker rows before and after gives !true || !true = false, while one
			// different row in either spin gives true.
			return !isReelScatter(previousSpinResult.resultSet.actualSymbols[reelIndex], markerSymbolIdentifier) || !isReelScatter(currentSpinResult.resultSet.actualSymbols[reelIndex], markerSymbolIdentifier);
		}
	}
}
