using System.Collections.Generic;

/// <summary>
/// Odds of the symbols on one reel; SYMBOLS numbers the game's symbols. The animals come first, in
/// the order SymbolSideBarSideExperience lists them, and Symbol.cs draws MYSTERY_BOX through the
/// mystery box.
/// </summary>
public class OddsData
{
	public enum SYMBOLS
	{
		cheetah,
		rhino,
		hippo,
		wolf,
		crocodile,
		gorilla,
		ELEPHANT,
		lion,
		WILD,
		BONUS,
		SCATTER,
		JACKPOT,
		MYSTERY_BOX = 15
	}

	public List<SymbolOddsData> symbolOddsList = new List<SymbolOddsData>();
}
