// Stand-in for the Unity Analytics plug-in: each event is kept and printed, nothing is sent.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics {

	public static class Analytics {
		public static List<string> events = new List<string>();

		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) {
			string reported = customEventName + " " + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value));
			events.Add(reported);
			Debug.Log("analytics: " + reported);
		}
	}
}
