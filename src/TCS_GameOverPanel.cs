/*
 * Singleton found lazily through FindObjectOfType that writes a game-over title and the score into
 * its two Text fields when Show is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class TCS_GameOverPanel : MonoBehaviour {


	private static TCS_GameOverPanel _Instance;
	public static TCS_GameOverPanel Instance{

		get{
			if (_Instance == null) {
				_Instance = FindObjectOfType<TCS_GameOverPanel> ();
			}
			return _Instance;
		}

	}

	public Text titleText;
	public Text scoreText;

	public void Show(string text,int score){

		titleText.text = text;
		scoreText.text = score + "";

	}


}
