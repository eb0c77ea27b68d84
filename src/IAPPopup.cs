/*
 * Draws an immediate-mode GUI window with one button, and logs clicks from UI buttons whose
 * objects are named "Yes" or "No".
 */
using UnityEngine;
using UnityEngine.UI;

public class IAPPopup : MonoBehaviour {
	public Rect windowRect = new Rect (20, 20, 1020, 1500);
	private Text button;

	public void OnClicked (Text button) {
		if (button.name == "Yes") {
			Debug.Log("CLICKED YES");
		}
		if (button.name == "No") {
			Debug.Log("CLICKED NO");
		}
	}
	void OnGUI () {
		// The rect that GUI.Window returns is stored, so it carries over to the next frame.
		windowRect=GUI.Window (0, windowRect, DoMyWindow, "My Window");
	}
	void DoMyWindow (int windowID) {
			if (GUI.Button (new Rect (200,200,1020,1500), "Hello World")) {
				print ("Got a click");
			}
	}
}
