using UnityEngine;

public class PlayPopup : Popup
{
    public GameObject[] stars;

    /// <summary>
    /// Shows the first starsObtained stars and hides the others.
    /// </summary>
    public void SetAchievedStars(int starsObtained)
    {
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < starsObtained);
        }
    }
}
