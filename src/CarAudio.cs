using UnityEngine;

/// <summary>
/// The car's engine sound, looping on its AudioSource from the start until StopSound.
/// </summary>
public class CarAudio : MonoBehaviour
{
	public AudioClip engineClip;

	void Start()
	{
		GetComponent<AudioSource>().clip = engineClip;
		GetComponent<AudioSource>().loop = true;
		GetComponent<AudioSource>().Play();
	}

	public void StopSound()
	{
		GetComponent<AudioSource>().Stop();
	}
}
