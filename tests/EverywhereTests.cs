using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EverywhereTests
{
	// Job 28: SM survives scene loads and a second copy removes itself.
	[Fact]
	public void KeptObjects_SMSurvivesALoadAndTheSecondCopyGoes()
	{
		Engine.Reset();
		Engine.scenes = new[] { "A", "B" };
		Engine.build = name => new GameObject("SM").AddComponent<SoundAndMusic>().isPersistant = true;
		Engine.Load(0);
		SoundAndMusic first = GameObject.Find("SM").GetComponent<SoundAndMusic>();

		Application.LoadLevel("B");
		Engine.Frame();

		Assert.Equal("B", Application.loadedLevelName);
		Assert.Same(first, SoundAndMusic.instance);
		Assert.Single(Engine.Objects, o => o.name == "SM");
	}
}
