/*
 * Wild dragon cell data. ResultSet.Clone copies it but shares the referenced Symbol.
 */
namespace MelriRia
{
	public class WildDragonSideExperienceSymbolData : ISideExperienceSymbolData
	{
		public int origSymbolIdentifier;
		public Symbol symbol;

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.WILD_DRAGON_EXPERIENCE; }
		}
	}
}
