using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Sizes and odds of the machine's symbols.
	/// </summary>
	public class HeightConfiguration
	{
		public bool hasMysteryBox;
		public SymbolDimensions[] regularSymbols = new SymbolDimensions[0];

		public Dictionary<string, SymbolDimensions> getFullSymbolDimensionList()
		{
			// placeholder: filled by issue 27
			return null;
		}

		public int[] getSizesInArray()
		{
			// placeholder: filled by issue 27
			return null;
		}

		public SymbolDimensions getSymbolDimensionByItemId(string itemIdentifier)
		{
			// placeholder: filled by issue 27
			return null;
		}

		public void setMysteryBoxSprite(tk2dSprite sprite, string spriteName)
		{
			// placeholder: filled by issue 27
		}
	}
}
