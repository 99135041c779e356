using UnityEngine;

/// <summary>
/// Follows the player car from behind. The highway camera stays straight behind along the road, the
/// other one turns with the car; reverseCam looks from the front instead.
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
		transform.LookAt (playerCar);

	}

}
