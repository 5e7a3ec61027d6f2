// Stand-in for the GoogleAnalyticsV3 analytics plug-in: not the plug-in. It sends nothing; it prints each
// call, so a run shows what the game would have logged.
using System;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
	public void StartSession()
	{
		Console.WriteLine("analytics: StartSession");
	}

	public void LogScreen(string title)
	{
		Console.WriteLine("analytics: LogScreen " + title);
	}
}
