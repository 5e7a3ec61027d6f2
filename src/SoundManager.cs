/*
 * Plays sound effects for the object that the other scripts find as SM. PlaySound swaps in
 * sounds[soundId] and plays it, but only while the Sound preference, checked on each physics step,
 * equals 1.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{

    public AudioClip[] sounds;
    public bool isSoundActive;
    // Use this for initialization
    void Start()
    {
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

    void FixedUpdate()
    {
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
