/*
 * Drives a WinBigScreen, built from a host-made prefab, through simulated time, checking the
 * counted amount text, animator triggers, particle effects and tap handling. Show opens it for
 * 1000, and closed counts close callbacks.
 */
using MelriRia;
using UnityEngine;
using Xunit;

public class WinBigScreenTest : EngineTest
{
	WinBigScreen screen;
	int closed;

	void Show(BIG_WIN_TYPE type)
	{
		GameObject prefab = Host.Prefab("WinBigScreen", root =>
		{
			WinBigScreen s = root.AddComponent<WinBigScreen>();
			s.m_CloseButton = Child(root, "close").AddComponent<tk2dUIItem>();
			s.m_WinAmountLayer = Child(root, "amount").AddComponent<tk2dTextMesh>();
			s.bigWinAnimator = root.AddComponent<Animator>();
			foreach (string name in new[] { "fallingCoinsEffect", "rubyRain", "leftTopFirework", "rightTopFirework" })
			{
				GameObject effect = Child(root, name);
				effect.AddComponent<ParticleSystem>();
				// Reflection fills the public field named like each child, so these names must
				// match WinBigScreen's fields.
				typeof(WinBigScreen).GetField(name).SetValue(s, effect);
			}
		});
		screen = Object.Instantiate(prefab).GetComponent<WinBigScreen>();
		screen.Construct(type, 1000f, "machine");
		screen.Show(() => closed++);
	}

	string Amount { get { return screen.m_WinAmountLayer.text; } }

	void Tap() { screen.m_CloseButton.Press(); }

	[Fact]
	public void BigWinCountsToTheAmountInFourSecondsAndATapAfterTheEndCloses()
	{
		Show(BIG_WIN_TYPE.BIG_WIN);
		Host.Run(2f);
		Assert.Equal("500", Amount);
		// Running past the remaining two seconds lets the count finish.
		Host.Run(2.05f);
		Assert.Equal("1,000", Amount);
		Assert.Equal(0, closed);
		Tap();
		Host.Run(0.4f);
		Assert.Equal(1, closed);
		// A destroyed Unity object compares equal to null.
		Assert.True(screen == null);
	}

	[Fact]
	public void MegaWinCountsToHalfChangesToMegaIgnoringTapsThenCountsOnAndATapCompletesTheCount()
	{
		Show(BIG_WIN_TYPE.MEGA_WIN);
		Host.Run(4.05f);
		Assert.Equal("500", Amount);
		Assert.Equal(new[] { "ToMega" }, screen.bigWinAnimator.triggers);
		Assert.True(screen.rubyRain.GetComponent<ParticleSystem>().isPlaying);
		Tap();
		Host.Run(1f);
		Assert.Equal("500", Amount);

		// Invoked by hand to resume counting.
		screen.OnMegaWinAnimationComplete();
		Host.Run(2.5f);
		Assert.Equal("750", Amount);
		// A tap mid-count jumps to the full amount instead of closing.
		Tap();
		Assert.Equal("1,000", Amount);
		Assert.False(screen.rubyRain.GetComponent<ParticleSystem>().isPlaying);
		Assert.Equal(0, closed);
		Tap();
		Host.Run(0.4f);
		Assert.Equal(1, closed);
	}
}
