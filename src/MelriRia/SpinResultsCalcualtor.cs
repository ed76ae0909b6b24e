using System;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Evaluates a result set into wins, free spins, respins and features.
	/// </summary>
	public class SpinResultsCalcualtor
	{
		private const int MINIMUM_FEATURE_SYMBOLS = 3;

		private MachineSettings machineSettings;
		private string scatterItemIdentifier = A.j.xw(/*SCATTER_ITEM_ID*/50189);
		private string bonusItemIdentifier = A.j.xw(/*BONUS_ITEM_ID*/53278);
		private string jackpotItemIdentifier = A.j.xw(/*JACKPOT_ITEM_ID*/53185);

		public SpinResultsCalcualtor(MachineSettings machineSettings)
		{
			this.machineSettings = machineSettings;
		}

		/// <summary>
		/// Each of the first numberOfLines paylines pays for the run of its first reel's symbol: a
		/// run of 3 with a table entry of 5 at line bet 2 pays 10. Scatters, bonus and jackpot
		/// symbols count anywhere on the grid.
		/// </summary>
		public SpinResult calculate(ResultSet resultSet, int lineBet, int numberOfLines, Jackpot jackpot, SackWinType sackWinType)
		{
			SpinResult spinResult = new SpinResult(resultSet);
			spinResult.bet = lineBet;
			spinResult.lines = numberOfLines;
			spinResult.sackWinType = sackWinType;
			ResultSymbolData[][] symbols = resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions();
			int[][] paylines = machineSettings.PAYLINES;
			for (int line = 0; line < Math.Min(numberOfLines, paylines.Length); line++)
			{
				int symbolIdentifier = symbols[0][paylines[line][0]].symbolIdentifier;
				int runLength = 1;
				while (runLength < paylines[line].Length && symbols[runLength][paylines[line][runLength]].symbolIdentifier == symbolIdentifier)
				{
					runLength++;
				}
				int[] pays;
				if (machineSettings.PAY_TABLE.TryGetValue(symbolIdentifier, out pays) && runLength < pays.Length && pays[runLength] > 0)
				{
					LineWinData lineWin = new LineWinData(line, symbolIdentifier, runLength, (long)lineBet * pays[runLength]);
					spinResult.addLineWin(lineWin);
					spinResult.lineWinAmount += lineWin.winAmount;
				}
			}
			spinResult.winAmount = spinResult.lineWinAmount;

			List<ResultSymbolData> symbolsList = resultSet.actualSymbolsArray.getResultSymbolsListWithinDimensions();
			int freeSpins;
			machineSettings.FREE_SPINS_PER_SCATTERS.TryGetValue(symbolsList.FindAll(symbol => symbol.itemIdentifier == scatterItemIdentifier).Count, out freeSpins);
			spinResult.freeSpins = freeSpins;
			spinResult.hasScatter = freeSpins > 0;
			spinResult.hasBonus = symbolsList.FindAll(symbol => symbol.itemIdentifier == bonusItemIdentifier).Count >= MINIMUM_FEATURE_SYMBOLS;
			spinResult.hasJackpot = symbolsList.FindAll(symbol => symbol.itemIdentifier == jackpotItemIdentifier).Count >= MINIMUM_FEATURE_SYMBOLS;
			spinResult.hasRespin = resultSet.hasRespin;
			return spinResult;
		}

		/// <summary>
		/// The scatter, bonus and jackpot item identifiers map to their symbols; any other item
		/// identifier is the name of its symbol.
		/// </summary>
		public int symbolIndexFromGameSymbolName(string itemIdentifier)
		{
			if (itemIdentifier == scatterItemIdentifier)
			{
				return (int)OddsData.SYMBOLS.SCATTER;
			}
			if (itemIdentifier == bonusItemIdentifier)
			{
				return (int)OddsData.SYMBOLS.BONUS;
			}
			if (itemIdentifier == jackpotItemIdentifier)
			{
				return (int)OddsData.SYMBOLS.JACKPOT;
			}
			return (int)Enum.Parse(typeof(OddsData.SYMBOLS), itemIdentifier);
		}
	}
}
