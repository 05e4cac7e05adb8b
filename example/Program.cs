// The start, doing the host's part in place of the Unity player: the scenes are built in code
// (Scenes.cs), and the player's commands come one a line on standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Scenes.Start builds and loads the first scene before any command is read; the loop ends when
	/// standard input runs out, writing each command's output as it goes.
	/// </summary>
	public static void Main()
	{
		Scenes.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
			Console.Write(Execute(line));
	}

	// Runs one command and returns what it prints.
	public static string Execute(string line)
	{
		var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float seconds = 0;
		// Only the last word is tried as a number, in invariant culture, and only when there are
		// at least two words: "wait 0.5" gives seconds 0.5 and timed true, while a lone "show" is
		// never timed.
		bool timed = words.Length > 1 && float.TryParse(words[words.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds);
		if (words.Length == 0)
			return "";
		if (words[0] == "show" && words.Length == 1)
			return Show();
		if (words[0] == "wait" && words.Length == 2 && timed)
		{
			// Engine.Run rounds to whole frames of 1/60 s, so 0.5 runs 30 frames and 0.001 runs
			// none.
			Engine.Run(seconds);
			return "";
		}
		if (words[0] == "key" && words.Length == 3 && timed && Enum.TryParse(words[1], out KeyCode key))
		{
			// Press makes the key newly down for the first frame only, and it stays held through
			// every frame Run steps; Release follows, so the key is up for the next command.
			Input.Press(key);
			Engine.Run(seconds);
			Input.Release(key);
			return "";
		}
		if (words[0] == "click" && (words.Length == 2 || words.Length == 3))
			return Click(words[1], words.Skip(2).Select(int.Parse).Cast<object>().ToArray());
		return "unknown command: " + line + "\n";
	}

	// A press on a UI control: the public method on the active component of that type, then a frame.
	static string Click(string target, object[] args)
	{
		var parts = target.Split('.');
		var type = typeof(Menu).Assembly.GetType(parts[0]);
		var method = type == null || parts.Length != 2 ? null : type.GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance);
		// The call goes to the first enabled component of that type on an active object, in the
		// order objects were created.
		var component = type == null ? null : Engine.ActiveObjects.Select(g => g.GetComponent(type) as Behaviour).FirstOrDefault(c => c != null && c.enabled);
		// Arguments are matched by count only, so a one-parameter method needs exactly one number
		// after the target.
		if (method == null || component == null || method.GetParameters().Length != args.Length)
			return "nothing to click: " + target + "\n";
		try
		{
			method.Invoke(component, args);
		}
		catch (TargetInvocationException e)
		{
			// An exception from the clicked method is only reported on standard error; the frame
			// below still runs.
			Console.Error.WriteLine(e.InnerException.GetType().Name + " in " + target + ": " + e.InnerException.Message);
		}
		// One frame follows the call, so whatever it set going, such as a queued scene load, has
		// happened before the next command.
		Engine.Step();
		return "";
	}

	static string Show()
	{
		var text = new StringBuilder("scene " + Engine.SceneName + ", time scale " + Time.timeScale.ToString(CultureInfo.InvariantCulture) + "\n");
		foreach (var go in Engine.ActiveObjects)
		{
			text.Append("  " + go.name + " " + go.transform.position);
			var label = go.GetComponent<Text>();
			if (label != null) text.Append(" text \"" + label.text + "\"");
			var image = go.GetComponent<Image>();
			if (image != null) text.Append(" image " + image.sprite);
			var sprite = go.GetComponent<SpriteRenderer>();
			if (sprite != null) text.Append(" sprite " + sprite.sprite);
			var anim = go.GetComponent<Animator>();
			if (anim != null) text.Append(" animator " + (anim.enabled ? anim.state : "off"));
			var audio = go.GetComponent<AudioSource>();
			if (audio != null) text.Append(" audio " + audio.clip + (audio.isPlaying ? " playing" : " stopped") + ", last one-shot " + audio.lastOneShot);
			text.Append("\n");
		}
		return text.ToString();
	}
}
