using UnityEngine;

public class MonsterBullet : MonoBehaviour {
	[HideInInspector]
	public int dir; //hướng di chuyển
	public Collider2D col;

	Plane[] planes;
	
	
	void Awake() {
		dir = 1;
	}

	void OnEnable() {
		// The direction is copied from the shared Monster2 value at activation: 1 means right, -1
		// means left. Any other value leaves the bullet in place.
		dir = Monster2.bulletDir; //Mỗi bullet thì phải nó về phía conmoe bắn nó 
	}
	
	void Update() {

		if (gameObject.activeSelf) { //activeself là gameobject đang hoạt động, nếu đang hoạt động thì move bullet
			if( dir == 1) {
				transform.position += transform.right * 10 * Time.deltaTime;
			}
			else if (dir == -1) {
				transform.position += -transform.right * 10 * Time.deltaTime;
			}
		}
		
		// Off screen, the bullet goes back to the pool.
		if (BulletOnScreen() == false) { //nếu đạn ra ngoài khỏi camera thì ẩn nó đi 
			gameObject.SetActive(false);
		}
	}

	bool BulletOnScreen() {
		planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
		if (GeometryUtility.TestPlanesAABB(planes, col.bounds)) {
			return true;
		}
		return false;
	}
}
