/*
 * Exercises the reel side-experience handlers through ISideExperienceOnReel: drawing a result
 * symbol, deciding on animation, and reset and reel-stop calls. ReelKit supplies settings, symbols
 * and identifiers. One ResultSymbolData carries a datum of every kind, so each handler must pick
 * out its own. The first test runs the handlers in order on the same symbol, so each sprite check
 * depends on what earlier handlers drew. The reset test calls every handler with no animation
 * controllers present, then adds the controllers and checks which tracked objects each call
 * destroys.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRia;
using UnityEngine;
using Xunit;

public class ReelHandlersTest : EngineTest
{
	[Fact]
	public void EachHandlerLinksItsOwnDataAndRedrawsTheSymbolWhereItsDataSays()
	{
		MachineSettings settings = ReelKit.Settings();
		Reel reel = new GameObject("reel").AddComponent<Reel>();
		Symbol symbol = ReelKit.NewSymbol();
		// The symbol starts as s0 with index 0. Each redraw changes the name to s followed by the
		// identifier the handler applies.
		symbol.setSymbol(0, new List<string> { "s0" }, settings.HEIGHT_CONFIGURATION);
		var allWays = new AllWaysWildSideExperienceSymbolData();
		// The identifiers in the data (10, 4, 10, 10, 6, 7, 8) all differ from the starting 0, so
		// each redraw shows in the sprite name.
		var constReels = new ConstReelsChangedDuringFreeSpinsSymbolData { resultSymbolData = new ResultSymbolData(ReelKit.Id(10), 10) };
		var genie = new GenieSideExperienceSymbolData { IsNeedsToBeChanged = true, OrigSymbolIdentifier = 4 };
		var dragon = new WildDragonSideExperienceSymbolData { origSymbolIdentifier = 10 };
		var expanded = new WildExpandedSideExperienceSymbolData { origSymbolIdentifier = 10 };
		var multiplier = new WildMultiplierSideExperienceSymbolData { origSymbolIdentifier = 6 };
		var sticky = new StickySymbolsSideExperienceSymbolData(true, "s7", 7, true, false, 0, 0, false);
		var sideBar = new SymbolSideBarSideExperienceData(5);
		var swapping = new SymbolSwappingSideExperienceSymbolData(true, ReelKit.Id(8), 8);
		var data = new ResultSymbolData(ReelKit.Id(0), 0);
		foreach (ISideExperienceSymbolData datum in new ISideExperienceSymbolData[] { allWays, constReels, genie, dragon, expanded, multiplier, sticky, sideBar, swapping })
			data.AddSideExperienceData(datum);

		// Each handler in turn, with the sprite the symbol shows after it.
		var handlers = new (ISideExperienceOnReel handler, string sprite)[]
		{
			(new ReelAllWaysWildSideExperience(settings), "s0"),
			(new ReelConstReelChangeSideExperience("tag", settings), "s0"),
			(new ReelGenieSideExperience("tag", settings), "s4"),
			(new ReelWildDragonSideExperience("tag", settings), "s10"),
			(new ReelWildExpandedSideExperience("tag", settings), "s10"),
			(new ReelWildMultiplierSideExperience("tag", settings, reel), "s6"),
			(new ReelStickySymbolsSideExperience("tag", settings, reel), "s7"),
			(new ReelSymbolSideBarSideExperience("tag"), "s7"),
			(new ReelSymbolSwappingSideExperience("tag", settings, reel), "s7"),
			(new ReelPuzzleSideExperience("tag"), "s7"),
		};
		// Every handler also returns true from shouldAnimateReel when given null results and reel
		// 0.
		foreach (var (handler, sprite) in handlers)
		{
			handler.HandleResultSymbol(symbol, data);
			Assert.Equal(sprite, symbol.GetGraphicsNodeSpriteName());
			Assert.True(handler.shouldAnimateReel(null, null, 0));
		}
		// The index ends at 7 from the sticky data. The side-bar, swapping and puzzle handlers
		// leave the sprite at s7; swapping only records s8 in its own data.
		Assert.Equal(7, symbol.symbolIndex);
		// Each datum is linked back to the symbol, and the handlers built with the reel store it
		// in their data.
		Assert.All(new[] { allWays.Symbol, constReels.symbol, genie.Symbol, dragon.symbol, expanded.symbol, multiplier.symbol, sticky.symbol, sideBar.symbol, swapping.symbol },
			linked => Assert.Same(symbol, linked));
		Assert.Same(reel, multiplier.reelObject);
		Assert.Same(reel, sticky.reelObject);
		Assert.Equal(new List<string> { "s8" }, swapping.symbolNames);
		// After the sequence the symbol's animation is off.
		Assert.False(symbol.shouldAnimate);

		// The wild handlers switch the animation back on for a symbol without their data.
		new ReelWildExpandedSideExperience("tag", settings).HandleResultSymbol(symbol, new ResultSymbolData(ReelKit.Id(1), 1));
		Assert.True(symbol.shouldAnimate);
	}

	[Fact]
	public void PuzzleHandlerPlacesOnePiecePerEntryAndResetDestroysThem()
	{
		// The puzzle handler loads its piece prefab by this resource path and its atlas by the
		// name in each entry.
		Host.Prefab("Prefabs/Bonus_Games/Wilds/PuzzlePiece", prefab => prefab.AddComponent<PuzzlePiece>());
		Host.Prefab("atlas", prefab => prefab.AddComponent<tk2dSprite>().Collection =
			new tk2dSpriteCollectionData().Add("piece1", Vector3.one).Add("piece2", Vector3.one));
		Symbol symbol = ReelKit.NewSymbol(new Vector3(4f, 2f, 0f));
		var data = new ResultSymbolData(ReelKit.Id(1), 1);
		var entries = new[] { "piece1", "piece2" }.Select(p => new PuzzleSideExperienceSymbolData { puzzlePiece = p, puzzlePieceAtlas = "atlas" }).ToList();
		entries.ForEach(data.AddSideExperienceData);
		// A datum of another kind, which the puzzle handler must pass over.
		data.AddSideExperienceData(new WildDragonSideExperienceSymbolData());
		var handler = new ReelPuzzleSideExperience("tag");

		handler.HandleResultSymbol(symbol, data);
		foreach (var entry in entries)
		{
			GameObject piece = entry.puzzlePieceObject;
			Assert.Same(symbol.sprite.transform, piece.transform.parent);
			// Each piece sits at the symbol's position, 0.1 in front of it on z.
			ReelKit.Near(new Vector3(4f, 2f, -0.1f), piece.transform.position);
			Assert.Equal(entry.puzzlePiece, piece.GetComponent<tk2dSprite>().GetCurrentSpriteDef().name);
		}
		// Reset destroys the pieces by the next step. A second Reset with nothing left must not
		// throw.
		handler.Reset();
		Host.Step();
		Assert.All(entries, e => Assert.True(e.puzzlePieceObject == null));
		handler.Reset();
	}

	[Fact]
	public void ResetAndReelStopReachTheControllerInTheSceneAndNothingWithoutOne()
	{
		MachineSettings settings = ReelKit.Settings();
		Reel reel = new GameObject("reel").AddComponent<Reel>();
		var handlers = new ISideExperienceOnReel[]
		{
			new ReelConstReelChangeSideExperience("tag", settings), new ReelWildExpandedSideExperience("tag", settings),
			new ReelWildMultiplierSideExperience("tag", settings, reel), new ReelStickySymbolsSideExperience("tag", settings, reel),
			new ReelSymbolSwappingSideExperience("tag", settings, reel),
		};
		// With no controllers in the scene, Reset and OnReelMovementStop must not throw.
		foreach (ISideExperienceOnReel handler in handlers)
		{
			handler.Reset();
			handler.OnReelMovementStop(0);
		}

		GameObject scene = new GameObject("controllers");
		var constReels = scene.AddComponent<ConstReelsChangedSideExperienceAnimationController>();
		var expanded = scene.AddComponent<WildExpandedAnimationController>();
		var multiplier = scene.AddComponent<WildMultiplierAnimationController>();
		scene.AddComponent<StickySymbolsAnimationController>();
		scene.AddComponent<SymbolSwappingAnimationController>();
		GameObject wild = new GameObject("wild"), reel0 = new GameObject("expanded0"), reel1 = new GameObject("expanded1"), times2 = new GameObject("x2");
		constReels.wildSymbols.Add(wild);
		expanded.expandedWildSymbols = new[] { reel0, reel1 };
		multiplier.multiplierSymbols.Add(times2);

		// Stopping reel 1 removes expandedWildSymbols[1] and keeps [0]. The const-reels stop
		// removes its wild.
		handlers[0].OnReelMovementStop(3);
		handlers[1].OnReelMovementStop(1);
		Host.Step();
		Assert.True(wild == null);
		Assert.True(reel1 == null);
		Assert.False(reel0 == null);
		Assert.False(times2 == null);
		// Resetting every handler clears what remains, including the multiplier's x2 object, which
		// no reel stop removed.
		foreach (ISideExperienceOnReel handler in handlers) handler.Reset();
		Host.Step();
		Assert.True(reel0 == null);
		Assert.True(times2 == null);
	}

	[Fact]
	public void AllWaysWildKeepsAReelStillOnlyWhenTheMarkerFillsItOnBothSpins()
	{
		MachineSettings settings = ReelKit.Settings();
		settings.data.sideExperiencesConfiguration.hasAllWaysWildSideExperience = true;
		var handler = new ReelAllWaysWildSideExperience(settings);
		const string marker = "freespins_start_animation_symbol_id";
		// Spin builds a one-reel result whose rows hold the given identifiers.
		ISpinResult Spin(params string[] reel0) => new SpinResult(new ResultSet(
			new[] { reel0.Select(id => new ResultSymbolData(id, 0)).ToArray() }, 1, reel0.Length));
		ISpinResult filled = Spin(marker, marker, marker), partly = Spin(marker, "a", marker);

		// The reel is held still only when both spins passed fill reel 0 with the marker. A partly
		// filled spin, or a null one, lets it animate.
		Assert.False(handler.shouldAnimateReel(filled, filled, 0));
		Assert.True(handler.shouldAnimateReel(filled, partly, 0));
		Assert.True(handler.shouldAnimateReel(partly, filled, 0));
		Assert.True(handler.shouldAnimateReel(null, filled, 0));
		// With the side experience off in the settings, even two filled spins animate.
		settings.data.sideExperiencesConfiguration.hasAllWaysWildSideExperience = false;
		Assert.True(handler.shouldAnimateReel(filled, filled, 0));
	}
}
