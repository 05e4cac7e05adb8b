/*
 * The Animator stays off until the object is enabled; FinishExplosion hides it and stops the
 * Animator, so the next enable replays "Explosion" from the start.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {

	Animator anim;
	// Use this for initialization
	void Awake () {
		anim = GetComponent<Animator>();
		anim.enabled = false;
	}

	void OnEnable()
	{
		anim.enabled = true;
		anim.Play("Explosion");
	}

	public void FinishExplosion()
{
		gameObject.SetActive (false);
		
		anim.enabled = false;
	}
	
}
