using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The stand-in engine's state is global, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh game on the example host's scenes and plays it with the host's commands;
/// what the host and the analytics print lands in output.
/// </summary>
public abstract class Play
{
	protected readonly StringWriter output = new StringWriter();

	protected Play()
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Console.SetOut(output);
		Engine.Reset();
		Engine.scenes = Scenes.names;
		Engine.build = Scenes.Build;
	}

	/// <summary>Loads a scene as the game's own loads do, and runs its first frame.</summary>
	protected void Open(string scene)
	{
		Engine.Load(Array.IndexOf(Scenes.names, scene));
		Do("wait 0.02");
	}

	/// <summary>
	/// Clicks a button that opens a scene behind the mask: the overlay shows at once, and the load
	/// comes within a frame after the delay, not before.
	/// </summary>
	protected void OpensBehindTheMask(string scene, string button, double delay, string next)
	{
		Open(scene);
		Do("click " + button);
		Assert.True(Shown("Overlay"));
		Do("wait " + (delay - 0.02));
		Assert.Equal(scene, Application.loadedLevelName);
		Do("wait 0.04");
		Assert.Equal(next, Application.loadedLevelName);
	}

	public void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			Host.Execute(command, output);
		}
	}

	protected static GameObject Find(string name)
	{
		return GameObject.Find(name);
	}

	protected static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	protected static string TextOf(string name)
	{
		return Find(name).GetComponent<Text>().text;
	}

	/// <summary>The text of a button's child 0.</summary>
	protected static string Label(string name)
	{
		return Find(name).transform.GetChild(0).GetComponent<Text>().text;
	}

	protected static bool Enabled(string name)
	{
		return Find(name).GetComponent<Selectable>().interactable;
	}

	protected static AudioSource Audio(string name)
	{
		return Find(name).GetComponent<AudioSource>();
	}

	protected static CarUserControl Driver
	{
		get { return Find("Car").GetComponent<CarUserControl>(); }
	}

	protected static Vector3 CarAt
	{
		get { return Find("Car").transform.position; }
	}
}
