/*
 * Drives the Garage scene with clicks and keys and checks the saved data the player ends up with.
 * PlayerPrefs keys set up each case: Coin, CurrentCar, CarN for owning car N, CarNPk for its
 * upgrade level k and CarNUk for its look option k, with N the zero-based car index. After each
 * action the tests read back labels, buttons and keys, and several then open Level1 to check that
 * the spawned car carries the choice.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 10-15: the garage.</summary>
public class GarageTests : Play
{
	[Fact]
	public void Browse_MovesBetweenCarsWithTheirLockStatsAndArrows()
	{
		PlayerPrefs.SetInt("Car1P1", 2);
		Open("Garage");
		Assert.True(Shown("LeftButton"));
		Assert.False(Shown("RightButton"));
		Assert.False(Shown("Lock"));

		// Holding LeftArrow for a whole second still moves only one car: the platforms sit at x
		// −10, and only car 1's platform turns.
		Do("key LeftArrow", "wait 1", "keyup LeftArrow");
		Assert.True(Shown("Lock"));
		Assert.Equal(-10, Find("Platforms").transform.position.x, 3);
		Assert.True(Find("Platform2").GetComponent<TurnScript>().enabled);
		Assert.False(Find("Platform1").GetComponent<TurnScript>().enabled);
		Assert.Equal("Hız: 100", TextOf("SpeedText"));
		Assert.Equal("Takla: 12", TextOf("FlipText"));
		Assert.InRange(Find("SpeedBar").GetComponent<UnityEngine.UI.Image>().fillAmount, 0.6f, 100 / 140f);

		// From car 1, three clicks reach the last car, where LeftButton hides. One RightArrow then
		// gives index 3, so the cars run from 0 to 4.
		Do("click LeftButton", "click LeftButton", "click LeftButton", "wait 0.02");
		Assert.False(Shown("LeftButton"));
		Assert.True(Shown("RightButton"));
		Do("key RightArrow", "wait 0.02");
		Assert.Equal(3, Find("GarageManager").GetComponent<GarageManager>().childIndex);
	}

	[Fact]
	public void Buy_UnlocksSelectsAndCharges_OnlyWhenCoinsCoverIt()
	{
		PlayerPrefs.SetInt("Coin", 500);
		Open("Garage");
		// Three clicks from car 0 reach car 3, priced at 650, which is more than the 500 coins, so
		// BuyButton is disabled. Two clicks back reach car 1, priced at 300.
		Do("click LeftButton", "click LeftButton", "click LeftButton", "wait 0.02");
		Assert.Equal("Satın Al:650", Label("BuyButton"));
		Assert.False(Enabled("BuyButton"));

		Do("click RightButton", "click RightButton", "wait 0.02");
		Assert.Equal("Satın Al:300", Label("BuyButton"));
		Do("click BuyButton", "wait 0.02");

		// 500 − 300 = 200 coins remain, and the single buy both owns car 1 and makes it current.
		Assert.Equal(new[] { 1, 1, 200 }, new[] { PlayerPrefs.GetInt("Car1"), PlayerPrefs.GetInt("CurrentCar"), PlayerPrefs.GetInt("Coin") });
		Assert.False(Shown("BuyButton"));
		Assert.False(Shown("Lock"));
		Assert.Equal("Kullanılıyor", Label("SelectButton"));
		Assert.Equal("200", TextOf("CoinText"));
	}

	[Fact]
	public void Select_MakesAnOwnedCarCurrent_AndLevelsSpawnIt()
	{
		PlayerPrefs.SetInt("Car2", 1);
		Open("Garage");
		Do("click LeftButton", "click LeftButton", "wait 0.02");
		Assert.Equal("Kullan", Label("SelectButton"));

		Do("click SelectButton");
		Assert.Equal(2, PlayerPrefs.GetInt("CurrentCar"));
		Assert.Equal("Kullanılıyor", Label("SelectButton"));
		Assert.False(Enabled("SelectButton"));

		Open("Level1");
		Assert.Equal(2, Find("Body").GetComponent<ModifyCheck>().carIndex);
	}

	[Fact]
	public void Upgrades_ChargeTheTablePrice_AndTheLevelCarGetsThem()
	{
		PlayerPrefs.SetInt("Coin", 1000);
		PlayerPrefs.SetInt("Car0P2", 1);
		Open("Garage");
		// Car0P1 is unset, so the first upgrade costs 100. After it, the next costs 200 and the
		// coins go from 1000 to 900.
		Assert.Equal("Yükselt:100", Label("Upgrade1"));

		Do("click Upgrade1", "wait 0.02");
		Assert.Equal(900, PlayerPrefs.GetInt("Coin"));
		Assert.Equal(1, PlayerPrefs.GetInt("Car0P1"));
		Assert.Equal("Yükselt:200", Label("Upgrade1"));
		Assert.Equal("Hız: 75", TextOf("SpeedText"));

		Open("Level1");
		CarController car = Find("Car").GetComponent<CarController>();
		// With Car0P1 and Car0P2 both at 1, the level car gets torque 1750, top speed 510 and flip
		// power 2.2.
		Assert.Equal(new[] { 1750f, 510f, 2.2f }, new[] { car.m_FullTorqueOverAllWheels, car.m_Topspeed, Driver.flipPower });
	}

	[Fact]
	public void Upgrades_LevelTwoBuysMax_AndAnUnaffordableOneIsDisabled()
	{
		PlayerPrefs.SetInt("Coin", 300);
		// Level 2 of upgrade 3 costs 300, exactly the coins held, so it stays enabled. Buying it
		// reaches the last level, 3, and leaves 0 coins, which also disables Upgrade1.
		PlayerPrefs.SetInt("Car0P3", 2);
		Open("Garage");
		Assert.True(Enabled("Upgrade3"));
		Assert.Equal("Yükselt:300", Label("Upgrade3"));

		Do("click Upgrade3", "wait 0.02");
		Assert.Equal(3, PlayerPrefs.GetInt("Car0P3"));
		Assert.Equal(0, PlayerPrefs.GetInt("Coin"));
		Assert.Equal("Max", Label("Upgrade3"));
		Assert.False(Enabled("Upgrade3"));
		Assert.False(Enabled("Upgrade1"));
	}

	[Fact]
	public void Looks_ChargeAnOptionOnce_ThenEquipItFree()
	{
		PlayerPrefs.SetInt("Coin", 500);
		// Car0U2 = 2 is the third option of look group 2: the level later shows Spoiler3. The
		// second look slot shows that option's sprite, while the unset first slot shows Temp.
		PlayerPrefs.SetInt("Car0U2", 2);
		Open("Garage");
		Do("click ExtraButton", "wait 0.02");
		Assert.Equal("Temp", Find("Look1").GetComponent<UnityEngine.UI.Image>().sprite.name);
		Assert.Equal("Store/Car1/U1/u2", Find("Look2").GetComponent<UnityEngine.UI.Image>().sprite.name);

		Do("click Look1");
		Assert.False(Shown("Overview"));
		Assert.Equal(new[] { "Kullanılıyor", "100", "200" }, new[] { Label("Use1"), Label("Use2"), Label("Use3") });
		Do("click Use2");
		Assert.Equal(400, PlayerPrefs.GetInt("Coin"));
		Assert.Equal("Car1/Mat2", Find("Car1").transform.GetChild(0).GetComponent<Renderer>().material.name);
		Assert.Equal(new[] { "Kullan", "Kullanılıyor" }, new[] { Label("Use1"), Label("Use2") });

		// Going back to option 1 and again to option 2 costs nothing. Car0U1 stores 1, the
		// zero-based index of Use2.
		Do("click Use1", "click Use2");
		Assert.Equal(400, PlayerPrefs.GetInt("Coin"));
		Assert.Equal(1, PlayerPrefs.GetInt("Car0U1"));
		Do("click Close");
		Assert.True(Shown("Overview"));
		Do("click Look2");
		Assert.Equal("Store/Car1/U1/u2", Find("Option3").GetComponent<UnityEngine.UI.Image>().sprite.name);
		Do("click PropertiesButton", "wait 0.02", "click ExtraButton", "wait 0.02");
		Assert.True(Shown("Overview"));

		Open("Level1");
		Assert.Equal("Car1/Mat2", Find("Body").GetComponent<Renderer>().material.name);
		Assert.True(Shown("Spoiler3"));
		Assert.False(Shown("Spoiler1"));
	}

	[Fact]
	public void Leave_BackReturnsToTheMenu_PlayOpensTheLevelListBehindTheMask()
	{
		OpensBehindTheMask("Garage", "Play", 0.2, "LevelScene");

		Open("Garage");
		Do("click Back", "wait 0.02");
		Assert.Equal("Menu", Application.loadedLevelName);
	}
}
