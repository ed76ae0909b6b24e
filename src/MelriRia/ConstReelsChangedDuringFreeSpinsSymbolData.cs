/*
 * Per-symbol side-experience data holding a result symbol and a Symbol, always typed
 * SCATTER_CHANGE_REEL_EXPERIENCE.
 */
namespace MelriRia
{
	public class ConstReelsChangedDuringFreeSpinsSymbolData : ISideExperienceSymbolData
	{
		public ResultSymbolData resultSymbolData;
		public Symbol symbol;

		public SideExperienceDataType type
		{
			get { return SideExperienceDataType.SCATTER_CHANGE_REEL_EXPERIENCE; }
		}
	}
}
