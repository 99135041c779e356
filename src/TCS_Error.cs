/*
 * Shows a popup message and hides it after a delay. Instance finds the popup in the scene and
 * caches it. ShowError stops any pending close timer and starts a new one.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class TCS_Error : MonoBehaviour
{
    #region singleton
    private static TCS_Error _Instance;
    public static TCS_Error Instance
    {
        get
        {
            if (_Instance == null)
            {
                _Instance = FindObjectOfType<TCS_Error>();
            }

            return _Instance;
        }
    }
    #endregion

    public ErrorType errorType;
    public enum ErrorType { NotEnoughCoins, FreeCoins }
    public GameObject content;
    public Text infoText;

    void Awake()
    {
    }

    /// <summary>
    /// Shows the popup content with the given message, and hides it again after 3 seconds.
    /// </summary>
    public void ShowError(string info, ErrorType type)
    {
        content.SetActive(true);
        infoText.text = info;
        // The coroutine is stopped by name because it was started by name, so each new message
        // gets the full three seconds.
        StopCoroutine("Close");
        StartCoroutine("Close");
    }

    IEnumerator Close()
    {
        yield return new WaitForSeconds(3f);

        content.SetActive(false);
    }
}
