/*
 * Sets up a level scene on start. The active scene's name gives the level number, which is saved
 * as CurrentLevel and compared with the TL pref to find the next level. PlayerPrefs then decide
 * whether the AudioSource is muted, whether the level counts as solved and whether it can be
 * skipped. The background sprite is applied and a startedLevel analytics event is sent. The
 * statics levelID, skipable and partTouched are shared with other classes.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class LevelManager : MonoBehaviour {
	
	public bool gamePaused = false;

	// Level options
	[HideInInspector]static public int levelID = 0;
	/// <summary>
	/// This is static, so it keeps its value between scenes; Start only assigns it when a next
	/// level exists.
	/// </summary>
	[HideInInspector]static int nextLevelID = 0;
	[HideInInspector]string currentLevelName;
	[HideInInspector]string nextLevelName;
	public static bool skipable;

	//Audiosource
	public GameObject audioClick;
	private AudioSource interiorAudio;

	public bool interior;

	//Scroll spped
	public bool scrollingLevel;
	public float levelDeep;
	/// <summary>
	/// Part.OnMouseDown sets this to true for a controllable, unfrozen part, and Part.OnMouseUp
	/// sets it to false.
	/// </summary>
	public static bool partTouched;

	//backgrounds
	private GameObject bg0;
	private GameObject bg1;
	private GameObject bg2;
	private GameObject bg3;
	private GameObject bg4;
	private GameObject bg5;
	private GameObject bg6;

	public Sprite bgSprite0;
	public Sprite bgSprite1;
	public Sprite bgSprite2;
	public Sprite bgSprite3;
	public Sprite bgSprite4;
	public Sprite bgSprite5;
	public Sprite bgSprite6;

	void Start () {

		// Goes to the offline scene when GU is not 1, more than 20 levels are solved and there is
		// no network. SceneManager.LoadScene completes on a later frame, so the rest of Start
		// still runs.
		if (PlayerPrefs.GetInt("GU") != 1 && PlayerPrefs.GetInt("totalSolvedLevels") > 20 && Application.internetReachability == NetworkReachability.NotReachable) {
			SceneManager.LoadScene("UI10 Offline");
		}

		//Set background
		SetBackground();

		// Scene names must be plain integers: a scene named "12" gives levelID 12, and any other
		// name makes Convert.ToInt32 throw.
		levelID = System.Convert.ToInt32(SceneManager.GetActiveScene().name);
		PlayerPrefs.SetInt ("CurrentLevel", levelID);

		//current and next level names
		currentLevelName = levelID.ToString();
		// A next level exists only while levelID is below TL; for example, levelID 12 with TL 40
		// gives nextLevelName "13".
		if (levelID < PlayerPrefs.GetInt ("TL")) {
			nextLevelID = levelID + 1;
			nextLevelName = nextLevelID.ToString ();
		}

		// The AudioSource on this object is muted unless the level is interior and the effects
		// pref is 1.
		if (interior == false || PlayerPrefs.GetInt ("effects") != 1) {
			interiorAudio = GetComponent<AudioSource>();
			interiorAudio.mute = true;
		}

		// A level's own pref key, its number as a string, holds 2 once the level is solved.
		if (PlayerPrefs.GetInt (currentLevelName) == 2) {
			GameManager.solvedLevel = true;
		} else {
			GameManager.solvedLevel = false;
		}

		skipable = false;
		// levelID < TL is tested first, so nextLevelName is read only when it was set above.
		// Example: level 5, TL 40, keys "5" and "6" both 0 and GU 0 make the level skipable.
		if (levelID < PlayerPrefs.GetInt ("TL") && PlayerPrefs.GetInt (currentLevelName) != 2 && PlayerPrefs.GetInt (nextLevelName) != 2 && PlayerPrefs.GetInt("GU") != 1 ) {
			skipable = true;
		}

		// Disables only the click sound's AudioSource component, not its GameObject.
		audioClick.GetComponent <AudioSource>().enabled = false;

		ReportStartedLevel();
	}

	/// <summary>
	/// Finds four background objects by name and gives all of them the sprite chosen by the
	/// BackgoundID pref. IDs outside 0 to 6 match no case and leave the sprites as they are.
	/// </summary>
	void SetBackground() {
		bg0 = GameObject.Find("BG");
		bg1 = GameObject.Find("BG (1)");
		bg2 = GameObject.Find("BG (2)");
		bg3 = GameObject.Find("BG (3)");

		switch ( PlayerPrefs.GetInt("BackgoundID") ) {
			case 0:
				bg0.GetComponent<SpriteRenderer> ().sprite = bgSprite0;
				bg1.GetComponent<SpriteRenderer> ().sprite = bgSprite0;
				bg2.GetComponent<SpriteRenderer> ().sprite = bgSprite0;
				bg3.GetComponent<SpriteRenderer> ().sprite = bgSprite0;
				break;
			case 1:
				bg0.GetComponent<SpriteRenderer> ().sprite = bgSprite1;
				bg1.GetComponent<SpriteRenderer> ().sprite = bgSprite1;
				bg2.GetComponent<SpriteRenderer> ().sprite = bgSprite1;
				bg3.GetComponent<SpriteRenderer> ().sprite = bgSprite1;
				break;
			case 2:
				bg0.GetComponent<SpriteRenderer> ().sprite = bgSprite2;
				bg1.GetComponent<SpriteRenderer> ().sprite = bgSprite2;
				bg2.GetComponent<SpriteRenderer> ().sprite = bgSprite2;
				bg3.GetComponent<SpriteRenderer> ().sprite = bgSprite2;
				break;
			case 3:
				bg0.GetComponent<SpriteRenderer> ().sprite = bgSprite3;
				bg1.GetComponent<SpriteRenderer> ().sprite = bgSprite3;
				bg2.GetComponent<SpriteRenderer> ().sprite = bgSprite3;
				bg3.GetComponent<SpriteRenderer> ().sprite = bgSprite3;
				break;
			case 4:
				bg0.GetComponent<SpriteRenderer> ().sprite = bgSprite4;
				bg1.GetComponent<SpriteRenderer> ().sprite = bgSprite4;
				bg2.GetComponent<SpriteRenderer> ().sprite = bgSprite4;
				bg3.GetComponent<SpriteRenderer> ().sprite = bgSprite4;
				break;
			case 5:
				bg0.GetComponent<SpriteRenderer> ().sprite = bgSprite5;
				bg1.GetComponent<SpriteRenderer> ().sprite = bgSprite5;
				bg2.GetComponent<SpriteRenderer> ().sprite = bgSprite5;
				bg3.GetComponent<SpriteRenderer> ().sprite = bgSprite5;
				break;
			case 6:
				bg0.GetComponent<SpriteRenderer> ().sprite = bgSprite6;
				bg1.GetComponent<SpriteRenderer> ().sprite = bgSprite6;
				bg2.GetComponent<SpriteRenderer> ().sprite = bgSprite6;
				bg3.GetComponent<SpriteRenderer> ().sprite = bgSprite6;
				break;
		}
	}

	void ReportStartedLevel() {

		string eventName = "startedLevel";
		var eventParameters = new Dictionary<string, object>();
		eventParameters.Add("startedLevelNumber", levelID);
		eventParameters.Add("backgroundID", PlayerPrefs.GetInt("BackgoundID"));

		Analytics.CustomEvent(eventName, eventParameters);
	}

}
