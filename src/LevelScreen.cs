/*
 * Draws "STAGE n" as a GUI label centred across the screen, at the height where this object
 * appears. The number n is read from the LevelScreen pref in Awake.
 */
using UnityEngine;

public class LevelScreen : MonoBehaviour {
	
	float height;
	float width;
	float ratio;

	int screenNumber;
	
	public GUISkin playSkin;
	
	void Awake() {
		
		height = Camera.main.orthographicSize * 2.0f;
		width = height * Screen.width / Screen.height;
		ratio = Camera.main.aspect;
		
		screenNumber = PlayerPrefs.GetInt ("LevelScreen");
		
		transform.localPosition = new Vector3 (-0.31f, -0.7F, -1.0F);
	}
	
	
	void OnGUI() {
		
		GUI.skin = playSkin; 
		
		GUIStyle labelStyle = new GUIStyle(GUI.skin.label);
		labelStyle.alignment = TextAnchor.UpperCenter;
		labelStyle.normal.textColor = new Color(0.474509804f,0.709803922f,0.670588235f,1F);
		
		// Narrow screens (aspect below 0.62) use Screen.width / 18 and others Screen.width / 26;
		// both are integer divisions.
		if (ratio < 0.62f) {
			GUI.skin.label.fontSize = Mathf.FloorToInt ((Screen.width) / 18);
		}
		else {
			GUI.skin.label.fontSize = Mathf.FloorToInt ((Screen.width) / 26);		
		}
		
		Vector3 gui_pos = Camera.main.WorldToScreenPoint(gameObject.transform.position);//World to GUI position
		
		Vector2 textDimensions = GUI.skin.label.CalcSize( new GUIContent("STAGE 88") );//Create 2D dimensions of text

		// Width is measured on "STAGE 88", and half of it is taken from the screen centre so the
		// text sits centred.
		GUI.Label(new Rect( (Screen.width/2) - (textDimensions.x/2), Screen.height - gui_pos.y, textDimensions.x, textDimensions.y),"STAGE " + screenNumber, labelStyle);
	}
}
