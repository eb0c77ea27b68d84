/*
 * A level part kept inside an Overlay's area, either dragged by the player or moving by itself.
 * Start turns the overlay bounds into limits for this part's centre. Update either clamps a
 * dragged part to them or bounces the part back and forth between them, and can also spin it.
 * Controllable parts can be dragged only while Hand.ballDropped is false, and
 * LevelManager.partTouched is set while one is held.
 */
using UnityEngine;

public class Part : MonoBehaviour {

	public bool controllable = false;
	
	public float minX;
	public float maxX;
	public float minY;
	public float maxY;
	public float padding;

	public bool partFrozen = false;
	
	public bool rotation;
	public int rotationDirection;
	public float rotationSpeed;

	public bool hMotion = false;
	public float hSpeed;
	public bool vMotion = false;
	public float vSpeed;

	public bool rotationLimit;
	public float rotationMin;
	public float rotationMax;

	Vector3 offset; 
	
	//Multitouch
	public int fingerId; 

	public GameObject overlay;
	string overlayName;
	
	public GUISkin playSkin;
		
	void Start () {
	
		overlayName = overlay.name;

		// The overlay is looked up again by its name, so the first object found with that name is
		// used.
		GameObject overlayGO = GameObject.Find (overlayName);
		// These limits keep the part's edges inside the overlay, widened by padding: overlay X
		// from -2 to 2, half-width 0.5 and padding 0.1 give minX -1.6 and maxX 1.6.
		minX = overlayGO.GetComponent<Overlay> ().overlayMinX + GetComponent<Renderer> ().bounds.extents.x - padding;
		maxX = overlayGO.GetComponent<Overlay> ().overlayMaxX - GetComponent<Renderer> ().bounds.extents.x + padding;		
		minY = overlayGO.GetComponent<Overlay> ().overlayMinY + GetComponent<Renderer> ().bounds.extents.y - padding;	
		maxY = overlayGO.GetComponent<Overlay> ().overlayMaxY - GetComponent<Renderer> ().bounds.extents.y + padding;
	}
	
	void OnGUI() {	
		GUI.skin = playSkin; 
	}
	
	void Update () {

		// Mirrored every frame, so parts can't be grabbed or dragged once the ball has dropped.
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
					
				if (hMotion == true) {
					// Motion follows the camera's axes, and a positive hSpeed moves the part left.
					// Hitting a limit reverses the speed and also the spin direction.
					transform.Translate(-Vector3.right * Time.deltaTime * hSpeed, Camera.main.transform);
				}
				if (transform.position.x < minX) {
					hSpeed = hSpeed * -1; 
					transform.position = new Vector3(minX,transform.position.y,transform.position.z);  
					rotationDirection = rotationDirection * -1;				
				}
				if (transform.position.x > maxX) {				
					hSpeed = hSpeed * -1; 
					transform.position = new Vector3(maxX,transform.position.y,transform.position.z);  										
					rotationDirection = rotationDirection * -1;					
				}
				
				if (vMotion == true) {
					transform.Translate(-Vector3.up * Time.deltaTime * vSpeed, Camera.main.transform);
				}			
				if (transform.position.y < minY) {
					vSpeed = vSpeed * -1; 				
					transform.position = new Vector3(transform.position.x,minY,transform.position.z);  					
					rotationDirection = rotationDirection * -1;
				}				
				if (transform.position.y > maxY) {
					vSpeed = vSpeed * -1;
					transform.position = new Vector3(transform.position.x,maxY,transform.position.z);  
					rotationDirection = rotationDirection * -1;
				}
			}
		}
		
		if (rotation == true ) {
			// Turns by rotationSpeed * rotationDirection degrees on every frame.
			transform.Rotate(Vector3.forward * rotationSpeed * rotationDirection);
		}

		// eulerAngles.z runs from 0 to 360, so rotationMin and rotationMax must be given in that
		// range.
		if (rotationLimit == true) {
				if (transform.rotation.eulerAngles.z < rotationMin) {
						rotationDirection = rotationDirection*-1;
				}
				if (transform.rotation.eulerAngles.z > rotationMax) {
						rotationDirection = rotationDirection*-1;
				}
		}		
	}
	
	void OnMouseDown () {

		if (controllable == true && partFrozen == false) {	
			LevelManager.partTouched = true;
			// The offset from the mouse point at depth 10 keeps the grab point under the pointer,
			// and its z part keeps the part's own depth while dragging.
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
			// fingerId holds the touch count, and the part follows the pointer only with fewer
			// than two touches.
			if (Input.touchCount < 2){			
				Vector3 newPosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10);		
				transform.position = Camera.main.ScreenToWorldPoint(newPosition) + offset;
			}
		}
	}	
}
