/*
 * Checks how the spin results calculator turns a ResultSet grid into a SpinResult, along with the
 * result set's dimension views, its deep clone and the symbol generator's odds. Grids come from
 * SpinMachine: five reels by three rows, with paylines middle, top and bottom in that order. Line
 * wins are the pay table entry times the line bet. Calculate builds a new calculator for each
 * call, so no state carries from one call to the next.
 */
using System.Linq;
using System.Collections.Generic;
using MelriRia;
using Xunit;
using static SpinMachine;

public class SpinCalculatorTest : EngineTest
{
	/// <summary>
	/// The defaults give a line bet of 2 on 3 lines. The Jackpot gets their product, 6 here, and
	/// the result set's own SackWin is passed back in.
	/// </summary>
	static SpinResult Calculate(ResultSet resultSet, int lineBet = 2, int lines = 3)
	{
		return new SpinResultsCalcualtor(Settings()).calculate(resultSet, lineBet, lines, new Jackpot(lineBet * lines), resultSet.SackWin);
	}

	[Fact]
	public void PaysRunsFromTheFirstReelOnUpToLinesPaylines()
	{
		ResultSet resultSet = Grid(
			"wolf wolf hippo wolf wolf",
			"lion lion lion rhino lion",
			"hippo lion lion lion lion");
		SpinResult result = Calculate(resultSet);
		// Middle line: three lions from reel 0 and then a rhino pay 5 times bet 2 = 10, as symbol
		// 7. Top line: wolf, wolf, hippo is 2 wolves (symbol 3) paying 1 times 2 = 2. The bottom
		// line starts with a hippo and pays nothing even though reels 1 to 4 hold lions, because
		// runs count only from the first reel.
		Assert.Equal(new[] { (0, 7, 3, 10L), (1, 3, 2, 2L) }, result.lineWinsList.ConvertAll(win => (win.lineIndex, win.symbolIdentifier, win.symbolsCount, win.winAmount)));
		// 12 = 10 + 2, and with no other wins the total equals the line total.
		Assert.Equal((12L, 12L, 2, 3), (result.lineWinAmount, result.winAmount, result.bet, result.lines));

		// With one line only the middle payline is checked, which leaves its 10.
		Assert.Equal(10, Calculate(resultSet, 2, 1).lineWinAmount);
	}

	[Fact]
	public void CountsScattersBonusAndJackpotAnywhereAndTakesTheRespinFromTheResultSet()
	{
		ResultSet resultSet = Grid(
			"SCATTER hippo BONUS JACKPOT lion",
			"wolf SCATTER JACKPOT BONUS hippo",
			"JACKPOT rhino wolf SCATTER hippo");
		SpinResult result = Calculate(resultSet);
		// Three scatters (reels 0, 1 and 3) give FREE_SPINS_PER_SCATTERS[3] = 2 free spins. Two
		// bonuses are not enough, three jackpots are, and no respin was set.
		Assert.Equal((true, 2, false, true, false), (result.hasScatter, result.freeSpins, result.hasBonus, result.hasJackpot, result.hasRespin));

		// The symbol's name is not its item identifier: this takes a scatter away and adds no bonus.
		resultSet.actualSymbols[0][0].itemIdentifier = "BONUS";
		// Reel 4, row 0 gets the bonus item identifier that SpinMachine.Item gives for BONUS. That
		// raises the bonuses to three, so hasBonus turns true.
		resultSet.actualSymbols[4][0].itemIdentifier = A.j.xw(53278);
		// hasRespin comes from the result set itself, not from any symbol on the grid.
		resultSet.setRespinForResultSet(3);
		result = Calculate(resultSet);
		Assert.Equal((false, 0, true, true), (result.hasScatter, result.freeSpins, result.hasBonus, result.hasRespin));

		SpinResultsCalcualtor calculator = new SpinResultsCalcualtor(Settings());
		// The scatter, bonus and jackpot item identifiers map to 10, 9 and 11, lion maps to 7 and
		// ELEPHANT to 6.
		Assert.Equal(new[] { 10, 9, 11, 7, 6 }, new[] { A.j.xw(50189), A.j.xw(53278), A.j.xw(53185), "lion", "ELEPHANT" }.ToList().ConvertAll(calculator.symbolIndexFromGameSymbolName));
	}

	[Fact]
	public void ResultSetKeepsItsDimensionsAndClonesDeeply()
	{
		// Four rows are given but Grid declares 3 rows, so the fourth row is stored but lies
		// outside the dimensions.
		ResultSet resultSet = Grid("lion wolf", "hippo rhino", "wolf lion", "SCATTER SCATTER");
		// Within the dimensions the view is 2 reels of 3 rows, while the unrestricted list holds
		// all 8 cells.
		Assert.Equal((2, 3), (resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions().Length, resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions()[0].Length));
		Assert.Equal(6, resultSet.actualSymbolsArray.getResultSymbolsListWithinDimensions().Count);
		Assert.Equal(8, resultSet.actualSymbolsArray.getResultSymbolsList().Count);
		// The dimension view hands out the same cell objects as actualSymbols, not copies.
		Assert.Same(resultSet.actualSymbols[1][2], resultSet.actualSymbolsArray.getResultSymbolsWithinDimensions()[1][2]);

		resultSet.actualSymbols[0][0].AddSideExperienceData(new SymbolSideBarSideExperienceData(5));
		ResultSet clone = resultSet.Clone();
		clone.actualSymbols[0][0].itemIdentifier = "wolf";
		((SymbolSideBarSideExperienceData)clone.actualSymbols[0][0].sideExperiences[0]).addedReward = 9;
		clone.actualSymbolsArray.getResultSymbolsWithinDimensions()[0][1].AddSideExperienceData(new SymbolSideBarSideExperienceData(1));
		// The original keeps its identifier and its reward of 5, so Clone copied the cells and
		// their side experience data instead of sharing them.
		Assert.Equal(("lion", 5L), (resultSet.actualSymbols[0][0].itemIdentifier, ((SymbolSideBarSideExperienceData)resultSet.actualSymbols[0][0].sideExperiences[0]).addedReward));
		Assert.Empty(resultSet.actualSymbols[0][1].sideExperiences);
		// Inside the clone, the list view and actualSymbols see the same cells: the changed
		// identifier shows at index 0, and the side experience added through the dimension view
		// shows at [0][1].
		Assert.Equal(("wolf", 1), (clone.actualSymbolsArray.getResultSymbolsList()[0].itemIdentifier, clone.actualSymbols[0][1].sideExperiences.Count));
	}

	[Fact]
	public void GeneratorPicksOnlyAllowedIdentifiersByTheirOdds()
	{
		OddsData odds = new OddsData();
		odds.symbolOddsList.Add(new SymbolOddsData(OddsData.SYMBOLS.wolf, 0));
		odds.symbolOddsList.Add(new SymbolOddsData(OddsData.SYMBOLS.lion, 5));
		odds.symbolOddsList.Add(new SymbolOddsData(OddsData.SYMBOLS.hippo, 7));
		SymbolsGenerator generator = new SymbolsGenerator();
		// wolf has zero odds and hippo is not allowed, so all 20 draws must be lion.
		for (int i = 0; i < 20; i++) Assert.Equal("lion", generator.GetNormalSymbolByOdds(odds, new List<string> { "wolf", "lion" }).itemIdentifier);
		// With only a zero-odds identifier allowed there is nothing to draw, and null comes back.
		Assert.Null(generator.GetNormalSymbolByOdds(odds, new List<string> { "wolf" }));
	}
}
