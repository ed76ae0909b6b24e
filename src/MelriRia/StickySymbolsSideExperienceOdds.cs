/*
 * Odds placeholder for sticky symbols: parsing and the debug switches do nothing, the unique name
 * is null, and only the data type identifies it.
 */
using UnityEngine;

namespace MelriRia
{
	public class StickySymbolsSideExperienceOdds : ISideExperienceOdds, ISideExperienceOddsDebug
	{
		public StickySymbolsSideExperienceOdds()
		{
			
		}

		void _SetOddsToOriginal()
		{
			
		}

		public void Parse(JSONObject jsonObject){

		}

		public void SetOddsToDebug()
		{
			
		}

		public void ResetOddsToOriginal()
		{
			
		}

		public string getOddsUniqueName()
		{
			return null;
		}

		public SideExperienceDataType getDataType()
		{
			return SideExperienceDataType.STICKY_SYMBOLS_EXPERIENCE;
		}
	}
}
