using UnityEngine;
using UnityEngine.Audio;

public class MixLevels : MonoBehaviour {
   
    public AudioMixer masterMixer; //call in the unity editor the master mixer to change levels(this could be inserted by other class)
    //The following methods set the levels of the respective  in the mixer , this could be done in  the options  relying on the control PlayerPrefs
    public void SetSfxLvl(float sfxLvl)
    {
        // "sfxVol" and "musicVol" must match parameter names exposed on the mixer. Otherwise
        // SetFloat changes nothing.
        masterMixer.SetFloat("sfxVol", sfxLvl);
    }
    public void SetMusicLvl(float musicLvl)
    {
        masterMixer.SetFloat("musicVol", musicLvl);
    }
}
