/*
 * Positions or swings a receiver lid. Awake mirrors the setup for a left-hand lid, then either
 * fixes the lid at lidAngle or leaves it to Update. Update rotates the lid and reverses its
 * direction whenever the angle falls outside rotationMin to rotationMax.
 */
using UnityEngine;

public class Receiver : MonoBehaviour {

	GameObject receiver;

	public bool rotation;
	public int rotationDirection;
	public float rotationSpeed;

	public bool rotationLimit;
	public float rotationMin;
	public float rotationMax;

	public bool lidMotion;

	public bool lidLeft;
	public float lidAngle;

	void Awake() {

		receiver = GameObject.Find ("Receiver 2");

		// A left lid shifts both limits down by 240 degrees, flips Receiver 2 through a negative X
		// scale and negates lidAngle. For example, limits of 250 and 290 become 10 and 50.
		if (lidLeft == true) {
			rotationMin = rotationMin-240;
			rotationMax = rotationMax-240;
				receiver.transform.localScale = new Vector3 (-0.35f, 0.35f, 1);
			lidAngle = -lidAngle;
		}
		if (lidMotion == false) {
		        transform.eulerAngles = new Vector3(transform.eulerAngles.x,transform.eulerAngles.y,lidAngle);
		}
	}

	// Update is called once per frame
	void Update () {
	
		if (lidMotion == true) {
		
			if (rotation == true ) {
				transform.Rotate(Vector3.forward * rotationSpeed * rotationDirection); 
			}

			if (rotationLimit == true) {
				// eulerAngles.z is read in the range 0 to 360, and the direction flips on each
				// frame the angle lies outside the limits.
				if (transform.rotation.eulerAngles.z < rotationMin) {
					rotationDirection = rotationDirection * -1;						
				}
				if (transform.rotation.eulerAngles.z > rotationMax) {
					rotationDirection = rotationDirection * -1;						
				}
			}
		} 
	}
}
