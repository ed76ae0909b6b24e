using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Shows and hides the loading screen.
	/// </summary>
	public class LoadingManager
	{
		private static readonly LoadingManager _sharedManager = new LoadingManager();

		private LoadingScreen loadingScreen;

		public static LoadingManager sharedManager()
		{
			return _sharedManager;
		}

		/// <summary>
		/// Opens a new loading screen in place of any one still showing; it closes itself at the timeout.
		/// </summary>
		public void startLoading(float timeout, string loadingText)
		{
			stopLoading();
			GameObject prefab = ResourceManager.sharedManager.LoadPrefab("SCREEN_LOADING", GameConfig.data.FIRST_STAGE);
			loadingScreen = Object.Instantiate(prefab).GetComponent<LoadingScreen>();
			loadingScreen.timeout = timeout;
			loadingScreen.LoadingText = loadingText;
			// The screen has already begun closing itself when it raises onTimeout.
			loadingScreen.onTimeout += () => loadingScreen = null;
		}

		public void stopLoading()
		{
			if (loadingScreen != null)
			{
				loadingScreen.GetComponent<Screen>().Close();
				loadingScreen = null;
			}
		}
	}
}
