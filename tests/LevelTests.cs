/*
 * Plays level scenes in the test engine and checks the car, the HUD, jumps, flips, pickups, power,
 * checkpoints, the end panels, pause and the moving level objects. Do steps press on-screen
 * buttons and keys, make colliders touch or leave, and advance time. The tests then read the Car's
 * Rigidbody, the Driver's fields and the saved PlayerPrefs. Car choice, upgrades and looks come
 * from the keys the garage writes, so they are set before Open.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 16-26: playing a level.</summary>
public class LevelTests : Play
{
	static Rigidbody Body
	{
		get { return Find("Car").GetComponent<Rigidbody>(); }
	}

	/// <summary>The value Text of a victory panel row (Time, Flips, Reward).</summary>
	static string Row(string name)
	{
		return Find(name).transform.GetChild(1).GetComponent<Text>().text;
	}

	static bool Star(int s)
	{
		return Find("Result").transform.GetChild(s).GetChild(0).gameObject.activeSelf;
	}

	[Fact]
	public void Start_SpawnsTheSavedCarWithItsUpgradesLooksAndHud()
	{
		PlayerPrefs.SetInt("CurrentCar", 1);
		PlayerPrefs.SetInt("Car1P1", 1);
		PlayerPrefs.SetInt("Car1U1", 2);
		Open("Level1");

		// Car 1 with its first upgrade at 1 spawns with mass 1100 and torque 2000. Car1U1 = 2
		// gives the third material, named Car2/Mat3 because names count cars and materials from 1.
		Assert.Equal(1100, Body.mass);
		Assert.Equal(2000, Find("Car").GetComponent<CarController>().m_FullTorqueOverAllWheels);
		Assert.Equal("Car2/Mat3", Find("Body").GetComponent<Renderer>().material.name);
		Assert.StartsWith("00:19:9", TextOf("TimerText"));
		Assert.Equal("100 metre", TextOf("DistanceText"));
		Assert.Equal("0", TextOf("CoinText"));
		Assert.Contains("analytics: LogScreen Level1", output.ToString());

		Do("down Forward", "wait 3");
		Assert.InRange(Find("Camera").transform.position.z, 1, CarAt.z);
	}

	[Theory]
	[InlineData("Level1", "00:19:")]
	[InlineData("Level2", "00:29:")]
	public void Start_TimerIsTheScenesTimeOr20WhenUnset(string level, string shown)
	{
		Open(level);
		Assert.StartsWith(shown, TextOf("TimerText"));
	}

	[Fact]
	public void Drive_MovesAlongZ_BackWinsAndTimeAndPowerRunDown()
	{
		Open("Level1");
		Do("down Forward", "wait 2");
		float z = CarAt.z;
		// Worked through: after 2 s of Forward the car is near z 3. The distance shown falls from
		// 100 to 96 or 97, the 20 s timer reads 00:17:9x, and power has run down about 1 per
		// second to 98.
		Assert.InRange(z, 2.5f, 3.5f);
		Assert.InRange(int.Parse(TextOf("DistanceText").Split(' ')[0]), 96, 97);
		Assert.StartsWith("00:17:9", TextOf("TimerText"));
		Assert.InRange(Driver.targetPowerIndex, 97.9f, 98.1f);

		float v = Body.velocity.z;
		Do("down Back", "wait 1");
		// Holding Back along with Forward takes about 1.5 off the forward speed in one second.
		Assert.InRange(Body.velocity.z, v - 1.6f, v - 1.4f);
		Do("up Forward", "up Back", "key RightArrow", "wait 1");
		Assert.InRange(Body.velocity.z, v - 0.1f, v + 0.1f);
	}

	[Fact]
	public void Drive_TopSpeedHoldsAndTheHandbrakeStopsWithoutReversing()
	{
		Open("Level1");
		Body.velocity = new Vector3(0, 0, 200);
		Do("wait 0.02");
		// 200 is above the top speed of 500 km/h, which is 500 / 3.6 ≈ 138.89 m/s, so the speed is
		// cut to that after one step.
		Assert.Equal(500 / 3.6f, Body.velocity.z, 2);

		Body.velocity = new Vector3(0, 0, 1);
		Do("key Space", "wait 4");
		Assert.Equal(0, Body.velocity.z);
	}

	[Fact]
	public void Jump_PushesUpAndForwardThenWaitsThreeSeconds_SpaceAnyTime()
	{
		Open("Level1");
		// Level1 starts with the car counted as grounded, so Jump works without a touch step. A
		// jump adds 5 to the upward speed and 4 to the forward speed.
		Do("click Jump", "wait 0.02");
		Assert.Equal(5, Body.velocity.y, 3);
		Assert.Equal(4, Body.velocity.z, 3);

		// At 1.5 s into the 3 s wait, the timer image is about half full and a Jump click adds
		// nothing. Space jumps anyway, taking y from 5 to 10. At 3 s, Jump works again and y
		// reaches 15.
		Do("wait 1.5", "click Jump", "wait 0.02");
		Assert.InRange(Find("JumpTimerImage").GetComponent<Image>().fillAmount, 0.45f, 0.52f);
		Assert.Equal(5, Body.velocity.y, 3);
		Do("key Space", "wait 0.02", "keyup Space");
		Assert.Equal(10, Body.velocity.y, 3);

		Do("wait 1.5", "click Jump", "wait 0.02");
		Assert.Equal(15, Body.velocity.y, 3);
	}

	[Fact]
	public void Jump_WaitsItsThreeSecondsInASceneWithoutTheTimerImage()
	{
		// Engine.build is swapped to build the scene and then hide JumpTimerImage; the 3 s wait
		// must still hold without that image.
		Engine.build = scene => { Scenes.Build(scene); Find("JumpTimerImage").SetActive(false); };
		Open("Level1");
		Do("click Jump", "wait 3.1", "click Jump", "wait 0.02");
		Assert.Equal(10, Body.velocity.y, 3);
	}

	[Fact]
	public void Jump_DoesNothingInTheAir()
	{
		Open("Level1");
		Do("touch Controller Ground", "wait 0.02", "leave Controller Ground", "click Jump", "wait 0.02");
		Assert.Equal(0, Body.velocity.y);
	}

	[Fact]
	public void Flips_CountFullTurnsInTheAir_AndTiltOnTheGround()
	{
		Open("Level1");
		Do("touch Controller Ground", "down FrontFlip", "wait 0.02");
		// On the ground, FrontFlip sets a relative torque of 1000 on the ConstantForce, while the
		// body's angular velocity stays 0.
		Assert.Equal(1000, Find("Car").GetComponent<ConstantForce>().relativeTorque.x);
		Assert.Equal(0, Body.angularVelocity.x);

		Do("up FrontFlip", "leave Controller Ground", "key E", "wait 3", "keyup E");
		// Three seconds of E in the air count one full forward turn. flipFlag stays set until the
		// car touches Ground again.
		Assert.Equal(1, Driver.flipF);
		Assert.True(Driver.flipFlag);
		Do("touch Controller Ground", "wait 0.02");
		Assert.False(Driver.flipFlag);

		Open("Level1");
		Do("touch Controller Ground", "wait 0.02", "leave Controller Ground", "down BackFlip", "wait 3");
		Assert.Equal(new[] { 0, 1 }, new[] { Driver.flipF, Driver.flipB });
	}

	[Fact]
	public void Flips_SwitchingDirectionDropsThePartialTurn()
	{
		Open("Level1");
		Do("touch Controller Ground", "wait 0.02", "leave Controller Ground");
		Do("key E", "wait 1.5", "keyup E", "key Q", "wait 2");
		Assert.Equal(new[] { 0, 0 }, new[] { Driver.flipF, Driver.flipB });
	}

	[Fact]
	public void Pickups_ACoinPaysOne_PowerPaysTenAndRaisesPower()
	{
		Open("Level1");
		Do("touch Roof Coin1", "wait 0.04");
		Assert.Equal("1", TextOf("CoinText"));
		Assert.False(Shown("Coin1"));

		Driver.PowerDown(50);
		Do("touch Roof Power", "wait 0.04");
		Assert.Equal("11", TextOf("CoinText"));
		Assert.False(Shown("Power"));
		// Worked through: power starts near 100 and PowerDown(50) brings it near 50. The pickup
		// adds 20, and the drain over the frames run leaves it just under 70.
		Assert.InRange(Driver.targetPowerIndex, 69.8f, 70);
	}

	[Fact]
	public void Power_IsCappedAt100_AndAtZeroTheGameIsLost()
	{
		Open("Level1");
		Driver.PowerUp(30);
		Assert.Equal(100, Driver.targetPowerIndex);

		Driver.PowerDown(150);
		Assert.Equal(0, Driver.targetPowerIndex);
		Do("wait 0.02");
		Assert.True(Shown("DefeatPanel"));
	}

	[Fact]
	public void Checkpoint_SavesPowerTimeAndPlaceOnce_AndDisappears()
	{
		Open("Level1");
		Do("down Forward", "wait 2", "up Forward", "touch Roof CheckPoint", "wait 0.02");
		Vector3 saved = CarAt;
		float time = Driver.timer;
		float power = Driver.powerIndex;
		Assert.False(Shown("CheckPoint"));
		Assert.True(Driver.checkPointExist);

		Do("wait 2", "touch Roof Ground", "wait 0.02");
		// After the crash, Click(this, false) is used. With a checkpoint saved, the car returns
		// there with the timer and power it had at the checkpoint.
		QuizTests.Click(this, false);
		Assert.Equal(saved.z, CarAt.z, 3);
		Assert.Equal(new[] { time, power, power }, new[] { Driver.timer, Driver.powerIndex, Driver.targetPowerIndex });
	}

	[Fact]
	public void Lose_ShowsTheDefeatPanelWithTimeAndFlips()
	{
		Open("Level1");
		// Crashing 1 s into the 20 s level and clicking false ends the game. Time scale is 0, the
		// car sound is muted, and the panel shows 00:18 and 0 flips.
		Do("wait 1", "touch Roof Ground", "wait 0.02");
		QuizTests.Click(this, false);

		Assert.True(Shown("DefeatPanel"));
		Assert.False(Shown("IngamePanel"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(Audio("Car").mute);
		Assert.Equal("SÜRE: 00:18", TextOf("DefeatTimeText"));
		Assert.Equal("TAKLA: 0", TextOf("DefeatFlipText"));
	}

	[Fact]
	public void Win_ShowsStarsAndRewardAndSavesThem()
	{
		Open("Level1");
		// Three coins and a finish in time give three stars and 90 gold. Coin becomes 90, Level1
		// stores 3, and Level, the highest finished level, becomes 1.
		Do("touch Roof Coin1", "touch Roof Coin2", "touch Roof Coin3", "wait 0.02", "touch Roof Finish", "wait 0.02");

		Assert.True(Shown("VictoryPanel"));
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(new[] { true, true, true }, new[] { Star(1), Star(2), Star(3) });
		Assert.Equal("SÜRE: 00:19", Row("Time"));
		Assert.Equal("TAKLA: 0", Row("Flips"));
		Assert.Equal("ALTIN: 90", Row("Reward"));
		Assert.Equal(new[] { 90, 3, 1 }, new[] { PlayerPrefs.GetInt("Coin"), PlayerPrefs.GetInt("Level1"), PlayerPrefs.GetInt("Level") });
	}

	[Theory]
	[InlineData("Level6", 6, 110)]
	[InlineData("Level11", 11, 140)]
	public void Win_RewardStartsAtTheLevelsTier(string level, int number, int reward)
	{
		PlayerPrefs.SetInt("Coin", 5);
		Open(level);
		Do("touch Roof Finish", "wait 0.02");
		Assert.Equal("ALTIN: " + reward, Row("Reward"));
		Assert.Equal(new[] { reward + 5, number, 2 }, new[] { PlayerPrefs.GetInt("Coin"), PlayerPrefs.GetInt("Level"), PlayerPrefs.GetInt(level) });
	}

	[Fact]
	public void Win_AfterACrashWithoutCoinsOrTime_GivesNoStarsAndKeepsTheHighestLevel()
	{
		PlayerPrefs.SetInt("Level", 5);
		PlayerPrefs.SetInt("Level1", 3);
		Open("Level1");
		// Clicking true lets play go on after the crash. Twenty more seconds run the timer out, so
		// the finish gives no stars and 40 gold. Level1's saved stars go from 3 to 0, and Level
		// stays 5 because 1 is lower.
		Do("wait 3", "touch Roof Ground", "wait 0.02");
		QuizTests.Click(this, true);
		Do("leave Roof Ground", "wait 20", "touch Roof Finish", "wait 0.02");

		Assert.Equal(new[] { false, false, false }, new[] { Star(1), Star(2), Star(3) });
		Assert.Equal("ALTIN: 40", Row("Reward"));
		Assert.Equal(new[] { 0, 5 }, new[] { PlayerPrefs.GetInt("Level1"), PlayerPrefs.GetInt("Level") });
	}

	[Fact]
	public void Pause_StopsAndResumes_RestartNextAndMenuLoad()
	{
		Open("Level1");
		Do("click Pause");
		Assert.Equal(0, Time.timeScale);
		// Pause shows the panel's Image and fires the animator's Open trigger. With time scale 0,
		// the timer text does not change over a one-second wait.
		Assert.True(Find("PausePanel").GetComponent<Image>().enabled);
		Assert.Equal("Open", Find("PausePanel").GetComponent<Animator>().lastTrigger);
		Assert.False(Shown("IngamePanel"));
		Assert.True(Audio("Car").mute);
		string time = TextOf("TimerText");
		Do("wait 1");
		Assert.Equal(time, TextOf("TimerText"));

		Do("click Resume");
		Assert.Equal(1, Time.timeScale);
		Assert.False(Find("PausePanel").GetComponent<Image>().enabled);
		Assert.True(Shown("IngamePanel"));
		Assert.False(Audio("Car").mute);

		Do("down Forward", "wait 1", "click Restart", "wait 0.02");
		Assert.Equal(0, CarAt.z);
		Do("touch Roof Finish", "wait 0.02", "click Next", "wait 0.02");
		Assert.Equal("Level2", Application.loadedLevelName);
		Do("click Menu", "wait 0.02");
		Assert.Equal("LevelScene", Application.loadedLevelName);
	}

	[Fact]
	public void LevelObjects_RocksJumpBlockWindAndTurnScriptMove()
	{
		Open("Level1");
		Do("wait 1.9");
		Assert.InRange(Find("Rock").transform.position.y, 3.8f, 4);
		Do("wait 1");
		Assert.InRange(Find("Rock").transform.position.y, 1.5f, 2.5f);

		Do("touch Controller JumpTrigger", "wait 0.3");
		Assert.InRange(Find("JumpBlock").transform.position.y, 0.5f, 10);
		Do("wait 5");
		Assert.Equal(0, Find("JumpBlock").transform.position.y, 3);

		Do("touch Controller Wind", "wait 1");
		Assert.InRange(Body.velocity.z, -1.1f, -0.9f);

		Open("Garage");
		Do("wait 1");
		Assert.InRange(Find("Platform1").transform.eulerAngles.y, 29, 32);
	}

	[Theory]
	[InlineData("WindForward", 0, 4)]
	[InlineData("WindUp", 4, 0)]
	public void LevelObjects_TheOtherWindZonesPushForwardOrUp(string zone, float up, float forward)
	{
		Open("Level1");
		Do("touch Controller " + zone, "wait 1.04");
		Assert.Equal(up, Body.velocity.y, 1);
		Assert.Equal(forward, Body.velocity.z, 1);
	}

	[Theory]
	[InlineData(3, 2, 1, 1900, 500, 3.4f)]
	[InlineData(4, 3, 3, 2750, 650, 3.7f)]
	public void ModifyCheck_GivesEachCarItsStatsAndLooks(int car, int p1, int p2, float torque, float topSpeed, float flipPower)
	{
		PlayerPrefs.SetInt("CurrentCar", car);
		PlayerPrefs.SetInt("Car" + car + "P1", p1);
		PlayerPrefs.SetInt("Car" + car + "P2", p2);
		PlayerPrefs.SetInt("Car" + car + "U3", 1);
		Open("Level1");

		CarController controller = Find("Car").GetComponent<CarController>();
		Assert.Equal(new[] { torque, topSpeed, flipPower }, new[] { controller.m_FullTorqueOverAllWheels, controller.m_Topspeed, Driver.flipPower });
		Assert.Equal("Car" + (car + 1) + "/Mat1", Find("Body").GetComponent<Renderer>().material.name);
		Assert.True(Shown("Rims2"));
		Assert.False(Shown("Rims1"));
	}
}
