/*
 * Sets music and sound to on (1) only when those keys are not yet saved.
 */
using UnityEngine;

public class InitialPlayerPrefs : MonoBehaviour {

	void Awake () {
		if (!PlayerPrefs.HasKey ("music_on")) {
			PlayerPrefs.SetInt ("music_on", 1);
		}
		if (!PlayerPrefs.HasKey ("sound_on")) {
			PlayerPrefs.SetInt ("sound_on", 1);
		}
	}

}
