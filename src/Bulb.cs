/*
 * Level-select bulb button. When created, it copies its number and type from the Levels object and
 * shows the matching sprite. A tap plays a click, then after 0.15 s BulbCheck acts on the type:
 * types 1 and 2 load the scene named after the object, type 0 leads to an unlock alert or
 * Settings, and type 9 starts the rewarded-video flow. That flow needs a network, shows an
 * explanatory alert on the first tap ever, hides level labels and shows a Unity Ads video.
 * HandleShowResult then opens the level intro or returns to the list.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using PaperPlaneTools;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class Bulb : MonoBehaviour {

	//screen size
	float height;
    float width;
    float ratio;

    public Sprite bulb0;
	public Sprite bulb1;
	public Sprite bulb2;
	public Sprite bulb9;

	private Vector3 bulbPosition;

	public GameObject BGLayer;

	public int bulbType;
	public int bulbNumber;
	public static string levelName;
	
	//Reload UI view
	public GameObject UIlevelNumber;
	private Text levelNumberLabel;

	public GameObject audioClick;
	
	void Awake () {
		// Awake runs as the bulb is instantiated, so Levels must set currentBulb and bulbType
		// first. A type other than 0, 1, 2 or 9 leaves the sprite and bulbType as set in the
		// inspector.
		GameObject levels = GameObject.Find("Levels");
		Levels script = levels.GetComponent<Levels> ();

		//set bulb number
		bulbNumber = script.currentBulb;

		//set bulb type
		if (script.bulbType ==0){
			GetComponent<SpriteRenderer>().sprite = bulb0;
			bulbType = 0;
		}
		else if (script.bulbType == 1) {
			GetComponent<SpriteRenderer>().sprite = bulb1;
			bulbType = 1;
		}
		else if (script.bulbType == 2) {
			GetComponent<SpriteRenderer>().sprite = bulb2;
			bulbType = 2;
		}
		else if (script.bulbType == 9) {
			GetComponent<SpriteRenderer>().sprite = bulb9;
			bulbType = 9;
		}
	}

	//screen dimentions
	void Start () {	
		height = Camera.main.orthographicSize*2;
        width = height*Screen.width/Screen.height;
        ratio = Camera.main.aspect;
		}
	
	void OnMouseDown() {
		//click sound
		if (PlayerPrefs.GetInt ("effects") == 1) {
			audioClick.GetComponent<AudioSource> ().enabled = true;
			audioClick.GetComponent<AudioSource> ().Play ();	
		}
		//delay for click sound
		Invoke ("BulbCheck", 0.15f);
	}
	
	//check type or button and do the right action
	void BulbCheck() {

		
		// Set before any branch, so the scene that opens next can read which bulb was chosen.
		UILevelNumber.bulbNumber = bulbNumber;
		
		//normal
		if(bulbType == 1 || bulbType == 2) {
			// The scene to load is named after this GameObject, so each bulb's name must match a
			// scene in the build.
			SceneManager.LoadScene(this.name);
		}
		
		//settings
		if(bulbType == 0) {
			// A value of 1 shows the iOS unlock alert. Any other value, including the 2 that
			// GameManager writes, opens Settings after a further 0.15 s, about 0.3 s after the
			// tap.
			if(PlayerPrefs.GetInt("platform") == 1) {
				AlertScript.UnlockAlertiOS();
			}else {
				//delay for smoother click sound
				Invoke ("CallSettings", 0.15f);
			}
		}
		
		//video bulb
		if(bulbType == 9) {
			if(Application.internetReachability != NetworkReachability.NotReachable) {
				levelName = this.name;
				
				// Only when replaySkip is 0 does a tap raise it to 1 and show the alert; every
				// later tap goes straight to the video.
				if(PlayerPrefs.GetInt("replaySkip") == 0) {
				
					PlayerPrefs.SetInt("replaySkip", PlayerPrefs.GetInt("replaySkip") + 1 );
					
					//alert before playing level 1st time
					ReplayLevelAlert();
				
				}else {
					
					//background for reward video
			   		Instantiate(BGLayer, new Vector3(0, 0, -4), transform.rotation);
				
					//destroy existing red bulb level numbers
					GameObject[] levelNumbers = GameObject.FindGameObjectsWithTag("LevelNumber");
           	     	foreach (GameObject item in levelNumbers)
                	    Destroy(item);
	       
		        	//reward video
		        	ShowRewardedAd();
				
				}
			
			}else{
				//network detection
				NoNetworkAlert();			
			}
		}
	}

	void ReplayLevelAlert() {
		Alert alert = new Alert("Replay Level", "This level will be unlocked if you solve the previous level. \n However, you can watch a reward video and replay the level at any time");
		alert.SetPositiveButton("WATCH VIDEO", () => {
			Debug.Log("YES handler");
				
			//background for reward video
			Instantiate(BGLayer, new Vector3(0, 0, -4), transform.rotation);
				
			//destroy existing red bulb level numbers
			GameObject[] levelNumbers = GameObject.FindGameObjectsWithTag("LevelNumber");
            foreach (GameObject item in levelNumbers)
                    Destroy(item);
	       
		    //reward video
		    ShowRewardedAd();
			
			
		});
		alert.SetNegativeButton("CANCEL", () => {
			// Cancel only logs. replaySkip was already raised, so the next tap skips the alert.
			Debug.Log("NO handler");
			return;
		});
		alert.SetNeutralButton("UNLOCK ALL LEVELS", () => {
			Debug.Log("THIRD handler");
			SceneManager.LoadScene("UI05 Settings");
		});		
		alert.Show();
	}
	
	void NoNetworkAlert() {
		//note for no network
		Alert alert = new Alert("No Network", "Your internet seems to be down. \n Internet connection is required to play locked level. \n Please check your network settings.");
			alert.Show();
	}
	
	void ShowRewardedAd()
    {
        // If no ad is ready the level list is opened again, but the tap is still reported.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            // The outcome arrives later in HandleShowResult.
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else SceneManager.LoadScene("UI03 Levels");
		ReportRedbulbClick();
    }

    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                
                //reward reset level type
				UILevelNumber.rewardType = 2;
                
                //load level
				SceneManager.LoadScene("UI06 Level Intro");
				
				break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                SceneManager.LoadScene("UI03 Levels");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                SceneManager.LoadScene("UI03 Levels");
                break;
        }
    }	

	void ReloadLevel() {
		SceneManager.LoadScene(this.name);
		}

	//analytics log
	void ReportRedbulbClick() {
		string customEventName = "redbulbClick";
		var sendParameters = new Dictionary<string, object>();
		// The bulb number is sent under the same key as the event name.
		sendParameters.Add("redbulbClick", bulbNumber);
		Analytics.CustomEvent(customEventName, sendParameters);				
	}

	void CallSettings() {
		SceneManager.LoadScene("UI05 Settings");
	}

}
