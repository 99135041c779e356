/*
 * Moves this object onto the position of the object tagged cam every physics step.
 */
using UnityEngine;

public class Movement : MonoBehaviour {
	public GameObject Camera;

	void Start () {
		Camera = GameObject.FindGameObjectWithTag("cam");
	}

	void FixedUpdate () {
		transform.position = Camera.transform.position;
	}


}
