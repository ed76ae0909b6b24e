/*
 * Runs a console simulation of a 5-reel, 3-row, 10-line machine. Main builds the settings and
 * per-reel odds, then wires the four side experiences and three directors to one calculator and
 * one generator. Each spin deals random symbols with Deal, lets every experience change the result
 * set, and calculates the win. The outcome then goes back to the experiences, a completed side bar
 * is paid, and the grid and wins are printed. Respins and free spins cost nothing, and the balance
 * exists only inside Main's loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRia;
using UnityEngine;

/// <summary>
/// The start: a 5 x 3 machine with the four side experiences, played as the game's spin flow plays
/// them. Arguments: the number of spins (default 20) and a seed (default 1).
/// </summary>
static class Program
{
	/// <summary>
	/// Bet per line; with 10 lines, a paid spin costs 100.
	/// </summary>
	const int LINE_BET = 10;

	static void Main(string[] args)
	{
		// Spin count comes from the first argument, default 20; int.Parse throws on text that is
		// not a whole number.
		int spins = args.Length > 0 ? int.Parse(args[0]) : 20;
		UnityEngine.Random.InitState(args.Length > 1 ? int.Parse(args[1]) : 1);

		MachineSettings settings = Machine();
		int lines = (int)settings.NUMBER_OF_LINES;
		// Every reel gets its own OddsData instance, each one built identically by ReelOdds.
		List<OddsData> reelOdds = Enumerable.Range(0, settings.NUMBER_OF_REELS).Select(reel => ReelOdds()).ToList();
		// The identifiers are read from reel 0 only. That works because ReelOdds gives every reel
		// the same symbols in the same order.
		List<string> identifiers = reelOdds[0].symbolOddsList.Select(symbol => symbol.itemIdentifier).ToList();
		SymbolsGenerator generator = new SymbolsGenerator();
		SpinResultsCalcualtor calculator = new SpinResultsCalcualtor(settings);
		RespinSideExperience respin = new RespinSideExperience(settings, calculator, generator);
		SymbolSideBarSideExperience sideBar = new SymbolSideBarSideExperience(settings.MACHINE_TAG, new List<string> { "cheetah", "rhino", "hippo", "wolf", "lion" });
		// Each hook below runs on every spin in the order of this list.
		List<ISideExperience> experiences = new List<ISideExperience> { respin, new StickySymbolsSideExperience(settings, calculator), sideBar, new SymbolSwappingSideExperience(calculator, settings) };
		experiences.ForEach(experience => experience.SetOddsData(reelOdds));
		ReelSystem reelSystem = new GameObject("Reels").AddComponent<ReelSystem>();
		// No director is given for the side bar; its progress is read straight from the result
		// data further down.
		List<ISideExperienceDirector> directors = new List<ISideExperienceDirector> { new RespinSideExperienceDirector(reelSystem), new StickySymbolsSideExperienceDirector(reelSystem), new SymbolSwappingSideExperienceDirector() };

		long balance = 10000;
		int freeSpinsLeft = 0;
		for (int spin = 1; spin <= spins; spin++)
		{
			// A pending respin outranks free spins: the free-spin counter is left alone and the
			// spin costs nothing.
			bool isRespin = respin.hasFollowUpSpin();
			bool inFreeSpins = !isRespin && freeSpinsLeft > 0;
			// The counter drops before the spin is dealt, so the printed count is the free spins
			// left after this one.
			if (inFreeSpins) freeSpinsLeft--;
			// A paid spin costs LINE_BET times lines, 10 x 10 = 100; respins and free spins cost
			// 0.
			long totalBet = isRespin || inFreeSpins ? 0 : LINE_BET * lines;

			ResultSet resultSet = Deal(settings, generator, reelOdds, identifiers);
			// Experiences change the dealt symbols before the calculator sees them, and see the
			// result again after calculation with the bet and win.
			experiences.ForEach(experience => experience.ModifyResultSetBeforeCalculation(resultSet, spin, false, inFreeSpins));
			SpinResult result = calculator.calculate(resultSet, LINE_BET, lines, new Jackpot(LINE_BET * lines), resultSet.SackWin);
			// Respins are flagged as free spins too, because their bet is also 0.
			result.isFreeSpin = totalBet == 0;
			experiences.ForEach(experience => experience.ModifyResultSetAfterCalculation(resultSet, totalBet, false, result.winAmount));
			// The side bar's reward goes into the side-experience wins here and the bar is reset,
			// so collecting starts over on the next spin.
			if (sideBar.canCompleteExperience())
			{
				result.sideExperincesWins += sideBar.getReward();
				sideBar.Reset();
			}
			// Free spins won are added even during free spins or respins, and every experience is
			// told of them.
			if (result.freeSpins > 0)
			{
				freeSpinsLeft += result.freeSpins;
				experiences.ForEach(experience => experience.OnAddedFreeSpins(result.freeSpins));
			}
			// Example: 10000 + win 40 + side wins 0 - bet 100 gives 9940.
			balance += result.winAmount + result.sideExperincesWins - totalBet;

			Console.WriteLine("Spin " + spin + (isRespin ? " (respin)" : inFreeSpins ? " (free spin, " + freeSpinsLeft + " left)" : ", bet " + totalBet) + ", balance " + balance);
			for (int row = 0; row < settings.NUMBER_OF_ROWS; row++)
			{
				// actualSymbols is indexed [reel][row], so each printed row takes that row from
				// every reel; names are padded to 10 characters to keep columns aligned.
				Console.WriteLine("  " + string.Concat(resultSet.actualSymbols.Select(reel => ((OddsData.SYMBOLS)reel[row].symbolIdentifier).ToString().PadRight(10))));
			}
			// Lines are shown 1-based.
			Console.WriteLine("  line win " + result.lineWinAmount + string.Concat(result.lineWinsList.Select(win => ", line " + (win.lineIndex + 1) + ": " + (OddsData.SYMBOLS)win.symbolIdentifier + " x" + win.symbolsCount + " = " + win.winAmount)));
			if (result.hasScatter) Console.WriteLine("  scatter: " + result.freeSpins + " free spins");
			if (result.hasBonus || result.hasJackpot) Console.WriteLine("  " + (result.hasBonus ? "bonus " : "") + (result.hasJackpot ? "jackpot" : ""));
			// Directors that return null for this spin are skipped.
			foreach (IWin win in directors.Select(director => director.getExperienceWin(result)).Where(win => win != null))
			{
				Console.WriteLine("  " + Describe(win));
			}
			// Last() throws if no side bar result data was attached; when there are several, the
			// latest is printed.
			SymbolSideExperienceData progress = resultSet.sideExperiencesResultData.OfType<SymbolSideBarSideExperienceResultData>().Last().data;
			Console.WriteLine("  side bar: " + progress.symbolToCollect + " " + progress.numberOfSymbolsCollected + "/" + progress.numberOfSymbolsToCollect + ", reward " + progress.currentReward + (result.sideExperincesWins > 0 ? ", paid " + result.sideExperincesWins : ""));
		}
	}

	/// <summary>
	/// Turns a director's win into one line of text. A win that is neither respin nor sticky must
	/// be a SymbolSwappingSideExperienceWin, or the cast throws.
	/// </summary>
	static string Describe(IWin win)
	{
		RespinSideExperienceWin respinWin = win as RespinSideExperienceWin;
		if (respinWin != null)
		{
			RespinSideExperienceSymbolData mark = respinWin.getSymbolsSideExperienceData().Last();
			// Example: a first run with spinsRemaining 2 prints "respin starts, 2 respins left".
			return "respin " + (mark.isFirstRun ? "starts, " : "") + (mark.isLastRun ? "last run" : mark.spinsRemaining + " respins left");
		}
		StickySymbolsSideExperienceWin stickyWin = win as StickySymbolsSideExperienceWin;
		if (stickyWin != null)
		{
			List<StickySymbolsSideExperienceSymbolData> cells = stickyWin.getSymbolsSideExperienceData();
			// Cells not turning sticky are counted apart from the new ones, and the pay shown is
			// the largest single cell win, not a sum.
			return "sticky: " + cells.Count(cell => !cell.shouldBecomeSticky) + " cells, " + cells.Count(cell => cell.shouldBecomeSticky) + " new" + (cells.Any(cell => cell.shouldEndExperience) ? ", run ends" : "") + (cells.Any(cell => cell.winAmount > 0) ? ", pays " + cells.Max(cell => cell.winAmount) : "");
		}
		SymbolSwappingSideExperienceWin swappingWin = (SymbolSwappingSideExperienceWin)win;
		return "swapped: " + string.Join(", ", swappingWin.getSymbolsSideExperienceData().Select(cell => (OddsData.SYMBOLS)cell.originalSymbolIdentifier));
	}

	/// <summary>The reels' landing: every cell drawn from its reel's odds.</summary>
	static ResultSet Deal(MachineSettings settings, SymbolsGenerator generator, List<OddsData> reelOdds, List<string> identifiers)
	{
		// Builds the grid reel by reel, drawing every cell from that reel's own odds.
		ResultSymbolData[][] symbols = Enumerable.Range(0, settings.NUMBER_OF_REELS).Select(reel => Enumerable.Range(0, settings.NUMBER_OF_ROWS).Select(row =>
		{
			SymbolOddsData symbol = generator.GetNormalSymbolByOdds(reelOdds[reel], identifiers);
			return new ResultSymbolData(symbol.itemIdentifier, (int)symbol.symbolType);
		}).ToArray()).ToArray();
		return new ResultSet(symbols, settings.NUMBER_OF_REELS, settings.NUMBER_OF_ROWS);
	}

	/// <summary>
	/// The values passed add up to 82 per reel: 74 across the eight animal entries (SYMBOLS indexes
	/// 0 to 7) and 8 across the four specials.
	/// </summary>
	static OddsData ReelOdds()
	{
		OddsData odds = new OddsData();
		int[] animalOdds = { 12, 12, 10, 10, 9, 8, 7, 6 };
		for (int symbol = 0; symbol < animalOdds.Length; symbol++) odds.symbolOddsList.Add(new SymbolOddsData((OddsData.SYMBOLS)symbol, animalOdds[symbol]));
		odds.symbolOddsList.Add(new SymbolOddsData(OddsData.SYMBOLS.WILD, 2));
		odds.symbolOddsList.Add(new SymbolOddsData(OddsData.SYMBOLS.SCATTER, 3, A.j.xw(/*SCATTER_ITEM_ID*/50189)));
		odds.symbolOddsList.Add(new SymbolOddsData(OddsData.SYMBOLS.BONUS, 2, A.j.xw(/*BONUS_ITEM_ID*/53278)));
		odds.symbolOddsList.Add(new SymbolOddsData(OddsData.SYMBOLS.JACKPOT, 1, A.j.xw(/*JACKPOT_ITEM_ID*/53185)));
		return odds;
	}

	static MachineSettings Machine()
	{
		MachineSettings settings = new MachineSettings { MACHINE_TAG = "Savanna", NUMBER_OF_LINES = LineQuantity.LINES_10, NUMBER_OF_REELS = 5, NUMBER_OF_ROWS = 3 };
		// Each string gives the row on each reel in turn. row - '0' turns the digit character into
		// its number, so "01210" becomes rows 0, 1, 2, 1, 0.
		settings.PAYLINES = new[] { "11111", "00000", "22222", "01210", "21012", "00122", "22100", "10001", "12221", "10121" }
			.Select(line => line.Select(row => row - '0').ToArray()).ToArray();
		int[] threeOfAKind = { 5, 5, 5, 10, 10, 15, 20, 25, 50 };
		for (int symbol = 0; symbol < threeOfAKind.Length; symbol++)
		{
			// Pays are indexed by run length and are zero below three. Symbol 8, at 50, pays 50,
			// 100 and 250 for runs of 3, 4 and 5.
			settings.PAY_TABLE[symbol] = new[] { 0, 0, 0, threeOfAKind[symbol], threeOfAKind[symbol] * 2, threeOfAKind[symbol] * 5 };
		}
		// Scatter counts below 3 have no entry.
		settings.FREE_SPINS_PER_SCATTERS[3] = 5;
		settings.FREE_SPINS_PER_SCATTERS[4] = 10;
		settings.FREE_SPINS_PER_SCATTERS[5] = 15;
		// Only the eight animal symbols get 1 x 1 dimensions; the special list stays empty.
		settings.HEIGHT_CONFIGURATION.regularSymbols = Enumerable.Range(0, 8)
			.Select(symbol => new SymbolDimensions { width = 1, height = 1, itemIdentifier = ((OddsData.SYMBOLS)symbol).ToString(), symbolIdentifier = (OddsData.SYMBOLS)symbol }).ToArray();

		SideExperiencesConfiguration configuration = settings.data.sideExperiencesConfiguration;
		// The chained assignment sets all three flags to true.
		configuration.hasRespinSideExperience = configuration.hasStickySymbolsSideExperience = configuration.runStickyOnScatters = true;
		configuration.respinSymbolForLeftColumn = "lion";
		configuration.respinSymbolToTurnTo = "WILD";
		configuration.respinExperienceOdds = 0.1f;
		configuration.respinSecondarySymbolOdds = 0.5f;
		configuration.numberOfRespins = 3;
		configuration.stickySymbolsToStick.Add("lion");
		configuration.SymbolsToChangeToOnSwap = new[] { "WILD" };
		configuration.symbolSwappingOdds = 0.15f;
		configuration.symbolSwappingOddsPerNumberOfSymbols = new[] { 3, 2, 1 };
		return settings;
	}
}
