/*
 * Plays the wolf clip about every 20 seconds and the owl clip about every 28, each through a new
 * audio source on this object, while the earlier one isn't still playing.
 */
using UnityEngine;

public class TCS_SFXAmbient : MonoBehaviour {

    AudioSource wolfSource;
    public AudioClip wolfSound;

    AudioSource owlSource;
    public AudioClip owlSound;

    void Update () {

        // The int cast keeps this true for every frame from 20.0 to 20.99 seconds.
        if (Mathf.Approximately((int)Time.time % 20, 0))
        {

            // Returning here also skips the owl check for this frame.
            if (wolfSource && wolfSource.isPlaying)
                return;

            wolfSource = RCC_CreateAudioSource.NewAudioSource(gameObject, "Ambient SFX Wolf", 0f, 0f, .2f, wolfSound, false, true, true);

        }

        if (Mathf.Approximately((int)Time.time % 28, 0))
        {

            if (owlSource && owlSource.isPlaying)
                return;

            owlSource = RCC_CreateAudioSource.NewAudioSource(gameObject, "Ambient SFX Wolf", 0f, 0f, .2f, owlSound, false, true, true);

        }

    }

}
