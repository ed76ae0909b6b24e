/*
 * Times the ultra-win screen against the frame events of its giant-win animation and checks the
 * collect and tap buttons. The constructor builds the prefab with three text-hit placeholders,
 * constructs the screen for 1,234,567 and shows it, counting close callbacks. Collect presses
 * collect and then the screen button. It expects a single close callback, and the coin spray
 * stopped and detached from the screen before the screen is gone.
 */
using System.Collections.Generic;
using MelriRia;
using TMPro;
using UnityEngine;
using Xunit;

public class PandaUltraWinScreenTest : EngineTest
{
	PandaUltraWinScreen screen;
	int closed;

	// The giant, panda and win texts hit at frames 10, 20 and 30 of the 25 fps animation: 0.4, 0.8 and 1.2 s.
	public PandaUltraWinScreenTest()
	{
		GameObject prefab = Host.Prefab("PandaUltraWinScreen", root =>
		{
			root.AddComponent<Screen>();
			PandaUltraWinScreen s = root.AddComponent<PandaUltraWinScreen>();
			s._ultraWinTitle = Child(root, "title");
			s._winAmountCoin = Child(root, "coin");
			s._winAmountText = Child(root, "amount").AddComponent<TextMeshPro>();
			s._collectButton = Child(root, "collect").AddComponent<tk2dUIItem>();
			s._screenButton = Child(root, "tap").AddComponent<tk2dUIItem>();
			s._pandaAnimation = Child(root, "panda").AddComponent<AfterEffectAnimation>();
			GameObject giant = Child(root, "giantWin");
			s._pandaGiantWinAnimation = giant.AddComponent<AfterEffectAnimation>();
			s._aeAnimationEventNotifier = giant.AddComponent<AEAnimationEventNotifier>();
			s._sparkAnimation = Child(root, "spark").AddComponent<AfterEffectAnimation>();
			s._backgroundPopup = Child(root, "background");
			s._sparkPlaceholders = new List<Transform> { Child(root, "sparkAt").transform };
			s._textHitPlaceholders = new List<Transform>();
			for (int i = 0; i < 3; i++)
			{
				GameObject at = Child(root, "hitAt" + i);
				// Placeholder i sits at local x i, so the hit-coins particles' x shows which text
				// hit has happened: 0 for the giant text, 2 for the win text.
				at.transform.localPosition = new Vector3(i, 0f, 0f);
				s._textHitPlaceholders.Add(at.transform);
			}
			s._outerCoinSprayParticles = Particles(root, "spray"); s._textHitCoinsParticles = Particles(root, "hitCoins");
			s._leftCoinsSprinklerParticles = Particles(root, "left"); s._rightCoinsSprinklerParticles = Particles(root, "right");
			s._topLeftFireworksParticles = Particles(root, "tl"); s._topRightFireworksParticles = Particles(root, "tr");
			s._bottomLeftFireworksParticles = Particles(root, "bl"); s._bottomRightFireworksParticles = Particles(root, "br");
			s._giantTextHitFrameIndex = 10;
			s._pandaTextHitFrameIndex = 20;
			s._winTextHitFrameIndex = 30;
		});
		screen = Object.Instantiate(prefab).GetComponent<PandaUltraWinScreen>();
		screen.Construct(BIG_WIN_TYPE.ULTRA_WIN, 1234567f, "machine");
		screen.Show(() => closed++);
	}

	static ParticleSystem Particles(GameObject root, string name) { return Child(root, name).AddComponent<ParticleSystem>(); }

	void Collect()
	{
		Assert.True(screen._collectButton.isActiveAndEnabled);
		screen._collectButton.Press();
		screen._screenButton.Press();
		Assert.False(screen._outerCoinSprayParticles.isPlaying);
		Assert.Null(screen._outerCoinSprayParticles.transform.parent);
		Host.Run(0.4f);
		Assert.Equal(1, closed);
		Assert.True(screen == null);
	}

	[Fact]
	public void FrameEventsRunTheEffectsAndTheCollectButtonShowsAtSevenSeconds()
	{
		Host.Step();
		// After one step the amount reads with thousands separators and the coin sits at local x
		// -80.
		Assert.Equal("1,234,567", screen._winAmountText.text);
		Assert.Equal(-80f, screen._winAmountCoin.transform.localPosition.x);

		// At 0.45 s the giant hit at 0.4 s has happened: fireworks play, the background has moved
		// and the hit coins sit at the first placeholder. The spray has not started yet.
		Host.Run(0.45f);
		Assert.True(screen._topLeftFireworksParticles.isPlaying);
		Assert.NotEqual(Vector3.zero, screen._backgroundPopup.transform.localPosition);
		Assert.Equal(0f, screen._textHitCoinsParticles.transform.localPosition.x);
		Assert.False(screen._outerCoinSprayParticles.isPlaying);

		// By 1.25 s the win-text hit at 1.2 s has moved the hit coins to x 2 and started the
		// spray, spark and panda. The panda's opacity is still near 0.
		Host.Run(0.8f);
		Assert.Equal(2f, screen._textHitCoinsParticles.transform.localPosition.x);
		Assert.True(screen._outerCoinSprayParticles.isPlaying);
		Assert.True(screen._sparkAnimation.gameObject.activeSelf);
		Assert.True(screen._pandaAnimation.gameObject.activeSelf);
		Assert.InRange(screen.PandaOpacityProperty, 0f, 0.1f);
		// One second later the panda is fully opaque and the title has been scaled away from one.
		Host.Run(1f);
		Assert.Equal(1f, screen.PandaOpacityProperty);
		Assert.NotEqual(Vector3.one, screen._ultraWinTitle.transform.localScale);

		// The collect button is still hidden at 6.95 s and shown by 7.05 s.
		Host.Run(4.7f);
		Assert.False(screen._collectButton.isActiveAndEnabled);
		Host.Run(0.1f);
		Collect();
	}

	[Fact]
	public void ATapPastThePandaTextFrameJumpsToTheWinFrameAndShowsCollect()
	{
		// A tap at 0.7 s, before the panda hit at 0.8 s, does not bring up collect.
		Host.Run(0.7f);
		screen._screenButton.Press();
		Assert.False(screen._collectButton.isActiveAndEnabled);

		// A tap at 0.9 s, past the panda hit, jumps the giant animation to frame 30 and shows
		// collect at once. The next step finds the panda fully opaque.
		Host.Run(0.2f);
		screen._screenButton.Press();
		Assert.Equal(30, screen._pandaGiantWinAnimation.currentFrame);
		Assert.True(screen._collectButton.isActiveAndEnabled);
		Host.Step();
		Assert.Equal(1f, screen.PandaOpacityProperty);
		Collect();
	}
}
