/*
 * Plays background music on an AudioSource. Each physics step it eases the volume toward full in
 * the Menu, Garage and LevelScene scenes and toward 0.2 in any other scene. While the Music
 * preference is 1, it restarts the clip picked by MusicType whenever playback stops. PlaySound and
 * ChangeClip swap the clip directly.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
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

    public void ChangeClip()
    {
        if(PlayerPrefs.GetInt("Music") == 1)
        {
            GetComponent<AudioSource>().clip = sounds[PlayerPrefs.GetInt("MusicType")];
            GetComponent<AudioSource>().Play();
        }
        else
        {
        }
    }

    void FixedUpdate()
    {
        if (Application.loadedLevelName == "Menu" || Application.loadedLevelName == "Garage" || Application.loadedLevelName == "LevelScene")
        {
            // Lerp with Time.deltaTime*2 closes part of the remaining gap on each step, so the
            // volume glides toward its target instead of jumping to it.
            GetComponent<AudioSource>().volume = Mathf.Lerp(GetComponent<AudioSource>().volume, 1, Time.deltaTime * 2);
        }
        else
        {
            GetComponent<AudioSource>().volume = Mathf.Lerp(GetComponent<AudioSource>().volume, 0.2f, Time.deltaTime * 2);
        }
        if (PlayerPrefs.GetInt("Music") == 1)
        {
            isSoundActive = true;
            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<AudioSource>().clip = sounds[PlayerPrefs.GetInt("MusicType")];
                GetComponent<AudioSource>().Play();
            }
        }
        else
        {
            // Any other Music value, including the 0 that PlayerPrefs returns for a key never
            // saved, stops the music and turns PlaySound into a no-op.
            GetComponent<AudioSource>().Stop();
            isSoundActive = false;
        }
    }
}
