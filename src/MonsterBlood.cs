using UnityEngine;

public class MonsterBlood : MonoBehaviour {
	/// <summary>
	/// This blood's own animator; enabling or finishing it toggles only this one.
	/// </summary>
	public Animator anim;

	void Awake() {
		anim = GetComponent<Animator>();
		// The animator stays off until the object is enabled, so the clip starts fresh each time.
		anim.enabled = false;
	}

	void OnEnable() {
		anim.enabled = true;
	}

	public void Finish() {
		anim.enabled = false;
		gameObject.SetActive(false);
	}
}
