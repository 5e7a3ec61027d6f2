/*
 * Moves the object back and forth between ref1 and ref2 at speed units a second. It switches
 * target once it comes within 0.1 of the current one, and movementIndex starts at 0, so ref1 is
 * the first target.
 */
using UnityEngine;

public class Rocks : MonoBehaviour {

    public Transform ref1;
    public Transform ref2;
    public float speed;
    int movementIndex;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(movementIndex == 0)
        {
            // The check runs before the move, so the switch happens on the frame after arrival.
            if(Vector3.Distance(transform.position,ref1.position) < 0.1)
            {
                movementIndex = 1;
            }
            transform.position = Vector3.MoveTowards(transform.position, ref1.position, Time.deltaTime * speed);
        }
        else
        {
            if (Vector3.Distance(transform.position, ref2.position) < 0.1)
            {
                movementIndex = 0;
            }
            transform.position = Vector3.MoveTowards(transform.position, ref2.position, Time.deltaTime * speed);
        }
	}
}
