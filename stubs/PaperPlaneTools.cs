// Stand-in for the PaperPlaneTools native alert plug-in: Show prints the alert, which stays on
// screen until the host presses one of its buttons by its label.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PaperPlaneTools {

	public class Alert {
		// the alert on screen, if any
		public static Alert shown;

		string title, message;
		Dictionary<string, Action> buttons = new Dictionary<string, Action>();

		public Alert(string title, string message) {
			this.title = title;
			this.message = message;
		}

		public Alert SetPositiveButton(string label, Action handler) {
			buttons[label] = handler;
			return this;
		}

		public Alert SetNegativeButton(string label, Action handler) {
			return SetPositiveButton(label, handler);
		}

		public Alert SetNeutralButton(string label, Action handler) {
			return SetPositiveButton(label, handler);
		}

		public void Show() {
			shown = this;
			Debug.Log("alert: " + title + ": " + message.Replace("\n", "") + (buttons.Count == 0 ? "" : " [" + string.Join("] [", buttons.Keys) + "]"));
		}

		// stand-in: runs the button's handler and closes the alert; false when there is no such button
		public static bool Press(string label) {
			if (shown == null || !shown.buttons.TryGetValue(label, out Action handler)) return false;
			shown = null;
			handler();
			return true;
		}
	}
}
