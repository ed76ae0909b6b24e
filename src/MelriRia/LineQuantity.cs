/*
 * Line counts a machine can play; each member's value equals its count, 5 or 10.
 */
namespace MelriRia
{
	public enum LineQuantity
	{
		LINES_5 = 5,
		LINES_10 = 10
	}
}
