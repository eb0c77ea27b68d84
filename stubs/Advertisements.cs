// Stand-in for the Unity Ads plug-in: a video is ready and watched to the end, unless the host says otherwise.
using System;

namespace UnityEngine.Advertisements {

	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		//how the next video ends; none is ready when null
		public static ShowResult? next = ShowResult.Finished;

		public static bool IsReady(string placementId) {
			return next != null;
		}

		public static void Show(string placementId, ShowOptions showOptions) {
			Debug.Log("ad: " + placementId + " " + next.Value.ToString().ToLower());
			showOptions.resultCallback(next.Value);
		}
	}
}
