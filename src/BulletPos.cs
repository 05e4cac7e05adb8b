/*
 * Places the muzzle point at a per-character local offset once, at Start; any whichPlayer other
 * than 0, 1 or 2 keeps the editor position.
 */
using UnityEngine;

public class BulletPos : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if (PlayerController.whichPlayer == 0) {
			transform.localPosition = new Vector3 (0.223f,0.401f,0);
		} else if (PlayerController.whichPlayer == 1) {
			transform.localPosition = new Vector3 (0.6f, 0.54f, 0);
		} else if (PlayerController.whichPlayer == 2) {
			transform.localPosition = new Vector3 (0.355f, 0.407f, 0);
		}
	}
	

}
