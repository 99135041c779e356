using UnityEngine;

//This simple class opens a popup by instantiate a prefab and running the  open animation.

public class PopupOpener : MonoBehaviour {

	public GameObject popupPrefab;

	protected Canvas m_canvas;

	protected void Start()
	{
		// Requires an object named "Canvas". Calling OpenPopup before Start leaves m_canvas null.
		m_canvas = GameObject.Find("Canvas").GetComponent<Canvas>();
	}

	//Instantiate a popup then plays the default popup open animations
	public virtual void OpenPopup()
	{
		
		var popup = Instantiate(popupPrefab);
		popup.SetActive(true);
		popup.transform.localScale = Vector3.zero;
		// With false, the local values above are kept rather than recomputed from world space.
		popup.transform.SetParent(m_canvas.transform, false);
		
		popup.GetComponent<Popup>().Open();
	}
}
