using System;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Sizes and odds of the machine's symbols: the regular pay symbols and the special ones
	/// (wilds, scatters, bonus, mystery box), whose sprites the mystery box collection draws.
	/// </summary>
	public class HeightConfiguration
	{
		public bool hasMysteryBox;
		public SymbolDimensions[] regularSymbols = new SymbolDimensions[0];
		public SymbolDimensions[] specialSymbols = new SymbolDimensions[0];
		public tk2dSpriteCollectionData mysteryBoxCollection;

		public Dictionary<string, SymbolDimensions> getFullSymbolDimensionList()
		{
			var symbolDimensions = new Dictionary<string, SymbolDimensions>();
			foreach (SymbolDimensions symbolDimension in regularSymbols)
				symbolDimensions[symbolDimension.itemIdentifier] = symbolDimension;
			foreach (SymbolDimensions symbolDimension in specialSymbols)
				symbolDimensions[symbolDimension.itemIdentifier] = symbolDimension;
			return symbolDimensions;
		}

		/// <summary>
		/// Each symbol's height at its symbol index; indexes no symbol has stay 0.
		/// </summary>
		public int[] getSizesInArray()
		{
			var symbolDimensions = getFullSymbolDimensionList().Values;
			int[] sizes = new int[0];
			foreach (SymbolDimensions symbolDimension in symbolDimensions)
			{
				int index = (int)symbolDimension.symbolIdentifier;
				if (sizes.Length <= index)
					Array.Resize(ref sizes, index + 1);
				sizes[index] = symbolDimension.height;
			}
			return sizes;
		}

		public SymbolDimensions getSymbolDimensionByItemId(string itemIdentifier)
		{
			SymbolDimensions symbolDimension;
			getFullSymbolDimensionList().TryGetValue(itemIdentifier, out symbolDimension);
			return symbolDimension;
		}

		public void setMysteryBoxSprite(tk2dSprite sprite, string spriteName)
		{
			sprite.SetSprite(mysteryBoxCollection, spriteName);
		}
	}
}
