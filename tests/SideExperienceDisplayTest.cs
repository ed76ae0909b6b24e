/*
 * Tests for the displayers of the respin, sticky-symbol and symbol-swapping side experiences. Each
 * test registers a prefab tree with the host, creates the displayer on the shared machine object
 * and steps one frame. It then passes wins to DisplaySideExperience and checks, over timed runs,
 * the visuals and the amounts handed back into handedBack. The sticky end-of-run test drives a
 * respin displayer and a sticky displayer against the same reels, so the order of their calls sets
 * which amounts arrive and when.
 */
using System.Collections.Generic;
using MelriRia;
using TMPro;
using UnityEngine;
using Xunit;

public class SideExperienceDisplayTest : EngineTest
{
	/// <summary>
	/// config refers to the settings' own configuration object, so flags set in a test before a
	/// displayer is created are the ones that displayer sees.
	/// </summary>
	readonly MachineSettings settings = ReelKit.Settings();
	readonly SideExperiencesConfiguration config;
	readonly GameObject machine;
	readonly ReelSystem reels;
	readonly List<long> handedBack = new List<long>();
	readonly AudioClip music = new AudioClip("music"), sound = new AudioClip("sound");

	// Made after the engine reset of the base constructor.
	public SideExperienceDisplayTest()
	{
		config = settings.data.sideExperiencesConfiguration;
		machine = new GameObject("machine");
		reels = ReelKit.NewReels(3, 3);
	}

	/// <summary>The respin prefab: banner runner, popup, end screen and the symbol stickies turn into.</summary>
	ISideExperienceDisplayer CreateRespinDisplay()
	{
		Host.Prefab(A.j.xw(61551), root =>
		{
			// The controller links the banner, the popup, the end screen and the symbol that
			// stickies become when a run ends. The sticky prefabs below carry the matching
			// "toWild" clip.
			var controller = root.AddComponent<RespinAnimationController>();
			controller.respinBackgroundMusic = music;
			controller.transitionSoundEffect = sound;
			controller.nameOfStickyTransitionAnimation = "toWild";
			controller.startingRespinAnimationPrefab = Host.Prefab("banner", banner =>
			{
				banner.AddComponent<RespinAnimationRunner>();
				Child(banner, "art").AddComponent<tk2dSprite>();
				Child(banner, "sound").AddComponent<SoundHolder>();
			});
			controller.respinPopUpPrefab = Host.Prefab("popup", prefab =>
			{
				RespinPopup popup = prefab.AddComponent<RespinPopup>();
				(popup.background = Child(prefab, "background")).AddComponent<SpriteRenderer>();
				(popup.spinsObject = Child(prefab, "spins")).AddComponent<TextMeshPro>();
				popup.lastSpinSprite = new Sprite("last");
			});
			controller.RespinEndScreenPrefab = Host.Prefab("end", prefab =>
			{
				RespinEndScreen screen = prefab.AddComponent<RespinEndScreen>();
				screen.m_CloseButton = Child(prefab, "close").AddComponent<tk2dUIItem>();
				screen.m_CollectButton = Child(prefab, "collect").AddComponent<tk2dUIItem>();
				screen.winAmountText = Child(prefab, "amount").AddComponent<TextMeshPro>();
				screen.transformToMoveWinAmountTo = Child(prefab, "target").transform;
			});
			controller.symbolToChangeToOnFinish = Host.Prefab("wild", wild => wild.AddComponent<AnimatedStickySideExperienceSymbol>());
		});
		// Create clones the registered prefab onto the machine object, and tests begin only after
		// one frame has passed.
		ISideExperienceDisplayer displayer = RespinSideExperienceDisplayer.Create(machine, settings);
		Host.Step();
		return displayer;
	}

	RespinSideExperienceWin RespinWin(bool first, bool last, int left, bool afterLines = false)
	{
		// Every respin win carries 50 and a single mark. afterLines marks the win that comes after
		// line evaluation.
		return new RespinSideExperienceWin(50, new List<RespinSideExperienceSymbolData> { new RespinSideExperienceSymbolData(first, last, left) }, reels, afterLines);
	}

	/// <summary>
	/// Instantiated copies carry Unity's "(Clone)" suffix, which is how the tests find them.
	/// </summary>
	static GameObject Clone(string name) { return GameObject.Find(name + "(Clone)"); }

