/*
 * Runs a two-page level-select screen. Start logs the screen, syncs three music toggles to the
 * saved MusicType and wires 15 level buttons against the saved Level progress. positionIndex (1 or
 * 2) is the shared page state. Switch, the space key and swipes change it, and Update eases the
 * panel toward that page. Picking a level plays a click, reveals the mask and loads the scene a
 * second later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class LevelSceneController : MonoBehaviour
{
	public float firstX;
	public int positionIndex;

	public Transform innerPanel;

	public GameObject rightButton;
	public GameObject leftButton;

	public int lastSubmittedLevel;
	public Transform lockImage;

	public Toggle music1;
	public Toggle music2;
	public Toggle music3;

	public GoogleAnalyticsV3 googleAnalytics;
	
	/// <summary>
	/// Values other than 0, 1 or 2 leave all three toggles as they were, and an unset key reads as
	/// 0, which selects the first.
	/// </summary>
	public void CheckMusicType()
	{
		if(PlayerPrefs.GetInt("MusicType") == 0)
		{
			music1.isOn = true;
			music2.isOn = false;
			music3.isOn = false;
		}
		else if(PlayerPrefs.GetInt("MusicType") == 1)
		{
			music1.isOn = false;
			music2.isOn = true;
			music3.isOn = false;
		}
		else if(PlayerPrefs.GetInt("MusicType") == 2)
		{
			music1.isOn = false;
			music2.isOn = false;
			music3.isOn = true;
		}
	}

	public void ChangeMusicType(int musicType)
	{
		// Only a real change is saved and passed to the MusicManager on the first child of SM, so
		// picking the current type again does nothing.
		if(PlayerPrefs.GetInt("MusicType") != musicType)
		{
			PlayerPrefs.SetInt("MusicType", musicType);
			GameObject.Find("SM").transform.GetChild(0).GetComponent<MusicManager>().ChangeClip();
		}
	}

	void Start()
	{
		googleAnalytics = GameObject.Find("GAv3").GetComponent<GoogleAnalyticsV3>();
		googleAnalytics.LogScreen("Levels");

		CheckMusicType();

		// WaitForSeconds in OpenSceneDelay runs on scaled time, so a zero scale carried into this
		// scene would stall scene loading.
		Time.timeScale = 1;

		positionIndex = 1;
		lastSubmittedLevel = PlayerPrefs.GetInt("Level");

		CheckLevels();
	}

	public void OpenScene(string levelName)
	{
		GameObject.Find("SM").transform.GetChild(1).gameObject.GetComponent<OtherSounds>().PlaySound(0);
		StartCoroutine(OpenSceneDelay(levelName));
	}

	IEnumerator OpenSceneDelay(string levelName)
	{	
		GameObject.Find("Mask").transform.GetChild(0).gameObject.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		yield return new WaitForSeconds(0.8f);

		// A name like Level12 splits on lowercase l into Leve and 12, so Level12 is loaded; Menu
		// is loaded by its name as it is.
		if(levelName != "Menu")
		{
			Application.LoadLevel("Level" + levelName.Split('l')[1]);
		}
		else
		{
			Application.LoadLevel(levelName);
		}
	}

	public void ClickEvent(Button b, int levelNum)
	{
		// The lambda captures this call's levelNum rather than the loop variable, so child 0 opens
		// Level1, child 4 opens Level5, and so on.
		b.onClick.AddListener(()=>{OpenScene("Level"+(levelNum+1).ToString());});
	}

	void CheckLevels()
	{
		for(int i = 0; i<15;i++)
		{
			Button lvlButton = innerPanel.GetChild(i).GetComponent<Button>();
			ClickEvent(lvlButton, i);

			// With a saved Level of 3, children 0 to 2 show their markers, child 3 is open with
			// none, and children 4 to 14 get locks.
			if(i<lastSubmittedLevel)
			{
				innerPanel.GetChild(i).GetComponent<Button>().interactable = true;

				// A per-level value of 1, 2 or 3 shows that many of the three markers, counted
				// from the first; any other value hides all three.
				if(PlayerPrefs.GetInt("Level" + (i+1).ToString()) == 1)
				{
					innerPanel.GetChild(i).GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(true);
					innerPanel.GetChild(i).GetChild(0).GetChild(1).GetChild(0).gameObject.SetActive(false);
					innerPanel.GetChild(i).GetChild(0).GetChild(2).GetChild(0).gameObject.SetActive(false);
				}
				else if(PlayerPrefs.GetInt("Level" + (i+1).ToString()) == 2)
				{
					innerPanel.GetChild(i).GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(true);
					innerPanel.GetChild(i).GetChild(0).GetChild(1).GetChild(0).gameObject.SetActive(true);
					innerPanel.GetChild(i).GetChild(0).GetChild(2).GetChild(0).gameObject.SetActive(false);
				}
				else if(PlayerPrefs.GetInt("Level" + (i+1).ToString()) == 3)
				{
					innerPanel.GetChild(i).GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(true);
					innerPanel.GetChild(i).GetChild(0).GetChild(1).GetChild(0).gameObject.SetActive(true);
					innerPanel.GetChild(i).GetChild(0).GetChild(2).GetChild(0).gameObject.SetActive(true);
				}
				else
				{
					innerPanel.GetChild(i).GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(false);
					innerPanel.GetChild(i).GetChild(0).GetChild(1).GetChild(0).gameObject.SetActive(false);
					innerPanel.GetChild(i).GetChild(0).GetChild(2).GetChild(0).gameObject.SetActive(false);
				}
			}
			else if(i == lastSubmittedLevel)
			{
				innerPanel.GetChild(i).GetComponent<Button>().interactable = true;

				for(int j = 0; j < 3; j++)
				{
					innerPanel.GetChild(i).GetChild(0).GetChild(0).GetChild(0).gameObject.SetActive(false);
					innerPanel.GetChild(i).GetChild(0).GetChild(1).GetChild(0).gameObject.SetActive(false);
					innerPanel.GetChild(i).GetChild(0).GetChild(2).GetChild(0).gameObject.SetActive(false);
				}
			}
			else
			{
				// Each locked button gets its own lock copy; SetParent keeps world position by
				// default, so anchored position and scale are set afterwards.
				Transform newLockImage = Instantiate(lockImage);
				newLockImage.SetParent(innerPanel.GetChild(i).transform);
				newLockImage.GetComponent<RectTransform>().anchoredPosition = new Vector3(50,50);
				newLockImage.GetComponent<RectTransform>().localScale = Vector2.one;

				innerPanel.GetChild(i).GetComponent<Button>().interactable = false;

				for(int j = 0; j < 3; j++)
				{
					innerPanel.GetChild(i).GetChild(0).gameObject.SetActive(false);
				}
			}
		}
	}

	void FixedUpdate()
	{
		if(positionIndex == 1)
		{
			leftButton.transform.GetChild(0).gameObject.SetActive(true);
			rightButton.transform.GetChild(0).gameObject.SetActive(false);
		}
		else if(positionIndex == 2)
		{
			leftButton.transform.GetChild(0).gameObject.SetActive(false);
			rightButton.transform.GetChild(0).gameObject.SetActive(true);
		}
	}

	public void Switch(bool isLeft)
	{
		// Left only moves from page 2 to page 1, and right only from page 1 to page 2; other
		// presses do nothing.
		if(isLeft)
		{
			if(positionIndex == 2)
			{
				positionIndex = 1;
			}
		}
		else
		{
			if(positionIndex == 1)
			{
				positionIndex = 2;
			}
		}
	}

	void Update()
	{
		if(positionIndex == 1)
		{
			// Lerp by deltaTime times 5 closes part of the remaining gap each frame, easing toward
			// x 457 for page 1 or -457 for page 2.
			innerPanel.GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp(innerPanel.GetComponent<RectTransform>().anchoredPosition, new Vector3(457,0,0), Time.deltaTime * 5);
		}
		else if(positionIndex == 2)
		{
			innerPanel.GetComponent<RectTransform>().anchoredPosition = Vector3.Lerp(innerPanel.GetComponent<RectTransform>().anchoredPosition, new Vector3(-457,0,0), Time.deltaTime * 5);	
		}

		if(Input.GetKeyDown(KeyCode.Space))
		{
			if(positionIndex == 1)
			{
				positionIndex = 2;
			}
			else if(positionIndex == 2)
			{
				positionIndex = 1;
			}
		}

		// A press stores the start x. On release, a leftward move of over 200 pixels (say 800 to
		// 550) goes to page 2, and a rightward one returns to page 1.
		if(Input.GetMouseButtonDown(0))
		{
			firstX = Input.mousePosition.x;
		}
		else if(Input.GetMouseButton(0))
		{

		}
		else if(Input.GetMouseButtonUp(0))
		{
			if(Mathf.Abs(Input.mousePosition.x - firstX) > 200)
			{
				if(Input.mousePosition.x < firstX)
				{
					if(positionIndex == 1)
					{
						positionIndex = 2;
					}
				}
				else
				{
					if(positionIndex == 2)
					{
						positionIndex = 1;
					}
				}
			}
		}
	}
}
