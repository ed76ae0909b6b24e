using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Sprite names and sprite animations of the machine's symbols.
	/// </summary>
	public class SymbolSpritesDefinitions
	{
		public bool SymbolHasSpriteAnimation(OddsData.SYMBOLS symbol)
		{
			// placeholder: filled by issue 28
			return false;
		}

		public List<string> GetSymbolSpriteNames(OddsData.SYMBOLS symbol)
		{
			// placeholder: filled by issue 5
			return null;
		}
	}
}
