using System.Collections.Generic;
using System.Linq;

namespace MelriRia
{
	/// <summary>
	/// The result symbols of a spin, reel by reel; the part within the machine's dimensions is the
	/// first numberOfRows cells of the first numberOfReels reels. The cells are the result set's own.
	/// </summary>
	public class SymbolsArray
	{
		private ResultSymbolData[][] symbols;
		private int numberOfReels;
		private int numberOfRows;

		public SymbolsArray(ResultSymbolData[][] symbols, int numberOfReels, int numberOfRows)
		{
			this.symbols = symbols;
			this.numberOfReels = numberOfReels;
			this.numberOfRows = numberOfRows;
		}

		public ResultSymbolData[][] getResultSymbolsWithinDimensions()
		{
			return symbols.Take(numberOfReels).Select(reel => reel.Take(numberOfRows).ToArray()).ToArray();
		}

		public List<ResultSymbolData> getResultSymbolsList()
		{
			return symbols.SelectMany(reel => reel).ToList();
		}

		public List<ResultSymbolData> getResultSymbolsListWithinDimensions()
		{
			return getResultSymbolsWithinDimensions().SelectMany(reel => reel).ToList();
		}
	}
}
