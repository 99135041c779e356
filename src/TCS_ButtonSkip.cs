/*
 * Hides its own game object when it receives OnClick.
 */
using UnityEngine;
using CaldezaCreationStudio;

public class TCS_ButtonSkip : MonoBehaviour
{
    void Start()
    {

    }

    void OnClick()
    {
        this.gameObject.SetActive(false);
    }
}