	[Fact]
	public void RespinDisplayShowsTheFirstRunThePopupsAndTheEndAndHandsEachWinBack()
	{
		ISideExperienceDisplayer display = CreateRespinDisplay();
		// Only respin wins count as something for this displayer to show.
		Assert.True(display.hasSideExperienceToDisplay(RespinWin(true, false, 3)));
		Assert.False(display.hasSideExperienceToDisplay(new SymbolSwappingSideExperienceWin(0, null)));

		// The first run plays the respin music once. By 0.3 s the banner is fully visible over
		// reel 0. By 1.05 s the popup sits over reel 2, row 2, showing 3. The 50 is handed back
		// between 4.6 s and 4.85 s.
		display.DisplaySideExperience(RespinWin(true, false, 3), handedBack.Add);
		Assert.Equal(1, ReelKit.Plays(music));
		Host.Run(0.3f);
		tk2dSprite banner = Clone("banner").GetComponentInChildren<tk2dSprite>();
		Assert.Equal(1f, banner.color.a, 2);
		ReelKit.Near(reels.reelsList[0].transform.position, banner.transform.position);
		Host.Run(0.75f);
		GameObject popup = Clone("popup");
		ReelKit.Near(reels.reelsList[2].symbolList[2].transform.position, popup.transform.position);
		Assert.Equal("3", popup.GetComponentInChildren<TextMeshPro>().text);
		Host.Run(3.55f);
		Assert.Empty(handedBack);
		Host.Run(0.25f);
		Assert.Equal(new long[] { 50 }, handedBack);

		// A follow-up spin lowers the existing popup's count to 2 instead of making a new popup.
		display.DisplaySideExperienceOnFollowUpSpin(null);
		Assert.Equal("2", popup.GetComponentInChildren<TextMeshPro>().text);
		// A middle-run win is handed back within 0.25 s.
		display.DisplaySideExperience(RespinWin(false, false, 1), handedBack.Add);
		Host.Run(0.25f);
		Assert.Equal(2, handedBack.Count);
		// The second follow-up shows the last sprite, and the popup destroys itself within 3.4 s.
		// A third follow-up, after the popup is gone, is still accepted.
		display.DisplaySideExperienceOnFollowUpSpin(null);
		Assert.Equal("last", popup.GetComponentInChildren<SpriteRenderer>().sprite.name);
		Host.Run(3.4f);
		Assert.True(popup == null);
		display.DisplaySideExperienceOnFollowUpSpin(null);

		// The last-run win fades the banner out by 0.35 s and hands back between 0.35 s and 1.05
		// s.
		display.DisplaySideExperience(RespinWin(false, true, 0), handedBack.Add);
		Host.Run(0.35f);
		Assert.Equal(0f, banner.color.a, 2);
		Assert.Equal(2, handedBack.Count);
		Host.Run(0.7f);
		Assert.Equal(3, handedBack.Count);
		// In this test the after-lines win is handed back at once, and 2.1 s later neither banner
		// nor end screen remains.
		display.DisplaySideExperience(RespinWin(false, false, 0, true), handedBack.Add);
		Assert.Equal(4, handedBack.Count);
		Host.Run(2.1f);
		Assert.Null(Clone("banner"));
		Assert.Null(Clone("end"));
	}

	/// <summary>The sticky prefab with animations for the "bonus" and "monkey" symbols.</summary>
	ISideExperienceDisplayer CreateStickyDisplay()
	{
		// The flag is set before Create so the sticky displayer is built with the sticky
		// experience enabled.
		config.hasStickySymbolsSideExperience = true;
		Host.Prefab("StickySymbols/StickySymbols", root =>
		{
			var controller = root.AddComponent<StickySymbolsAnimationController>();
			controller.itemsAnimations = new List<GameObject>();
			foreach (string name in new[] { "bonus", "monkey" })
				controller.itemsAnimations.Add(Host.Prefab(name, item =>
				{
					var animator = item.AddComponent<tk2dSpriteAnimator>();
					animator.clips.Add(new tk2dSpriteAnimationClip { name = name });
					animator.clips.Add(new tk2dSpriteAnimationClip { name = "toWild" });
					item.AddComponent<AnimatedStickySideExperienceSymbol>().symbolSound = sound;
				}));
			controller.stickyAdditionPrefab = Host.Prefab("addition", addition =>
			{
				addition.AddComponent<StickySymbolSideExperienceAdditionalGraphicsScript>();
				// The addition's sound is the music clip, which is why the sticky test expects one
				// play of music.
				Child(addition, "sound").AddComponent<SoundHolder>().sound = music;
			});
		});
		ISideExperienceDisplayer displayer = StickySymbolsSideExperienceDisplayer.Create(machine, settings);
		Host.Step();
		return displayer;
	}

	StickySymbolsSideExperienceWin StickyWin(long amount, params StickySymbolsSideExperienceSymbolData[] data)
	{
		// Each datum is tied to the reel cell at its column and row before the win is built.
		foreach (var datum in data) datum.symbol = reels.reelsList[datum.column].symbolList[datum.row];
		return new StickySymbolsSideExperienceWin(amount, new List<StickySymbolsSideExperienceSymbolData>(data), reels);
	}

