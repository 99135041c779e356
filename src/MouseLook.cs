/*
 * While freeCam is on, it smooths a yaw value toward the transform's local yaw plus mouse X and
 * builds pitch from mouse Y, both clamped. Otherwise both reset to zero.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour {
[HideInInspector]
		public bool freeCam;
		[HideInInspector]
		public float rotationY = 0F;
		[HideInInspector]
		public float rotationX = 0F;

		public float sensitivityX = 1F;
		public float sensitivityY = 1F;

		public float minimumX = -30F;
		public float maximumX = 30F;

		public float minimumY = -30F;
		public float maximumY = 30F;


	void FixedUpdate (){
		if (freeCam == true) {
			// localEulerAngles.y runs from 0 to 360, so angles of 180 and above are shifted below
			// zero, e.g. 350 becomes -10, which keeps the clamp to minimumX..maximumX meaningful.
			if (transform.localEulerAngles.y<180) {
				rotationX = Mathf.Lerp (rotationX, transform.localEulerAngles.y + Input.GetAxis ("Mouse X") * sensitivityX, Time.deltaTime*5);
				rotationX = Mathf.Clamp (rotationX, minimumX, maximumX);
			} else {
				rotationX = Mathf.Lerp (rotationX, transform.localEulerAngles.y - 360 + Input.GetAxis ("Mouse X") * sensitivityX, Time.deltaTime*5);
				rotationX = Mathf.Clamp (rotationX, minimumX, maximumX);
			}
			rotationY += Input.GetAxis ("Mouse Y") * sensitivityY;
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
	

		} else {
			rotationX=0;
			rotationY=0;
		}
	}

	
}
