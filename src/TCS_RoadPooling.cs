using UnityEngine;

/// <summary>
/// Lays the road pieces end to end along z and moves a piece the reference has passed by more than one
/// piece's length to the front, so the road never ends.
/// </summary>
public class TCS_RoadPooling : MonoBehaviour {

	private static TCS_RoadPooling _Instance;
	public static TCS_RoadPooling Instance{

		get{
			if (_Instance == null) {
				_Instance = FindObjectOfType<TCS_RoadPooling> ();
			}
			return _Instance;
		}

	}

	internal Transform reference;
	public Transform[] roads;
	public float roadLength = 100f;

	void Awake(){

		for (int i = 0; i < roads.Length; i++)
			roads [i].position = transform.position + Vector3.forward * roadLength * i;

	}

	void Update(){

		if (!reference)
			return;

		foreach (Transform road in roads) {

			if (reference.position.z - road.position.z > roadLength)
				road.position += Vector3.forward * roadLength * roads.Length;

		}

	}

}
