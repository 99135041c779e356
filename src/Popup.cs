using UnityEngine;

/// <summary>
/// A popup made by PopupOpener. Open plays its open animation; Close plays the close animation and
/// removes the popup.
/// </summary>
public class Popup : MonoBehaviour
{
    public void Open()
    {
        GetComponent<Animator>().Play("Open");
    }

    public void Close()
    {
        GetComponent<Animator>().Play("Close");
        Destroy(gameObject, 0.5f);
    }
}
