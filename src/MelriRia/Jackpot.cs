/*
 * Holds a total bet that is fixed at construction in a read-only field.
 */
namespace MelriRia
{
	public class Jackpot
	{
		public readonly int totalBet;

		public Jackpot(int totalBet)
		{
			this.totalBet = totalBet;
		}
	}
}
