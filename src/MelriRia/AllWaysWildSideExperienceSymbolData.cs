/*
 * Per-symbol side-experience data carrying a Symbol and always reporting ALL_WAYS_WILD_EXPERIENCE
 * as its type.
 */
namespace MelriRia
{
	public class AllWaysWildSideExperienceSymbolData : ISideExperienceSymbolData
	{
		public Symbol Symbol { get; set; }

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.ALL_WAYS_WILD_EXPERIENCE; }
		}
	}
}
