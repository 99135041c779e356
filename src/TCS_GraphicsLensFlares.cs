/*
 * Toggles the LensFlares preference, where a missing key counts as 1, and shows onSprite while it
 * is 1; TCS_GameplayHandler reads the same key in Awake to remove flares.
 */
using UnityEngine;
using UnityEngine.UI;

public class TCS_GraphicsLensFlares : MonoBehaviour {

	Image sprite;
	public Sprite onSprite;
	Sprite offSprite;

	void Awake(){

		sprite = GetComponent<Image> ();
		offSprite = sprite.sprite;

	}

	public void Check(){

		if (PlayerPrefs.GetInt ("LensFlares", 1) == 0) {
			PlayerPrefs.SetInt ("LensFlares", 1);
		} else {
			PlayerPrefs.SetInt ("LensFlares", 0);
		}

	}

	void Update(){

		if (PlayerPrefs.GetInt ("LensFlares", 1) == 1) {
			if (sprite.sprite != onSprite) {
				sprite.sprite = onSprite;
			}
		} else {
			if (sprite.sprite != offSprite) {
				sprite.sprite = offSprite;
			}
		}

	}

}
