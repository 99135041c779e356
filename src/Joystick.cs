/*
 * Tilts the paddle with mouse movement. Each axis is clamped to ±2 and scaled by 5, giving at most
 * ±10 degrees, and the paddle follows through Slerp.
 */
using UnityEngine;

public class Joystick : MonoBehaviour {

	public GameObject JoystickPaddle;


	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		Quaternion JoystickPosition = Quaternion.Euler ( Mathf.Clamp(Input.GetAxis("Mouse Y"), -2, 2) * 5, 0, Mathf.Clamp(-Input.GetAxis("Mouse X"), -2, 2) * 5);

		JoystickPaddle.transform.localRotation = Quaternion.Slerp(JoystickPaddle.transform.localRotation, JoystickPosition, Time.deltaTime * 5f);
	}
}
