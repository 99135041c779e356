/*
 * While this component exists, the BackgroundMusic object found by name is faded out, and
 * destroying the component fades it back in.
 */
using UnityEngine;

public class MuteBackgroundMusic : MonoBehaviour
{
    private BackgroundMusic m_bgMusic = null;

    void Awake()
    {
        // Get Background Music
        var bgMusic = GameObject.Find("BackgroundMusic");
        if (bgMusic != null)
        {
            m_bgMusic = bgMusic.GetComponent<BackgroundMusic>();
            if (m_bgMusic != null) m_bgMusic.FadeOut();

        }

    }

    void OnDestroy()
    {
        if (m_bgMusic != null) m_bgMusic.FadeIn();
    }
}