	[Fact]
	public void StickyDisplayPlacesEachNewStickyWithItsSoundAndAdditionAndHandsBackAfterIt()
	{
		ISideExperienceDisplayer display = CreateStickyDisplay();
		Symbol cell = reels.reelsList[1].symbolList[2];

		// The datum lands on column 1, row 2, the cell checked below. Its sticky sits 4 units in
		// front on z, its sound plays once, and its addition grows from scale 0 to 1 by 0.95 s.
		// The 80 is handed back between 0.95 s and 1.05 s.
		display.DisplaySideExperience(StickyWin(80, new StickySymbolsSideExperienceSymbolData(true, "monkey", 0, false, true, 2, 1, false)), handedBack.Add);
		var sticky = (AnimatedStickySideExperienceSymbol)cell.animatedSymbol;
		ReelKit.Near(cell.transform.position + new Vector3(0f, 0f, 4f), sticky.transform.position);
		Assert.True(sticky.GetComponent<tk2dSpriteAnimator>().Playing);
		Assert.Equal(1, ReelKit.Plays(sound));
		Assert.Equal(1, ReelKit.Plays(music));
		var addition = Object.FindObjectOfType<StickySymbolSideExperienceAdditionalGraphicsScript>();
		ReelKit.Near(sticky.transform.position, addition.transform.position);
		ReelKit.Near(Vector3.zero, addition.transform.localScale);
		Host.Run(0.95f);
		ReelKit.Near(Vector3.one, addition.transform.localScale);
		Assert.Empty(handedBack);
		Host.Run(0.1f);
		Assert.Equal(new long[] { 80 }, handedBack);
	}

