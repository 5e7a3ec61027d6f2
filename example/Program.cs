using System;
using System.Globalization;
using System.Threading;

/// <summary>
/// Starts the game at its splash screen and reads the player's commands, one a line, until the input
/// ends. The commands are listed in README.md.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
		Host.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			if (Console.IsInputRedirected)
			{
				Console.WriteLine("> " + line);
			}
			Host.Execute(line, Console.Out);
		}
	}
}
