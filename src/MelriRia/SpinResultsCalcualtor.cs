namespace MelriRia
{
	/// <summary>
	/// Evaluates a result set into wins, free spins, respins and features.
	/// </summary>
	public class SpinResultsCalcualtor
	{
		public SpinResult calculate(ResultSet resultSet, int lineBet, int numberOfLines, Jackpot jackpot, SackWinType sackWinType)
		{
			// placeholder: filled by issue 1
			return new SpinResult(resultSet);
		}

		public int symbolIndexFromGameSymbolName(string itemIdentifier)
		{
			// placeholder: filled by issue 1
			return 0;
		}
	}
}
