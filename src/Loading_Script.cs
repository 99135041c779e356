/*
 * Restores normal time, shows an interstitial, then after 3 seconds loads the scene named in
 * MainMenu.leveltoload.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loading_Script : MonoBehaviour {

	private float timer;

	void Start () {
		Time.timeScale = 1f;
		timer = 3;
        Ads_Manager.Instance.ShowInterstitial();
    }
	
	void FixedUpdate () {
		if (timer > 0f) {
			timer -= Time.deltaTime;
		}

		if (timer <= 0f) {
			SceneManager.LoadScene (MainMenu.leveltoload);
		}
	}
}
