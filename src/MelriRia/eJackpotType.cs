/*
 * Jackpot tiers: a regular one plus bronze, silver and gold.
 */
namespace MelriRia
{
	public enum eJackpotType
	{
		REGULAR,
		BRONZE,
		SILVER,
		GOLD
	}
}
