using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Sprite names of the machine's symbols and the symbols that have a sprite animation.
	/// </summary>
	public class SymbolSpritesDefinitions
	{
		public Dictionary<OddsData.SYMBOLS, List<string>> symbolSpriteNames = new Dictionary<OddsData.SYMBOLS, List<string>>();
		public List<OddsData.SYMBOLS> symbolsWithSpriteAnimation = new List<OddsData.SYMBOLS>();

		public bool SymbolHasSpriteAnimation(OddsData.SYMBOLS symbol)
		{
			return symbolsWithSpriteAnimation.Contains(symbol);
		}

		public List<string> GetSymbolSpriteNames(OddsData.SYMBOLS symbol)
		{
			return symbolSpriteNames[symbol];
		}
	}
}
