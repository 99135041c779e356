using UnityEngine;

//Derived class from popupOpener to allow passing the number of stars earned to the prefab

public class PlayPopupOpener : PopupOpener {
	// whenever you want to show a play popup you have to
	// set the starsObtained  value before calling OpenPopup method

	public int starsObtained = 0;

	public override void OpenPopup()
	{
		var popup = Instantiate(popupPrefab);
		popup.SetActive(true);
		popup.transform.localScale = Vector3.zero;
		// With worldPositionStays false, the popup keeps its zero local scale under the canvas.
		popup.transform.SetParent(m_canvas.transform, false);

		// Set the required number of stars obtained
		PlayPopup playPop=popup.GetComponent<PlayPopup>();
		playPop.Open();
		// Set after Open, so stars are applied to a popup that is already opening. starsObtained
		// must be set before OpenPopup is called.
		playPop.SetAchievedStars(starsObtained);
	}
}
