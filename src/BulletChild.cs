/*
 * Side pellets for the third character (whichPlayer 2) drift apart from their bullet. Each one
 * adds itself to the pool's bullet child list once, at Start, and Bullet recentres them when it
 * leaves the screen.
 */
using UnityEngine;

public class BulletChild : MonoBehaviour {

	public int index;


	void Start()
	{
		ObjectPooling.pooledObj.bulletChildList.Add (this.gameObject);
	}
	
	// Update is called once per frame
	void Update () {

		// The target is fixed relative to the player's BulletPos, not the bullet: x plus 10 when
		// the parent faces right, y plus 40 for index 0 and minus 40 for index 1, approached at 5
		// units a second.
		if (PlayerController.whichPlayer == 2) {

			if (transform.parent.localScale.x > 0) {
				if (index == 0) {
					transform.position = Vector3.MoveTowards (transform.position, new Vector3 (Bullet._bullet.bulletPos.position.x + 10, Bullet._bullet.bulletPos.position.y + 40, 0), 5 * Time.deltaTime);
					
				} else if (index == 1) {
					transform.position = Vector3.MoveTowards (transform.position, new Vector3 (Bullet._bullet.bulletPos.position.x + 10, Bullet._bullet.bulletPos.position.y - 40, 0), 5 * Time.deltaTime);
					
				}
			} 
		} 

		if (PlayerController.whichPlayer == 2) {
			
			if (transform.parent.localScale.x < 0) {
				if (index == 0) {
					transform.position = Vector3.MoveTowards (transform.position, new Vector3 (Bullet._bullet.bulletPos.position.x - 10, Bullet._bullet.bulletPos.position.y + 40, 0), 5* Time.deltaTime);
					
				} else if (index == 1) {
					transform.position = Vector3.MoveTowards (transform.position, new Vector3 (Bullet._bullet.bulletPos.position.x - 10, Bullet._bullet.bulletPos.position.y -40, 0), 5 * Time.deltaTime);
					
				}
			}
		}
	}


}
