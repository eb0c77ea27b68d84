/*
 * Keeps its GameObject across scene loads and, on Start, plays the BackgroundMusic object's
 * AudioSource if the music preference is 1, otherwise pauses it.
 */
using UnityEngine;

public class DontDestroyObject : MonoBehaviour {
	
	void Awake () {
		//do not destroy on load
		DontDestroyOnLoad(this.transform.gameObject);
	}

	void Start () {
		//background music
		if(PlayerPrefs.GetInt("music") == 1) {
			GameObject BGM = GameObject.Find("BackgroundMusic");
			AudioSource music = BGM.GetComponent<AudioSource>();
			music.Play();
		}else {
			GameObject BGM = GameObject.Find("BackgroundMusic");
			AudioSource music = BGM.GetComponent<AudioSource>();
			music.Pause();
		}
	}
}
