/*
 * Builds the level-select grid for one stage. Start reads the LevelScreen pref and picks that
 * stage's block of 16 levels. It removes the lock, completed marker and previous/next buttons as
 * the prefs and stage number call for. Then it instantiates one bulb per level in rows of four,
 * naming each after its level number. currentBulb is public and is read by LevelNumber while the
 * bulbs are being created.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Levels : MonoBehaviour {
		
	public GameObject bulb;

	public int currentBulb;

	float currentBulbX;
	float currentBulbY = 3f;
	
	public float rowInc;

	int bulbName;

	public int bulbType;

	int levelScreen;
	int currentLevel;
	int lastBulb;

	void Awake() {

	}

	// Use this for initialization
	void Start () {			

		// Removes the object named Lock when the platform pref is 1.
		if (PlayerPrefs.GetInt("platform") == 1) 
			Destroy (GameObject.Find ("Lock"));    

		currentLevel = PlayerPrefs.GetInt("CurrentLevel");
		levelScreen = PlayerPrefs.GetInt("LevelScreen");

		// The Completed marker stays only when the "Stage" pref for this stage number is 1.
		if (PlayerPrefs.GetInt ("Stage" + levelScreen) != 1) 
			Destroy (GameObject.Find ("Completed"));    

        //unlock levels
        if (PlayerPrefs.GetInt("GU") == 1)
            Destroy(GameObject.Find("Lock"));

		Debug.Log ("LEVELSCREEN: " + levelScreen);

        // Stage n covers levels 16(n-1)+1 to 16n, so stage 3 starts currentBulb at 32 and stops at
        // 48. Stage 1 loses its previous button and stage 19 its next button. Any other value
        // matches no case and leaves lastBulb at 0.
        switch (levelScreen) {
			case 1:
				currentBulb = 0;
				lastBulb = currentBulb + 16;
				PlayerPrefs.SetInt("LevelScreen", 1);
			    Destroy(GameObject.Find ("ButtonPrevious"));
				break;			
			case 2:
				currentBulb = 16;
				lastBulb = currentBulb + 16;
				PlayerPrefs.SetInt("LevelScreen", 2);
				break;	
			case 3:
				currentBulb = 32;		
				lastBulb = currentBulb + 16;
				PlayerPrefs.SetInt("LevelScreen", 3);
				break;
			case 4:
				currentBulb = 48;
				lastBulb = currentBulb + 16;
				PlayerPrefs.SetInt("LevelScreen", 4);
				break;
			case 5:
				currentBulb = 64;
				lastBulb = currentBulb + 16;
				PlayerPrefs.SetInt("LevelScreen", 5);
				break;
			case 6:
				currentBulb = 80;
				lastBulb = currentBulb + 16;
				PlayerPrefs.SetInt("LevelScreen", 6);
				break;
			case 7:
				currentBulb = 96;
				lastBulb = currentBulb + 16;
				PlayerPrefs.SetInt("LevelScreen", 7);
				break;		
			case 8:
				currentBulb = 112;
				lastBulb = currentBulb + 16;
				PlayerPrefs.SetInt("LevelScreen", 8);
				break;
			case 9:
				currentBulb = 128;
				lastBulb = currentBulb + 16;
				PlayerPrefs.SetInt("LevelScreen", 9);
				break;
			case 10:
				currentBulb = 144;
				lastBulb = currentBulb + 16;
				PlayerPrefs.SetInt("LevelScreen", 10);
				break;				
			case 11:
				currentBulb = 160;
				lastBulb = currentBulb + 16;
				PlayerPrefs.SetInt("LevelScreen", 11);
				break;
			case 12:
				currentBulb = 176;
				lastBulb = currentBulb + 16;
				PlayerPrefs.SetInt("LevelScreen", 12);
				break;
			case 13:
				currentBulb = 192;
				lastBulb = currentBulb + 16;
				PlayerPrefs.SetInt("LevelScreen", 13);
				break;
			case 14:
				currentBulb = 208;
				lastBulb = currentBulb + 16;
				PlayerPrefs.SetInt("LevelScreen", 14);
				break;
			case 15:
				currentBulb = 224;
				lastBulb = currentBulb + 16;
				PlayerPrefs.SetInt("LevelScreen", 15);
				break;		
			case 16:
				currentBulb = 240;
				lastBulb = currentBulb + 16;
				PlayerPrefs.SetInt("LevelScreen", 16);
				break;
			case 17:
				currentBulb = 256;
				lastBulb = currentBulb + 16;
				PlayerPrefs.SetInt("LevelScreen", 17);
				break;		
			case 18:
				currentBulb = 272;
				lastBulb = currentBulb + 16;
				PlayerPrefs.SetInt("LevelScreen", 18);
				break;
			case 19:
				currentBulb = 288;
				lastBulb = currentBulb + 16;
				PlayerPrefs.SetInt("LevelScreen", 19);
				Destroy(GameObject.Find ("ButtonNext"));
				break;
		}

		while (currentBulb < lastBulb) {
			// i takes the values -1.564, -0.514, 0.536 and 1.586, so each row holds four bulbs.
			// Sixteen bulbs per stage fill exactly four rows, and the while test runs only between
			// rows.
			for (float i=-1.564f; i<2f; i=i+1.05f) {	
				// currentBulb is incremented before use, so stage 1 bulbs are numbered 1 to 16.
				// Each bulb's type comes from the pref keyed by its number.
				currentBulb++;
				bulbType = PlayerPrefs.GetInt(currentBulb.ToString());
				GameObject aBulb = Instantiate (bulb, transform.position, transform.rotation);    
				aBulb.transform.position = new Vector3(i,currentBulbY,-1);
				bulbName = currentBulb;
				// Instantiate names a copy after its prefab plus "(Clone)", so this rename takes
				// effect only when the prefab is named Bulb.
				aBulb.name = aBulb.name.Replace("Bulb(Clone)", bulbName.ToString());
				aBulb.transform.localScale = new Vector3(0.8f,0.8f,1f);
			}
			// Each row sits rowInc lower than the last, starting from a height of 3.
			currentBulbY-=rowInc;
		}	
	}
}
