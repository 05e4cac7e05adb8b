/*
 * Gives each enabled coin a random upward launch.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

	Rigidbody2D _rb;
	// Use this for initialization
	void Awake () {
		_rb = GetComponent<Rigidbody2D>();
	}

	void OnEnable ()
	{
		// Integer arguments exclude the maximum, so x runs from -4 to 3 and y from 10 to 14.
		_rb.velocity = new Vector2 (Random.RandomRange (-4, 4), Random.RandomRange (10, 15));
	}

}
