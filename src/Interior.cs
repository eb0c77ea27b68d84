/*
 * Side object that, when movable, starts just outside one screen edge and slides inward two units
 * per second along the camera's axes. It stops for good at its edge stop or at its scene position,
 * whichever comes first.
 */
using UnityEngine;

public class Interior : MonoBehaviour {

	//general 
	public bool rightSide;
	public float edgeDistance;
	private float posXBegin;
	private float posXEnd;

	//scrolling
	private bool objPlaced;
	public bool objMovable;
	public float edgePadding;
	private float limit;

	void Start () {
		
		// limit keeps the scene x from before Start moves the object, so the slide stops there if
		// it is reached before posXEnd.
		limit = transform.position.x;

		Camera mainCam = Camera.main;

		float height = 2 * mainCam.orthographicSize;
   	    float width = height * mainCam.aspect;

        if(rightSide) {
			// For width 5.625 and edgeDistance 2 the step is 0.5625: a right-side object begins at
			// 3.375 plus edgePadding and stops by x 2.25.
			posXBegin = width/2 + width/2/10*edgeDistance + edgePadding;
			posXEnd = width/2 - width/2/10*edgeDistance;
			}else {
			posXBegin = -width/2 - width/2/10*edgeDistance - edgePadding;
			posXEnd = -width/2 + width/2/10*edgeDistance;
		}	
				
		//moving object start position
		if(objMovable) {
			transform.position = new Vector3(posXBegin, transform.position.y, transform.position.z);
		}  
    }
    
	
	void Update () {
		//object
		if(!objPlaced && objMovable) {
			if(rightSide) {
				if(this.transform.position.x > posXEnd) {
					if(this.transform.position.x > limit) {
						transform.Translate(Vector3.left * Time.deltaTime *2, Camera.main.transform);
					}else {
						//stop scrolling
						objPlaced = true;
					}
				}else {
					//stop scrolling
					objPlaced = true;
				}
			}else {
				if(this.transform.position.x < posXEnd) {
					if(this.transform.position.x < limit) {
						transform.Translate(Vector3.right * Time.deltaTime *2, Camera.main.transform );
					}else {
						//stop scrolling
						objPlaced = true;
					}
				}else {
					//stop scrolling
					objPlaced = true;
				}
			}
		}
	}
}
