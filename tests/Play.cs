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
		Restart();
	}

	// A new start of the program: saved values are read from the file again.
	public static void Restart()
	{
		PlayerPrefs.file = PlayerPrefs.file;
		Scenes.Start();
	}

	// The GamePlay scene on this map with this character; no monster comes unless quiet is false.
	public static void Game(int map, int player = 0, bool quiet = true, params (string, int)[] saved)
	{
		Start(saved.Append(("player", player)).ToArray());
		Do("click Menu.SelectMap " + map, "click Menu.PlayGame");
		if (quiet)
			Find<MonsterGenerate>().CancelInvoke("GenMonster");
	}

	public static string Do(params string[] commands)
	{
		return string.Concat(commands.Select(Program.Execute));
	}

	public static T Find<T>() where T : class
	{
		return Engine.ActiveObjects.Select(g => g.GetComponent<T>()).First(c => c != null);
	}

	public static Transform Hero { get { return PlayerController.playerControl.transform; } }
	public static ObjectPooling Pool { get { return ObjectPooling.pooledObj; } }
	public static string LastSound { get { return AudioManager.audioMan.source.lastOneShot.name; } }

	// Takes a pooled object out at a place, again until its animator plays that state (its kind).
	public static GameObject Enable(GameObject go, string state, float x, float y)
	{
		do
		{
			go.SetActive(false);
			go.transform.position = new Vector3(x, y, 0);
			go.SetActive(true);
		} while (go.GetComponent<Animator>().state != state);
		return go;
	}
}
