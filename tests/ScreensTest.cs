/*
 * Tests for popup screens and SoundManager. Each screen comes from a prefab registered with the
 * host under its class name, which carries a Screen component and is cloned by Open. Buttons are
 * pressed through tk2dUIItem.Press, and time moves with Host.Run. Several tests check that the
 * spin sound pauses while a screen is shown and resumes after it closes. Close callbacks fire only
 * once the 0.5 s closing delay has passed, not on the press itself.
 */
using System;
using System.Linq;
using MelriRia;
using TMPro;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Screen = MelriRia.Screen;

public class ScreensTest : EngineTest
{
	static tk2dUIItem Button(GameObject parent, string name) => Child(parent, name).AddComponent<tk2dUIItem>();

	static string TextOf(GameObject text) => text.GetComponent<tk2dTextMesh>().text;

	/// <summary>
	/// The clip is named after the last path segment, so Playing can find it by that short name
	/// once it plays.
	/// </summary>
	static void Sound(string path) => Host.AddResource(path, new AudioClip(path.Split('/').Last()));

	/// <summary>
	/// Several sources can share a clip, so the most recently added one with a matching clip name
	/// is taken.
	/// </summary>
	static AudioSource Playing(string clip) =>
		SoundManager.sharedManager().GetComponents<AudioSource>().Last(s => s.clip != null && s.clip.name == clip);

	static AudioSource StartSpin()
	{
		SoundManager.sharedManager().spinSound = new AudioClip("spin");
		SoundManager.sharedManager().playSpinSound();
		return Playing("spin");
	}

	// The screen's prefab (with its Screen, as the game's prefabs have it), registered under the class name.
	static GameObject Prefab<T>(Action<T, GameObject> build) where T : Component =>
		Host.Prefab(typeof(T).Name, p => { p.AddComponent<Screen>(); build(p.AddComponent<T>(), p); });

	/// <summary>
	/// The clone's Screen and T components come from the prefab, and build has already set their
	/// fields before cloning.
	/// </summary>
	static T Open<T>(Action<T, GameObject> build) where T : Component => Object.Instantiate(Prefab(build)).GetComponent<T>();

	/// <summary>
	/// A screen survives the press itself and is gone within 0.5 s. The == null check uses Unity's
	/// equality, which reports destroyed objects as null.
	/// </summary>
	static void Closes(tk2dUIItem button, Component screen)
	{
		button.Press();
		Assert.False(screen == null);
		Host.Run(0.5f);
		Assert.True(screen == null);
	}

	/// <summary>
	/// Run once with a second button press and once without one.
	/// </summary>
	[Theory, InlineData(true), InlineData(false)]
	public void JackpotWinScreenShowsTheWinAndClosesOnceByButtonAfterFiveSecondsOrByItselfAtTen(bool press)
	{
		Sound("Jackpot_Congrats");
		AudioSource spin = StartSpin();
		JackpotWinScreen screen = Open<JackpotWinScreen>((s, p) =>
		{
			s.m_CloseButton = Button(p, "close");
			s.m_WinAmountLayer = Child(p, "amount").AddComponent<tk2dTextMesh>();
		});
		screen.winAmount = 1234567;
		int closes = 0;
		screen.onScreenClose += () => closes++;
		Host.Step();
		// After the first frame the amount shows with thousands separators, and the jackpot sound
		// has replaced the spin sound.
		Assert.Equal("1,234,567", screen.m_WinAmountLayer.text);
		Assert.False(spin.isPlaying);
		Assert.True(Playing("Jackpot_Congrats").isPlaying);

		tk2dUIItem close = screen.m_CloseButton;
		// A press at time 0 does not close the screen, and it is still open 5 s later.
		close.Press();
		Host.Run(5f);
		Assert.False(screen == null);
		if (press) close.Press();
		// After the first 5 s, a press closes it within 0.5 s. Without a press it closes on its
		// own within another 5.5 s, about 10.5 s in all.
		Host.Run(press ? 0.5f : 5.5f);
		Assert.True(screen == null);
		Assert.True(spin.isPlaying);
		// Six more seconds prove onScreenClose fired exactly once, however the screen closed.
		Host.Run(6f);
		Assert.Equal(1, closes);
	}

