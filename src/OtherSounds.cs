/*
 * Plays sound effects: PlaySound stops the current clip and plays sounds[soundId], but only while
 * the Sound preference, read on each physics step, equals 1.
 */
using UnityEngine;

public class OtherSounds : MonoBehaviour {

    public AudioClip[] sounds;
    public bool isSoundActive;
	// Use this for initialization
	void Start () {
		
	}

    public void PlaySound(int soundId)
    {
        if (isSoundActive)
        {
            GetComponent<AudioSource>().Stop();
            GetComponent<AudioSource>().clip = sounds[soundId];
            GetComponent<AudioSource>().Play();
        }
    }

    void FixedUpdate () {
        if (PlayerPrefs.GetInt("Sound") == 1)
        {
            isSoundActive = true;
        }
        else
        {
            isSoundActive = false;
        }
    }
}
