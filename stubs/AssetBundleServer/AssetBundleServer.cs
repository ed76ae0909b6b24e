// Stand-in for the server the stages' asset bundles are downloaded from (the server is not here): it serves the
// bundles the host gives it over a few frames, reporting progress, and fails a name it does not hold.
using System;
using System.Collections;
using System.Collections.Generic;

public static class AssetBundleServer
{
	const int DOWNLOAD_FRAMES = 4;

	// Host side: the names of the bundles the server holds.
	public static readonly HashSet<string> bundles = new HashSet<string>();

	// Run as a coroutine: one step of progress a frame, then whether it succeeded and the error, if any.
	public static IEnumerator Download(string bundleName, Action<float> onProgress, Action<bool, string> onDone)
	{
		yield return null;
		if (!bundles.Contains(bundleName))
		{
			onDone(false, "404 Not Found: " + bundleName);
			yield break;
		}
		for (int frame = 1; frame <= DOWNLOAD_FRAMES; frame++)
		{
			onProgress((float)frame / DOWNLOAD_FRAMES);
			if (frame < DOWNLOAD_FRAMES) yield return null;
		}
		onDone(true, null);
	}
}
