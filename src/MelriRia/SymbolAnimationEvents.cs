/*
 * Names two symbol animation moments: a reel stopping and a winning line being drawn.
 */
namespace MelriRia
{
	public enum SymbolAnimationEvents
	{
		ON_REEL_STOP,
		ON_WINNING_LINE_DRAWING
	}
}
