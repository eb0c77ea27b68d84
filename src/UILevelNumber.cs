using UnityEngine;

/// <summary>
/// What a bulb hands on to the level intro screen.
/// </summary>
public class UILevelNumber : MonoBehaviour {

	//level the touched bulb opens
	public static int bulbNumber;
	//2 after a rewarded video
	public static int rewardType;
}
