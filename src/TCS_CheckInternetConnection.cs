/*
 * Keeps a single connectivity checker that lives across scene loads. Instance finds one in the
 * scene, or creates one if the scene has none. Awake makes one blocking web request and stores
 * whether it succeeded.
 */
using UnityEngine;
using System.Net;

public partial class TCS_CheckInternetConnection : MonoBehaviour
{
    #region sigleton
    static TCS_CheckInternetConnection _Instance;
    public static TCS_CheckInternetConnection Instance
    {
        get
        {
            if (_Instance == null)
            {
                if (FindObjectOfType<TCS_CheckInternetConnection>())
                {
                    _Instance = FindObjectOfType<TCS_CheckInternetConnection>();
                }
                else
                {
                    // The new object's Awake runs during AddComponent, so the check is done before
                    // Instance returns.
                    _Instance = new GameObject("CheckInternetConnection").AddComponent<TCS_CheckInternetConnection>();
                }
            }

            return _Instance;
        }
    }
    #endregion

    public bool hasConnection = false;

    private void Awake()
    {
        DontDestroyOnLoad(this.gameObject);

        hasConnection = HasConnection();

        if(!hasConnection)
        {
            // Without a connection the object turns itself off, but it stays alive across scene
            // loads.
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Any exception from the request counts as having no connection.
    /// </summary>
    bool HasConnection()
    {
        try
        {
            using (WebClient client = new WebClient())
            {
                using (client.OpenRead("http://www.google.com"))
                {
                    return true;
                }
            }
        }
        catch
        {
            return false;
        }
    }
}
