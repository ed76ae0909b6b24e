/*
 * Per-symbol genie data: whether the symbol must change, its original identifier and the Symbol,
 * typed GENIE_SIDE_EXPERIENCE.
 */
namespace MelriRia
{
	public class GenieSideExperienceSymbolData : ISideExperienceSymbolData
	{
		public bool IsNeedsToBeChanged { get; set; }
		public int OrigSymbolIdentifier { get; set; }
		public Symbol Symbol { get; set; }

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.GENIE_SIDE_EXPERIENCE; }
		}
	}
}
