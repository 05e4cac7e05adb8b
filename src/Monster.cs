using UnityEngine;
using UnityEngine.UI;

public class Monster : MonoBehaviour {
	
	/// <summary>
	/// This monster's own kind, picked each time it is enabled and used in Update and when hit.
	/// </summary>
	public int whichMonster;
	private Collider2D monsterCol;
	private Animator monsterAnim;
	private Rigidbody2D monsterRb;
	private Transform target;
	private GameObject bar;

	bool startTracking;
	float trackTimer;
	float flipTimer;
	bool isFlip;

	int health;

	void Awake() {
		whichMonster = 0;
		monsterCol = GetComponent<BoxCollider2D>();
		monsterAnim = GetComponent<Animator>();
		monsterRb = GetComponent<Rigidbody2D>();
		target = GameObject.FindGameObjectWithTag("Player").transform;
		trackTimer = 0;
		flipTimer = 0;
	}

	void OnEnable() { //Máy sẽ xác định xem có bao nhiu monster trong map và set 1 cái random (cái này đang để đơn giản là ngẫu nhiên)

		health = 5;

		// Map index picks how many monster kinds can appear: map 0 gives kinds 0-2, map 3 gives
		// 0-5. The int overload's upper bound is exclusive. Any other map index keeps the previous
		// value, so a reused object keeps its last kind.
		switch(Menu.mapIndex) {
		case 0:
			whichMonster = Random.RandomRange(0,3);
			break;
		case 1:
			whichMonster = Random.RandomRange(0, 4);
			break;
		case 2:
			whichMonster = Random.RandomRange(0,5);
			break;
		case 3:
			whichMonster = Random.RandomRange(0,6);
			break;

		}
		

		if (whichMonster == 0) {
			// Kinds 0, 1 and 3 walk with gravity. Kinds 2, 4 and 5 set gravity to 0 and make the
			// collider a trigger. A pooled object can come back as a walker after being a flyer,
			// so gravity has to be restored here.
			if (monsterRb.gravityScale == 0) {
				monsterRb.gravityScale = 1;
			}
			monsterCol.isTrigger = false;
			monsterAnim.Play("Monster1"); //monster1 ở đây là tên của animation của con monster 1
		}
		else if (whichMonster == 1) {
			if (monsterRb.gravityScale == 0) {
				monsterRb.gravityScale = 1;
			}
			monsterCol.isTrigger = false;
			monsterAnim.Play("Monster2");
		}
		else if (whichMonster == 2) {
			monsterCol.isTrigger = true;
			monsterRb.gravityScale = 0;
			monsterAnim.Play("Monster3");
		}
		else if (whichMonster == 3) {
			if (monsterRb.gravityScale == 0) {
				monsterRb.gravityScale = 1;
			}
			monsterCol.isTrigger = false;
			monsterAnim.Play("Monster4");
		}
		else if (whichMonster == 4) {
			monsterCol.isTrigger = true;
			monsterRb.gravityScale = 0;
			monsterAnim.Play("Monster5");
		}
		else if (whichMonster == 5) {
			monsterCol.isTrigger = true;
			monsterRb.gravityScale = 0;
			monsterAnim.Play("Monster8");
		}

		// OnEnable runs every time the object leaves the pool, and nothing here cancels this
		// repeat. Tracking turns on after 5 seconds and again every 15 seconds.
		InvokeRepeating("TrackPlayer", 5, 15);

		
	}

	void Update() {
		// Walkers patrol and chase the player only while tracking. Flyers, kinds 2, 4 and 5,
		// always home in on the player.
		if (whichMonster == 0 || whichMonster == 1 || whichMonster == 3) {
			if (startTracking) { //đang tracking thì đi dô player
				if (target.position.x < transform.position.x) {
					// A negative x scale mirrors the sprite to face left. The size stays at 2
					// either way.
					transform.localScale = new Vector3(-2f, 2f, 2f);
				}
				else if (target.position.x > transform.position.x) {
					transform.localScale = new Vector3(2f, 2f, 2f);
				}

				transform.position = Vector3.MoveTowards(transform.position, target.position, 2.5f * Time.deltaTime);

				trackTimer += Time.deltaTime;

				// A chase lasts 10 seconds of frames, then patrol resumes until TrackPlayer fires
				// again.
				if (trackTimer >= 10) {
					startTracking = false;
					trackTimer = 0;
				}
			}
			else if (!isFlip) { //nếu monster không bị flip thì bay đều
				transform.localScale = new Vector3(2f, 2f, 2f);
				transform.position += transform.right * 2.5f * Time.deltaTime;
			}
			else if (isFlip) {
				// After touching a "bar" the monster walks away from that bar's x for 10 seconds.
				// If its x equals the bar's x exactly, it stands still and flipTimer does not
				// advance.
				if (transform.position.x < bar.transform.position.x) {
					transform.localScale = new Vector3(-2f, 2f, 2f);
					transform.position += -transform.right * 2.5f * Time.deltaTime;
					flipTimer += Time.deltaTime;
				}
				else if (transform.position.x > bar.transform.position.x) {
					transform.localScale = new Vector3(2f, 2f, 2f);
					transform.position += transform.right * 2.5f * Time.deltaTime;
					flipTimer += Time.deltaTime;
				}
				
				if (flipTimer >= 10) { //hết thời gian thì chạy như ban nãy
					isFlip = false;
					flipTimer = 0;
				}
			}
		}
		else if (whichMonster == 2 || whichMonster == 4 || whichMonster == 5) {
			if (target.position.x < transform.position.x) {
				transform.localScale = new Vector3(-2f, 2f, 2f);
			}
			else if (target.position.x > transform.position.x) {
				transform.localScale = new Vector3(2f, 2f, 2f);
			}

			transform.position = Vector3.MoveTowards(transform.position, target.position, 2.5f * Time.deltaTime);
		}
	}

