using UnityEngine;

public class MonsterGenerate : MonoBehaviour {
		//ai xài bản đồ riêng thì phải sửa vô đây để sinh ra monster, những chỗ nào sinh ra monster ấy
	private void GenMonster() { //nếu bạn thiết kế bản đồ khác thì phải tạo đủ chỗ sinh ra monster trong genPos
		// The exclusive upper bound picks any of the genPos entries. An empty array would throw.
		int spawnIndex = Random.RandomRange(0, genPos.Length);
		
		// Each spawn shows a smoke effect, and the monster itself is created later by
		// MonsterAppear.GenMonster.
		GameObject effect = ObjectPooling.pooledObj.GetEffect();
		if (effect == null) return;
		effect.transform.position = genPos[spawnIndex];
		effect.SetActive(true);
	}

	/// <summary>
	/// Ten fixed spawn points per map. A map index other than 0-3 leaves all ten at the origin.
	/// </summary>
	public Vector3[] genPos = new Vector3[10];

	// Use this for initialization
	void Start () {

		if (Menu.mapIndex == 0) {
			
			genPos[0] = new Vector3(17.42f, -7.68f, 0);
			genPos[1] = new Vector3(13.58f, -3.6f, 0);
			genPos[2] = new Vector3(12.04f, 0.61f, 0);
			genPos[3] = new Vector3(6.08f, 0.61f, 0);
			genPos[4] = new Vector3(-2.26f, 0.61f, 0);
			genPos[5] = new Vector3(-3.38f, -3.6f, 0);
			genPos[6] = new Vector3(-0.72f, -4.25f, 0);
			genPos[7] = new Vector3(-0.72f, -9.3f, 0);
			genPos[8] = new Vector3(10.65f, -9.3f, 0);
			genPos[9] = new Vector3(-7.53f, -7.63f, 0);
		}
		else if (Menu.mapIndex == 1){ 
			genPos[0] = new Vector3(-1.72f, -4.63f, 0f);
			genPos[1] = new Vector3(3.51f, -4.63f, 0);

			genPos[2] = new Vector3(-.43f, -.80f, 0);
			genPos[3] = new Vector3(11.39f, -.80f, 0);
			genPos[4] = new Vector3(17.93f, -.80f, 0);

			genPos[5] = new Vector3(17.93f, -5.1f, 0);
			genPos[6] = new Vector3(11.99f, -5.1f, 0);

			genPos[7] = new Vector3(11.99f, -9.51f, 0);
			genPos[8] = new Vector3(17.01f, -9.51f, 0);

			genPos[9] = new Vector3(1.13f, -8.69f, 0);
		}
		else if (Menu.mapIndex == 2) {
			genPos[0] = new Vector3(1.13f, -8.77f, 0);
			genPos[1] = new Vector3(10.21f, -8.77f, 0);

			genPos[2] = new Vector3(10.21f, -5.42f, 0);
			genPos[3] = new Vector3(-1.6f, -5.42f, 0);

			genPos[4] = new Vector3(0.26f, -2.88f, 0);
			genPos[5] = new Vector3(9.38f, -2.88f, 0);
			genPos[6] = new Vector3(9.38f, -0.27f, 0);
			genPos[7] = new Vector3(16.25f, -1.15f, 0);

			genPos[8] = new Vector3(8.14f, -13f, 0);
			genPos[9] = new Vector3(2.76f, -13f, 0);
			
		}
		else if (Menu.mapIndex == 3) {
			genPos[0] = new Vector3(-3.34f, .26f, 0);
			

			genPos[1] = new Vector3(6.6f, -5.97f, 0);
			genPos[2] = new Vector3(12.67f, -5.97f, 0);

			genPos[3] = new Vector3(11.98f, -13.49f, 0);
			genPos[4] = new Vector3(8.33f, -14.58f, 0);
			genPos[5] = new Vector3(1.75f, -13.71f, 0);
			genPos[6] = new Vector3(.24f, -9.96f, 0);
			
			genPos[7] = new Vector3(7.38f, -9.96f, 0);
			genPos[8] = new Vector3(.21f, -5.96f, 0);
			genPos[9] = new Vector3(11.53f, -3.04f, 0);
			
		}

		// The first spawn comes 3 seconds after start, then one every 3 seconds.
		InvokeRepeating("GenMonster", 3, 3); //2 con số 3 là: 1 sẽ sinh ra sau bao lâu, 2 là nó lặp lại bao lâu
	}
}
