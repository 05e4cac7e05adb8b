using UnityEngine;

public class MonsterBlood : MonoBehaviour {
	/// <summary>
	/// Static, so the last blood instance created owns it. Enabling or finishing any instance
	/// toggles that one animator.
	/// </summary>
	public static Animator anim;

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
