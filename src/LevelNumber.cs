/*
 * Draws a level number as a GUI label at this object's on-screen position. Awake takes the number
 * from Levels.currentBulb. If this object is instantiated inside the loop in Levels.Start, Awake
 * runs during Instantiate and reads the number just given to that bulb.
 */
using UnityEngine;

public class LevelNumber : MonoBehaviour {

	float height;
	float width;
	float ratio;

	int levelNumber;

	public GUISkin playSkin;
	
	void Awake() {
		
		height = Camera.main.orthographicSize * 2.0f;
		width = height * Screen.width / Screen.height;
		ratio = Camera.main.aspect;
		
		GameObject levelsGO = GameObject.Find ("Levels");
		Levels levels = levelsGO.GetComponent <Levels>();
		levelNumber = levels.currentBulb;

		transform.localPosition = new Vector3 (-0.31f, -0.7F, -1.0F);
	}
	
	
	void OnGUI() {
		
		GUI.skin = playSkin; 
		
		GUIStyle labelStyle = new GUIStyle(GUI.skin.label);
		labelStyle.alignment = TextAnchor.UpperCenter;
		
		// Tall screens (aspect below 0.62) get larger text: at 1080 pixels wide, 1080 / 22 = 49
		// against 1080 / 32 = 33.
		if (ratio < 0.62f) {
			GUI.skin.label.fontSize = Mathf.FloorToInt ((Screen.width) / 22);
		}
		else {
			GUI.skin.label.fontSize = Mathf.FloorToInt ((Screen.width) / 32);		
		}

		Vector3 gui_pos = Camera.main.WorldToScreenPoint(gameObject.transform.position);//World to GUI position
		
		Vector2 textDimensions = GUI.skin.label.CalcSize( new GUIContent("188") );//Create 2D dimensions of text
		
		if (levelNumber < 10) {
			// Screen points start at the bottom-left and GUI rects at the top-left, hence
			// Screen.height - gui_pos.y. Numbers of 10 or more get 20 extra pixels of width.
			GUI.Label(new Rect( gui_pos.x - (gui_pos.x / 100), Screen.height - gui_pos.y, textDimensions.x, textDimensions.y),string.Empty + levelNumber, labelStyle);
		}
		else {
			GUI.Label(new Rect( gui_pos.x - (gui_pos.x / 100), Screen.height - gui_pos.y, textDimensions.x + 20, textDimensions.y), levelNumber.ToString(), labelStyle);
		}
	}
}