	[Fact]
	public void NoMoreCoinsBuyButtonClosesTheScreenAndRaisesOnBuyPressed()
	{
		NoMoreCoinsScreen screen = Open<NoMoreCoinsScreen>((s, p) => s.buyButton = Button(p, "buy"));
		int buys = 0;
		screen.onBuyPressed += () => buys++;
		Host.Step();
		// The buy button both closes the screen and raises onBuyPressed once.
		Closes(screen.buyButton, screen);
		Assert.Equal(1, buys);
	}

	[Fact]
	public void PopupAndWhatsNewButtonsCloseTheirScreen()
	{
		Popup popup = Open<Popup>((s, p) => s.closeButton = Button(p, "close"));
		Func<WhatsNewScreen> news = () => Open<WhatsNewScreen>((s, p) =>
		{
			s.closeButton = Button(p, "close");
			s.checkItOutButton = Button(p, "check");
		});
		// Two separate WhatsNew screens are opened so that each of their buttons can be shown to
		// close its own screen.
		WhatsNewScreen closed = news(), checkedOut = news();
		Host.Step();
		Closes(popup.closeButton, popup);
		Closes(closed.closeButton, closed);
		Closes(checkedOut.checkItOutButton, checkedOut);
	}

	[Fact]
	public void RateSendsRateNowAndEachCloseButtonRemindLaterAndCloses()
	{
		RateWindow rate = Open<RateWindow>((s, p) => { s.closeBtn = Button(p, "close"); s.rateBtn = Button(p, "rate"); });
		Func<RateWindowWithTwoCloseButtons> two = () => Open<RateWindowWithTwoCloseButtons>((s, p) =>
		{
			s.closeBtn = Button(p, "close");
			s.rateBtn = Button(p, "rate");
			s.secondCloseBtn = Button(p, "second");
		});
		RateWindowWithTwoCloseButtons first = two(), second = two();
		Host.Step();
		// The rate button adds to rateNowCount only. Each close button, including the second one,
		// adds to remindLaterCount, giving (1, 2) at the end.
		Closes(rate.rateBtn, rate);
		Assert.Equal((1, 0), (UniRate.Instance.rateNowCount, UniRate.Instance.remindLaterCount));
		Closes(first.closeBtn, first);
		Closes(second.secondCloseBtn, second);
		Assert.Equal((1, 2), (UniRate.Instance.rateNowCount, UniRate.Instance.remindLaterCount));
	}

	[Theory, InlineData(false), InlineData(true)]
	public void RhinoLevelUpShowsLevelAndRewardHidesMaxBetWithoutAnUnlockAndCallsBackAfterTheClose(bool unlock)
	{
		// Level 7 counts as a bet-unlock level only in the unlock case.
		LevelComponent.betUnlockLevels.Clear();
		if (unlock) LevelComponent.betUnlockLevels.Add(7);
		RhinoLevelUpScreen screen = Open<RhinoLevelUpScreen>((s, p) =>
		{
			s.screenButton = Button(p, "screen");
			s.closeButton = Button(p, "close");
			s.levelTextObject = Text(p, "level");
			s.maxBetObject = Child(Child(p, "maxBetGroup"), "maxBet");
			s.rewardTextObject = Text(Child(p, "rewardGroup"), "reward");
			s.rewardPlaceHolder = Child(p, "place");
			s.rewardPlaceHolder.transform.localPosition = new Vector3(0f, -2f, 0f);
		});
		int calls = 0;
		screen.Construct(7, 1234567, () => calls++);
		// The list is emptied again before the first frame, yet the assertions still follow the
		// unlock flag, so the decision is made inside Construct.
		LevelComponent.betUnlockLevels.Clear();
		Host.Step();
		Assert.Equal("7", TextOf(screen.levelTextObject));
		Assert.Equal("1,234,567", TextOf(screen.rewardTextObject));
		Assert.Equal(unlock, screen.transform.Find("maxBetGroup").gameObject.activeSelf);
		// Without an unlock, maxBetGroup is hidden and rewardGroup moves to the placeholder's y of
		// -2. With an unlock it stays at 0. The unlock case uses closeButton and the other case
		// uses screenButton.
		Assert.Equal(unlock ? 0f : -2f, screen.transform.Find("rewardGroup").localPosition.y, 3);

		(unlock ? screen.closeButton : screen.screenButton).Press();
		// The callback waits for the closing delay: 0 calls on the press and 1 call after 0.5 s.
		Assert.Equal(0, calls);
		Host.Run(0.5f);
		Assert.Equal(1, calls);
		Assert.True(screen == null);
	}

