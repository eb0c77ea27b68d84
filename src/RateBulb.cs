/*
 * Swaps an Image between two sprites in a loop: bulb1 appears after delay, and bulb0 follows 4.5 -
 * delay seconds later. One cycle therefore lasts 4.5 seconds; with delay 1, bulb1 shows at 1, 5.5
 * and 10 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateBulb : MonoBehaviour {

	public Sprite bulb0;
	public Sprite bulb1;

	public float delay;

	private Image myImageComponent;

	void Start () {
		Invoke("ChangeBulb2",delay);
	}

	void ChangeBulb2 () {
		myImageComponent = GetComponent<Image>();
		myImageComponent.sprite = bulb1;
		Invoke("ChangeBulb1",4.5f-delay);
	}

	void ChangeBulb1 () {
		myImageComponent = GetComponent<Image>();
		myImageComponent.sprite = bulb0;
		Invoke("ChangeBulb2",delay);

	}

}
