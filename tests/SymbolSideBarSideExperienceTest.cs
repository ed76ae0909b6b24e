/*
 * Checks the symbol side bar side experience. It counts a target symbol across spins toward a
 * goal, keeps its progress in player preferences under keys suffixed with the machine tag, and
 * pays out the gathered reward once the goal is met. Progress reads the data the last side
 * experience step appended to a result set, and Saved reads a preference for a tag, A by default.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRia;
using UnityEngine;
using Xunit;
using static SpinMachine;

public class SymbolSideBarSideExperienceTest : EngineTest
{
	static SymbolSideExperienceData Progress(ResultSet resultSet)
	{
		return ((SymbolSideBarSideExperienceResultData)resultSet.sideExperiencesResultData.Last()).data;
	}

	static string Saved(string key, string tag = "A")
	{
		return PlayerPreferencesWriter.GetString(key + tag);
	}

	[Fact]
	public void CountsTheTargetPerMachineTagCompletesAtTheGoalAndPaysOut()
	{
		// Seeds tag A with a goal of 3 and lion as the target.
		PlayerPreferencesWriter.SetString(SymbolSideBarSideExperience.CURRENT_GOAL + "A", "3");
		PlayerPreferencesWriter.SetString(SymbolSideBarSideExperience.CURRENT_SYMBOL_TO_COLLECT + "A", "lion");
		SymbolSideBarSideExperience sideBar = new SymbolSideBarSideExperience("A", new List<string> { "lion", "wolf" });
		// A second side bar under tag B must keep its own count.
		new SymbolSideBarSideExperience("B", new List<string> { "lion" });

		// The grid is three reels by three rows. The fourth row lies outside the dimensions, so
		// only the two lions of row 0 count.
		ResultSet first = Grid("lion wolf lion", "hippo hippo hippo", "wolf wolf wolf", "lion lion lion");
		sideBar.ModifyResultSetAfterCalculation(first, 250, false, 0);
		// 2 of 3 lions are collected. Each collected lion adds 3, giving a reward of 6, and lion
		// stays the next target.
		Assert.Equal((2, 3, 6L, "lion", "lion"), (Progress(first).numberOfSymbolsCollected, Progress(first).numberOfSymbolsToCollect, Progress(first).currentReward, Progress(first).symbolToCollect, Progress(first).nextSymbolToCollect));
		// The reward is also marked on each collected cell.
		Assert.Equal(3L, first.actualSymbols[0][0].sideExperiences.OfType<SymbolSideBarSideExperienceData>().Single().addedReward);
		// Tag A's count and reward are saved as 2 and 6, while tag B's count stays 0.
		Assert.Equal(("2", "6", "0"), (Saved(SymbolSideBarSideExperience.NUMBER_OF_CURRENTLY_COLLECTED_SYMBOLS_STRING), Saved(SymbolSideBarSideExperience.CURRENT_REWARD_STRING), Saved(SymbolSideBarSideExperience.NUMBER_OF_CURRENTLY_COLLECTED_SYMBOLS_STRING, "B")));
		Assert.False(sideBar.canCompleteExperience());

		ResultSet second = Fill("lion");
		sideBar.ModifyResultSetAfterCalculation(second, 0, false, 0);
		// Fifteen lions reach the goal: the count stops at 3, progress is 1, the reward grows from
		// 6 to 51, and the next target moves to wolf.
		Assert.Equal((3, 1f, 51L, "wolf"), (Progress(second).numberOfSymbolsCollected, Progress(second).progress, Progress(second).currentReward, Progress(second).nextSymbolToCollect));
		Assert.Equal("wolf", Saved(SymbolSideBarSideExperience.CURRENT_SYMBOL_TO_COLLECT));
		Assert.True(sideBar.canCompleteExperience());

		// Paying out returns the 51 and resets the saved goal to 750 and the saved count and
		// reward to 0.
		Assert.Equal(51, sideBar.getReward());
		Assert.Equal(("750", "0", "0"), (Saved(SymbolSideBarSideExperience.CURRENT_GOAL), Saved(SymbolSideBarSideExperience.NUMBER_OF_CURRENTLY_COLLECTED_SYMBOLS_STRING), Saved(SymbolSideBarSideExperience.CURRENT_REWARD_STRING)));
		sideBar.Reset();
		sideBar.addSideExperienceInitialData(second);
		// After Reset, the initial data shows an empty count toward 750, with wolf as both the
		// current and the next target.
		Assert.Equal((0, 750, "wolf", "wolf"), (Progress(second).numberOfSymbolsCollected, Progress(second).numberOfSymbolsToCollect, Progress(second).symbolToCollect, Progress(second).nextSymbolToCollect));
	}

	[Fact]
	public void OddsParseAMatchingPayloadAndResetWhenAFieldIsMissing()
	{
		SymbolSideBarSideExperience sideBar = new SymbolSideBarSideExperience("A", new List<string> { "lion" });
		SymbolSideBarSideExperienceOdds odds = (SymbolSideBarSideExperienceOdds)sideBar.getSideExperinceOddsParser();
		// A goal of 4.9 becomes 4, and totalBetMultiplier is read into totalBetModifier.
		odds.Parse(new JSONObject("{\"uniqueName\":\"SYMBOL_SIDE_BAR_EXPERIENCE\",\"goal\":4.9,\"totalBetMultiplier\":0.5}"));
		// A payload for another uniqueName is ignored and leaves the parsed values in place.
		odds.Parse(new JSONObject("{\"uniqueName\":\"OTHER\"}"));
		Assert.Equal((4, 0.5f), (odds.goal, odds.totalBetModifier));
		sideBar.getReward();
		// The goal saved after paying out is the parsed one.
		Assert.Equal("4", Saved(SymbolSideBarSideExperience.CURRENT_GOAL));

		// A matching payload without totalBetMultiplier resets both values to 750 and 0.01 and
		// logs an error.
		odds.Parse(new JSONObject("{\"uniqueName\":\"SYMBOL_SIDE_BAR_EXPERIENCE\",\"goal\":9}"));
		Assert.Equal((750, 0.01f), (odds.goal, odds.totalBetModifier));
		Assert.Contains(Host.Log, line => line.StartsWith("Error: Couldn't Parse Symbol Side Bar"));
	}
}
