/*
 * Loops a music playlist chosen by type and keeps a single instance alive. Awake takes the clip
 * array from TCS_Properties, and any later copy destroys itself. Update starts the next clip
 * whenever the source stops.
 */
using UnityEngine;
using UnityEngine.Audio;

public class TCS_Soundtracks : MonoBehaviour {

    AudioSource source;

    static TCS_Soundtracks _Instance;
    public static TCS_Soundtracks Instance
    {
        get
        {
            
            // Finds the scene's instance when this is read before any Awake has set it.
            if(_Instance == null)
            {
                _Instance = FindObjectOfType<TCS_Soundtracks>();
            }

            return _Instance;

        }
    }

    AudioClip[] clips;
    public Type type;

    int no = 0;

    public enum Type { MainMenu, FreeRoam, Highway, Arena }
	
    void Awake()
    {

        source = GetComponent<AudioSource>();

        // Arena has no case, so clips stays null and Update returns early.
        switch (type)
        {

            case Type.MainMenu:

                clips = TCS_Properties.Instance.mainMenuClips;

                break;
            case Type.FreeRoam:

                clips = TCS_Properties.Instance.gameplayClipsFreeRoam;

                break;
                  
            case Type.Highway:

                clips = TCS_Properties.Instance.gameplayClipsHighway;

                break;

        }

        // Music keeps playing while the AudioListener is paused.
        source.ignoreListenerPause = true;

        if (_Instance)
        {

            Destroy(gameObject);
            return;

        }

        _Instance = this;

    }

    void Update()
    {

        if (clips == null)
            return;

        if (clips.Length == 0)
            return;

        // With 3 clips, no plays 0, 1, 2, then wraps back to 0.
        if (!source.isPlaying && source.isActiveAndEnabled)
        {

            source.clip = clips[no];
            source.Play();

            no++;

            if (no == clips.Length)
            {
                no = 0;
            }

        }

    }

}
