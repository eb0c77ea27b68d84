/*
 * Marks the area a part may move in and fades it. Awake stores the renderer's world bounds as
 * minimum and maximum X and Y, which Part.Start reads. Start sets alpha to 0.06, or 0 when hide is
 * set. Update clears the alpha while Hand.ballDropped is true and restores 0.06 afterwards for
 * overlays that are not hidden.
 */
using UnityEngine;

public class Overlay : MonoBehaviour {

	public float overlayMinX;
	public float overlayMaxX;
	public float overlayMinY;
	public float overlayMaxY;

	public bool hide;

	void Awake() {
		// Filled in Awake so the bounds are ready before a Part's Start reads them.
		overlayMinX = GetComponent<Renderer>().bounds.center.x - GetComponent<Renderer>().bounds.extents.x;
		overlayMaxX = GetComponent<Renderer>().bounds.center.x + GetComponent<Renderer>().bounds.extents.x;	
		overlayMinY = GetComponent<Renderer>().bounds.center.y - GetComponent<Renderer>().bounds.extents.y;	
		overlayMaxY = GetComponent<Renderer>().bounds.center.y + GetComponent<Renderer>().bounds.extents.y;
	}

	// Use this for initialization
	void Start () {	
	
		if (hide == false) {
			Color	objectColor = gameObject.GetComponent<Renderer>().material.color;
			objectColor.a = 0.06f;
			GetComponent<Renderer>().material.color = objectColor;
		} else {
			Color	objectColor = gameObject.GetComponent<Renderer>().material.color;
			objectColor.a = 0F;
			GetComponent<Renderer>().material.color = objectColor;		
		}
	}
	
	// Update is called once per frame
	void Update () {
			
		if (Hand.ballDropped == true) {
			Color	objectColor = gameObject.GetComponent<Renderer>().material.color;
			objectColor.a = 0F;
			GetComponent<Renderer>().material.color = objectColor;
		} else {
			if (hide == false) {
				Color objectColor = gameObject.GetComponent<Renderer> ().material.color;
				objectColor.a = 0.06f;
				GetComponent<Renderer> ().material.color = objectColor;
			}
		}
	}
}
