namespace MelriRia
{
	/// <summary>
	/// Shows and hides the loading screen.
	/// </summary>
	public class LoadingManager
	{
		private static readonly LoadingManager _sharedManager = new LoadingManager();

		public static LoadingManager sharedManager()
		{
			return _sharedManager;
		}

		public void startLoading(float timeout, string loadingText)
		{
			// placeholder: filled by issue 10
		}

		public void stopLoading()
		{
			// placeholder: filled by issue 10
		}
	}
}
