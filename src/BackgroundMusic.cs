using System.Collections;
using UnityEngine;

/// <summary>
/// Menu music on the "BackgroundMusic" object. It plays when the saved music_on is 1; FadeOut and
/// FadeIn ramp its volume down and back up.
/// </summary>
public class BackgroundMusic : MonoBehaviour
{
    public float fadeTime = 1f;

    private AudioSource m_source;
    private float m_volume;

    void Awake()
    {
        m_source = GetComponent<AudioSource>();
        m_volume = m_source.volume;
    }

    void Start()
    {
        if (PlayerPrefs.GetInt("music_on") == 1)
        {
            m_source.Play();
        }
    }

    public void FadeOut()
    {
        StopAllCoroutines();
        StartCoroutine(Fade(0f));
    }

    public void FadeIn()
    {
        StopAllCoroutines();
        StartCoroutine(Fade(m_volume));
    }

    IEnumerator Fade(float target)
    {
        float start = m_source.volume;
        for (float t = 0f; t < fadeTime; t += Time.deltaTime)
        {
            m_source.volume = Mathf.Lerp(start, target, t / fadeTime);
            yield return null;
        }
        m_source.volume = target;
    }
}
