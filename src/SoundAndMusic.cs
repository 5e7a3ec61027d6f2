using UnityEngine;

/// <summary>
/// Gets a static instance from Singleton. The body adds nothing.
/// </summary>
public class SoundAndMusic : Singleton<SoundAndMusic>
{
    
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
