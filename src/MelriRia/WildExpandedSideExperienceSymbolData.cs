/*
 * Expanded wild cell data: the original symbol identifier and the Symbol it refers to.
 */
namespace MelriRia
{
	public class WildExpandedSideExperienceSymbolData : ISideExperienceSymbolData
	{
		public int origSymbolIdentifier;
		public Symbol symbol;

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.EXPANDED_WILD_EXPERIENCE; }
		}
	}
}
