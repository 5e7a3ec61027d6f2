/*
 * A platform that, once JumpEvent sets forceMode, is pushed up by its Rigidbody each frame until a
 * 0.3-second coroutine clears the flag; otherwise its velocity is zeroed and it slides back to its
 * start position at powerDown units a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class JumpBlock : MonoBehaviour
{
    public float marginy;
    public float power;
    public float powerDown;
    public bool forceMode;
    Vector3 firstPos;
    // Use this for initialization
    void Start()
    {
        firstPos = transform.position;
        forceMode = false;
    }

    public void JumpEvent()
    {
        forceMode = true;
    }

    IEnumerator delay()
    {
        yield return new WaitForSeconds(0.3f);
        forceMode = false;
    }
    // Update is called once per frame
    void Update()
    {
        if (forceMode)
        {
            gameObject.GetComponent<Rigidbody>().AddForce(Vector3.up * power);
            // A new coroutine starts on every frame while the flag is set, so the first one to
            // finish ends force mode about 0.3 seconds in.
            StartCoroutine(delay());
        }
        else
        {
            gameObject.GetComponent<Rigidbody>().velocity = Vector3.zero;
            transform.position = Vector3.MoveTowards(transform.position, firstPos, Time.deltaTime * powerDown);
        }
    }
}
