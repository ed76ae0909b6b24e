/*
 * Checks the symbol swapping side experience, which turns some cells into configured symbols and
 * marks their originals, and the conditions that hold it back. Swapping builds it on the
 * SpinMachine settings with swapping odds of 1 and ELEPHANT as the only swap target. Spin runs the
 * before and after steps, then collects the marks through the director's win. Where earlier spins
 * affect later ones, one instance is reused across them.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRia;
using UnityEngine;
using Xunit;
using static SpinMachine;

public class SymbolSwappingSideExperienceTest : EngineTest
{
	static SymbolSwappingSideExperience Swapping(bool stickyOnScatters, params int[] oddsPerNumberOfSymbols)
	{
		MachineSettings settings = Settings();
		SideExperiencesConfiguration configuration = settings.data.sideExperiencesConfiguration;
		// Sticky runs on scatters are switched on or off together with the sticky side experience.
		configuration.hasStickySymbolsSideExperience = configuration.runStickyOnScatters = stickyOnScatters;
		configuration.symbolSwappingOdds = 1;
		configuration.symbolSwappingOddsPerNumberOfSymbols = oddsPerNumberOfSymbols;
		configuration.SymbolsToChangeToOnSwap = new[] { "ELEPHANT" };
		return new SymbolSwappingSideExperience(new SpinResultsCalcualtor(settings), settings);
	}

	static List<SymbolSwappingSideExperienceSymbolData> Spin(SymbolSwappingSideExperience swapping, ResultSet resultSet, bool inFreeSpins = false)
	{
		swapping.ModifyResultSetBeforeCalculation(resultSet, 0, false, inFreeSpins);
		swapping.ModifyResultSetAfterCalculation(resultSet, 25, false, 0);
		// When a swap happened, the win's amount comes from sideExperincesWins. No swap gives a
		// null win, and Spin then returns an empty list.
		SymbolSwappingSideExperienceWin win = (SymbolSwappingSideExperienceWin)new SymbolSwappingSideExperienceDirector().getExperienceWin(new SpinResult(resultSet) { sideExperincesWins = 4 });
		Assert.True(win == null || win.getWinAmount() == 4);
		return win == null ? new List<SymbolSwappingSideExperienceSymbolData>() : win.getSymbolsSideExperienceData();
	}

	[Fact]
	public void SwapsCellsToConfiguredSymbolsAndMarksTheirOriginals()
	{
		ResultSet resultSet = Fill("lion");
		// The mark keeps the original lion item and symbol 7, and is flagged to change.
		SymbolSwappingSideExperienceSymbolData mark = Spin(Swapping(false, 0, 1), resultSet).First();
		Assert.Equal(("lion", 7, true), (mark.originalItemIdentifier, mark.originalSymbolIdentifier, mark.shouldChangeSymbol));
		List<ResultSymbolData> swapped = resultSet.actualSymbolsArray.getResultSymbolsList().FindAll(cell => cell.sideExperiences.Count > 0);
		// These per-count odds swap one or two cells.
		Assert.InRange(swapped.Count, 1, 2);
		Assert.All(swapped, cell => Assert.Equal(("ELEPHANT", 6), (cell.itemIdentifier, cell.symbolIdentifier)));
		// Only the swapped cells change, and the rest of the 15 lions stay.
		Assert.Equal(15 - swapped.Count, resultSet.actualSymbolsArray.getResultSymbolsList().Count(cell => cell.itemIdentifier == "lion"));

		// With no per-count odds given, exactly one cell is swapped.
		Assert.Single(Spin(Swapping(false), Fill("lion")));
	}

	[Fact]
	public void IsSuppressedInFreeSpinsAndOnScattersWithStickyAndAroundARespin()
	{
		SymbolSwappingSideExperience swapping = Swapping(true, 1);
		// With sticky on scatters configured, free spins swap nothing.
		Assert.Empty(Spin(swapping, Fill("lion"), true));
		// Three scatters also block swapping when sticky runs on scatters, but two scatters do
		// not.
		Assert.Empty(Spin(swapping, Fill("lion", "SCATTER", (0, 0), (1, 0), (2, 0))));
		Assert.Single(Spin(swapping, Fill("lion", "SCATTER", (0, 0), (1, 0))));
		// Without sticky on scatters, free spins swap again.
		Assert.Single(Spin(Swapping(false, 1), Fill("lion"), true));

		ResultSet respin = Fill("lion");
		respin.setRespinForResultSet(2);
		// The respin spin and the spin after it swap nothing, and the spin after that swaps as
		// usual.
		Assert.Empty(Spin(swapping, respin));
		Assert.Empty(Spin(swapping, Fill("lion")));
		Assert.Single(Spin(swapping, Fill("lion")));
	}

	static void Check(SymbolSwappingSideExperienceOdds odds, float swappingOdds, int[] oddsPerNumberOfSymbols)
	{
		Assert.Equal(swappingOdds, odds.symbolSwappingOdds);
		Assert.Equal(oddsPerNumberOfSymbols, odds.oddsPerNumberOfSymbols);
	}

	[Fact]
	public void OddsStartFromTheMachineAndParseAMatchingPayload()
	{
		// The odds start from the machine configuration: 1, and 2, 1 per number of symbols.
		SymbolSwappingSideExperienceOdds odds = (SymbolSwappingSideExperienceOdds)Swapping(false, 2, 1).getSideExperinceOddsParser();
		Check(odds, 1f, new[] { 2, 1 });
		odds.Parse(new JSONObject("{\"uniqueName\":\"SYMBOL_SWAPPING_EXPERIENCE\",\"symbolSwappingOdds\":0.2,\"oddsPerNumberOfSymbols\":[5,3,1]}"));
		Check(odds, 0.2f, new[] { 5, 3, 1 });
		// A matching payload without oddsPerNumberOfSymbols falls back to the machine values and
		// logs an error.
		odds.Parse(new JSONObject("{\"uniqueName\":\"SYMBOL_SWAPPING_EXPERIENCE\",\"symbolSwappingOdds\":0.4}"));
		Check(odds, 1f, new[] { 2, 1 });
		Assert.Contains(Host.Log, line => line.StartsWith("Error: Couldn't Parse Symbol Swapping"));
	}
}
