/*
 * Plain settings for the side experiences. SymbolSwappingSideExperienceOdds takes
 * symbolSwappingOdds and symbolSwappingOddsPerNumberOfSymbols as its defaults and returns to them
 * after a failed parse. The lists and arrays start empty, not null.
 */
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Which side experiences a machine runs and their settings.
	/// </summary>
	public class SideExperiencesConfiguration
	{
		public bool hasAllWaysWildSideExperience;
		public bool hasStickySymbolsSideExperience;
		public bool hasRespinSideExperience;
		public bool runStickyOnScatters;
		public string respinSymbolForLeftColumn;
		public string respinSymbolToTurnTo;
		public float respinExperienceOdds;
		public float respinSecondarySymbolOdds;
		public int numberOfRespins;
		public List<string> stickySymbolsToStick = new List<string>();
		public string[] SymbolsToChangeToOnSwap = new string[0];
		public float symbolSwappingOdds;
		public int[] symbolSwappingOddsPerNumberOfSymbols = new int[0];
	}
}
