using UnityEngine;
using UnityEngine.SceneManagement;
using PaperPlaneTools;

/// <summary>
/// Native alerts shown outside a single bulb.
/// </summary>
public class AlertScript : MonoBehaviour {

	//iOS settings bulb: offer to unlock all levels
	public static void UnlockAlertiOS() {
		Alert alert = new Alert("Unlock All Levels", "Unlock all levels in the settings.");
		alert.SetPositiveButton("UNLOCK ALL LEVELS", () => {
			SceneManager.LoadScene("UI05 Settings");
		});
		alert.SetNegativeButton("CANCEL", () => {
			return;
		});
		alert.Show();
	}
}
