/*
 * Tests for RespinSideExperience, the result-set modifier that fills column 0 with the configured
 * symbol when its odds fire and then counts a fixed number of respins down, and for the odds
 * parser it exposes. Each test builds one experience through Respin and feeds it successive
 * ResultSets through ModifyResultSetBeforeCalculation with rising spin numbers. Marks reads the
 * per-cell marks back through a RespinSideExperienceDirector. The instance keeps state between
 * calls, so the order of spins inside each test is what the assertions depend on.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRia;
using UnityEngine;
using Xunit;
using static SpinMachine;

public class RespinSideExperienceTest : EngineTest
{
	/// <summary>
	/// Odds of 1 make the trigger fire on any spin it is allowed on. With two respins, one run
	/// covers three result sets: the trigger spin and two follow-ups.
	/// </summary>
	static RespinSideExperience Respin(out MachineSettings settings)
	{
		settings = Settings();
		SideExperiencesConfiguration configuration = settings.data.sideExperiencesConfiguration;
		configuration.respinSymbolForLeftColumn = "wolf";
		configuration.respinExperienceOdds = 1;
		configuration.numberOfRespins = 2;
		return new RespinSideExperience(settings, new SpinResultsCalcualtor(settings), new SymbolsGenerator());
	}

	static List<RespinSideExperienceSymbolData> Marks(ResultSet resultSet)
	{
		// The value 7 placed in sideExperincesWins rides on the SpinResult so the after-lines
		// check can read it back. When the director gives no win, the ?. makes Marks return null,
		// which the scatter test expects.
		RespinSideExperienceWin win = (RespinSideExperienceWin)new RespinSideExperienceDirector(null).getExperienceWin(new SpinResult(resultSet) { sideExperincesWins = 7 });
		return win?.getSymbolsSideExperienceData();
	}

	[Fact]
	public void TriggersFillsTheLeftColumnAndCountsDownWithMarks()
	{
		RespinSideExperience respin = Respin(out _);
		ResultSet first = Fill("lion");
		respin.ModifyResultSetBeforeCalculation(first, 1, false, false);
		// Every cell of column 0 becomes "wolf" with symbol id 3, although Fill put "lion"
		// everywhere.
		Assert.All(first.actualSymbols[0], cell => Assert.Equal(("wolf", 3), (cell.itemIdentifier, cell.symbolIdentifier)));
		Assert.Equal((true, 2, true), (first.hasRespin, first.respins, respin.hasFollowUpSpin()));
		// Exactly one mark exists per result set. On the trigger spin it is flagged as the first
		// run and has 2 spins remaining.
		Assert.Equal((true, false, 2), Marks(first).Select(mark => (mark.isFirstRun, mark.isLastRun, mark.spinsRemaining)).Single());
		// Assert.Same shows the director hands back the same object stored in the first cell's
		// side-experience list, not a copy of it.
		Assert.Same(first.actualSymbols[0][0].sideExperiences[0], Marks(first)[0]);

		ResultSet second = Fill("lion");
		respin.ModifyResultSetBeforeCalculation(second, 2, false, false);
		// On the first respin the mark is neither first nor last, and the remaining count drops
		// from 2 to 1.
		Assert.Equal((false, false, 1), Marks(second).Select(mark => (mark.isFirstRun, mark.isLastRun, mark.spinsRemaining)).Single());
		Assert.Equal((true, "wolf"), (second.hasRespin, second.actualSymbols[0][2].itemIdentifier));

		ResultSet last = Fill("lion");
		respin.ModifyResultSetBeforeCalculation(last, 3, false, false);
		// The second respin ends the run: last-run flag set, 0 remaining, and below, no respin
		// flag and no follow-up spin.
		Assert.Equal((false, true, 0), Marks(last).Select(mark => (mark.isFirstRun, mark.isLastRun, mark.spinsRemaining)).Single());
		Assert.Equal((false, false), (last.hasRespin, respin.hasFollowUpSpin()));
		// After the run, getExperienceWinAfterLines reports the 7 carried in sideExperincesWins.
		Assert.Equal(7, new RespinSideExperienceDirector(null).getExperienceWinAfterLines(new SpinResult(last) { sideExperincesWins = 7 }).getWinAmount());
	}

	[Fact]
	public void AScatterRecordsItsFreeSpinsAndBlocksTheTriggerWhileTheyLast()
	{
		RespinSideExperience respin = Respin(out _);
		// The tuples are (column, row), so three SCATTER cells land on columns 0, 2 and 4.
		ResultSet scatter = Fill("lion", "SCATTER", (0, 0), (2, 1), (4, 2));
		// With three scatters on the spin, the trigger does not fire even at odds 1: column 0
		// keeps "lion" and no follow-up is scheduled.
		respin.ModifyResultSetBeforeCalculation(scatter, 1, false, false);
		Assert.Equal((false, "lion", false), (scatter.hasRespin, scatter.actualSymbols[0][1].itemIdentifier, respin.hasFollowUpSpin()));
		Assert.Null(Marks(scatter));
		// The next two spins pass true as the last argument, and none of them carries a respin
		// mark.
		for (int spin = 0; spin < 2; spin++)
		{
			ResultSet freeSpin = Fill("lion");
			respin.ModifyResultSetBeforeCalculation(freeSpin, 2 + spin, false, true);
			Assert.Null(Marks(freeSpin));
		}
		ResultSet after = Fill("lion");
		// Once those spins are over, a plain spin triggers the respin again.
		respin.ModifyResultSetBeforeCalculation(after, 4, false, false);
		Assert.True(after.hasRespin);
	}

	[Fact]
	public void SpecialSymbolsLandingDuringRespinsAreRedrawnFromTheReelOdds()
	{
		RespinSideExperience respin = Respin(out _);
		OddsData reelOdds = new OddsData();
		reelOdds.symbolOddsList.Add(new SymbolOddsData(OddsData.SYMBOLS.lion, 9));
		reelOdds.symbolOddsList.Add(new SymbolOddsData(OddsData.SYMBOLS.hippo, 1));
		// Every one of the five reels gets the same odds: lion with weight 9 and hippo with weight
		// 1.
		respin.SetOddsData(Enumerable.Repeat(reelOdds, 5).ToList());
		respin.ModifyResultSetBeforeCalculation(Fill("lion"), 1, false, false);

		// Spin 2 is the first respin of the run started on spin 1, with scatters at (1,0), (2,1)
		// and (4,2).
		ResultSet resultSet = Fill("lion", "SCATTER", (1, 0), (2, 1), (4, 2));
		respin.ModifyResultSetBeforeCalculation(resultSet, 2, false, false);
		// Each scatter cell is redrawn, and all three come back as "hippo".
		Assert.Equal(new[] { "hippo", "hippo", "hippo" }, new[] { resultSet.actualSymbols[1][0], resultSet.actualSymbols[2][1], resultSet.actualSymbols[4][2] }.Select(cell => cell.itemIdentifier));
		Assert.Equal((int)OddsData.SYMBOLS.hippo, resultSet.actualSymbols[1][0].symbolIdentifier);
	}

	[Fact]
	public void OddsParseAMatchingPayloadFallBackWhenAFieldIsMissingAndSwitchToDebug()
	{
		RespinSideExperienceOdds odds = (RespinSideExperienceOdds)Respin(out _).getSideExperinceOddsParser();
		string type = A.j.xw(33621), respinOdds = A.j.xw(61584), respins = A.j.xw(61605), special = A.j.xw(61636);
		// A payload typed RESPIN_EXPERIENCE with all three fields sets odds 0.5, 4 respins and a
		// special-symbol rate of 0.25.
		odds.Parse(new JSONObject("{\"" + type + "\":\"RESPIN_EXPERIENCE\",\"" + respinOdds + "\":0.5,\"" + respins + "\":4,\"" + special + "\":0.25}"));
		Assert.Equal((0.5f, 4, 0.25f), (odds.respinOdds, odds.numberOfRespins, odds.defaultSpecialSymbolGeneration));

		// A payload with any other type is ignored, so respinOdds stays at 0.5.
		odds.Parse(new JSONObject("{\"" + type + "\":\"OTHER\",\"" + respinOdds + "\":0.1}"));
		Assert.Equal(0.5f, odds.respinOdds);
		// Debug mode forces respinOdds to 1, and the reset brings back the parsed 0.5.
		odds.SetOddsToDebug();
		Assert.Equal(1f, odds.respinOdds);
		odds.ResetOddsToOriginal();
		Assert.Equal(0.5f, odds.respinOdds);

		// Without the special-symbol field, respinOdds falls back to 1 instead of 0.3, while the
		// respin count of 6 is still taken, and an error line is logged.
		odds.Parse(new JSONObject("{\"" + type + "\":\"RESPIN_EXPERIENCE\",\"" + respinOdds + "\":0.3,\"" + respins + "\":6}"));
		Assert.Equal((1f, 6), (odds.respinOdds, odds.numberOfRespins));
		Assert.Contains("Error: " + A.j.xw(61675), Host.Log);
	}
}
