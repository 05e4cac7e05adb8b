using UnityEngine;

/// <summary>
/// Fired bullet for the current character; the last enabled instance is reachable through _bullet,
/// which BulletChild reads each frame.
/// </summary>
public class Bullet : MonoBehaviour {

	public static Bullet _bullet;
	public SpriteRenderer spr;
	public Sprite[] bullet;
	public GameObject bulletUp;
	public GameObject bulletDown;
	public GameObject bullet2;
	public Collider2D col;

	[HideInInspector] public Transform bulletPos;
	[HideInInspector] public Transform player;
	Plane[] planes;
	Transform bulletTarget1;
	Transform bulletTarget2;

	void Awake()
	{
		_bullet = this;
		// Needs an object tagged "Player" with a child named "BulletPos" in the scene, or Awake
		// throws.
		player = GameObject.FindGameObjectWithTag ("Player").transform;
		bulletPos = player.FindChild ("BulletPos");
	}

	// Use this for initialization
	void Start () {
		if (PlayerController.whichPlayer == 2) {
			bulletUp.SetActive (true);
			bulletDown.SetActive (true);
		}  else if (PlayerController.whichPlayer == 1) {
			bullet2.SetActive (true);
		}
		// Sprite index equals PlayerController.whichPlayer, so bullet needs one entry per
		// character.
		for (int i = 0; i < bullet.Length; i++) {
			if (i == PlayerController.whichPlayer) {
				spr.sprite = bullet [i];
			}
		}
	}

	void OnEnable()
	{
		if (PlayerController.whichPlayer == 2) {
			bulletUp.SetActive (true);
			bulletDown.SetActive (true);
		}  else if (PlayerController.whichPlayer == 1) {
			bullet2.SetActive (true);
		}

		// Facing is read from the player's x scale, which is taken to be exactly 2 or -2; any
		// other value leaves the bullet scale and direction unchanged.
		if (player.localScale.x == 2f) {
			transform.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
		} else if (player.localScale.x == -2f) {
			transform.localScale = new Vector3 (-1.5f, 1.5f, 1.5f);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The bullet keeps the facing it was given in OnEnable, so turning does not reverse it.
		if (transform.localScale.x > 0) {
			transform.position += transform.right * 15 * Time.deltaTime;

		} else if (transform.localScale.x < 0) {
			transform.position += -(transform.right * 15 * Time.deltaTime);
			
		} 
		// Once the bullet has left the view it is deactivated and its side children recentred for
		// reuse.
		if (!BulletOnScreen ()) {
			gameObject.SetActive (false);
			bulletDown.transform.localPosition = Vector3.zero;
			bulletUp.transform.localPosition = Vector3.zero;
		}
	}

	bool BulletOnScreen()
	{

		planes = GeometryUtility.CalculateFrustumPlanes (Camera.main);
		if(GeometryUtility.TestPlanesAABB(planes,col.bounds))
		{
			return true;
		}
		return false;
	}
}
