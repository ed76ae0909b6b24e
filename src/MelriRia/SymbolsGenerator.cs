using System.Collections.Generic;

namespace MelriRia
{
	public class SymbolsGenerator : ISymbolsGenerator
	{
		/// <summary>
		/// Weighted pick among the reel's odds whose item identifier is allowed: odds 3,1 give random
		/// 0..3, where 0-2 pick the first and 3 the second. Null when nothing allowed has odds.
		/// </summary>
		public SymbolOddsData GetNormalSymbolByOdds(OddsData oddsData, List<string> regularSymbolsIdentifiers)
		{
			List<SymbolOddsData> allowedSymbols = oddsData.symbolOddsList.FindAll(symbol => regularSymbolsIdentifiers.Contains(symbol.itemIdentifier));
			int totalOdds = 0;
			foreach (SymbolOddsData symbol in allowedSymbols) { totalOdds += symbol.probability; }
			int random = UnityEngine.Random.Range(0, totalOdds);
			foreach (SymbolOddsData symbol in allowedSymbols)
			{
				random -= symbol.probability;
				if (random < 0)
				{
					return symbol;
				}
			}
			return null;
		}
	}
}
