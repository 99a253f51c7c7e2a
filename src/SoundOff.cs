/*
 * Mutes this object's AudioSource while the MusicOff preference equals "true". Update rereads the
 * preference every frame, so changing it takes effect immediately.
 */
using UnityEngine;

public class SoundOff : MonoBehaviour {

    public AudioSource Clip;

	// Use this for initialization
	void Start () 
    {
        Clip = GetComponent<AudioSource>();
        if (PlayerPrefs.GetString("MusicOff") == "true")
        {
            Clip.mute = true;
        }
	}

    void Update()
    {
        if (PlayerPrefs.GetString("MusicOff") == "true")
        {
            Clip.mute = true;
        }
        else
        {
            // Any other stored value unmutes the clip.
            Clip.mute = false;
        }
    }

}
