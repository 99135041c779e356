/*
 * Shows a points gain as a plus sign followed by the number in the assigned Text, through a scene
 * singleton found on first use.
 */
using UnityEngine;
using UnityEngine.UI;

public class TCS_Viewport : MonoBehaviour {

	private static TCS_Viewport _Instance;
	public static TCS_Viewport Instance{

		get{
			if (_Instance == null) {
				_Instance = FindObjectOfType<TCS_Viewport> ();
			}
			return _Instance;
		}

	}

	public Text pointsText;

	public void ShowPoints(int points){

		pointsText.text = "+" + points;

	}

}
