/*
 * Runs the sticky symbols side experience over a series of spins on one shared instance, so stuck
 * cells and run counts carry from spin to spin. Sticky builds it on the SpinMachine settings with
 * wolf as the sticky symbol and sticky runs started by scatters. When respins are on, stuck cells
 * turn to lion at the end of a run. Spin calls the before-calculation and after-calculation steps
 * in that order, and a director then turns a finished respin run into a side experience win.
 */
using System.Linq;
using MelriRia;
using Xunit;
using static SpinMachine;

public class StickySymbolsSideExperienceTest : EngineTest
{
	static StickySymbolsSideExperience Sticky(bool respins)
	{
		MachineSettings settings = Settings();
		SideExperiencesConfiguration configuration = settings.data.sideExperiencesConfiguration;
		// Both flags are set together so that scatters start sticky runs.
		configuration.hasStickySymbolsSideExperience = configuration.runStickyOnScatters = true;
		configuration.hasRespinSideExperience = respins;
		configuration.stickySymbolsToStick.Add("wolf");
		configuration.respinSymbolToTurnTo = "lion";
		return new StickySymbolsSideExperience(settings, new SpinResultsCalcualtor(settings));
	}

	static ResultSet Spin(StickySymbolsSideExperience sticky, ResultSet resultSet, int respins = 0)
	{
		// The respin count must be set before the side experience sees the result set.
		if (respins > 0) resultSet.setRespinForResultSet(respins);
		sticky.ModifyResultSetBeforeCalculation(resultSet, 0, false, false);
		// The 50 passed here is the win each turned cell reports as winAmount at the end of a
		// respin run.
		sticky.ModifyResultSetAfterCalculation(resultSet, 50, false, 0);
		return resultSet;
	}

	static StickySymbolsSideExperienceSymbolData Data(ResultSymbolData cell)
	{
		// Only the cell's last sticky entry is read, and the result is null when the cell has
		// none.
		return cell.sideExperiences.OfType<StickySymbolsSideExperienceSymbolData>().LastOrDefault();
	}

	[Fact]
	public void StickySymbolsStayInTheirCellsThroughScatterFreeSpins()
	{
		StickySymbolsSideExperience sticky = Sticky(false);
		// Three scatters start a run of FREE_SPINS_PER_SCATTERS[3] = 2 free spins.
		Spin(sticky, Fill("hippo", "SCATTER", (0, 0), (1, 1), (3, 2)));
		// First free spin: the wolf at reel 2, row 0 sticks.
		Spin(sticky, Fill("hippo", "wolf", (2, 0)));

		// Second free spin: the grid comes back all rhino except for a new wolf at reel 4, row 1.
		ResultSet freeSpin = Spin(sticky, Fill("rhino", "wolf", (4, 1)));
		// The stuck wolf keeps reel 2, row 0 with symbol 3, while the cells it does not touch stay
		// rhino.
		Assert.Equal(("wolf", 3, "wolf", "rhino"), (freeSpin.actualSymbols[2][0].itemIdentifier, freeSpin.actualSymbols[2][0].symbolIdentifier, freeSpin.actualSymbols[4][1].itemIdentifier, freeSpin.actualSymbols[1][0].itemIdentifier));
		// The kept wolf is not marked to stick again. It records rhino as the symbol this spin put
		// under it, and its position as row 0, column 2, where the column is the reel.
		Assert.Equal((false, (int)OddsData.SYMBOLS.rhino, 0, 2), (Data(freeSpin.actualSymbols[2][0]).shouldBecomeSticky, Data(freeSpin.actualSymbols[2][0]).originalSymbolId, Data(freeSpin.actualSymbols[2][0]).row, Data(freeSpin.actualSymbols[2][0]).column));
		// The wolf that newly lands in the run is marked to become sticky.
		Assert.True(freeSpin.actualSymbols[4][1].sideExperiences.OfType<StickySymbolsSideExperienceSymbolData>().First().shouldBecomeSticky);

		// Both free spins are used up, so the wolf is gone and no cell keeps any side experience
		// data.
		ResultSet afterRun = Spin(sticky, Fill("rhino"));
		Assert.Equal("rhino", afterRun.actualSymbols[2][0].itemIdentifier);
		Assert.Empty(afterRun.actualSymbolsArray.getResultSymbolsList().SelectMany(cell => cell.sideExperiences));
	}

	[Fact]
	public void ScattersOnTheLastFreeSpinExtendTheRun()
	{
		StickySymbolsSideExperience sticky = Sticky(false);
		Spin(sticky, Fill("hippo", "SCATTER", (0, 0), (1, 1), (3, 2)));
		Spin(sticky, Fill("hippo", "wolf", (2, 0)));
		// Scatters landing on the last free spin extend the run, so the wolf is still stuck on the
		// spin after it.
		Spin(sticky, Fill("hippo", "SCATTER", (0, 0), (1, 1), (3, 2)));
		Assert.Equal("wolf", Spin(sticky, Fill("rhino")).actualSymbols[2][0].itemIdentifier);
	}

	[Fact]
	public void AtTheEndOfARespinRunStickySymbolsTurnAndCarryTheLineWin()
	{
		StickySymbolsSideExperience sticky = Sticky(true);
		// Two wolves on the middle row stick during a respin run.
		Spin(sticky, Fill("hippo", "wolf", (0, 1), (1, 1)), 2);
		ResultSet respin = Spin(sticky, Fill("hippo", "wolf", (2, 1)), 2);
		// The earlier two wolves held their cells, so reels 0 to 2 of the middle row are all
		// wolves.
		Assert.Equal(new[] { "wolf", "wolf", "wolf" }, Enumerable.Range(0, 3).Select(reel => respin.actualSymbols[reel][1].itemIdentifier));

		// Without a respin set the run ends, and the stuck wolves turn into lion, the configured
		// respinSymbolToTurnTo, while reel 3 keeps its rhino.
		ResultSet last = Spin(sticky, Fill("rhino"));
		Assert.Equal(new[] { "lion", "lion", "lion", "rhino" }, Enumerable.Range(0, 4).Select(reel => last.actualSymbols[reel][1].itemIdentifier));
		// Each turned cell carries the 50 passed to the after-calculation step.
		Assert.All(Enumerable.Range(0, 3), reel => Assert.Equal(50, Data(last.actualSymbols[reel][1]).winAmount));

		SpinResult result = new SpinResult(last) { bigWinType = BIG_WIN_TYPE.BIG_WIN, sideExperincesWins = 50 };
		StickySymbolsSideExperienceDirector director = new StickySymbolsSideExperienceDirector(null);
		StickySymbolsSideExperienceWin win = (StickySymbolsSideExperienceWin)director.getExperienceWin(result);
		// The director reports a side experience win of 50 over the three turned cells and clears
		// the big win type to NONE.
		Assert.Equal((BIG_WIN_TYPE.NONE, 50L, 3), (result.bigWinType, win.getWinAmount(), win.getSymbolsSideExperienceData().Count));
		// Nothing is reported after the lines for this finished run.
		Assert.Null(director.getExperienceWinAfterLines(result));

		// A spin that ends no respin run yields no win and leaves the big win type as it was.
		result = new SpinResult(Spin(sticky, Fill("hippo", "wolf", (0, 1)))) { bigWinType = BIG_WIN_TYPE.BIG_WIN };
		Assert.Null(director.getExperienceWin(result));
		Assert.Equal(BIG_WIN_TYPE.BIG_WIN, result.bigWinType);
	}
}
