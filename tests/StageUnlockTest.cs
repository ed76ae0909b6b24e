/*
 * Drives a StageUnlock and its screen through download, entry and close, using AssetBundleServer's
 * bundle list and frames stepped by Host. Open rebuilds the server contents and the unlock object,
 * so each test starts with a server holding only Jungle. Entry is judged by the lobby's open flag
 * and by exactly one more ad transition than when the test began. The last test checks which
 * locked stages count as newly unlocked for a player.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRia;
using UnityEngine;
using Xunit;

public class StageUnlockTest : EngineTest
{
	/// <summary>
	/// Captured when the test instance is created, as the baseline for counting the transitions
	/// this test starts.
	/// </summary>
	readonly int transitions = AdManager.instance.transitionsStarted;
	StageUnlock unlock;
	StageUnlockScreen screen;
	/// <summary>
	/// Incremented by the close callback handed to Construct.
	/// </summary>
	int closed;

	// The unlock object as the prefab holds it, constructed for the stage; the server holds only "Jungle".
	void Open(string stage)
	{
		AssetBundleServer.bundles.Clear();
		AssetBundleServer.bundles.Add("Jungle");
		GameObject go = new GameObject("StageUnlock");
		screen = go.AddComponent<StageUnlockScreen>();
		screen.machineButton = Child(go, "Machine").AddComponent<tk2dUIItem>();
		screen.progressTextObject = Text(go, "Progress");
		unlock = go.AddComponent<StageUnlock>();
		unlock.Construct(stage, new Player(), () => closed++);
		// One frame lets the new components start before any test presses the button.
		Host.Step();
	}

	/// <summary>
	/// Null while the progress text is hidden, otherwise the text it shows.
	/// </summary>
	string Progress => screen.progressTextObject.activeSelf ? screen.progressTextObject.GetComponent<TextComponent>().text : null;

	// Whether the stage was entered: the lobby holds it open and one ad transition started.
	void AssertEntered(string stage, bool entered)
	{
		Assert.Equal(entered, LobbyPersistentData.instance.IsStageOpen(stage));
		Assert.Equal(transitions + (entered ? 1 : 0), AdManager.instance.transitionsStarted);
	}

	[Fact]
	public void MachinePressDownloadsWithProgressThenClosesFadesMusicAndEntersOnce()
	{
		Open("Jungle");
		SoundManager.sharedManager().crossInBackgroundMusic(new AudioClip("stage music"));
		AudioSource music = SoundManager.sharedManager().GetComponents<AudioSource>().Single(s => s.clip != null);
		Host.Run(1f);
		Assert.True(music.isPlaying);

		screen.machineButton.Press();
		// 0% is shown at the press itself, and each following frame adds 25%.
		var shown = new List<string> { Progress };
		for (int frame = 0; frame < 4; frame++)
		{
			// The stage must not be entered before the download reaches 100%.
			AssertEntered("Jungle", false);
			Host.Step();
			shown.Add(Progress);
		}
		Assert.Equal(new[] { "0%", "25%", "50%", "75%", "100%" }, shown);
		AssertEntered("Jungle", true);
		// Once the stage is entered, the screen no longer offers a stage change, and closing waits
		// for later frames.
		Assert.False(screen.CanChangeStage);
		Assert.Equal(0, closed);

		Host.Run(1f);
		Assert.Equal(1, closed);
		// Unity's overloaded == reports a destroyed component as null, so this checks that the
		// unlock object was destroyed.
		Assert.True(unlock == null);
		// Closing also fades out the background music started above.
		Assert.False(music.isPlaying);
		// Still one transition, because the stage was entered only once.
		AssertEntered("Jungle", true);
	}

	[Fact]
	public void RemoteDownloadWaitsWithoutEnterAfterDownloadButLocalOneEntersAtOnceAfterReset()
	{
		Open("Jungle");
		// With entry after download turned off, a finished download only enables changing stage.
		unlock.shouldEnterStageAfterDownload = false;
		screen.machineButton.Press();
		Host.Run(0.2f);
		Assert.Equal("100%", Progress);
		Assert.True(screen.CanChangeStage);
		AssertEntered("Jungle", false);

		// Reset hides the progress and disables changing stage again.
		unlock.Reset();
		Assert.Null(Progress);
		Assert.False(screen.CanChangeStage);

		// Jungle was already fetched by the first press, so this time 100% shows and the stage is
		// entered within the press itself, with no frame stepped.
		screen.machineButton.Press();
		Assert.Equal("100%", Progress);
		AssertEntered("Jungle", true);
		Host.Run(1f);
		Assert.Equal(1, closed);
	}

	[Fact]
	public void WillChangeStageListenerDecidesInsteadOfEntering()
	{
		Open("Jungle");
		var heard = new List<string>();
		// With a listener set, the finished download is reported to it instead of entering the
		// stage.
		unlock.onWillChangeStage = heard.Add;
		screen.machineButton.Press();
		Host.Run(0.2f);
		Assert.Equal(new[] { "Jungle" }, heard);
		AssertEntered("Jungle", false);

		// Entering is then left to the listener's owner, through changeStage.
		unlock.changeStage("Jungle");
		AssertEntered("Jungle", true);
		Host.Run(1f);
		Assert.Equal(1, closed);
	}

	[Fact]
	public void FailedDownloadShowsTheErrorAndNothingCanOpen()
	{
		// Desert is not on the server, so the download fails.
		Open("Desert");
		screen.machineButton.Press();
		Host.Run(0.2f);
		// The failure text is shown in place of a percentage.
		Assert.Equal("404 Not Found: Desert", Progress);
		Assert.False(screen.CanChangeStage);

		// changeStage on the failed stage neither enters nor closes.
		unlock.changeStage("Desert");
		Host.Run(1f);
		Assert.Equal(0, closed);
		AssertEntered("Desert", false);
	}

	[Fact]
	public void OpenerHearsOnlyItsOwnRequestsAndNothingOnceDestroyed()
	{
		Open("Jungle");
		// A load requested directly through AssetBundleManager, not by this opener, shows no
		// progress and enters nothing.
		AssetBundleManager.LoadBundle("Jungle");
		Host.Run(0.2f);
		Assert.Null(Progress);
		AssertEntered("Jungle", false);

		// A second Open resets the server to Jungle only, so Desert is added back before pressing.
		Open("Desert");
		AssetBundleServer.bundles.Add("Desert");
		screen.machineButton.Press();
		Host.Step();
		// Destroying the opener mid-download means the finished download enters nothing.
		Object.Destroy(unlock.gameObject);
		Host.Run(0.2f);
		AssertEntered("Desert", false);
	}

	[Fact]
	public void NewMachinesAreTheLockedStagesWhoseBalanceAndLevelThePlayerMeets()
	{
		StageRequirements Stage(string name, long balance = 0, int level = 0) => new StageRequirements { stageName = name, requiredBalance = balance, requiredLevel = level };
		// Rich needs a balance of 501, Senior level 4, and Entry a balance of 500 and level 3. The
		// other stages need nothing.
		GameConfig.data.STAGES_REQUIREMENTS = new List<StageRequirements> {
			Stage("No"), Stage("Rich", 501), Stage("Featured"), Stage("Senior", 0, 4), Stage("Flagged"), Stage("Opened"), Stage("Free"), Stage("Entry", 500, 3)
		};
		// Featured becomes the featured machine, No gets an unlocked flag of NO, Flagged gets the
		// flag StageUnlock writes, and Opened is opened in the lobby.
		PlayerPreferencesWriter.SetString(Lobby.FEATURED_MACHINE_STRING, "Featured");
		PlayerPreferencesWriter.SetString(Lobby.STAGE_UNLOCKED_STRING + "No", "NO");
		StageUnlock.setStageUnlockedToPlayerPreferences("Flagged");
		LobbyPersistentData.instance.SetStageOpen("Opened");
		Player player = new Player();
		// Balance 500 and level 3 meet Entry exactly but fall short of Rich and Senior.
		player.addBalance(500);
		player.addLevel(3);

		Assert.Equal("YES", PlayerPreferencesWriter.GetString(Lobby.STAGE_UNLOCKED_STRING + "Flagged"));
		// Featured, Flagged and Opened are dropped as featured, unlocked or open, and Rich and
		// Senior fail their requirements. No stays, because a stored NO does not mark it unlocked
		// while the YES written for Flagged does. The result keeps the configured order.
		Assert.Equal(new[] { "No", "Free", "Entry" }, StageUnlock.getNewMachinesUnlockedForPlayer(player));
	}
}
