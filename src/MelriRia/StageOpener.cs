/*
 * Connects stage-open requests to the static AssetBundleManager download events.
 * startOpenStageRequest records a stage name and asks for its bundle. The handlers subscribed in
 * the constructor pass on start and progress events only for recorded names. On completion they
 * drop the name, report the outcome and call the open-stage callback when the download succeeded
 * and the predicate agrees. Until Unsubscribe is called, the static events keep a reference to
 * this opener, so its handlers keep running.
 */
using System;
using System.Collections.Generic;

namespace MelriRia
{
	/// <summary>
	/// Opens a stage, downloading its asset bundle first when needed, and reports the download of the stages it was
	/// asked to open.
	/// </summary>
	public class StageOpener
	{
		private readonly Action<string, bool, string> onDownloadCompleted;
		private readonly Action<string> onDownloadStarted;
		private readonly Action<string, float> onDownloadProgress;
		private readonly Action<string> onOpenStage;
		private readonly Func<AssetBundleManager.DownloadCompletionInfo, bool> shouldOpenStageAfterDownload;
		private readonly HashSet<string> requestedStages = new HashSet<string>();

		public StageOpener(
			Action<string, bool, string> onDownloadCompleted,
			Action<string> onDownloadStarted,
			Action<string, float> onDownloadProgress,
			Action<string> openStage,
			Func<AssetBundleManager.DownloadCompletionInfo, bool> shouldOpenStageAfterDownload)
		{
			this.onDownloadCompleted = onDownloadCompleted;
			this.onDownloadStarted = onDownloadStarted;
			this.onDownloadProgress = onDownloadProgress;
			this.onOpenStage = openStage;
			this.shouldOpenStageAfterDownload = shouldOpenStageAfterDownload;
			// Every instance hears every download, and requestedStages keeps out bundles this
			// instance did not request.
			AssetBundleManager.onDownloadStarted += downloadStarted;
			AssetBundleManager.onDownloadProgress += downloadProgress;
			AssetBundleManager.onDownloadCompleted += downloadCompleted;
		}

		/// <summary>
		/// Requesting a name that is already pending adds nothing to the set, and the first
		/// completion removes it. After that, later events for the name are ignored.
		/// </summary>
		public void startOpenStageRequest(string stageName, Player player)
		{
			requestedStages.Add(stageName);
			AssetBundleManager.LoadBundle(stageName);
		}

		/// <summary>
		/// Enters the stage: the lobby keeps it as open from now on.
		/// </summary>
		public void openStage(string stageName)
		{
			LobbyPersistentData.instance.SetStageOpen(stageName);
		}

		public void Unsubscribe()
		{
			AssetBundleManager.onDownloadStarted -= downloadStarted;
			AssetBundleManager.onDownloadProgress -= downloadProgress;
			AssetBundleManager.onDownloadCompleted -= downloadCompleted;
		}

		private void downloadStarted(string stageName)
		{
			if (requestedStages.Contains(stageName)) onDownloadStarted(stageName);
		}

		private void downloadProgress(string stageName, float progress)
		{
			if (requestedStages.Contains(stageName)) onDownloadProgress(stageName, progress);
		}

		private void downloadCompleted(AssetBundleManager.DownloadCompletionInfo info)
		{
			// Remove both checks and clears the name, so each request reports its completion once;
			// progress events for the name after this are filtered out.
			if (!requestedStages.Remove(info.bundleName)) return;
			onDownloadCompleted(info.bundleName, info.succeeded, info.resultString);
			// The predicate runs only after a successful download; a failure is reported but never
			// opens the stage.
			if (info.succeeded && shouldOpenStageAfterDownload(info))
			{
				onOpenStage(info.bundleName);
			}
		}
	}
}
