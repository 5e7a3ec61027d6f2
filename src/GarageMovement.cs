/*
 * Moves its object by movementIndex: 0 holds it at the position captured in Start, 1 glides to
 * middlePos, and 2 glides to lastPos.
 */
using UnityEngine;
using UnityEngine.UI;

public class GarageMovement : MonoBehaviour
{
	public Vector3 firstPos;
	public Vector3 middlePos;
	public Vector3 lastPos;

	public int movementIndex;

	public float speed;

	public void ResetPosition()
	{
		transform.position = firstPos;
	}

	void Start()
	{
		firstPos = transform.position;
	}

	void Update()
	{
		if(movementIndex == 0)
		{
			transform.position = firstPos;
		}
		else if(movementIndex == 1)
		{
			transform.position = Vector3.MoveTowards(transform.position, middlePos, Time.deltaTime * speed);
		}
		else if(movementIndex == 2)
		{
			// Within 0.4 units of lastPos the index drops to 0, so the next frame snaps the object
			// back to firstPos.
			if(Mathf.Abs(Vector3.Distance(transform.position,lastPos)) < 0.4f)
			{
				movementIndex = 0;
			}

			transform.position = Vector3.MoveTowards(transform.position, lastPos, Time.deltaTime * speed);
		}
	}
}
