/*
 * Checks the loading screen's spinner, label and timeout, both through LoadingManager and through
 * a directly instantiated prefab. LoadingPrefab registers the prefab under the name LoadingManager
 * opens, and other test classes call it before opening screens that show loading.
 */
using MelriRia;
using UnityEngine;
using Xunit;

public class LoadingScreenTest : EngineTest
{
	/// <summary>The loading screen prefab LoadingManager opens: a spinner and a label.</summary>
	internal static void LoadingPrefab()
	{
		Host.Prefab("SCREEN_LOADING", root =>
		{
			LoadingScreen screen = root.AddComponent<LoadingScreen>();
			screen.loadingBarSprite = Child(root, "bar");
			screen.loadingLabel = Child(root, "label").AddComponent<tk2dTextMesh>();
		});
	}

	[Fact]
	public void SpinnerTurnsUntilTheTimeoutClosesItOrStopLoadingClosesItEarlier()
	{
		LoadingPrefab();
		LoadingManager.sharedManager().startLoading(3, "Wait");
		LoadingScreen screen = Object.FindObjectOfType<LoadingScreen>();
		int timeouts = 0;
		screen.onTimeout += () => timeouts++;
		Host.Run(0.75f);
		Assert.Equal("Wait", screen.loadingLabel.text);
		Assert.Equal(180f, screen.loadingBarSprite.transform.localEulerAngles.z, 0);
		// With a timeout of 3, onTimeout has fired once by 3.05 s (0.75 + 2.3), and the screen is
		// gone 0.3 s later.
		Host.Run(2.3f);
		Assert.Equal(1, timeouts);
		Host.Run(0.3f);
		Assert.True(screen == null);

		LoadingManager.sharedManager().startLoading(3, "Again");
		screen = Object.FindObjectOfType<LoadingScreen>();
		screen.onTimeout += () => timeouts++;
		Host.Run(1f);
		// Stopping after one second closes the screen without a timeout, so the count stays at 1.
		LoadingManager.sharedManager().stopLoading();
		Host.Run(3f);
		Assert.True(screen == null);
		Assert.Equal(1, timeouts);

		screen = Object.Instantiate(ResourceManager.sharedManager.LoadPrefab("SCREEN_LOADING", GameConfig.data.FIRST_STAGE)).GetComponent<LoadingScreen>();
		// A screen instantiated directly, with its timeout set to 1, removes itself within 1.5 s.
		screen.timeout = 1;
		Host.Run(1.5f);
		Assert.True(screen == null);
	}
}
