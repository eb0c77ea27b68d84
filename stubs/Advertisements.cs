// Stand-in for the Unity Ads plug-in: a video is always ready and is reported as watched to the end.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		public static bool IsReady(string placementId) {
			return true;
		}

		public static void Show(string placementId, ShowOptions showOptions) {
			Debug.Log("ad: " + placementId + " watched");
			showOptions.resultCallback(ShowResult.Finished);
		}
	}
}
