/*
 * Picks one of five ball sprites at random and records the spawn point, both in fields and in
 * PlayerPrefs. Once Hand sets the shared ballDropped flag, Update watches for the ball standing
 * still. OnBecameInvisible handles a ball that stalls or leaves the screen: it puts the ball back
 * at its spawn point, frozen, and hands control back to the hand. Entering the trigger named
 * "Receiver Right" completes the level once and loads the next screen a second later. Hits on
 * Parts or Interior objects play a random clip.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System;

public class Ball : MonoBehaviour {

	//surface
	public GameObject UILevelComplete;

	//captured bulb
	public Sprite handHold;
	private int tries;
	
    //skip level gear
    public GameObject skipGear;

	//score
	private bool levelCompleted;

    //skip gear
    private bool displaySkipGear;
    private float posX;

	//ball color
	public Sprite ball01;
	public Sprite ball02;
	public Sprite ball03;
	public Sprite ball04;
	public Sprite ball05;
	private int ballColor;
	
	//motion control
	private float ballPositionX;
	private float ballPositionY;
	private float ballPositionZ;
	private Rigidbody2D ballRigidbody2D;
	private int idleCounter;

	//sound effects effects
	public GameObject audioWon;
	public GameObject audioLost;
	public AudioClip sound01;
	public AudioClip sound02;
	public AudioClip sound03;	
	public AudioClip sound04;	
	public AudioClip sound05;
	public AudioClip sound06;
	public AudioClip sound07;
	private int hitSoundID;
	
    void Awake()
    {
		//ball color
		ballColor = UnityEngine.Random.Range (1, 6);
		switch (ballColor) {
			case 1:
				gameObject.GetComponent<SpriteRenderer> ().sprite = ball01;
			break;
			case 2:
				gameObject.GetComponent<SpriteRenderer> ().sprite = ball02;
			break;
			case 3:
				gameObject.GetComponent<SpriteRenderer> ().sprite = ball03;
			break;
			case 4:
				gameObject.GetComponent<SpriteRenderer> ().sprite = ball04;
			break;
			case 5:
				gameObject.GetComponent<SpriteRenderer> ().sprite = ball05;
			break;
		}

		//levels 1 - 208 are smaller scaled
		if (Convert.ToInt32(SceneManager.GetActiveScene().name) <= 208) {
			transform.localScale = new Vector3(1f, 1f, 1f);
		}
		
		//ball position
		ballPositionX = transform.position.x;
		ballPositionY = transform.position.y;
		ballPositionZ = transform.position.z;

		//save ball position
		PlayerPrefs.SetFloat ("ballPosX", ballPositionX);
		PlayerPrefs.SetFloat ("ballPosY", ballPositionY);
		PlayerPrefs.SetFloat ("ballPosZ", ballPositionZ);
		
	}	
	
    //idle counter	
    void Start()
    {
        idleCounter = 0;
    }
	
	// Update is called once per frame
	void Update () {
		
		//skip level gear
		if (displaySkipGear) {
			// The gear is spawned once per request because the flag is cleared below. Its x is
			// then set a fixed fraction in from the right edge. For example, with orthographicSize
			// 5 and aspect 0.5625 the width is 5.625, so posX = 2.8125 - 0.740 = 2.07.
			GameObject skipLevelGear = Instantiate (skipGear, new Vector3(1.75f, 2.85f, -2f), Quaternion.identity);
		
			//screen position for gear cog
			Camera mainCam = Camera.main;
			float height = 2 * mainCam.orthographicSize;
		   	float width = height * mainCam.aspect;
        	posX = width / 2 - width / 2 / 3.8f;
			skipLevelGear.transform.position = new Vector3(posX, skipLevelGear.transform.position.y, skipLevelGear.transform.position.z);
			
			displaySkipGear = false;			
		}

        //required rigidbody2d component
        ballRigidbody2D = GetComponent<Rigidbody2D>();

		//whe the ball was dropped
        if (Hand.ballDropped)
        {

			//checking for velocity; a moving ball starts the count again
			if (ballRigidbody2D.velocity.x != 0 || ballRigidbody2D.velocity.y != 0) idleCounter = 0;
			// Counts consecutive frames with exactly zero velocity. The 101st still frame treats
			// the ball as stuck and runs the same reset as leaving the screen.
			if (ballRigidbody2D.velocity.x == 0)
            {
				if (ballRigidbody2D.velocity.y == 0)
                {
                    idleCounter += 1;
                    Debug.Log("idleCounter " + idleCounter);
                    if (idleCounter > 100)
                    {
                        idleCounter = 0;
                        OnBecameInvisible();
                    }
                }
            }
        }
    }

	//when you win
	void OnTriggerEnter2D(Collider2D col) {
		
		if(col.gameObject.name == "Receiver Right") {
			// levelCompleted makes the win count only once, even if the ball enters the receiver
			// again.
			if (!levelCompleted) {
				levelCompleted = true;
				
				if(PlayerPrefs.GetInt("effects") == 1) {
					//win sound
					audioWon.GetComponent<AudioSource>().enabled = true;
					audioWon.GetComponent<AudioSource>().Play();		
				}
				//ball scored count		
				if(!GameManager.solvedLevel) {
					PlayerPrefs.SetInt("totalSolvedLevels", PlayerPrefs.GetInt("totalSolvedLevels") + 1) ;
					GameCenter.reportScore = true;
					}		
					Invoke ("LoadLevelComplete", 1f);
				
			}
		}

	}

	//parts/interior sounds
	void OnCollisionEnter2D(Collision2D col) {
		if(!levelCompleted) {
			if(PlayerPrefs.GetInt("effects") == 1) {
				//hit sfx
				if (col.gameObject.tag == "Parts" || col.gameObject.tag == "Interior") {
		        	// Range(1, 8) yields 1 to 7, one per hit clip. Clips play only before
		        	// completion and only when the effects preference is 1.
		        	hitSoundID = UnityEngine.Random.Range (1, 8);
		           switch (hitSoundID) {
					case 1:
						AudioSource.PlayClipAtPoint(sound01, transform.position, 1.0F);
					break;
					case 2:
						AudioSource.PlayClipAtPoint(sound02, transform.position, 1.0F);
					break;
					case 3:
						AudioSource.PlayClipAtPoint(sound03, transform.position, 1.0F);
					break;
					case 4:
						AudioSource.PlayClipAtPoint(sound04, transform.position, 1.0F);
					break;
					case 5:
						AudioSource.PlayClipAtPoint(sound05, transform.position, 1.0F);
					break;
					case 6:
						AudioSource.PlayClipAtPoint(sound06, transform.position, 1.0F);
					break;
					case 7:
						AudioSource.PlayClipAtPoint(sound07, transform.position, 1.0F);
					break;
					}
		        }
			}
		}
	}

	//level complete UI screen
	void LoadLevelComplete() {
		// ballDropped is static, so it keeps its value across scene loads and has to be cleared
		// before the next scene starts.
		Hand.ballDropped = false;
		
		//comlete
		if(PlayerPrefs.GetInt("CurrentLevel") != PlayerPrefs.GetInt("TL")) {
			
			SceneManager.LoadScene("UI04 Level Complete");
		}else {
			
			//special bulb
			PlayerPrefs.SetInt(PlayerPrefs.GetInt("CurrentLevel").ToString(), 2);
			
			//level list
			SceneManager.LoadScene("UI03 Levels");
		}
	}
    
	//going of screen
	void OnBecameInvisible() {
        // Runs only while a drop is in progress, so becoming invisible at any other time resets
        // nothing.
        if (Hand.ballDropped) {
			//freeze last position
			GetComponent<Rigidbody2D>().gravityScale = 0f;
			GetComponent<Rigidbody2D>().velocity = Vector3.zero;
			GetComponent<Rigidbody2D>().angularVelocity = 0f;
			
			//position reset
			transform.position = new Vector3 (ballPositionX, ballPositionY ,ballPositionZ);
			
		    //lose sound
			if(!levelCompleted) {
			   if(PlayerPrefs.GetInt("effects") == 1) {
					audioLost.GetComponent<AudioSource>().enabled = true;
					audioLost.GetComponent<AudioSource>().Play();
				}
			}
		
			//skip gear display counter
			if (LevelManager.skipable) {
				// tries counts failed drops for this Ball object. The gear is requested only on
				// the first miss and only when a network is reachable, so later misses never
				// request it.
				tries ++;
				if (tries == 1) {
					if(Application.internetReachability != NetworkReachability.NotReachable) {
						displaySkipGear = true;
					}
				}
			}
         	
            GameObject hand = GameObject.Find("Hand");
            hand.GetComponent<SpriteRenderer>().sprite = handHold;
			Hand.ballDropped = false;

			// Half a second later viewSet is cleared, which makes CameraController pan the view up
			// again.
			Invoke ("ResetCameraVariable", 0.5f);
        }
	}

	void ResetCameraVariable() {
		CameraController.viewSet = false;
	}

}
