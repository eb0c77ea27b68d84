/*
 * Pause button. Start puts it a fixed fraction in from the right edge and, on scrolling levels,
 * parents it to "Camera Level". On scrolling levels Update sets its alpha: 0.4 while the ball is
 * dropped, 0 while the camera pans, and 1 once the view is set, when it is also pinned at world
 * (posX, 4.5, -2). A tap plays a click and pauses.
 */
using UnityEngine;

public class Controller : MonoBehaviour {
	
	//pause touch panelbackground
	public GameObject pause;
	//pause sound
	public GameObject audioClick;

    //level scroll
    private bool scrollingLevel;

    //position
    private float posX;

	void Awake () {
		
	}
	
	void Start () {
		//position
		Camera mainCam = Camera.main;
		float height = 2 * mainCam.orthographicSize;
   	    float width = height * mainCam.aspect;
        // With orthographicSize 5 and aspect 0.5625, half the width is 2.8125, so posX = 2.8125 -
        // 0.511 = 2.30.
        posX = width / 2 - width / 2 / 5.5f;
		transform.position = new Vector3(posX, this.transform.position.y, this.transform.position.z);
	
        GameObject theLevel = GameObject.Find("LevelManager");
		LevelManager script = theLevel.GetComponent<LevelManager> ();
        scrollingLevel = script.scrollingLevel;

        if (scrollingLevel)
        {
            GameObject theCameraLevel = GameObject.Find("Camera Level");
            transform.parent = theCameraLevel.transform;
        }

        
    }

	void Update () {

        //pause for scroll level
        if (Hand.ballDropped && scrollingLevel)
        {
            Color colorAlpha = gameObject.GetComponent<Renderer>().material.color;
            colorAlpha.a = 0.4f;
            GetComponent<Renderer>().material.color = colorAlpha;
        }

        //added to track endless level scrolling
        if (CameraController.viewSet && !Hand.ballDropped && scrollingLevel)
        {
            Color colorAlpha = gameObject.GetComponent<Renderer>().material.color;
            colorAlpha.a = 1f;
            GetComponent<Renderer>().material.color = colorAlpha;

            transform.position = new Vector3(posX, 4.5f, -2f);
        }

        if (!CameraController.viewSet && !Hand.ballDropped && scrollingLevel)
        {
            Color colorAlpha = gameObject.GetComponent<Renderer>().material.color;
            colorAlpha.a = 0f;
            GetComponent<Renderer>().material.color = colorAlpha;
        }
	}

	void OnMouseDown () {
		GameObject theLevel = GameObject.Find("LevelManager");
		LevelManager script = theLevel.GetComponent<LevelManager> ();

		//sound
		if (PlayerPrefs.GetInt ("effects") == 1) {
			audioClick.GetComponent<AudioSource> ().enabled = true;
			audioClick.GetComponent<AudioSource> ().Play ();	
		}

		// The gamePaused check stops repeated taps from stacking pause overlays. A timeScale of 0
		// freezes physics and scaled timers until it is set back.
		if (!script.gamePaused) {
			script.gamePaused = true;
			//load background
			Instantiate(pause, new Vector3(0, 0, 0), Quaternion.identity);
			Time.timeScale = 0;
		}
	}
}
