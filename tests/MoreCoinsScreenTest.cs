/*
 * Tests the more-coins screen's video, Facebook and close buttons, each with its own reward
 * callback, against a shared Player. The constructor registers the loading, more-coins and alert
 * prefabs so any test can open these screens by name. Open creates the screen with a video reward
 * of 50 and a Facebook reward of 200, adds each payout to its own counter, and steps once.
 * Chartboost.hasRewardedVideo decides which video path a test takes.
 */
using ChartboostSDK;
using MelriRia;
using UnityEngine;
using Xunit;

public class MoreCoinsScreenTest : EngineTest
{
	/// <summary>
	/// Kept for the whole test, so a Facebook sign-in made through the first screen still holds
	/// when a second screen opens.
	/// </summary>
	readonly Player player = new Player();
	int videoPaid;
	long facebookPaid;

	public MoreCoinsScreenTest()
	{
		LoadingScreenTest.LoadingPrefab();
		Host.Prefab("SCREEN_MORE_COINS_2_MACHINE", root =>
		{
			MoreCoinsScreen screen = root.AddComponent<MoreCoinsScreen>();
			screen.m_CloseButtonObject = Button(root, "close");
			screen.m_VideoButtonObject = Button(root, "video");
			screen.m_FacebookButtonObject = Button(root, "facebook");
		});
		Host.Prefab("DIALOG_ALERT", root =>
		{
			Dialog dialog = root.AddComponent<Dialog>();
			dialog.m_Title = Child(root, "title").AddComponent<tk2dTextMesh>();
			dialog.m_Message = Child(root, "message").AddComponent<tk2dTextMesh>();
			dialog.m_CloseButton = Child(root, "close").AddComponent<tk2dUIItem>();
		});
	}

	static GameObject Button(GameObject root, string name)
	{
		GameObject button = Child(root, name);
		button.AddComponent<tk2dUIItem>();
		// Each button gets a text child, which Reward reads.
		Text(button, "reward");
		return button;
	}

	MoreCoinsScreen Open()
	{
		MoreCoinsScreen screen = MoreCoinsScreen.Create("lobby", player, 50, 200, coins => videoPaid += coins, coins => facebookPaid += coins);
		Host.Step();
		return screen;
	}

	static void Press(GameObject button) { button.GetComponent<tk2dUIItem>().Press(); }

	static string Reward(GameObject button) { return button.GetComponentInChildren<ITextComponent>().text; }

	[Fact]
	public void CreateShowsTheRewardsAndTheVideoButtonLoadsShowsTheAdAndPaysTheVideoReward()
	{
		Chartboost.hasRewardedVideo = true;
		MoreCoinsScreen screen = Open();
		Assert.Equal("50", Reward(screen.m_VideoButtonObject));
		Assert.Equal("200", Reward(screen.m_FacebookButtonObject));

		// With an ad available, the video press shows the loading text, pays 50 at once and logs
		// the amount. The loading screen closes within 0.4 s.
		Press(screen.m_VideoButtonObject);
		Assert.Equal("Loading Video...", Object.FindObjectOfType<LoadingScreen>().LoadingText);
		Assert.Equal(50, videoPaid);
		Assert.Contains("Analytics event MORE_COINS_VIDEO_REVARD_AMOUNT: Amount=50", Host.Log);
		Host.Run(0.4f);
		Assert.Null(Object.FindObjectOfType<LoadingScreen>());
	}

	[Fact]
	public void WithoutAnAdAnAlertIsShownAndLoadingStops()
	{
		// Without an ad, the press opens an alert instead, logs ERROR_NO_VIDEO and pays nothing,
		// and loading still closes within 0.4 s.
		Chartboost.hasRewardedVideo = false;
		Press(Open().m_VideoButtonObject);
		Dialog dialog = Object.FindObjectOfType<Dialog>();
		Assert.Equal("More Coins", dialog.m_Title.text);
		Assert.Contains("no rewarded video", dialog.m_Message.text);
		Assert.Contains("Analytics event ERROR_NO_VIDEO: ChartBoostError=NoAdFound", Host.Log);
		Host.Run(0.4f);
		Assert.Null(Object.FindObjectOfType<LoadingScreen>());
		Assert.Equal(0, videoPaid);

		// The alert's close button removes it within 0.4 s.
		dialog.m_CloseButton.Press();
		Host.Run(0.4f);
		Assert.True(dialog == null);
	}

	[Fact]
	public void FacebookSignsInAndPaysThenASignedInPlayerSeesNoFacebookButtonAndCloseCloses()
	{
		MoreCoinsScreen screen = Open();
		// The Facebook press signs the player in, pays 200, logs the amount and hides its own
		// button.
		Press(screen.m_FacebookButtonObject);
		Assert.True(player.didConnectToFB());
		Assert.NotNull(player.getFacebookID());
		Assert.Equal(200, facebookPaid);
		Assert.Contains("Analytics event MORE_COINS_FACEBOOK_CONNECTED: Amount=200", Host.Log);
		Assert.False(screen.m_FacebookButtonObject.activeSelf);

		// A second screen for the already signed-in player opens with the Facebook button hidden.
		screen = Open();
		Assert.False(screen.m_FacebookButtonObject.activeSelf);
		Press(screen.m_CloseButtonObject);
		Host.Run(0.4f);
		Assert.True(screen == null);
	}
}
