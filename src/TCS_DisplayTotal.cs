/*
 * Writes a coin total into the attached Text, finding the Text on first use and changing it only
 * when the number differs.
 */
using UnityEngine;
using UnityEngine.UI;

public class TCS_DisplayTotal : MonoBehaviour
{
    Text label;

    public void Display(int totalCoins)
    {
        if (!label)
        {
            label = GetComponent<Text>();
        }

        if (label.text != totalCoins.ToString())
        {
            label.text = totalCoins.ToString();
        }
    }
}
