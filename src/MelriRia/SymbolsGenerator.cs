using System.Collections.Generic;

namespace MelriRia
{
	public class SymbolsGenerator : ISymbolsGenerator
	{
		public SymbolOddsData GetNormalSymbolByOdds(OddsData oddsData, List<string> regularSymbolsIdentifiers)
		{
			// placeholder: filled by issue 1
			return null;
		}
	}
}