	[Fact]
	public void StickyEndOfARespinRunTurnsStickiesIntoTheFinishSymbolAndTheEndScreenHandsTheWinBack()
	{
		// The respin experience is enabled with "bonus" as the symbol for column 0, so the sticky
		// displayer works alongside a respin run.
		config.hasRespinSideExperience = true;
		config.respinSymbolForLeftColumn = "bonus";
		ISideExperienceDisplayer respin = CreateRespinDisplay();
		// The respin experience's node, as the hidden string names it.
		machine.GetComponentInChildren<RespinAnimationController>().name = A.j.xw(61754);
		ISideExperienceDisplayer sticky = CreateStickyDisplay();
		// The first run hands back 50, and a sticky win of 0 for two new stickies hands back 0.
		respin.DisplaySideExperience(RespinWin(true, false, 1), handedBack.Add);
		Host.Run(5f);
		sticky.DisplaySideExperience(StickyWin(0, new StickySymbolsSideExperienceSymbolData(true, "bonus", 0, false, false, 0, 0, false),
			new StickySymbolsSideExperienceSymbolData(true, "monkey", 0, false, false, 1, 1, false)), handedBack.Add);
		Host.Run(1.05f);
		var addition = Object.FindObjectOfType<StickySymbolSideExperienceAdditionalGraphicsScript>();
		Assert.Equal(new long[] { 50, 0 }, handedBack);

		// The last respin hands back its 50 within 0.25 s. By 1.25 s the "bonus" sticky is playing
		// "toWild". By 2.75 s each sticky is replaced by a wild clone parented to its reel, 3.9
		// units in front on z.
		respin.DisplaySideExperience(RespinWin(false, true, 0), handedBack.Add);
		sticky.DisplaySideExperience(StickyWin(120, new StickySymbolsSideExperienceSymbolData(false, "monkey", 3, true, true, 1, 1, true)
			{ reelObject = reels.reelsList[1], winAmount = 120 }), handedBack.Add);
		Host.Run(0.25f);
		Assert.Equal(new long[] { 50, 0, 50 }, handedBack);
		Host.Run(1f);
		Assert.Equal("toWild", Clone("bonus").GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Host.Run(1.5f);
		Symbol monkeyCell = reels.reelsList[1].symbolList[1];
		var wild = (AnimatedStickySideExperienceSymbol)monkeyCell.animatedSymbol;
		Assert.Equal("wild(Clone)", wild.name);
		Assert.Same(reels.reelsList[1].transform, wild.transform.parent);
		ReelKit.Near(monkeyCell.transform.position + new Vector3(0f, 0f, 3.9f), wild.transform.position);
		Assert.Equal("wild(Clone)", ((Component)reels.reelsList[0].symbolList[0].animatedSymbol).name);
		// The addition has shrunk to scale 0 by 3.1 s, and the 120 arrives between 3.1 s and 3.8
		// s.
		Host.Run(0.35f);
		ReelKit.Near(Vector3.zero, addition.transform.localScale);
		Assert.Equal(3, handedBack.Count);
		Host.Run(0.7f);
		Assert.Equal(new long[] { 50, 0, 50, 120 }, handedBack);

		// The after-lines win opens the end screen showing the 120 sticky win. Its close button
		// does not hand anything back. Collect hands back 50 and destroys the screen within 0.35
		// s.
		respin.DisplaySideExperience(RespinWin(false, false, 0, true), handedBack.Add);
		RespinEndScreen screen = Clone("end").GetComponent<RespinEndScreen>();
		Host.Run(1.1f);
		screen.m_CloseButton.Press();
		Assert.Equal("120", screen.winAmountText.text);
		Host.Run(4.5f);
		Assert.Equal(4, handedBack.Count);
		screen.m_CollectButton.Press();
		Host.Run(0.35f);
		Assert.Equal(new long[] { 50, 0, 50, 120, 50 }, handedBack);
		Assert.True(screen == null);
		// Another after-lines win is handed back at once, and no end screen appears.
		respin.DisplaySideExperience(RespinWin(false, false, 0, true), handedBack.Add);
		Assert.Equal(6, handedBack.Count);
		Assert.Null(Clone("end"));
	}

	[Fact]
	public void SwappingDisplayCrossFadesEachReplacementIntoTheOriginalAndHandsTheWinBack()
	{
		AudioClip transitionSound = new AudioClip("transition");
		Host.Prefab("SymbolSwappingAnimationController", root =>
		{
			var controller = root.AddComponent<SymbolSwappingAnimationController>();
			controller.replacingSymbol = Host.Prefab("replacement", r => { r.AddComponent<tk2dSprite>(); r.AddComponent<SoundHolder>().sound = sound; });
			controller.transitionPrefab = Host.Prefab("transition", t => t.AddComponent<SoundHolder>().sound = transitionSound);
		});
		ISideExperienceDisplayer display = SymbolSwappingSideExperienceDisplayer.Create(machine, settings);
		Host.Step();
		// The handler applies each cell's swap data. Rows 0 and 1 are flagged to swap to ids 2 and
		// 3, and row 2 is not flagged, so it keeps sprite "s9".
		var handler = new ReelSymbolSwappingSideExperience("tag", settings, reels.reelsList[0]);
		var swaps = new List<SymbolSwappingSideExperienceSymbolData>();
		for (int row = 0; row < 3; row++)
		{
			Symbol cell = reels.reelsList[0].symbolList[row];
			cell.setSymbol(9, new List<string> { "s9" }, settings.HEIGHT_CONFIGURATION);
			var swap = new SymbolSwappingSideExperienceSymbolData(row < 2, ReelKit.Id(row + 2), row + 2);
			var data = new ResultSymbolData(ReelKit.Id(9), 9);
			data.AddSideExperienceData(swap);
			handler.HandleResultSymbol(cell, data);
			swaps.Add(swap);
		}

		// The two flagged cells get replacements 4 units in front, so the replacement sound plays
		// twice and the originals are hidden at alpha 0. The transition appears at 1.05 s. The
		// cross-fade is halfway at 1.5 s and complete at 2.05 s, when the 30 is handed back. All
		// clones are gone 0.55 s later.
		display.DisplaySideExperience(new SymbolSwappingSideExperienceWin(30, swaps), handedBack.Add);
		Symbol first = swaps[0].symbol;
		GameObject replacement = Clone("replacement");
		ReelKit.Near(first.transform.position + new Vector3(0f, 0f, 4f), replacement.transform.position);
		Assert.Equal(2, ReelKit.Plays(sound));
		Assert.Equal("s2", first.GetGraphicsNodeSpriteName());
		Assert.Equal("s3", swaps[1].symbol.GetGraphicsNodeSpriteName());
		Assert.Equal("s9", swaps[2].symbol.GetGraphicsNodeSpriteName());
		Assert.Equal(0f, first.sprite.color.a);
		Host.Run(1.05f);
		ReelKit.Near(first.transform.position, Clone("transition").transform.position);
		Assert.Equal(1, ReelKit.Plays(transitionSound));
		Host.Run(0.45f);
		Assert.Equal(0.5f, first.sprite.color.a, 2);
		Assert.Empty(handedBack);
		Host.Run(0.55f);
		Assert.Equal(1f, first.sprite.color.a, 2);
		Assert.Equal(0f, replacement.GetComponent<tk2dSprite>().color.a, 2);
		Assert.Equal(new long[] { 30 }, handedBack);
		Host.Run(0.55f);
		Assert.Null(Clone("replacement"));
		Assert.Null(Clone("transition"));
	}
}
