/*
 * A preview bullet flies right at 10 units a second; any trigger contact sends it back to
 * pos[type] so it loops again.
 */
using UnityEngine;

public class MenuBullet : MonoBehaviour {

	public int type;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		transform.position += transform.right * 10 * Time.deltaTime;
	}

	void OnTriggerEnter2D(Collider2D collision)
	{
		gameObject.SetActive(false);
		// A type outside the range of pos leaves the bullet inactive; type 2 also recentres the
		// side children.
		for(int i= 0;i < Menu.mainMenu.pos.Length ;i++)
		{
			if(i == type)
			{
				transform.position = Menu.mainMenu.pos[type];
				gameObject.SetActive(true);

			
			}

		}
		if(type == 2)
		{
			Menu.mainMenu.child1.transform.localPosition = Vector3.zero;
			Menu.mainMenu.child2.transform.localPosition = Vector3.zero;
		}

	

	}
}
