namespace MelriRia
{
	/// <summary>
	/// Downloads the stages' asset bundles.
	/// </summary>
	public class AssetBundleManager
	{
		public class DownloadCompletionInfo
		{
			public bool localDownload;
		}
	}
}
