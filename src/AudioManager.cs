using UnityEngine;

public class AudioManager : MonoBehaviour {

	public static AudioManager audioMan;
	public AudioSource source;
	// One track per map, indexed by Menu.mapIndex.
	public AudioClip[] bgAudio;
	public AudioClip[] effectAudio;

	void Awake () {
		// One AudioManager serves the whole game; the copy that comes with a reloaded Menu gives it
		// the menu music back and goes away.
		if(audioMan != null && audioMan != this)
		{
			if(audioMan.source.clip != source.clip)
			{
				audioMan.source.clip = source.clip;
				audioMan.source.Play();
			}
			Destroy(gameObject);
			return;
		}
		audioMan = this;
		DontDestroyOnLoad(gameObject);
	}
}
