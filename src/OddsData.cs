/// <summary>
/// Odds of the symbols on one reel; SYMBOLS numbers the game's symbols.
/// </summary>
public class OddsData
{
	public enum SYMBOLS
	{
	}
}
