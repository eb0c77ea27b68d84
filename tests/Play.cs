using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

//the engine stand-in is one static world
[assembly: CollectionBehavior(DisableTestParallelization = true)]

//each test starts the program afresh, at the logo, and keeps what it prints
public abstract class Play {

	protected StringWriter output = new StringWriter();

	protected Play() {
		Console.SetOut(output);
		Hand.ballDropped = false;
		LevelManager.partTouched = false;
		CameraController.viewSet = false;
		PaperPlaneTools.Alert.shown = null;
		UnityEngine.Advertisements.Advertisement.next = UnityEngine.Advertisements.ShowResult.Finished;
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Program.Begin();
	}

	protected static void Run(params string[] lines) {
		foreach (string line in lines) Program.Run(line);
	}

	//through the logo and the title, as a player would
	protected static void Title() {
		Run("wait 1.5");
	}

	protected static void Level(int level) {
		Title();
		Run("load " + level);
	}

	protected static GameObject Find(string name) {
		return GameObject.Find(name);
	}

	protected static T Get<T>(string name) {
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static string Scene { get { return SceneManager.GetActiveScene().name; } }

	protected static string Sprite(string name) {
		return Get<SpriteRenderer>(name).sprite?.name;
	}

	protected static string[] Labels { get { return GUI.drawn.Select(d => d.text).ToArray(); } }
}
