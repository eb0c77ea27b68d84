/*
 * Holds a list row's number text and icon image, assigned in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;

public class ListItemController : MonoBehaviour{
	public Text Number;
	public Image Icon;
}