	[Fact]
	public void WinBonusScreenLoadsUnderItsParentShowsTheBonusAndResumesTheSpinSoundAfterTheClose()
	{
		Sound("GameSharedSounds/Big_Win_Sound");
		// This only registers the prefab. WinBonusScreen.Create clones it under the given parent.
		Prefab<WinBonusScreen>((s, p) => { s.m_CloseButton = Button(p, "close"); s.TextBonusWinObject = Text(p, "win"); });
		AudioSource spin = StartSpin();
		GameObject parent = new GameObject("parent");
		WinBonusScreen screen = WinBonusScreen.Create("tag", parent);
		int closed = 0;
		screen.onClosePressed += () => closed++;
		screen.BonusWin = 1234567;
		Host.Step();
		Assert.Same(parent.transform, screen.transform.parent);
		Assert.Equal("1,234,567", TextOf(screen.TextBonusWinObject));
		Assert.Equal(1234567, screen.BonusWin);
		// The bonus set through the property is also written to the log as "bonus = 1234567".
		Assert.Contains("bonus = 1234567", Host.Log);
		Assert.False(spin.isPlaying);
		Assert.True(Playing("Big_Win_Sound").isPlaying);

		screen.m_CloseButton.Press();
		Assert.Equal(0, closed);
		Host.Run(0.5f);
		Assert.Equal(1, closed);
		Assert.True(spin.isPlaying);
		Assert.True(screen == null);
	}

	[Fact]
	public void WinScatterScreenShowsTheFreeSpinsCompletesAtOnceAndRaisesClosePressedAfterTheClose()
	{
		Sound("FreeSpinsSounds/FreeSpins_Show");
		AudioSource spin = StartSpin();
		WinScatterScreen screen = Open<WinScatterScreen>((s, p) => { s.m_CloseButton = Button(p, "close"); s.TextFreeSpinsObject = Text(p, "spins"); });
		// A swapping win of 12 supplies the free-spin count that the screen shows as "12".
		IWin win = new SymbolSwappingSideExperienceWin(12, null), completed = null;
		int closed = 0;
		screen.Construct(new MachineSettings { MACHINE_TAG = "machine" }, win, w => completed = w);
		screen.onClosePressed = () => closed++;
		Host.Step();
		Assert.Equal("12", TextOf(screen.TextFreeSpinsObject));
		Assert.False(spin.isPlaying);
		Assert.True(Playing("FreeSpins_Show").isPlaying);

		// The completion callback gets the same win object on the press itself, while
		// onClosePressed waits 0.5 s.
		screen.m_CloseButton.Press();
		Assert.Same(win, completed);
		Assert.Equal(0, closed);
		Host.Run(0.5f);
		Assert.Equal(1, closed);
		Assert.True(spin.isPlaying);
	}

