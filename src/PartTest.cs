/*
 * Drag and bounce behaviour like Part, but without padding or a rotation limit. On hitting a
 * limit, hSpeed or vSpeed is set to a fixed 1 or -1 rather than negated. rotationDirection is
 * never changed here.
 */
using UnityEngine;

public class PartTest : MonoBehaviour {

	public bool controllable = false;
	
	public float minX;
	public float maxX;
	public float minY;
	public float maxY;

	public bool partFrozen = false;
	
	public bool rotation;
	public int rotationDirection;
	public float rotationSpeed;

	public bool hMotion = false;
	public float hSpeed;
	public bool vMotion = false;
	public float vSpeed;

	Vector3 offset; 
	
	//Multitouch
	public int fingerId; 

	public GameObject overlay;
	string overlayName;
	
	public GUISkin playSkin;
		
	void Start () {
	
		overlayName = overlay.name;

		GameObject overlayGO = GameObject.Find (overlayName);
		// These limits keep the part's edges exactly inside the overlay: overlay Y from -3 to 3
		// with half-height 1 gives minY -2 and maxY 2.
		minX = overlayGO.GetComponent<Overlay> ().overlayMinX + GetComponent<Renderer> ().bounds.extents.x;
		maxX = overlayGO.GetComponent<Overlay> ().overlayMaxX - GetComponent<Renderer> ().bounds.extents.x;		
		minY = overlayGO.GetComponent<Overlay> ().overlayMinY + GetComponent<Renderer> ().bounds.extents.y;	
		maxY = overlayGO.GetComponent<Overlay> ().overlayMaxY - GetComponent<Renderer> ().bounds.extents.y;		

	}
	
	void OnGUI() {
		
		GUI.skin = playSkin; 
	
	}
	
	void Update () {

		// Mirrored every frame, so dragging stops once the ball has dropped.
		partFrozen = Hand.ballDropped;
		
		if (controllable == true) {
				
			if (transform.position.x < minX) {
		        transform.position = new Vector3(minX,transform.position.y,transform.position.z);
		    }
		    if (transform.position.x > maxX) {
		        transform.position = new Vector3(maxX,transform.position.y,transform.position.z);
		    }
			
		    if (transform.position.y < minY) {
		        transform.position = new Vector3(transform.position.x,minY,transform.position.z);
		    }			
		    if (transform.position.y > maxY) {
		        transform.position = new Vector3(transform.position.x,maxY,transform.position.z);
		    }				
			
		} else {
			
			if (hMotion == true || vMotion == true) {			

				//horizontal
				if (hMotion == true) {
					transform.Translate(-Vector3.right * Time.deltaTime * hSpeed, Camera.main.transform);
				}
				if (transform.position.x < minX) {
					// At minX the speed becomes -1, which moves the part right at one unit per
					// second because motion is along -right. At maxX it becomes 1 and moves left,
					// so any configured speed is replaced after the first bounce.
					hSpeed = -1; 
					transform.position = new Vector3(minX,transform.position.y,transform.position.z);  
				}
				if (transform.position.x > maxX) {				
					hSpeed = 1; 
					transform.position = new Vector3(maxX,transform.position.y,transform.position.z);  
				}

				//vertical
				if (vMotion == true) {
					transform.Translate(-Vector3.up * Time.deltaTime * vSpeed, Camera.main.transform);
				}			
				if (transform.position.y < minY) {
					// The same rule applies vertically: -1 moves the part up from minY, and 1
					// moves it down from maxY.
					vSpeed = -1; 
					transform.position = new Vector3(transform.position.x,minY,transform.position.z);  					
				}				
				if (transform.position.y > maxY) {
					vSpeed = 1;
					transform.position = new Vector3(transform.position.x,maxY,transform.position.z);  
				}

			}
		}
		
		if (rotation == true ) {
			// Turns by rotationSpeed * rotationDirection degrees on every frame, with no limit.
			transform.Rotate(Vector3.forward * rotationSpeed * rotationDirection);
		}
	}
	
	void OnMouseDown () {

		if (controllable == true && partFrozen == false) {	
			LevelManager.partTouched = true;
			// The offset from the mouse point at depth 10 keeps the grab point under the pointer
			// during the drag.
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
		}
	}
	
	void OnMouseUp () {
		// Clears the flag on any release, whether or not this part set it.
		LevelManager.partTouched = false;		
	}
	
	void OnMouseDrag() {

		if (controllable == true && partFrozen == false) {

			fingerId = Input.touchCount; 
			// The part follows the pointer only with fewer than two touches.
			if (Input.touchCount < 2){			
				Vector3 newPosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10);		
				transform.position = Camera.main.ScreenToWorldPoint(newPosition) + offset;
			}
		}
	}	
}
