/*
 * Swaps the attached Image between onSprite and the sprite it started with, showing onSprite only
 * while quality level 2 is active.
 */
using UnityEngine;
using UnityEngine.UI;

public class TCS_GraphicsHigh : MonoBehaviour {

	Image sprite;
	public Sprite onSprite;
	Sprite offSprite;

	void Awake(){

		sprite = GetComponent<Image> ();
		offSprite = sprite.sprite;

	}

	void Update(){

		if (QualitySettings.GetQualityLevel () == 2) {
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
