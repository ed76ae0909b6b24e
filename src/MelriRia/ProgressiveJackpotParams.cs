/*
 * Progressive jackpot parameters: its eJackpotType and the minimum bet as an int.
 */
namespace MelriRia
{
	public class ProgressiveJackpotParams
	{
		public eJackpotType jackpotType;
		public int minimumBet;
	}
}
