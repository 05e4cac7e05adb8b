// A plain stand-in for the Unity engine, written from what the game's scripts call: the Animator
// with states and animation events, sound, sprites and UI, as state only: nothing is heard or drawn.
// Not Unity's own code.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class SpriteRenderer : Component
	{
		public Sprite sprite;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool playOnAwake = true;
		public bool isPlaying { get; private set; }
		// host: the last clip played with PlayOneShot.
		public AudioClip lastOneShot { get; private set; }

		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { lastOneShot = clip; }

		internal override void OnEngineEnable() { if (playOnAwake) Play(); }
		internal override void OnEngineDisable() { Stop(); }
	}

	public class Animator : Behaviour
	{
		// host: an animation state; each event sends its method to the object when the state passes its time.
		public class State
		{
			public string name;
			public float length = 1;
			public bool loop = true;
			public (float time, string method)[] events = new (float, string)[0];
		}

		// host: the states the object's controller holds, the first being the default one.
		public List<State> states = new List<State>();
		State current;
		float time;

		// host: the name of the state playing.
		public string state { get { return current == null ? null : current.name; } }

		public void Play(string stateName)
		{
			var next = states.FirstOrDefault(s => s.name == stateName);
			if (next == null || next == current)
				return;
			current = next;
			time = 0;
		}

		internal override void OnEngineEnable()
		{
			current = states.FirstOrDefault();
			time = 0;
		}

		internal void Advance(float dt)
		{
			if (current == null || dt <= 0)
				return;
			var playing = current;
			float from = time;
			time += dt;
			foreach (var e in playing.events)
				if (from < e.time && e.time <= time && current == playing && enabled && gameObject.activeInHierarchy)
					gameObject.SendMessage(e.method);
			if (current == playing && time >= playing.length)
				time = playing.loop ? time - playing.length : playing.length;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public void SetNativeSize() { }
	}

	public class VerticalLayoutGroup : Behaviour { }

	public class ContentSizeFitter : Behaviour { }

	public class ToggleGroup : Behaviour { }
}
