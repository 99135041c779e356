using UnityEngine;

/// <summary>
/// Follows the player car from behind. The highway camera stays straight behind along the road with
/// the rotation it is given; the other one turns its yaw with the car and keeps its own pitch.
/// reverseCam puts it in front of the car instead.
/// </summary>
public class TCS_VehicleCamera : MonoBehaviour {

	public Transform playerCar;
	public float height = 2.5f;
	public float distance = 5f;
	public bool highwayCam;
	public bool reverseCam;

	public void SetPlayerCar(GameObject player){

		playerCar = player.transform;

	}

	void LateUpdate(){

		if (!playerCar)
			return;

		Vector3 back = highwayCam ? Vector3.back : -playerCar.forward;

		if (reverseCam)
			back = -back;

		transform.position = playerCar.position + back * distance + Vector3.up * height;

		if (!highwayCam)
			transform.eulerAngles = new Vector3 (transform.eulerAngles.x, playerCar.eulerAngles.y, transform.eulerAngles.z);

	}

}
