using UnityEngine;

/// <summary>
/// Monster2 dies in one hit for every hero. Kind 0 turns around on a timer and kind 1 keeps its
/// facing.
/// </summary>
public class Monster2 : MonoBehaviour { //tương tự monster 1 nhưng ko còn if này 
	private Animator monster2Anim;
	/// <summary>
	/// Each Monster2 keeps its own kind; bulletDir is static, so the last shot decides it for the
	/// MonsterBullet that reads it.
	/// </summary>
	public int whichMonster2;
	public static int bulletDir; //monster2 có thêm hàm này để xác định bullet đường đạn đi thẳng về hướng nào
	private Transform bulletPos;
	

	void Awake() {
		bulletDir =  1;
		monster2Anim = GetComponent<Animator>();
		bulletPos = transform.FindChild("posbullet");
	}

	void OnEnable() {
		whichMonster2 = Random.RandomRange(0, 2);
		if (whichMonster2 == 0) {
			monster2Anim.Play("Monster6");
			// Flips facing every 3 seconds, starting after 1 second. This is cancelled on disable
			// so repeats do not stack each time the object is reused.
			InvokeRepeating("ChangeDir", 1, 3);
		}
		else if (whichMonster2 == 1) {
			monster2Anim.Play("Monster7");
		}
	}	

	void OnDisable() {
		if (whichMonster2 == 0) {
			CancelInvoke("ChangeDir");
		}
	}

	void ChangeDir() {
		// The z scale is set to 0 here, which a 2D sprite ignores.
		transform.localScale = new Vector3(transform.localScale.x * -1, transform.localScale.y, 0);
	}

	void OnTriggerEnter2D(Collider2D col) {
		if (col.gameObject.tag == "bullet") {

			GameManager.gameMan.totalEnemyKill ++;
			
			ObjectPooling.pooledObj.GetCoin().transform.position = transform.position;
			ObjectPooling.pooledObj.GetCoin().SetActive(true);

			if (PlayerController.whichPlayer == 0) {
					ObjectPooling.pooledObj.GetExplosion().transform.position = transform.position;
					ObjectPooling.pooledObj.GetExplosion().SetActive(true);
					gameObject.SetActive(false);
					col.gameObject.SetActive(false);
				
			}
			else if (PlayerController.whichPlayer == 1) {
					ObjectPooling.pooledObj.GetExplosion().transform.position = transform.position;
					ObjectPooling.pooledObj.GetExplosion().SetActive(true);
					gameObject.SetActive(false);
					col.gameObject.SetActive(false);
			}
			else if (PlayerController.whichPlayer == 2) {
					ObjectPooling.pooledObj.GetExplosion().transform.position = transform.position;
					ObjectPooling.pooledObj.GetExplosion().SetActive(true);
					gameObject.SetActive(false);
					col.gameObject.SetActive(false);
				
			}
		}
	}

	public void Shoot() { //monster2 bắn đạn, hàm này được gọi khi bắn
		ObjectPooling.pooledObj.GetMonsterBullet().transform.position = bulletPos.position;

		if (transform.localScale.x > 0) {
			bulletDir = 1;
		}
		else if (transform.localScale.x < 0) {
			bulletDir = -1;
		}
		// The bullet reads bulletDir in its OnEnable, so it is activated once the direction is set.
		ObjectPooling.pooledObj.GetMonsterBullet().SetActive(true);
	}
}
