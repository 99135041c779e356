using UnityEngine;

public class Lights_Check : MonoBehaviour {

	private GameObject player;

	void Start () {
		GetComponent<Light> ().enabled = false;
	}
	
	void Update () {
		if (player == null) {
			player = GameObject.FindGameObjectWithTag ("Player");
		}

		// Turns the light on once a "Player"-tagged object is within 20 units.
		if (player != null && Vector3.Distance (transform.position, player.transform.position) <= 20) {
			GetComponent<Light> ().enabled = true;
		}
	}
}
