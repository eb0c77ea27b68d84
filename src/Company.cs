/*
 * Splash screen. It turns the sound preference on and unpauses audio, then loads the title after
 * one real-time second, or sooner on a click on the image named "Company".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Company : MonoBehaviour {

	void Awake () {
		//master volume
		PlayerPrefs.SetInt("sound", 1);
		AudioListener.pause = false;
	}
	
	void Start () {
		StartCoroutine(LogoWait());
	}
	
	void Update () {
		
	}

	public void OnClicked(UnityEngine.UI.Image button)
    {
        if (button.name == "Company")
        {
			SceneManager.LoadScene("UI02 Game Title");
        }
    }

	//run after 1 sec
	private IEnumerator LogoWait()
    {
        // Real time, so Time.timeScale does not stretch the wait.
        yield return new WaitForSecondsRealtime(1.0f);
       SceneManager.LoadScene("UI02 Game Title");
    }

}
