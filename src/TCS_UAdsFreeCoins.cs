using UnityEngine;
using UnityEngine.UI;
#if UNITY_ADS
using UnityEngine.Advertisements;
#endif
using UnityEngine.Events;
using TCSUIPro;

public class TCS_UAdsFreeCoins : MonoBehaviour {
    
	void Start () {

        if (!TCS_Properties.Instance.useUnityAdsForFreeCoins)
        {
            enabled = false;
            gameObject.SetActive(false);
            return;
        }

        if (!TCS_CheckInternetConnection.Instance.hasConnection)
        {
            gameObject.SetActive(false);
            return;
        }

    }
    
}
