/*
 * Spreads the side pellets of the third preview bullet, moving each at 5 units a second toward a
 * point 10 units right of pos[2] and 40 above it (index 0) or below it (index 1).
 */
using UnityEngine;

public class MenuBulletChild : MonoBehaviour {


	public int index;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		if(index == 0)
		{
			transform.position = Vector3.MoveTowards(transform.position, new Vector3(Menu.mainMenu.pos[2].x + 10,Menu.mainMenu.pos[2].y + 40,0), 5*Time.deltaTime );

		}
		else if(index == 1)
		{
			transform.position = Vector3.MoveTowards(transform.position, new Vector3(Menu.mainMenu.pos[2].x + 10,Menu.mainMenu.pos[2].y - 40,0), 5*Time.deltaTime );
		}
	}
}
