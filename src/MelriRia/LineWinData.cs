namespace MelriRia
{
	/// <summary>
	/// One paying line: a run of symbolsCount symbols from the first reel.
	/// </summary>
	public class LineWinData
	{
		public int lineIndex;
		public int symbolIdentifier;
		public int symbolsCount;
		public long winAmount;

		public LineWinData(int lineIndex, int symbolIdentifier, int symbolsCount, long winAmount)
		{
			this.lineIndex = lineIndex;
			this.symbolIdentifier = symbolIdentifier;
			this.symbolsCount = symbolsCount;
			this.winAmount = winAmount;
		}
	}
}
