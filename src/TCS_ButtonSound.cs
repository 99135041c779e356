/*
 * Whenever the attached button is clicked, creates an audio source on the AudioListener's object
 * to play the click clip from TCS_Properties.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using CaldezaCreationStudio;

[RequireComponent(typeof(UnityEngine.UI.Button))]
public class TCS_ButtonSound : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData data)
    {
        RCC_CreateAudioSource.NewAudioSource(FindObjectOfType<AudioListener>().gameObject, TCS_Properties.Instance.buttonClickAudioClip.name, 0f, 0f, 1f, TCS_Properties.Instance.buttonClickAudioClip, false, true, true);
    }
}
