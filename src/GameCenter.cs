using UnityEngine;

/// <summary>
/// Score report flag; the leaderboard service it feeds is not part of this project.
/// </summary>
public class GameCenter : MonoBehaviour {

	//set when a level is solved for the first time
	public static bool reportScore;
}