	void TrackPlayer() {
		startTracking = true;
	}

	void OnCollisionEnter2D(Collision2D col) { //khi chạm
		if (col.gameObject.tag == "bar") {
			bar = col.gameObject;
			isFlip = true; //conmoe xoay ngay lại
		}
		else if (col.gameObject.tag == "bar2jump") {
			// Hitting a jump bar from below gives an upward push of 8. Leaving one while above it
			// gives a bigger push of 13, to get over the edge.
			if (transform.position.y < col.gameObject.transform.position.y) {
				monsterRb.velocity = new Vector3(monsterRb.velocity.x, 8, 0);
			}
		}
	}

	void OnCollisionExit2D(Collision2D col) {
		if (col.gameObject.tag == "bar2jump") {
			if (transform.position.y > col.gameObject.transform.position.y) {
				monsterRb.velocity = new Vector3(monsterRb.velocity.x, 13, 0);
			}
		}
	}

	void OnTriggerEnter2D(Collider2D col) { //khi bắn 
		if (col.gameObject.tag == "bullet") {
			
			// The coin is only positioned here and is shown at death.
			ObjectPooling.pooledObj.GetCoin().transform.position = transform.position;

			if (whichMonster == 0 || whichMonster == 1 || whichMonster == 3) {
				// Blood only shows for walker kinds, one unit above the centre, mirrored to the
				// side the monster faces. Each GetBlood call returns the first inactive blood, so
				// every call before SetActive returns the same object.
				ObjectPooling.pooledObj.GetBlood().transform.position = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);
				if (transform.localScale.x > 0) {
					ObjectPooling.pooledObj.GetBlood().transform.localScale = new Vector3(1,1,1);
				}
				else if (transform.localScale.x < 0) {
					ObjectPooling.pooledObj.GetBlood().transform.localScale = new Vector3(-1,1,1);
				}
				ObjectPooling.pooledObj.GetBlood().SetActive(true);
			}

			// Damage depends on the hero: hero 0 does 1, hero 1 does 2, hero 2 does 3. With 5
			// health that is 5, 3 or 2 hits. Any other hero value does no damage and the bullet
			// stays active.
			if (PlayerController.whichPlayer == 0) {
				health --;
				col.gameObject.SetActive(false);
				if (health <= 0) {
					if (whichMonster == 0 || whichMonster == 1 || whichMonster == 3) {
						// The explosion is found again by a fresh GetExplosion call. It is the
						// same object only because it stays inactive until SetActive.
						ObjectPooling.pooledObj.GetExplosion().transform.position = new Vector3(transform.position.x, transform.position.y+1, transform.position.z);
					}
					else {
						ObjectPooling.pooledObj.GetExplosion().transform.position = transform.position;
					}

					ObjectPooling.pooledObj.GetExplosion().SetActive(true);
					AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[3]);
					// The monster goes back to the pool before its coin is enabled. The coin
					// object was already positioned above.
					gameObject.SetActive(false); //cái này để ẩn conmoe đi nha 
					ObjectPooling.pooledObj.GetCoin().SetActive(true); 


				}
			}
			else if (PlayerController.whichPlayer == 1) {
				health -=2;
				col.gameObject.SetActive(false);
				if (health <= 0) {
					if (whichMonster == 0 || whichMonster == 1 || whichMonster == 3) {
						ObjectPooling.pooledObj.GetExplosion().transform.position = new Vector3(transform.position.x, transform.position.y+1, transform.position.z);
					}
					else {
						ObjectPooling.pooledObj.GetExplosion().transform.position = transform.position;
					}

					ObjectPooling.pooledObj.GetExplosion().SetActive(true);
					AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[3]);
					gameObject.SetActive(false);
					ObjectPooling.pooledObj.GetCoin().SetActive(true);
				}
			}
			else if (PlayerController.whichPlayer == 2) {
				health -=3;
				col.gameObject.SetActive(false);
				if (health <= 0) {
					if (whichMonster == 0 || whichMonster == 1 || whichMonster == 3) {
						ObjectPooling.pooledObj.GetExplosion().transform.position = new Vector3(transform.position.x, transform.position.y+1, transform.position.z);
					}
					else {
						ObjectPooling.pooledObj.GetExplosion().transform.position = transform.position;
					}

					ObjectPooling.pooledObj.GetExplosion().SetActive(true);
					AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[3]);
					gameObject.SetActive(false);
					ObjectPooling.pooledObj.GetCoin().SetActive(true);
				}
			}
			// A kill is counted once, when the hit leaves the monster dead.
			if (health <= 0) {
				GameManager.gameMan.totalEnemyKill ++;
			}
		}
	}
}
