/*
 * Builds reel pieces the way the machine prefab holds them and checks symbols. The tests cover
 * sizing from the cell sprite and setting a symbol by index, including special and mystery box
 * symbols. They also cover random picks by height, reel and odds, and the animated symbol factory
 * with huge, sprite-animated and sticky animations. ReelKit supplies an 11-symbol machine whose
 * sprites are s0..s10, cells built inactive and then woken, reel layouts, and a count of playing
 * sounds. Animations run as coroutines started on the symbol and advanced with Host.Run.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRia;
using UnityEngine;
using Xunit;

/// <summary>Reel pieces as the machine prefab holds them, for the symbol, reel and display tests.</summary>
static class ReelKit
{
	/// <summary>The 1x1 cell is 1.5 by 1; s0..s10 are the symbols' sprites.</summary>
	static readonly tk2dSpriteCollectionData cells = Enumerable.Range(0, 11)
		.Aggregate(new tk2dSpriteCollectionData().Add("cell", new Vector3(1.5f, 1f, 0f)), (c, i) => c.Add("s" + i, Vector3.one));

	/// <summary>
	/// Turns an index into its SYMBOLS name, which Dimensions uses as the item identifier.
	/// </summary>
	public static string Id(int index) { return ((OddsData.SYMBOLS)index).ToString(); }

	public static SymbolDimensions Dimensions(int index, int width = 1, int height = 1, int odds = 0)
	{
		return new SymbolDimensions { width = width, height = height, odds = odds, itemIdentifier = Id(index), symbolIdentifier = (OddsData.SYMBOLS)index };
	}

	/// <summary>Symbols 0..10 of one cell each, drawn by the sprite "s" + index.</summary>
	public static MachineSettings Settings()
	{
		var settings = new MachineSettings { MACHINE_TAG = "machine" };
		// Each of the 11 symbols is one cell with zero odds.
		settings.HEIGHT_CONFIGURATION.regularSymbols = Enumerable.Range(0, 11).Select(i => Dimensions(i)).ToArray();
		for (int i = 0; i <= 10; i++) settings.SYMBOL_SPRITES_DEFINITIONS.symbolSpriteNames[(OddsData.SYMBOLS)i] = new List<string> { "s" + i };
		return settings;
	}

	/// <summary>A reel cell: the Symbol with its sprite as a child, awake as on the machine.</summary>
	public static Symbol NewSymbol(Vector3 position = default)
	{
		GameObject cell = new GameObject("symbol");
		// The cell stays inactive while components are added, so Symbol wakes only after its
		// sprite is assigned and its position set.
		cell.SetActive(false);
		GameObject spriteObject = new GameObject("sprite");
		spriteObject.transform.SetParent(cell.transform, false);
		tk2dSprite sprite = spriteObject.AddComponent<tk2dSprite>();
		sprite.SetSprite(cells, "cell");
		Symbol symbol = cell.AddComponent<Symbol>();
		symbol.sprite = sprite;
		cell.transform.position = position;
		cell.SetActive(true);
		return symbol;
	}

	/// <summary>Reels two units apart from x = 1, each with its rows one unit apart downwards.</summary>
	public static ReelSystem NewReels(int reels, int rows)
	{
		ReelSystem system = new GameObject("reels").AddComponent<ReelSystem>();
		for (int r = 0; r < reels; r++)
		{
			Reel reel = new GameObject("reel" + r).AddComponent<Reel>();
			// Reel r sits at x = 2r + 1, giving 1, 3, 5 and so on.
			reel.transform.position = new Vector3(2 * r + 1, 0f, 0f);
			system.reelsList.Add(reel);
			// Rows step down one unit each from y = 0.
			for (int row = 0; row < rows; row++) reel.symbolList.Add(NewSymbol(new Vector3(2 * r + 1, -row, 0f)));
		}
		return system;
	}

	public static int Plays(AudioClip clip)
	{
		// Only sources playing this clip are counted, so 1 means it started exactly once.
		return SoundManager.sharedManager().GetComponents<AudioSource>().Count(s => s.clip == clip && s.isPlaying);
	}

	/// <summary>
	/// Compares exactly and puts both vectors in the failure message.
	/// </summary>
	public static void Near(Vector3 expected, Vector3 actual) { Assert.True(expected == actual, expected + " != " + actual); }
}

public class SymbolTest : EngineTest
{
	[Fact]
	public void SymbolTakesItsCellSizeAndIsSetByIndexThroughTheMysteryBoxForFifteen()
	{
		Symbol symbol = ReelKit.NewSymbol();
		// The 1x1 size comes from the cell sprite, 1.5 by 1.
		Assert.Equal(1.5f, symbol.symbol1x1Width);
		Assert.Equal(1f, symbol.symbol1x1Height);

		HeightConfiguration heights = ReelKit.Settings().HEIGHT_CONFIGURATION;
		// Symbol 15 is special, 2 cells wide and 3 high.
		heights.specialSymbols = new[] { ReelKit.Dimensions(15, 2, 3) };
		symbol.setSymbol(3, new List<string> { "s3" }, heights);
		Assert.Equal(3, symbol.symbolIndex);
		// Regular symbols take their dimensions from regularSymbols by index.
		Assert.Same(heights.regularSymbols[3], symbol.dimensions);
		Assert.Equal("s3", symbol.GetGraphicsNodeSpriteName());

		symbol.setSymbol(15, new List<string> { "s5" }, heights);
		Assert.Equal("s5", symbol.GetGraphicsNodeSpriteName());
		// A 2 by 3 special symbol has bounds of 2 × 1.5 = 3 wide and 3 × 1 = 3 high.
		ReelKit.Near(new Vector3(3f, 3f), symbol.getGraphicsNodeBounds());

		heights.hasMysteryBox = true;
		heights.mysteryBoxCollection = new tk2dSpriteCollectionData().Add("box", Vector3.one);
		// With a mystery box configured, symbol 15 is drawn from the mystery box collection
		// instead.
		symbol.setSymbol(15, new List<string> { "box" }, heights);
		Assert.Same(heights.mysteryBoxCollection, symbol.sprite.Collection);
		Assert.Equal("box", symbol.spriteName);
	}

	[Fact]
	public void RandomPicksDropTallAndOtherReelSymbolsAndFollowTheOdds()
	{
		HeightConfiguration heights = new HeightConfiguration();
		// tall is 2 high, limited appears only on reel 4, stacked is 3 high but a stack, and none
		// has zero odds.
		SymbolDimensions tall = ReelKit.Dimensions(0, 1, 2, 50), limited = ReelKit.Dimensions(1, 1, 1, 50),
			stacked = ReelKit.Dimensions(2, 1, 3, 5), none = ReelKit.Dimensions(3, 1, 1, 0);
		stacked.isStack = true;
		limited.isLimitedToSpecificReels = true;
		limited.specificReelsList.Add(4);
		heights.regularSymbols = new[] { tall, limited, stacked, none };
		// On reel 1 at height 1, tall is too high, limited is on the wrong reel and none has no
		// odds. stacked stays, because a stack passes the height limit.
		Assert.Same(stacked, Symbol.getRandomSymbolWithMaxHeight(1, 1, heights));
		stacked.odds = 0;
		// With every remaining candidate at zero odds, nothing is picked.
		Assert.Null(Symbol.getRandomSymbolWithMaxHeight(1, 1, heights));
		// On reel 4, limited becomes available.
		Assert.Same(limited, Symbol.getRandomSymbolWithMaxHeight(4, 1, heights));
		// A height limit of 2 lets tall in.
		Assert.Same(tall, Symbol.getRandomSymbolWithMaxHeight(1, 2, heights));

		// The list 0, 0, 7 yields index 2, and the all-zero list yields 0.
		Assert.Equal(2, Symbol.getRandomSymbolWithMaxSize(false, MachineType.CLASSIC, 1, new List<int> { 0, 0, 7 }, heights));
		Assert.Equal(0, Symbol.getRandomSymbolWithMaxSize(false, MachineType.CLASSIC, 1, new List<int> { 0, 0 }, heights));
		// Sizes by index are 2, 1, 3, 2, 1: within the classic range 0..3 only index 1 fits.
		heights.regularSymbols = new[] { tall, limited, stacked, ReelKit.Dimensions(3, 1, 2), ReelKit.Dimensions(4) };
		Assert.Equal(1, Symbol.getRandomSymbolWithMaxSize(true, MachineType.CLASSIC, 1, null, heights));
	}

	[Fact]
	public void FactoryAddsAHugeASpriteAnimatedOrNoAnimatedSymbol()
	{
		MachineSettings settings = ReelKit.Settings();
		settings.SYMBOL_SPRITES_DEFINITIONS.symbolsWithSpriteAnimation.Add((OddsData.SYMBOLS)4);
		GameObject target = new GameObject("target");
		// A 2 by 2 symbol gets a huge animation, which also adds a tk2dSprite to the target.
		Assert.IsType<AnimatedHugeSymbol>(AnimatedSymbolFactory.addAnimatedSymbolToObject(target, ReelKit.Dimensions(1, 2, 2), settings));
		Assert.NotNull(target.GetComponent<tk2dSprite>());
		// Symbol 4 is listed with sprite animation, so it gets one even at 1 by 2.
		Assert.IsType<AnimatedSymbolWithSpriteAnimation>(AnimatedSymbolFactory.addAnimatedSymbolToObject(target, ReelKit.Dimensions(4, 1, 2), settings));
		// Symbol 1 at 2 by 1 qualifies for neither, so nothing is added.
		Assert.Null(AnimatedSymbolFactory.addAnimatedSymbolToObject(target, ReelKit.Dimensions(1, 2, 1), settings));
		Assert.False(AnimatedSymbolFactory.hasSymbolAnimation(ReelKit.Dimensions(5), settings));
	}

	[Fact]
	public void HugeSymbolQuakesShrinksAndGrowsItsCellsOnItsFirstStopThenReportsTheSplit()
	{
		AudioClip quake = new AudioClip("quake");
		Host.AddResource("quake_sound", quake);
		IAnimatedSymbol huge = AnimatedSymbolFactory.addAnimatedSymbolToObject(new GameObject("huge"), ReelKit.Dimensions(1, 2, 2), ReelKit.Settings());
		// Four cells share the one huge symbol and hide their own sprites, like the cells under a
		// 2 by 2 symbol.
		var cells = Enumerable.Range(0, 4).Select(i => ReelKit.NewSymbol()).ToList();
		foreach (Symbol cell in cells)
		{
			cell.setAnimatedSymbol(huge);
			cell.sprite.gameObject.SetActive(false);
		}
		var splits = new List<IAnimatedSymbol>();
		huge.onAnimatedSymbolSplit = splits.Add;
		Host.Step();

		// The reel stop on the first cell starts the quake sound at once.
		cells[0].StartCoroutine(cells[0].getAnimationForEvent(SymbolAnimationEvents.ON_REEL_STOP, 2));
		Assert.Equal(1, ReelKit.Plays(quake));
		Host.Run(0.5f);
		// Half a second in, the huge symbol is shrunk to zero in x and y and has not split yet.
		ReelKit.Near(new Vector3(0f, 0f, 1f), ((Component)huge).transform.localScale);
		Assert.Empty(splits);
		Host.Run(0.55f);
		// By 1.05 seconds each cell's sprite is shown again at full scale, and the split is
		// reported once.
		Assert.All(cells, c => { Assert.True(c.sprite.gameObject.activeSelf); ReelKit.Near(new Vector3(1f, 1f, 1f), c.sprite.transform.localScale); });
		Assert.Equal(new[] { huge }, splits);
		// A later stop on another cell gets no animation.
		Assert.Null(cells[1].getAnimationForEvent(SymbolAnimationEvents.ON_REEL_STOP, 2));
	}

	[Fact]
	public void SpriteAnimatedSymbolPlaysItsClipOnceOnAWinningLineWithItsSoundOnReelZero()
	{
		AudioClip sound = new AudioClip("win");
		// The animated prefab s4_PB carries a win clip and a sound holder.
		Host.Prefab("s4_PB", prefab =>
		{
			prefab.AddComponent<tk2dSpriteAnimator>().clips.Add(new tk2dSpriteAnimationClip { name = "win" });
			prefab.AddComponent<SoundHolder>().sound = sound;
		});
		MachineSettings settings = ReelKit.Settings();
		settings.SYMBOL_SPRITES_DEFINITIONS.symbolsWithSpriteAnimation.Add((OddsData.SYMBOLS)4);
		Symbol symbol = ReelKit.NewSymbol();
		symbol.setSymbol(4, new List<string> { "s4" }, settings.HEIGHT_CONFIGURATION);
		symbol.setAnimatedSymbol(AnimatedSymbolFactory.addAnimatedSymbolToObject(symbol.gameObject, symbol.dimensions, settings));

		// A reel stop has no animation for this symbol.
		Assert.Null(symbol.getAnimationForEvent(SymbolAnimationEvents.ON_REEL_STOP, 0));
		tk2dSpriteAnimator animator = symbol.GetComponentInChildren<tk2dSpriteAnimator>();
		Assert.False(animator.Playing);
		// A winning line drawn with 1 plays the clip once and hides the base sprite, with no
		// sound.
		symbol.StartCoroutine(symbol.getAnimationForEvent(SymbolAnimationEvents.ON_WINNING_LINE_DRAWING, 1));
		Assert.True(animator.Playing);
		Assert.Equal(tk2dSpriteAnimationClip.WrapMode.Once, animator.CurrentClip.wrapMode);
		Assert.False(symbol.sprite.gameObject.activeSelf);
		Assert.Equal(0, ReelKit.Plays(sound));
		// With 0, the sound plays as well.
		symbol.StartCoroutine(symbol.getAnimationForEvent(SymbolAnimationEvents.ON_WINNING_LINE_DRAWING, 0));
		Assert.Equal(1, ReelKit.Plays(sound));
		ReelKit.Near(new Vector3(0f, 0f, -0.1f), animator.transform.localPosition);

		symbol.shouldAnimate = false;
		// With animation turned off, no animation is returned.
		Assert.Null(symbol.getAnimationForEvent(SymbolAnimationEvents.ON_WINNING_LINE_DRAWING, 0));
		// Reset shows the base sprite again and drops the animated symbol.
		symbol.Reset();
		Assert.True(symbol.sprite.gameObject.activeSelf);
		Assert.Null(symbol.animatedSymbol);
	}

	[Fact]
	public void StickySymbolPlaysItsClipAndSound()
	{
		GameObject stickyObject = new GameObject("sticky");
		stickyObject.AddComponent<tk2dSpriteAnimator>().clips.Add(new tk2dSpriteAnimationClip { name = "stick" });
		AnimatedStickySideExperienceSymbol sticky = stickyObject.AddComponent<AnimatedStickySideExperienceSymbol>();
		sticky.symbolSound = new AudioClip("stick");

		// A reel stop gives an enumerator that ends at once without playing anything.
		Assert.False(sticky.getAnimationForEvent(SymbolAnimationEvents.ON_REEL_STOP).MoveNext());
		Assert.False(stickyObject.GetComponent<tk2dSpriteAnimator>().Playing);
		// A winning line plays the stick clip and its sound once.
		sticky.StartCoroutine(sticky.getAnimationForEvent(SymbolAnimationEvents.ON_WINNING_LINE_DRAWING, 3));
		Assert.True(stickyObject.GetComponent<tk2dSpriteAnimator>().Playing);
		Assert.Equal(1, ReelKit.Plays(sticky.symbolSound));
	}
}
