/*
 * Starts the splash animation and plays the AudioSource clip three times, at 0.1, 0.6 and 0.9
 * seconds. At 2.3 seconds it loads scene index 1.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Splash : MonoBehaviour
{
    public AudioClip Bubble;
    bool SplashFlag;
    void Start()
    {
        GetComponent<Animator>().SetTrigger("Splash");
        StartCoroutine(SoundDelays());
        StartCoroutine(Delay());
    }

    IEnumerator SoundDelays()
    {
        yield return new WaitForSeconds(0.1f);
        GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.5f);
        GetComponent<AudioSource>().Play();
        yield return new WaitForSeconds(0.3f);
        GetComponent<AudioSource>().Play();
    }

    IEnumerator Delay()
    {
        yield return new WaitForSeconds(2.3f);
        Application.LoadLevel(1);
    }
}
