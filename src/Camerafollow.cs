/*
 * Keeps the camera at its starting offset from the target, easing toward it: with smoothing 5 and
 * deltaTime 0.02, each call closes 10% of the gap.
 */
using UnityEngine;

public class Camerafollow : MonoBehaviour {
	public Transform target;
	public float smoothing = 5f;
	 Vector3 offset;
	 Vector3 targetCamPos;


	// Use this for initialization
	void Start () {
		offset = transform.position - target.position;
		InvokeRepeating ("UpdateFlow",0, 0.001f);
		 
	}
	 void UpdateFlow()
	{
		targetCamPos = target.position + offset;
		transform.position = Vector3.Lerp (transform.position, targetCamPos, smoothing * Time.deltaTime);
	}
	
}
