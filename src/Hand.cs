using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Hand : MonoBehaviour {
	
	public Sprite handHold;
	public Sprite handReleased;
    
	//level instructions UNTOUCHable
	public GameObject text;
	private Text helpText;

    //ball dropped state
    public static bool ballDropped = false;
	
	void Awake () {
		
		Scene scene = SceneManager.GetActiveScene();
		Debug.Log("LEVEL ID " + Convert.ToInt32(scene.name));
		
		//initial setting
		transform.position = new Vector3 (transform.position.x, transform.position.y, -3);

		//early level smaller lighting
		if(Convert.ToInt32(scene.name) <= 208) {
			// Z scale differs from X and Y.
			transform.localScale = new Vector3 (0.285382f, 0.285382f, 0.4756368f);
		}
	}

	//capture bulb
	void OnMouseDown() {
		GameObject ball = GameObject.Find("Ball");
		// Gravity is enabled only on release; the ball hangs still until then.
		ball.GetComponent<Rigidbody2D>().gravityScale = 1f;
        gameObject.GetComponent<SpriteRenderer>().sprite = handReleased;
        ballDropped = true;
		//ad
		GameManager.adBallDrops += 1;
		//hide instructions UNTOUCHable
		helpText = text.GetComponent<Text>();
		// Set to a space rather than cleared.
		helpText.text = " ";
	}
}
