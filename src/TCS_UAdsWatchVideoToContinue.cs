using UnityEngine;
using UnityEngine.UI;
#if UNITY_ADS
using UnityEngine.Advertisements;
#endif
using UnityEngine.Events;

public class TCS_UAdsWatchVideoToContinue : MonoBehaviour {

    public GameObject content;
    public Text counterText;

	void Start () {
		
        if (!TCS_Properties.Instance.useUnityAdsForContinueTheGame)
        {
            enabled = false;
            gameObject.SetActive(false);
            return;
        }

    }

    float counter = 6f;
    
}
