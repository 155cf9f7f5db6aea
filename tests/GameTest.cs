using System;
using System.IO;
using UnityEngine;

/// <summary>Each test starts the game anew through the example's host, with empty PlayerPrefs and the console captured.</summary>
public abstract class GameTest : IDisposable
{
	readonly StringWriter console = new StringWriter();
	readonly TextWriter original = Console.Out;

	protected GameTest()
	{
		Console.SetOut(console);
		PlayerPrefs.DeleteAll();
		Host.Start();
	}

	public void Dispose() => Console.SetOut(original);

	protected string Output => console.ToString();

	protected static string Run(params string[] commands)
	{
		string status = null;
		foreach (string command in commands)
			status = Host.Run(command);
		return status;
	}

	/// <summary>Opens level index from the level list and, if asked, starts driving.</summary>
	protected static string Play(int level, bool start = true)
	{
		PlayerPrefs.SetInt("UNLOCKLEVELS", Math.Max(level, PlayerPrefs.GetInt("UNLOCKLEVELS")));
		Run("click Mode1", "level " + level, "wait 0.3");
		return start ? Run("click startorskip") : Host.Status();
	}

	protected static T Find<T>() where T : class => UnityEngine.Object.FindObjectOfType<T>();
	protected static GameObject Tagged(string tag) => GameObject.FindGameObjectWithTag(tag);
	protected static GameObject Bus => Tagged("Player");
	protected static NewLevelDesignG Driver => Find<NewLevelDesignG>();
	protected static float Fuel => Driver.fuelShow.value;
	protected static string Panel(string status) => status.Split(' ')[1];
}
