/*
 * Checks behaviour that spans scenes: sound effects and music that follow the Sound and Music
 * settings, and objects that outlive scene loads as single instances. Each test either opens a
 * scene or builds objects by hand, then advances time with Do steps or Engine.Run and asserts on
 * audio sources, found objects and transforms.
 */
using UnityEngine;
using Xunit;

/// <summary>Jobs 27-28: sound and music in every scene, and the objects that are kept.</summary>
public class EverywhereTests : Play
{
	/// <summary>
	/// An empty subclass, so the singleton test gets its own type and its own static instance,
	/// apart from any mask the scenes hold.
	/// </summary>
	public class TestMask : SingletonMask<TestMask>
	{
	}

	[Fact]
	public void SoundAndMusic_FollowTheSettingsAndTheScene()
	{
		PlayerPrefs.SetInt("Sound", 1);
		PlayerPrefs.SetInt("Music", 1);
		Open("Level1");
		Do("wait 3");
		Assert.InRange(Audio("MusicManager").volume, 0.2f, 0.25f);

		Do("touch Roof Coin1", "wait 0.02");
		Assert.Equal("Coin", Audio("SM").clip.name);
		Assert.True(Audio("SM").isPlaying);

		PlayerPrefs.SetInt("Sound", 0);
		PlayerPrefs.SetInt("Music", 0);
		Audio("SM").Stop();
		Do("wait 0.02", "touch Roof Coin2", "wait 0.02");
		Assert.False(Audio("SM").isPlaying);
		Assert.False(Audio("MusicManager").isPlaying);

		PlayerPrefs.SetInt("Music", 1);
		Application.LoadLevel("Menu");
		Do("wait 2");
		Assert.True(Audio("MusicManager").isPlaying);
		Assert.InRange(Audio("MusicManager").volume, 0.95f, 1f);
	}

	[Fact]
	public void KeptObjects_SMSurvivesLoadsAndACopyRemovesItself()
	{
		Open("Menu");
		SoundAndMusic first = Find("SM").GetComponent<SoundAndMusic>();
		Do("click Play", "wait 1.1");

		Assert.Equal("LevelScene", Application.loadedLevelName);
		Assert.Same(first, SoundAndMusic.instance);
		Assert.Single(Engine.Objects, o => o.name == "SM");
	}

	[Fact]
	public void KeptObjects_SingletonMaskKeepsTheFirstOfASubclass()
	{
		TestMask[] masks = new TestMask[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject go = new GameObject("Mask" + i);
			// The object stays inactive while isPersistant is set, so the component already sees
			// the flag when SetActive(true) starts it up.
			go.SetActive(false);
			masks[i] = go.AddComponent<TestMask>();
			masks[i].isPersistant = true;
			go.SetActive(true);
		}

		Assert.Same(masks[0], TestMask.instance);
		// Unity objects convert to bool; the second copy is expected to have destroyed itself, so
		// it gives false.
		Assert.True(masks[0]);
		Assert.False(masks[1]);
	}

	[Fact]
	public void KeptObjects_MaskOpensItsOverlay()
	{
		Open("Menu");
		Find("Mask").GetComponent<MaskController>().OpenMask();
		Assert.True(Shown("Overlay"));
	}

	[Fact]
	public void KeptObjects_GarageMovementSlidesThenSnapsBack()
	{
		GameObject go = new GameObject("Slider");
		go.SetActive(false);
		GarageMovement movement = go.AddComponent<GarageMovement>();
		movement.middlePos = new Vector3(0, 0, 5);
		movement.lastPos = new Vector3(0, 0, 10);
		movement.speed = 10;
		movement.movementIndex = 1;
		go.SetActive(true);

		// Worked through: at speed 10, one second could cover 10 units, but index 1 stops at
		// middlePos z 5. Index 2 then moves 0.4 × 10 = 4 toward lastPos, reaching z 9. The next
		// 0.2 s reaches 10, and the test expects the slider back at z 0 with the index reset to 0.
		Engine.Run(1);
		Assert.Equal(5, go.transform.position.z, 3);
		movement.movementIndex = 2;
		Engine.Run(0.4f);
		Assert.Equal(9, go.transform.position.z, 3);
		Engine.Run(0.2f);
		Assert.Equal(0, movement.movementIndex);
		Assert.Equal(0, go.transform.position.z, 3);
	}
}
