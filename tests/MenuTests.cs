/*
 * Checks the game from its first scene: the splash clip and the menu load after it, the defaults
 * set on a first start, the settings kept on later starts, the sound and music toggles, and the
 * mask that covers scene changes.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 1-5: the splash and the menu.</summary>
public class MenuTests : Play
{
	[Fact]
	public void Intro_PlaysTheClipThreeTimesThenLoadsTheMenu()
	{
		Host.Start();
		bool[] playing = new bool[6];
		// The waits add up to 0.08, 0.12, 0.42, 0.62, 0.82 and 0.92 s. The clip is off before its
		// first play and between plays, and on during each of its three plays.
		string[] steps = { "wait 0.08", "wait 0.04", "wait 0.3", "wait 0.2", "wait 0.2", "wait 0.1" };
		for (int i = 0; i < steps.Length; i++)
		{
			Do(steps[i]);
			playing[i] = Audio("Splash").isPlaying;
		}
		Assert.Equal(new[] { false, true, false, true, false, true }, playing);

		// At 2.28 s the splash is still loaded; by 2.32 s scene 1 is.
		Do("wait 1.36");
		Assert.Equal("Splash", Application.loadedLevelName);
		Do("wait 0.04");
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void FirstStart_TurnsSoundAndMusicOnAndShowsTheSavedCar()
	{
		PlayerPrefs.SetInt("CurrentCar", 2);
		PlayerPrefs.SetInt("MusicType", 1);
		Host.Start();
		Do("wait 2.4");

		// With First unset, the start stores 1 for First, Sound and Music. CurrentCar 2 shows
		// MenuCar3, and MusicType 1 plays Music2, so both names count from 1.
		Assert.Equal(new[] { 1, 1, 1 }, new[] { PlayerPrefs.GetInt("First"), PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("Music") });
		Assert.True(Shown("MenuCar3"));
		Assert.False(Shown("MenuCar1"));
		Assert.Contains("analytics: StartSession\nanalytics: LogScreen Menu", output.ToString().Replace("\r", ""));
		Assert.Equal("Music2", Audio("MusicManager").clip.name);
		Assert.True(Audio("MusicManager").isPlaying);
	}

	[Fact]
	public void LaterStart_KeepsTheSavedSettings()
	{
		PlayerPrefs.SetInt("First", 1);
		Open("Menu");

		// With First already at 1, nothing is reset: the unset Sound reads 0, its button's first
		// child is shown, and no music plays.
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.True(Find("SoundButton").transform.GetChild(0).gameObject.activeSelf);
		Assert.False(Audio("MusicManager").isPlaying);
	}

	[Fact]
	public void SoundToggle_FlipsTheSettingAndSilencesEffects()
	{
		Open("Menu");
		Do("click SoundButton", "wait 0.4");

		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.True(Find("SoundButton").transform.GetChild(0).gameObject.activeSelf);
		Do("click Play");
		Assert.False(Audio("OtherSounds").isPlaying);

		Do("click SoundButton");
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.False(Find("SoundButton").transform.GetChild(0).gameObject.activeSelf);
	}

	[Fact]
	public void MusicToggle_StopsTheMusicAndStartsItAgain()
	{
		Open("Menu");
		Do("click MusicButton", "wait 0.02");

		Assert.Equal(0, PlayerPrefs.GetInt("Music"));
		Assert.True(Find("MusicButton").transform.GetChild(0).gameObject.activeSelf);
		Assert.False(Audio("MusicManager").isPlaying);

		Do("click MusicButton", "wait 0.02");
		Assert.False(Find("MusicButton").transform.GetChild(0).gameObject.activeSelf);
		Assert.True(Audio("MusicManager").isPlaying);
	}

	[Fact]
	public void OpenScreen_ShowsTheMaskAndLoadsAfterEightTenths()
	{
		OpensBehindTheMask("Menu", "Garage", 0.8, "Garage");
	}
}
