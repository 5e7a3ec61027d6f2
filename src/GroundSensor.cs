using UnityEngine;

/// <summary>
/// The body's sensor on the car's "Controller" child: leaving the ground puts the car in air mode,
/// where flips count, and landing ends it.
/// </summary>
public class GroundSensor : MonoBehaviour
{
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.tag == "Ground")
		{
			transform.parent.GetComponent<CarUserControl>().GroundMode();
		}
	}

	void OnTriggerExit(Collider other)
	{
		if(other.gameObject.tag == "Ground")
		{
			transform.parent.GetComponent<CarUserControl>().AirMode();
		}
	}
}
