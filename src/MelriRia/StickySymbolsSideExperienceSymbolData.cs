/*
 * Per-cell record that StickySymbolsSideExperience attaches to result symbols. It holds whether
 * the symbol just became sticky, the sticky name, the index of the symbol it replaced, display
 * flags and the grid position. The director gathers these records and the displayer animates them;
 * in the shown code, winAmount is set only when a respin run ends.
 */
namespace MelriRia
{
	public class StickySymbolsSideExperienceSymbolData : ISideExperienceSymbolData
	{
		public StickySymbolsSideExperienceSymbolData(bool shouldBecomeSticky, string symbolName,  int originalId, bool shouldSwapSprite, bool shouldChangeSymbolForAnimation, int row, int column, bool shouldEndExperience) 
		{
			this.shouldBecomeSticky = shouldBecomeSticky;
			this.symbolName = symbolName;
			this.originalSymbolId = originalId;
			this.shouldSwapSprite = shouldSwapSprite;
			this.shouldChangeSymbolForAnimation = shouldChangeSymbolForAnimation;
			// StickySymbolsSideExperience passes its inner grid index j as row and its outer index
			// i as column.
			this.row = row;
			this.column = column;
			this.shouldEndExperience = shouldEndExperience;
		}

		public bool shouldBecomeSticky;
		public Symbol symbol;
		public string symbolName;
		public int originalSymbolId;
		public bool shouldSwapSprite;
		public bool shouldChangeSymbolForAnimation;
		public int row;
		public int column;
		public bool shouldEndExperience; 
		public Reel reelObject;
		public long winAmount;

		public SideExperienceDataType type
		{
			get
			{
				return SideExperienceDataType.STICKY_SYMBOLS_EXPERIENCE;
			}
		}
	}
}
