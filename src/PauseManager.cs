/*
 * Escape toggles the canvas and the global time scale together. The audio mixer then moves to the
 * paused or unpaused snapshot that matches the new time scale.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Audio;

public class PauseManager : MonoBehaviour {
    public AudioMixerSnapshot paused;
    public AudioMixerSnapshot unpaused;
    private Canvas canvas;

    void Start()
    {
        canvas = GetComponent<Canvas>();
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            canvas.enabled = !canvas.enabled;
          
            Pause();
        }
    }

    public void Pause()
    {
        // Flips between 0 and 1; any other scale, such as 0.5, counts as running and becomes 0.
        Time.timeScale = Time.timeScale == 0 ? 1 : 0;
        Lowpass();
    }
    private void Lowpass() //this method controls  the snashots setted in the pauseManager.
    {
        if (Time.timeScale == 0)
            paused.TransitionTo(.01f);
        else
            unpaused.TransitionTo(.01f);

    }
    public void Quit()
    {
        Application.Quit();
    }
}
