using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// The result symbols of a spin, reel by reel.
	/// </summary>
	public class SymbolsArray
	{
		public ResultSymbolData[][] getResultSymbolsWithinDimensions()
		{
			// placeholder: filled by issue 1
			return null;
		}

		public List<ResultSymbolData> getResultSymbolsList()
		{
			// placeholder: filled by issue 1
			return null;
		}

		public List<ResultSymbolData> getResultSymbolsListWithinDimensions()
		{
			// placeholder: filled by issue 3
			return null;
		}
	}
}
