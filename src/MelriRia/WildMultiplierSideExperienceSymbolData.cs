/*
 * Wild multiplier cell data: the original symbol identifier, a Symbol and a Reel reference.
 */
namespace MelriRia
{
	public class WildMultiplierSideExperienceSymbolData : ISideExperienceSymbolData
	{
		public int origSymbolIdentifier;
		public Symbol symbol;
		public Reel reelObject;

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.WILD_MULTIPLIER_EXPERIENCE; }
		}
	}
}
