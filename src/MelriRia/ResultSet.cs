namespace MelriRia
{
	/// <summary>
	/// The symbols of one spin as the server sent them, plus the respin and sack state.
	/// </summary>
	public class ResultSet
	{
		public ResultSymbolData[][] actualSymbols;
		public SymbolsArray actualSymbolsArray;
		public bool hasRespin;
		public SackWinType SackWin;

		public void setRespinForResultSet(int respins)
		{
			// placeholder: filled by issue 1
		}

		public ResultSet Clone()
		{
			// placeholder: filled by issue 2
			return null;
		}

		public void AddSideExperienceResultData(ISideExperienceResultData sideExperienceResultData)
		{
			// placeholder: filled by issue 3
		}
	}
}
