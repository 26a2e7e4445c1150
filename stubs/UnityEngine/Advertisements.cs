// Stand-in for the ad service (UnityEngine.Advertisements), plain like its test mode: ready, and
// Show logs "ad PLACEMENT" and reports Finished. Only a test's own call sets ready or result.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool ready = true;
		public static ShowResult result = ShowResult.Finished;

		public static bool IsReady(string placementId = null) => ready;
		public static void Show(string placementId = "video", ShowOptions options = null)
		{
			Debug.Log("ad " + placementId);
			options?.resultCallback?.Invoke(result);
		}
	}
}
