/*
 * One record for each respin stage attached to a symbol: whether it opens or closes the sequence,
 * and how many respins remain; the fixed type lets the director pick it out.
 */
using UnityEngine;
namespace MelriRia
{
	public class RespinSideExperienceSymbolData : ISideExperienceSymbolData
	{
		public Symbol symbol;
		public bool isFirstRun;
		public bool isLastRun;
		public int spinsRemaining;



		public RespinSideExperienceSymbolData(bool isFirstRun,bool isLastRun,int spinsRemaining)
		{
			this.isFirstRun = isFirstRun;
			this.isLastRun = isLastRun;
			this.spinsRemaining = spinsRemaining;
		}

		public SideExperienceDataType type
		{
			get
			{
				return SideExperienceDataType.RESPIN_EXPERIENCE;
			}
		}
	}
}
