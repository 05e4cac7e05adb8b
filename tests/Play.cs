using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the program as a player would, with saved values of its own, and runs its commands.
public static class Play
{
	public static void Start(params (string key, int value)[] saved)
	{
		PlayerPrefs.file = Path.Combine(Path.GetTempPath(), "game-tests-prefs.txt");
		PlayerPrefs.DeleteAll();
		foreach (var (key, value) in saved)
			PlayerPrefs.SetInt(key, value);
		Random.InitState(1);
		Scenes.Start();
	}

	public static string Do(params string[] commands)
	{
		return string.Concat(commands.Select(Program.Execute));
	}
}
