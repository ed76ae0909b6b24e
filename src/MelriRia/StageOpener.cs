using System;

namespace MelriRia
{
	/// <summary>
	/// Opens a stage, downloading its asset bundle first when needed, and reports the download.
	/// </summary>
	public class StageOpener
	{
		public StageOpener(
			Action<string, bool, string> onDownloadCompleted,
			Action<string> onDownloadStarted,
			Action<string, float> onDownloadProgress,
			Action<string> openStage,
			Func<AssetBundleManager.DownloadCompletionInfo, bool> shouldOpenStageAfterDownload)
		{
			// placeholder: filled by issue 32
		}

		public void startOpenStageRequest(string stageName, Player player)
		{
			// placeholder: filled by issue 32
		}

		public void openStage(string stageName)
		{
			// placeholder: filled by issue 32
		}

		public void Unsubscribe()
		{
			// placeholder: filled by issue 32
		}
	}
}
