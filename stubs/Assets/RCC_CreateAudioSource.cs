// Stand-in for the car-controller kit's audio helper: makes a child object with an AudioSource.
using UnityEngine;

public class RCC_CreateAudioSource : MonoBehaviour
{
    public static AudioSource NewAudioSource(GameObject go, string audioName, float minDistance, float maxDistance, float volume, AudioClip audioClip, bool loop, bool playNow, bool destroyAfterFinished)
    {
        GameObject audioSourceObject = new GameObject(audioName);
        audioSourceObject.transform.SetParent(go.transform, false);

        AudioSource source = audioSourceObject.AddComponent<AudioSource>();
        source.minDistance = minDistance;
        source.maxDistance = maxDistance;
        source.volume = volume;
        source.clip = audioClip;
        source.loop = loop;

        if (playNow)
            source.Play();

        if (destroyAfterFinished && audioClip)
            Destroy(audioSourceObject, audioClip.length);

        return source;
    }
}
