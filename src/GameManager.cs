using UnityEngine;

/**
This script is dedicated to initial settings
Manages the general process of the game with the lifecycle 
For the level process see LevelManager.cs
**/
public class GameManager : MonoBehaviour {

    //total level count
    public int totalLevels;
	//centeral shared var for balls solved
    public static int solvedCounter;
	
    public static int adBallDrops;
    public static int adSolvedLevels;
		
    void Start () {
        
		//iOS runs a different rate review method, StoreKit
		PlayerPrefs.SetInt("platform", 2);
		
		//total level count
		PlayerPrefs.SetInt("TL", totalLevels);

		//first time, set default setup
		if (PlayerPrefs.GetInt("firstRunComplete") == 0) {

			//sound effects
			PlayerPrefs.SetInt("effects", 1);
			//background music
			PlayerPrefs.SetInt("music", 1);

			// first time level screen
			PlayerPrefs.SetInt("firstRunComplete", 1);
			PlayerPrefs.SetInt("LevelScreen", 1);


			// update flags
			PlayerPrefs.SetInt("Update1.3", 1);
			PlayerPrefs.SetInt("Update2.0", 1);
			PlayerPrefs.SetInt("Update3.0", 1);
			PlayerPrefs.SetInt("Update3.3", 1);
		
		} else if (PlayerPrefs.GetInt ("Update3.3") != 1) {


            //solved stage status update
            for (int i = 1; i <= totalLevels / 16; i++) {
				bool solved = true;
                // Stage i covers levels 16i-15..16i, e.g. stage 2 is levels 17..32; a stage is
                // marked only when all are 2 (solved).
                for (int levelIndex = i * 16 - 15; levelIndex <= i * 16; levelIndex++) {
					if(PlayerPrefs.GetInt(levelIndex.ToString()) != 2) {
						solved = false;
					}
				}
				if(solved) {
					PlayerPrefs.SetInt("Stage" + i.ToString(), 1);
				}
			}
			
			//updated reset ask dialog
			PlayerPrefs.SetInt("DontAsk", 0);
	        

			//old red bulb skip type 9 updated to 1
			 for (int i = 1; i <= totalLevels; i++) {
				// Converts stored type 9 back to 1 (unlocked) for every level.
				if(PlayerPrefs.GetInt(i.ToString()) == 9) {
					PlayerPrefs.SetInt(i.ToString(), 1);
				}
			}
			//update flag
			PlayerPrefs.SetInt("Update3.3", 1);
			
		}

		//go directly to current level
        PlayerPrefs.SetInt("CurrentLevel",1);
		
        //make sure level 1 is always unlocked
        if (PlayerPrefs.GetInt("1") == 0) {
            PlayerPrefs.SetInt("1", 1);
        }
		
		//game update for red bulbs
		if (PlayerPrefs.GetInt("Update3.0") != 1) {
		
			//paid users unlock all custom bulbs
			if (PlayerPrefs.GetInt("GU") == 1) {
				for (int i = 1; i <= totalLevels; i++) {
					if(PlayerPrefs.GetInt(i.ToString()) == 0 || PlayerPrefs.GetInt(i.ToString()) == 9) {
						PlayerPrefs.SetInt(i.ToString(), 1);
					}
				}
				//update flag
				PlayerPrefs.SetInt("Update3.0", 1);
			}
		
			//played flag for skip level
			if (PlayerPrefs.GetInt("Update2.0") != 1) {
				// Solving the old last level unlocks the next one for players upgrading.
				if (PlayerPrefs.GetInt("128") == 2) {
					PlayerPrefs.SetInt("129", 1);
				}
				//update flag
				PlayerPrefs.SetInt("Update2.0", 1);
			}
		
			//played flag for skip level
			if (PlayerPrefs.GetInt("Update3.0") != 1) {
				if (PlayerPrefs.GetInt("208") == 2) {
					PlayerPrefs.SetInt("209", 1);
				}
				//update flag
				PlayerPrefs.SetInt("Update3.0", 1);
			}
		}
	}

	public static bool solvedLevel = false;
}
