/*
 * Fetches stage asset bundles and remembers the ones that arrived. LoadBundle creates the
 * singleton component on first use, then either reports a held bundle at once or starts a download
 * coroutine. Listeners learn of every step only through the three static events, each raised only
 * when it has subscribers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace MelriRia
{
	/// <summary>
	/// Downloads the stages' asset bundles from the server and keeps them; a bundle already held is reported at once as
	/// a local download. Listeners hear of every download through the static events.
	/// </summary>
	public class AssetBundleManager : MonoBehaviour
	{
		public class DownloadCompletionInfo
		{
			public string bundleName;
			public bool succeeded;
			public string resultString;
			public bool localDownload;
		}

		public static event Action<string> onDownloadStarted;
		public static event Action<string, float> onDownloadProgress;
		public static event Action<DownloadCompletionInfo> onDownloadCompleted;

		private static AssetBundleManager instance;

		/// <summary>
		/// Holds the names of bundles downloaded successfully; a failed download is never added, so
		/// a later LoadBundle tries it again.
		/// </summary>
		private readonly HashSet<string> bundles = new HashSet<string>();

		public static void LoadBundle(string bundleName)
		{
			if (instance == null)
			{
				instance = new GameObject("AssetBundleManager").AddComponent<AssetBundleManager>();
			}
			if (instance.bundles.Contains(bundleName))
			{
				// A held bundle raises only the completion event, synchronously, with
				// localDownload set and no start or progress events.
				complete(new DownloadCompletionInfo { bundleName = bundleName, succeeded = true, localDownload = true });
			}
			else
			{
				instance.StartCoroutine(instance.download(bundleName));
			}
		}

		private IEnumerator download(string bundleName)
		{
			if (onDownloadStarted != null) onDownloadStarted(bundleName);
			yield return AssetBundleServer.Download(bundleName, progress => {
				if (onDownloadProgress != null) onDownloadProgress(bundleName, progress);
			}, (succeeded, error) => {
				// The name is recorded before listeners hear of success, so a LoadBundle call from
				// their handler finds it already held.
				if (succeeded) bundles.Add(bundleName);
				complete(new DownloadCompletionInfo { bundleName = bundleName, succeeded = succeeded, resultString = error });
			});
		}

		private static void complete(DownloadCompletionInfo info)
		{
			if (onDownloadCompleted != null) onDownloadCompleted(info);
		}
	}
}
