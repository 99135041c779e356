/*
 * Tracks which game modes are unlocked with OwnedModeIndexN preference keys, granting modes 0 and
 * 1 on first run, and enables each owned mode's collider while hiding its price label.
 */
using UnityEngine;

public class TCS_LevelHandler : MonoBehaviour {

	public GameObject[] modes;
	public GameObject[] levels;


	void Awake(){

		if (!PlayerPrefs.HasKey ("OwnedModeIndex0")) {
			PlayerPrefs.SetInt ("OwnedModeIndex0", 1);
		}

		if (!PlayerPrefs.HasKey ("OwnedModeIndex1")) {
			PlayerPrefs.SetInt ("OwnedModeIndex1", 1);
		}

	}

	void Start () {

		Check ();

	}

	void Update () {



	}

	/// <summary>
	/// Ownership is decided by whether the key exists, not by its value, so any stored number
	/// unlocks the mode.
	/// </summary>
	void Check(){

		for (int i = 0; i < modes.Length; i++) {

			if (PlayerPrefs.HasKey ("OwnedModeIndex" + i.ToString ())) {

				modes [i].GetComponent<BoxCollider> ().enabled = true;
				modes [i].transform.Find ("Price Label").gameObject.SetActive (false);

			} else {

				modes [i].GetComponent<BoxCollider> ().enabled = false;
				modes [i].transform.Find ("Price Label").gameObject.SetActive (true);

			}

		}

	}

	public void Purchase(int index){


		PlayerPrefs.SetInt ("OwnedModeIndex" + index.ToString (), 1);
		// Turning the object off and on again restarts its enable cycle before Check updates its
		// collider and label.
		modes [index].SetActive (false);
		modes [index].SetActive (true);

		Check ();

	}
	
}
