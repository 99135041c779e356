using UnityEngine;

/// <summary>
/// Drives a pooled traffic car straight ahead in its lane at its own speed, slower than the player.
/// </summary>
public class TCS_TrafficCarController : MonoBehaviour {

	public int currentLine;
	public BoxCollider triggerCollider;
	public float minimumSpeed = 10f;
	public float maximumSpeed = 15f;

	private Rigidbody rigid;
	private float speed;

	void Awake(){

		rigid = GetComponent<Rigidbody> ();
		speed = Random.Range (minimumSpeed, maximumSpeed);

	}

	// Sent by TCS_TrafficPooling after it moves the car ahead of the player.
	void OnReAligned(){

		rigid.velocity = transform.forward * speed;

	}

}
