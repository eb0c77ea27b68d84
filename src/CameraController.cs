/*
 * Moves the level camera vertically only. It reads scrollingLevel and levelDeep from LevelManager;
 * scrolling levels start at levelDeep and pan up until y passes 0, then set the shared static
 * viewSet. The player can drag while no part is touched and the ball isn't dropped. The camera
 * follows a falling ball and is clamped to y between levelDeep and 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CameraController : MonoBehaviour {

    public GameObject ball;

    //level setup
    private bool scrollingLevel;
    public static bool viewSet;
    private float levelDeep;
    public float dragSpeed;

    private Vector3 dragOrigin;

    //prepare view positions
    void Start () {

		PositionCamera();
	}

	// Update is called once per frame
	void Update () {

		//screen position at the start
		if(!viewSet) {
			// At 6.75 units per second, a pan from levelDeep -13.5 takes about 2 s.
			transform.Translate(Vector2.up * 6.75f * Time.deltaTime);
			if(transform.position.y > 0) {
				transform.position = new Vector3(0, 0, -10f);
				viewSet = true;
			}
		}
		//scroll manual
		if(!LevelManager.partTouched && !Hand.ballDropped) {
			if (Input.GetMouseButtonDown(0)) {
				dragOrigin = Input.mousePosition;
				return;
			}
			
			if (!Input.GetMouseButton(0)) return;
			
			// dragOrigin stays at the press point, so each frame moves by the whole offset from
			// it: holding the finger still away from that point keeps scrolling.
			Vector3 pos = Camera.main.ScreenToViewportPoint(Input.mousePosition - dragOrigin);
			Vector3 move = new Vector3(0, pos.y * -dragSpeed, 0);
			
			transform.Translate (move, Space.World); 
		}
		
		//upper screen buffer
		if(transform.position.y > 0) {
			transform.position = new Vector3(0, 0, -10f);
		}

		//lower boundries
		if(transform.position.y < levelDeep) {
			transform.position = new Vector3(0, levelDeep, -10f);
		}

		//scroll follow ball
		if(scrollingLevel) {
			if(ball.transform.position.y < 0) {
				if(transform.position.y > levelDeep) {
					transform.position = new Vector3(0, ball.transform.position.y, -10f);
				}
			}
		}
	}

	public void PositionCamera() {

		GameObject theLevel = GameObject.Find("LevelManager");
		LevelManager script = theLevel.GetComponent<LevelManager> ();

		scrollingLevel = script.scrollingLevel;
		levelDeep = script.levelDeep;

		//scrolling level
		if(scrollingLevel) {
			viewSet = false;
			
			//start from the bottom
			transform.position = new Vector3(0, levelDeep, -10f);
		}else {
			viewSet = true;
		}
	}
}
