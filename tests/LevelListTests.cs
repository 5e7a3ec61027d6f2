/*
 * Checks the LevelScene list. Saved progress decides the stars shown and which buttons open.
 * Arrows, Space and swipes move the panel between two pages, the music toggles rewrite MusicType,
 * and buttons load scenes behind the mask. Stars and Level find a button under InnerPanel by its
 * one-based level number.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 6-9: the level list.</summary>
public class LevelListTests : Play
{
	static bool[] Stars(int level)
	{
		Transform holders = Find("InnerPanel").transform.GetChild(level - 1).GetChild(0);
		bool[] on = new bool[3];
		for (int s = 0; s < 3; s++)
		{
			// A star counts as lit only when its holder, the button's first child, is active and
			// the star's own first child is active as well.
			on[s] = holders.gameObject.activeSelf && holders.GetChild(s).GetChild(0).gameObject.activeSelf;
		}
		return on;
	}

	static Transform Level(int level)
	{
		return Find("InnerPanel").transform.GetChild(level - 1);
	}

	[Fact]
	public void Progress_ShowsSavedStarsOpensTheNextAndLocksTheRest()
	{
		// Level = 4, with stars saved for levels 1 to 3. Level 4 shows none, level 5 is open with
		// no lock child, and level 6 is locked.
		PlayerPrefs.SetInt("Level", 4);
		PlayerPrefs.SetInt("Level1", 1);
		PlayerPrefs.SetInt("Level2", 2);
		PlayerPrefs.SetInt("Level3", 3);
		Open("LevelScene");

		Assert.Equal(new[] { true, false, false }, Stars(1));
		Assert.Equal(new[] { true, true, false }, Stars(2));
		Assert.Equal(new[] { true, true, true }, Stars(3));
		Assert.Equal(new[] { false, false, false }, Stars(4));
		Assert.Equal(new[] { false, false, false }, Stars(5));
		Assert.True(Level(5).GetComponent<Button>().interactable);
		Assert.Equal(1, Level(5).childCount);

		Assert.False(Level(6).GetComponent<Button>().interactable);
		Assert.Equal("Lock", Level(6).GetChild(1).name);
		Assert.True(Level(6).GetChild(1).gameObject.activeSelf);
		Do("click Level6");
		// The blocked click shows up in the captured output.
		Assert.Contains("Level6 is not interactable", output.ToString());
	}

	[Fact]
	public void Pages_ArrowsSpaceAndLongSwipesSwitchPages()
	{
		Open("LevelScene");
		RectTransform panel = (RectTransform)Find("InnerPanel").transform;
		Do("wait 2");
		// The panel's x is 457 on the first page and −457 on the second. Left's first child is
		// active on the first page, and Right's on the second.
		Assert.Equal(457, panel.anchoredPosition.x, 0);
		Assert.True(Find("Left").transform.GetChild(0).gameObject.activeSelf);
		Assert.False(Find("Right").transform.GetChild(0).gameObject.activeSelf);

		Do("click Right", "wait 2");
		Assert.Equal(-457, panel.anchoredPosition.x, 0);
		Assert.False(Find("Left").transform.GetChild(0).gameObject.activeSelf);
		Assert.True(Find("Right").transform.GetChild(0).gameObject.activeSelf);

		Do("key Space", "wait 0.02", "keyup Space", "wait 2");
		Assert.Equal(457, panel.anchoredPosition.x, 0);

		Do("swipe 700 550", "wait 0.1");
		Assert.Equal(1, Find("LevelSceneController").GetComponent<LevelSceneController>().positionIndex);
		Do("swipe 700 450", "wait 2");
		Assert.Equal(-457, panel.anchoredPosition.x, 0);
		Do("swipe 300 600", "click Right", "wait 2");
		Assert.Equal(457, panel.anchoredPosition.x, 0);
	}

	[Fact]
	public void MusicChoice_ShowsTheSavedTypeAndSwitchesTheClip()
	{
		PlayerPrefs.SetInt("Music", 1);
		// MusicType counts from 0: a value of 2 turns on Music3, and clicking Music1 stores 0 and
		// plays the clip of that name.
		PlayerPrefs.SetInt("MusicType", 2);
		Open("LevelScene");
		Assert.True(Find("Music3").GetComponent<Toggle>().isOn);

		Do("click Music1");
		Assert.Equal(0, PlayerPrefs.GetInt("MusicType"));
		Assert.True(Find("Music1").GetComponent<Toggle>().isOn);
		Assert.False(Find("Music3").GetComponent<Toggle>().isOn);
		Assert.Equal("Music1", Audio("MusicManager").clip.name);
		Assert.True(Audio("MusicManager").isPlaying);
	}

	[Fact]
	public void OpenLevel_LoadsItBehindTheMaskAfterASecond_AndBackOpensTheMenu()
	{
		OpensBehindTheMask("LevelScene", "Level1", 1, "Level1");
		OpensBehindTheMask("LevelScene", "Back", 1, "Menu");
	}
}
