/*
 * Runs the main menu. When the First flag is unset, Awake switches music and sound on; it then
 * resets time scale, refreshes the two buttons' overlays and shows the car saved in CurrentCar.
 * Start opens an analytics session and logs the screen. After a click sound, the toggle methods
 * flip their saved flag between 0 and 1 and refresh the overlays. OpenScene reveals the mask and
 * loads the scene 0.8 seconds later.
 */
using UnityEngine;
using System.Collections;

public class MenuController : MonoBehaviour
{
	public GameObject soundButton;
	public GameObject musicButton;

	public GameObject[] cars;

	public GoogleAnalyticsV3 googleAnalytics;

	void Awake()
	{
		if(PlayerPrefs.GetInt("First") == 0)
		{
			PlayerPrefs.SetInt("Music", 1);
			PlayerPrefs.SetInt("Sound", 1);
			
			PlayerPrefs.SetInt("First", 1);
		}

		Time.timeScale = 1;

		CheckButtons();
		CarCheck();
	}

	void CarCheck()
	{
		int index = PlayerPrefs.GetInt("CurrentCar");

		// Only indexes 0 to 4 show a car and none is hidden here, so cars needs five entries, and
		// any other value shows nothing.
		switch(index)
		{
			case 0:
				cars[0].gameObject.SetActive(true);
				break;

			case 1:
				cars[1].gameObject.SetActive(true);
				break;

			case 2:
				cars[2].gameObject.SetActive(true);
				break;

			case 3:
				cars[3].gameObject.SetActive(true);
				break;

			case 4:
				cars[4].gameObject.SetActive(true);
				break;
		}
	}

	void CheckButtons()
	{
		// Each button's first child is shown while its setting is off and hidden while the setting
		// is 1.
		if(PlayerPrefs.GetInt("Sound") == 1)
		{
			soundButton.transform.GetChild(0).gameObject.SetActive(false);
		}
		else
		{
			soundButton.transform.GetChild(0).gameObject.SetActive(true);
		}

		if(PlayerPrefs.GetInt("Music") == 1)
		{
			musicButton.transform.GetChild(0).gameObject.SetActive(false);
		}
		else
		{
			musicButton.transform.GetChild(0).gameObject.SetActive(true);
		}
	}

	public void OpenScene(string levelName)
	{
		GameObject.Find("SM").transform.GetChild(1).gameObject.GetComponent<OtherSounds>().PlaySound(0);
		StartCoroutine(OpenSceneDelay(levelName));
	}

	IEnumerator OpenSceneDelay(string levelName)
	{	
		GameObject.Find("Mask").transform.GetChild(0).gameObject.SetActive(true);
		yield return new WaitForSeconds(0.8f);
	
		Application.LoadLevel(levelName); 
	}

	public void ChangeSoundSetting()
	{
		GameObject.Find("SM").transform.GetChild(1).gameObject.GetComponent<OtherSounds>().PlaySound(0);

		if(PlayerPrefs.GetInt("Sound") == 1)
		{
			PlayerPrefs.SetInt("Sound", 0);
		}
		else
		{
			PlayerPrefs.SetInt("Sound", 1);
		}

		CheckButtons();
	}

	public void ChangeMusicSetting()
	{
		GameObject.Find("SM").transform.GetChild(1).gameObject.GetComponent<OtherSounds>().PlaySound(0);
		
		if(PlayerPrefs.GetInt("Music") == 1)
		{
			PlayerPrefs.SetInt("Music", 0);
		}
		else
		{
			PlayerPrefs.SetInt("Music", 1);
		}

		CheckButtons();
	}

	void Start()
	{
		googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
		googleAnalytics.StartSession();
		googleAnalytics.LogScreen("Menu");
	}

	void Update()
	{
		
	}
}
