using UnityEngine;
using UnityEngine.UI;

public class PromoAds : MonoBehaviour {

	public Image promoImage; 
	public Sprite[] adsIcons; // promo banner icons

	// Switch the promo icon from a banner to another every time
	// the popup is displayed

	public void SwitchAd()
	{
		var icon = promoImage.sprite.name;
		// Toggling relies on adsIcons[0] being named "icon1" and adsIcons[1] being named "icon2".
		// Any other sprite name leaves the image unchanged.
		switch(icon)
		{
		case "icon1":
			promoImage.sprite = adsIcons[1];
			break;
		case "icon2":
			promoImage.sprite = adsIcons[0];
			break;
		}	
	}
	
	public void OnClickPromoAd()
	{
		var icon = promoImage.sprite.name;
		// A sprite name other than the two cases opens nothing.
		switch(icon)
		{
		case "icon1":
			 Application.OpenURL("https://apps.example/details?id=com.example.gameone&referrer=utm_source=menu");
			break;
		case "icon2":
			Application.OpenURL("https://apps.example/details?id=com.example.gametwo&referrer=utm_source=menu");
			break;
		}	
	}
}
