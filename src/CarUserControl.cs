/*
 * Drives a player car each physics step from keyboard keys and on-screen button flags, and passes
 * the resulting axes to CarController.Move. Alongside that it counts down a level timer, drains a
 * power value that ends the game at zero, and counts flips while the car is airborne. Awake finds
 * the UI by scene object name and registers the car with the camera follow script and
 * SceneManager, which supplies the starting timer. The button handlers only set flags that
 * FixedUpdate reads. WinGame and LoseGame freeze time, show a result panel and write progress to
 * PlayerPrefs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(CarController))]
public class CarUserControl : MonoBehaviour
{
	private CarController controller;
	public bool flipFlag;
	public float flipCounter;
	/// <summary>
	/// Running sum of absolute changes in the rotation quaternion's x component since the last
	/// counted flip; FixedUpdate compares it against 1.6.
	/// </summary>
	private float deltaValue;
	/// <summary>
	/// Holds transform.rotation.x, a quaternion component rather than an angle in degrees.
	/// </summary>
	public float lastKnownRotation;
	public int flipF;
	public int flipB;

	/// <summary>
	/// powerIndex trails targetPowerIndex through a Lerp in FixedUpdate; PowerUp and PowerDown keep
	/// the target within 0 to 100.
	/// </summary>
	public float powerIndex;
	public float targetPowerIndex;
	public Image powerBar;

	public float second;
	public float timer;
	public Text timerText;
	public bool BackFlag;
	public bool ForwardFlag;
	public bool BackFlipFlag;
	public bool ForwardFlipFlag;
	private int playerCoin;
	/// <summary>
	/// remainingTime, remainingPower and LastPos form the checkpoint snapshot that LoadCheckPoint
	/// restores.
	/// </summary>
	private float remainingTime;

	private float remainingPower;
	private Vector3 LastPos;
	public bool checkPointExist;

	private Rigidbody carRigidbody;
	private bool canJump;
	private float jumpTimer;
	private float jumpTime;
	private Image jumpTimerImage;

	public GameObject defeatPanel;
	public GameObject victoryPanel;

	/// <summary>
	/// Only the Z axis is used, so the distance shown is the gap along Z to the object named
	/// Finish.
	/// </summary>
	private float posZFinish;
	private float distanceLeft;

	public Text distanceText;

	private int coinCount;

	private SoundManager SM;

	private AudioSource[] allAudioSources;

	public void StopAllAudio(bool isActive)
	{
		// Only AudioSources on this same GameObject are affected; true mutes them and false
		// unmutes them.
		allAudioSources = GetComponents<AudioSource>();
		Debug.Log("Audio Source Count: " + allAudioSources.Length);
		foreach (AudioSource audioS in allAudioSources) {
			if (isActive == true) {
				audioS.mute = true;
			} else {
				audioS.mute = false;
			}
			
		}
	}

	private void Awake()
	{
		powerBar = GameObject.Find("PowerBar").GetComponent<Image>();

		timerText = GameObject.Find("TimerText").GetComponent<Text>();

		// Relies on Canvas child order: the defeat panel must be the last child and the victory
		// panel the one before it.
		defeatPanel = GameObject.Find("Canvas").transform.GetChild(GameObject.Find("Canvas").transform.childCount - 1).gameObject;
		victoryPanel = GameObject.Find("Canvas").transform.GetChild(GameObject.Find("Canvas").transform.childCount - 2).gameObject;

		distanceText = GameObject.Find("DistanceText").GetComponent<Text>();

		BackFlag = false;
		BackFlipFlag = false;
		ForwardFlag = false;
		ForwardFlipFlag = false;
		targetPowerIndex = 100;
		second = 0;
		flipF = 0;
		flipB = 0;

		playerCoin = 0;
		controller = GetComponent<CarController>();
		LastPos = transform.position;
		remainingPower = targetPowerIndex;
		remainingTime = timer;
		checkPointExist = false;
		carRigidbody = transform.GetComponent<Rigidbody>();
		canJump = true;
		jumpTimer = 0;
		jumpTime = 3f;
		if (GameObject.Find("JumpTimerImage") != null) {
			jumpTimerImage = GameObject.Find("JumpTimerImage").GetComponent<Image>();
		}
		posZFinish = GameObject.Find("Finish").transform.position.z;
		distanceLeft = 0;

		// We also need to set the target of the follow script as this car instance just loaded in
		Camera.main.GetComponent<SmoothFollow>().SetTarget(transform);
		SceneManager sceneManager = GameObject.Find("SceneManager").GetComponent<SceneManager>();
		// The value SetTarget returns becomes the countdown that FixedUpdate decreases each
		// physics step.
		timer = sceneManager.SetTarget(this);
		coinCount = sceneManager.GetNumberOfCoin();

		SM = GameObject.Find("SM").GetComponent<SoundManager>();


	}

	public void EarnCoin(int value)
	{
		SM = GameObject.Find("SM").GetComponent<SoundManager>();
		playerCoin += value;
		SM.PlaySound(2);
	}

	public void Restart()
	{
		Application.LoadLevel(Application.loadedLevel);
	}

	/* FINISH GAME CODE  FINISH GAME CODE  FINISH GAME CODE  FINISH GAME CODE
	*/
	public void LoseGame()
	{
		StopAllAudio(true);
		// A timeScale of zero stops FixedUpdate, which freezes both the timer and the power drain.
		Time.timeScale = 0f;
		if (GameObject.Find("IngamePanel") != null) {
			GameObject.Find ("IngamePanel").SetActive(false);
		}
		defeatPanel.SetActive(true);
		second = timer;
		// Example: a timer of 83.5 gives intTime 8350, 1 minute and 23 seconds, shown as "01:23".
		int intTime = (int)(second * 100);
		int intMinutes = intTime / (60 * 100);
		int intSeconds = (intTime % (60 * 100)) / 100;
		GameObject.Find("DefeatTimeText").GetComponent<Text>().fontSize = 23;
		GameObject.Find("DefeatTimeText").GetComponent<Text>().text = "SÜRE: " + string.Format("{0:00}:{1:00}", intMinutes % 60, intSeconds);
		GameObject.Find("DefeatFlipText").GetComponent<Text>().text = "TAKLA: " + (flipB + flipF).ToString();
		
	}

	public void WinGame()
	{
		transform.GetComponent<CarAudio>().StopSound();
		StopAllAudio(true);
		Time.timeScale = 0f;
		SM.PlaySound(6);
		GameObject.Find("IngamePanel").SetActive(false);
		victoryPanel.SetActive(true);

		Transform panel = victoryPanel.transform.GetChild(1);
		int winStarCount = 0;
		// This local shadows the coinCount field, so the comparison below uses this.coinCount to
		// reach the level's coin total.
		int coinCount = 0;
		// The level number is the text after the lowercase 'l' in the scene name, for example
		// "Level7" splits into "Leve" and "7", which gives 7 and a base award of 60.
		switch (int.Parse(Application.loadedLevelName.Split('l')[1])) {
		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
			coinCount += 40;
			break;
		case 6:
		case 7:
		case 8:
		case 9:
		case 10:
			coinCount += 60;
			break;
		case 11:
		case 12:
		case 13:
		case 14:
		case 15:
			coinCount += 90;
			break;
		case 16:
		case 17:
		case 18:
		case 19:
		case 20:
			coinCount += 110;
			break;
		default:
			break;
		}

		// One star plus 20 coins if the QuestionController on the object named "Camera" reports no
		// crash.
		if (!GameObject.Find("Camera").GetComponent<QuestionController>().crashFlag) {
			winStarCount++;
			coinCount += 20;
		}
		if (playerCoin == this.coinCount) {
			winStarCount++;
		}
		if (int.Parse(Application.loadedLevelName.Split('l')[1]) > PlayerPrefs.GetInt("Level")) {
			PlayerPrefs.SetInt("Level", int.Parse(Application.loadedLevelName.Split('l')[1]));
		}
		if (timer > 0) {
			winStarCount++;
			coinCount += 30;

		}
		// Stars are stored under the scene name as the key, and the loop below lights star icons
		// at panel children 1 through winStarCount.
		PlayerPrefs.SetInt(Application.loadedLevelName, winStarCount);
		for (int i = 0; i < winStarCount; i++) {
			panel.GetChild(i + 1).GetChild(0).gameObject.SetActive(true);
		}
		int totalFlip = flipB + flipF;
		// Example: level 7 gives 60, plus 20 for no crash, plus 30 for time left, plus 3 flips at
		// 5 each, for 125 coins added to "Coin".
		coinCount += totalFlip * 5;
		OnFinish(coinCount);
		second = (int)timer;
		int intTime = (int)(second * 100);
		int intMinutes = intTime / (60 * 100);
		int intSeconds = (intTime % (60 * 100)) / 100;

		panel.GetChild(4).GetChild(1).GetComponent<Text>().fontSize = 23;
		panel.GetChild(4).GetChild(1).GetComponent<Text>().text = "SÜRE: " + string.Format("{0:00}:{1:00}", intMinutes % 60, intSeconds);
		panel.GetChild(5).GetChild(1).GetComponent<Text>().text = "TAKLA: " + totalFlip.ToString();
		panel.GetChild(6).GetChild(1).GetComponent<Text>().text = "ALTIN: " + coinCount.ToString();
	}
	/*
	/* FINISH GAME CODE  FINISH GAME CODE  FINISH GAME CODE  FINISH GAME CODE
	*/

	public void ForwardDown()
	{
		ForwardFlag = true;
	}

	public void ForwardUp()
	{
		ForwardFlag = false;
	}

	public void BackDown()
	{
		BackFlag = true;
	}

	public void BackUp()
	{
		BackFlag = false;
	}

	public void Jump()
	{
		// Jumping is blocked while airborne and during the cooldown; FixedUpdate sets canJump back
		// to true once jumpTime has elapsed.
		if (!flipFlag && canJump) {
			SM.PlaySound(8);
			carRigidbody.AddForce(0, 250000, 200000);
			canJump = false;
			if (jumpTimerImage != null) {
				jumpTimerImage.fillAmount = 1;
			}

		}

	}

	public void ForwardFlipDown()
	{
		ForwardFlipFlag = true;
	}

	public void ForwardFlipUp()
	{
		ForwardFlipFlag = false;
	}

	public void BackFlipDown()
	{
		BackFlipFlag = true;
	}

	public void BackFlipUp()
	{
		BackFlipFlag = false;
	}

	public void OnFinish(int score)
	{
		PlayerPrefs.SetInt("Coin",PlayerPrefs.GetInt("Coin")+score);
	}

	public void PowerDown(float index)
	{
		// Clamped at zero, for example 30 minus 50 gives 0 rather than -20.
		if (targetPowerIndex - index < 0) {
			targetPowerIndex = 0;
		}
		else {
			targetPowerIndex -= index;
		}
		
	}

	public void PowerUp(float index)
	{
		// Every power-up also awards 10 coins and plays the coin sound through EarnCoin.
		EarnCoin(10);


		if (targetPowerIndex + index > 100) {
			targetPowerIndex = 100;
		}
		else {
			targetPowerIndex += index;
		}

		
	}

	public void AirMode()
	{
		flipFlag = true;
		// Taking the rotation here makes the first airborne delta start from the takeoff
		// orientation.
		lastKnownRotation = transform.rotation.x;
	}

	public void GroundMode()
	{
		lastKnownRotation = transform.rotation.x;
		flipFlag = false;
		deltaValue = 0;
		// flipDirection 0 matches neither counting branch, so no flip is counted until a key or
		// button sets a direction.
		flipDirection = 0;
	}

	public void SetCheckPoint()
	{
		Debug.Log("SetCheckPoint");

		remainingPower = powerIndex;
		remainingTime = timer;
		LastPos = transform.position;
		checkPointExist = true;
		SM.PlaySound(1);

	}

	public void LoadCheckPoint(bool withTrueAnswer)
	{
		
		// A correct answer keeps the car where it is, raised by 3 units, and makes the current
		// power and timer the new snapshot. A wrong answer returns the car to LastPos with the
		// values saved earlier.
		if (withTrueAnswer) {
			remainingPower = powerIndex;
			remainingTime = timer;
			transform.position = new Vector3(transform.position.x , transform.position.y + 3 , transform.position.z);
		}
		else {
			
			transform.position = LastPos;
		}
		powerIndex = remainingPower;
		targetPowerIndex = powerIndex;
		timer = remainingTime;
		// Clearing rotation and angular velocity and putting the body to sleep stops the car from
		// carrying its spin past the restore.
		transform.eulerAngles = Vector3.zero;
		carRigidbody.angularVelocity = Vector3.zero;
		carRigidbody.Sleep();

	}


	public float flipPower;
	public int flipDirection;

	private void FixedUpdate()
	{

		if(GameObject.Find("CoinText") != null)
			GameObject.Find("CoinText").GetComponent<Text>().text = playerCoin.ToString();

		if (!canJump) {
			jumpTimer += Time.deltaTime;
			if (jumpTimerImage != null) {
				// The fill drops from 1 to 0 over the cooldown; for example, 1.5 s into a 3 s
				// cooldown gives 0.5.
				jumpTimerImage.fillAmount = (jumpTime - jumpTimer) / jumpTime;
			}


			if (jumpTimer >= jumpTime) {
				jumpTimer = 0;
				canJump = true;
			}
		}

		// The timer is clamped at zero, and WinGame awards its time star only while the timer is
		// above zero.
		if (timer > 0) {
			timer -= Time.deltaTime;
		}
		else {
			timer = 0;
		}
		second = timer;
		// Example: timer 125.37 gives intTime 12537, intMinutes 2, intSeconds 5
		// and intFractions 37, shown as "02:05:37".
		int intTime = (int)(second * 100);
		int intMinutes = intTime / (60 * 100);
		int intSeconds = (intTime % (60 * 100)) / 100;
		int intFractions = intTime % 100;
		timerText.text = string.Format("{0:00}:{1:00}:{2:00}", intMinutes % 60, intSeconds, intFractions);
		

		// Power drains by one unit per second of physics time, so a full 100 lasts 100 seconds
		// without pickups.
		targetPowerIndex -= Time.deltaTime;

		if (targetPowerIndex <= 0) {
			LoseGame();
			SM.PlaySound(4);
		}
			
		// The bar shows the value from before this step's Lerp. With a deltaTime of 0.02, each
		// step closes 4% of the gap to the target.
		powerBar.fillAmount = powerIndex / 100;
		powerIndex = Mathf.Lerp (powerIndex, targetPowerIndex, Time.deltaTime * 2);

		if (Input.GetKeyDown(KeyCode.Space)) {

			carRigidbody.AddForce(0, 250000, 200000);

		}

		//Flip Hareketleri 
		
		if (flipFlag) {

			// Crossing 1.6 counts one flip in the current direction and clears the sum. With no
			// direction set, the sum stays above the threshold.
			if (deltaValue > 1.6f) {

				if (flipDirection == 1) {
					flipF++;
					deltaValue = 0;
				}else if (flipDirection == 2) {
					flipB++;
					deltaValue = 0;
				}
				Debug.Log ("Ön : " + flipF + " Arka: " + flipB);
			}
			// The sum grows after the check, so a flip is counted on the step after the threshold
			// is crossed.
			deltaValue += Math.Abs( transform.rotation.x - lastKnownRotation);
			lastKnownRotation = transform.rotation.x;
		}
		//Flip Hareketleri SON



		distanceLeft = posZFinish - transform.position.z;
		if (distanceLeft < 0) {
			distanceLeft = 0;
		}
		int deltaLeft = (int)distanceLeft;
		distanceText.text = deltaLeft.ToString() + " metre";

		// In the air, E sets the x angular velocity directly. Switching over from direction 2
		// clears deltaValue, so rotation made the other way does not count. On the ground, E
		// applies a relative torque of 3000 instead.
		if (Input.GetKey(KeyCode.E) && flipFlag) {
			if (flipDirection == 2) {
				deltaValue = 0;
			}
			flipDirection = 1;
			carRigidbody.angularVelocity = new Vector3(flipPower, carRigidbody.angularVelocity.y, carRigidbody.angularVelocity.z);
		} else if (Input.GetKey(KeyCode.E)) {
			GetComponent<ConstantForce>().relativeTorque = new Vector3(3000f, 0f, 0f);
		}

		if (Input.GetKey(KeyCode.Q) && flipFlag) {
			if (flipDirection == 1) {
				deltaValue = 0;
			}
			flipDirection = 2;
			carRigidbody.angularVelocity = new Vector3(-flipPower, carRigidbody.angularVelocity.y, carRigidbody.angularVelocity.z);
		} else if (Input.GetKey(KeyCode.Q)) {
			GetComponent<ConstantForce>().relativeTorque = new Vector3(-3000f, 0f, 0f);
		}

		if (!Input.GetKey(KeyCode.Q) && !Input.GetKey(KeyCode.E)) {
			GetComponent<ConstantForce>().relativeTorque = Vector3.zero;
		}

		// Pinning x to zero keeps the car on a single lane along Z.
		transform.position = new Vector3(0f, transform.position.y, transform.position.z);


		// pass the input to the car!
		var xMove = Input.GetAxis("Vertical");
		var yMove = Input.GetAxis("Horizontal");

		// Button flags override the Horizontal axis, and BackFlag wins when both are set because
		// it is checked second.
		if (ForwardFlag) {
			yMove = 1f;
		}

		if (BackFlag) {
			yMove = -1f;
		} 


		//Flip Hareketleri 
		/* 
		 * THIS IS FOR BUTTONS
		 * */

		if (BackFlipFlag  && flipFlag) {
			if (flipDirection == 1) {
				deltaValue = 0;
			}
			flipDirection = 2;
			carRigidbody.angularVelocity = new Vector3(-flipPower, carRigidbody.angularVelocity.y, carRigidbody.angularVelocity.z);
		} else if (BackFlipFlag) {
			// Button torques are 1000, lower than the 3000 used for keys.
			GetComponent<ConstantForce>().relativeTorque = new Vector3(-1000f, 0f, 0f); 
		}

		if (ForwardFlipFlag && flipFlag) {
			if (flipDirection == 2) {
				deltaValue = 0;
			}
			flipDirection = 1;
			carRigidbody.angularVelocity = new Vector3(flipPower, carRigidbody.angularVelocity.y, carRigidbody.angularVelocity.z); 
		} else if (ForwardFlipFlag) {
			GetComponent<ConstantForce>().relativeTorque = new Vector3(1000f, 0, 0); 
		}

		// Torque is cleared only when no flip button and neither key is held.
		if (!BackFlipFlag && !ForwardFlipFlag && !Input.GetKey(KeyCode.Q) && !Input.GetKey(KeyCode.E)) {
			GetComponent<ConstantForce>().relativeTorque = Vector3.zero; 
		}
	

		/* 
		 * THIS IS FOR BUTTONS
		 * */


		var jumpMove = Input.GetAxis("Jump");
		// yMove is passed as both the second and the third argument.
		controller.Move (xMove, yMove, yMove, jumpMove);
	}
}
