// Stand-in for the Unity Ads SDK (no ad service is here): it plays no video. It is ready and reports
// Finished at once, printing that an ad was shown; a test may set it not ready or to another result.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool ready = true;
		public static ShowResult result = ShowResult.Finished;

		public static bool IsReady(string placementId) => ready;

		public static void Show(string placementId, ShowOptions options)
		{
			Console.WriteLine("ad shown: " + placementId + ", " + result);
			options.resultCallback(result);
		}
	}
}