	[Theory, InlineData(false), InlineData(true)]
	public void RetriggerScreenShowsTheFreeSpinsUnderTheParentAnimatesFadesAndDestroysItself(bool scaleIn)
	{
		Host.Prefab("ScreenRetriggerAnimation", p =>
		{
			RetriggerAnimationScreen s = p.AddComponent<RetriggerAnimationScreen>();
			s.m_FreeSpins = Child(p, "text").AddComponent<TextMeshPro>();
			p.AddComponent<SpriteRenderer>();
			s.MAX_SCALE = 2f;
			s.ANIMATION_DURATION = 1f;
			s.m_YOffset = 3f;
			s.tweenUp = !scaleIn;
			s.ScaleIn = scaleIn;
		});
		GameObject parent = new GameObject("parent");
		parent.transform.position = new Vector3(0f, 1f, 0f);
		RetriggerAnimationScreen.Consturct(5, parent, "machine");
		RetriggerAnimationScreen screen = parent.GetComponentInChildren<RetriggerAnimationScreen>();
		SpriteRenderer sprite = screen.GetComponent<SpriteRenderer>();
		Assert.Equal("FREE SPINS: 5", screen.m_FreeSpins.text);

		Host.Run(0.9f);
		// At 0.9 s, scaling in has reached the maximum of 2 at y 0. Moving up gives scale 1.9 at y
		// 4, the parent's 1 plus the offset of 3. Only the moving-up variant has started fading
		// the text.
		Assert.Equal(scaleIn ? 2f : 1.9f, screen.transform.localScale.x, 1);
		Assert.Equal(scaleIn ? 0f : 4f, screen.transform.position.y, 1);
		Assert.Equal(!scaleIn, screen.m_FreeSpins.color.a < 1f);
		Assert.Equal(1f, sprite.color.a);
		if (scaleIn)
		{
			// When scaling in, the sprite's own fade is partway through at 1.9 s. Both variants
			// destroy the screen within the next 0.7 s.
			Host.Run(1f);
			Assert.InRange(sprite.color.a, 0.01f, 0.99f);
		}
		Assert.False(screen == null);
		Host.Run(0.7f);
		Assert.True(screen == null);
	}

	[Fact]
	public void SoundManagerBlocksAKeyWithinItsIntervalAndANewPlayOrFadeOutlivesAnEarlierFadeOut()
	{
		SoundManager sound = SoundManager.sharedManager();
		AudioClip coin = new AudioClip("coin");
		// A key blocks repeats of itself for its interval only. A different key plays at once, and
		// "coin" plays again after 1.1 s, leaving three playing sources.
		Assert.True(sound.playEffectAndBlockForInterval(coin, "coin", 1f));
		Host.Run(0.5f);
		Assert.False(sound.playEffectAndBlockForInterval(coin, "coin", 1f));
		Assert.True(sound.playEffectAndBlockForInterval(coin, "other", 1f));
		Host.Run(0.6f);
		Assert.True(sound.playEffectAndBlockForInterval(coin, "coin", 1f));
		Assert.Equal(3, sound.GetComponents<AudioSource>().Count(s => s.clip == coin && s.isPlaying));

		AudioSource spin = StartSpin();
		// Halfway through a 1 s stop fade the volume is near 0.5. Both crossInSpinSound and
		// playSpinSound end up at full volume and still playing after the earlier fade would have
		// ended.
		sound.stopSpinSound(1f);
		Host.Run(0.5f);
		Assert.InRange(spin.volume, 0.4f, 0.6f);
		sound.crossInSpinSound();
		Host.Run(1f);
		Assert.Equal((true, 1f), (spin.isPlaying, spin.volume));
		sound.stopSpinSound(1f);
		Host.Run(0.5f);
		sound.playSpinSound();
		Host.Run(1f);
		Assert.Equal((true, 1f), (spin.isPlaying, spin.volume));
	}

	[Fact]
	public void SecondaryMusicCrossesInOverTheBackgroundAndFadesBackOut()
	{
		SoundManager sound = SoundManager.sharedManager();
		sound.changeBackgroundMusic(new AudioClip("background"));
		// The secondary track starts at volume 0. Within 0.6 s it has fully replaced the
		// background, and fading it out reverses this and stops only the secondary track.
		sound.crossInBackgroundMusic(new AudioClip("bonus"));
		AudioSource background = Playing("background"), bonus = Playing("bonus");
		Assert.Equal(0f, bonus.volume);
		Host.Run(0.6f);
		Assert.Equal((0f, 1f), (background.volume, bonus.volume));
		sound.fadeOutSecondryBackgroundMusic();
		Host.Run(0.6f);
		Assert.Equal((1f, 0f), (background.volume, bonus.volume));
		Assert.Equal((true, false), (background.isPlaying, bonus.isPlaying));
	}
}
