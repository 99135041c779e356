/*
 * Replays the attached Animation whenever the Text content changes, comparing it once per frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class TCS_TextScaler : MonoBehaviour {

    Text text;
    string oldText;

    Animation anim;

    void Awake()
    {

        text = GetComponent<Text>();
        anim = GetComponent<Animation>();

    }

    void Update()
    {

        if (text.text != oldText)
        {

            if (anim.isPlaying)
                anim.Stop();

            anim.Play();

        }

        // oldText starts null, so the first frame with any text plays the animation.
        oldText = text.text;

    }

}
