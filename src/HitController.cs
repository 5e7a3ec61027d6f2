using UnityEngine;

public class HitController : MonoBehaviour
{
	GameObject camera;
	GameObject carObject;

	void Start()
	{
		camera = GameObject.Find("Camera");
	}

	/// <summary>
	/// Ground contact ends the run through the camera's QuestionController, while a checkpoint is
	/// recorded once and then destroyed so it cannot fire again. The finish wins the level, and a
	/// coin or a power pickup pays the car once and is destroyed.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		// Looked up on every trigger, so a car replaced after Start is still found.
		carObject = GameObject.Find("Car");

		if(other.gameObject.tag == "Ground")
		{
			camera.GetComponent<QuestionController>().CrashEvents();
		}
		else if(other.gameObject.tag == "CheckPoint")
		{
			carObject.GetComponent<CarUserControl>().SetCheckPoint();
			Destroy(other.gameObject);
		}
		else if(other.gameObject.tag == "Finish")
		{
			carObject.GetComponent<CarUserControl>().WinGame();
		}
		else if(other.gameObject.tag == "Coin")
		{
			carObject.GetComponent<CarUserControl>().EarnCoin(1);
			Destroy(other.gameObject);
		}
		else if(other.gameObject.tag == "Power")
		{
			carObject.GetComponent<CarUserControl>().PowerUp(20);
			Destroy(other.gameObject);
		}
	}

	void Update()
	{
		
	}
}
