namespace MelriRia
{
	public interface IJackpot
	{
		long getWinAmountByNumOfMatches(int numberOfMatches);

		eJackpotType JackpotType { get; }
	}
}
