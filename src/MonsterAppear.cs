using UnityEngine;

public class MonsterAppear : MonoBehaviour {
	public void GenMonster() { 
		// A range of 0-2 gives a 2 in 3 chance for Monster and 1 in 3 for Monster2. A full pool
		// skips the spawn.
		int roll = Random.RandomRange(0, 3);

		if (roll == 0 || roll == 1) {
			GameObject monster1 = ObjectPooling.pooledObj.GetMonster();
			if (monster1 == null) return;
			monster1.transform.position = transform.position; //Xác định vị trí conmoe, nó là hiệu ứng khói của conmoe xuất hiện ý
			monster1.SetActive(true);
		}
		else if (roll == 2) {
			GameObject monster2 = ObjectPooling.pooledObj.GetMonster2();
			if (monster2 == null) return;
			monster2.transform.position = transform.position;
			monster2.SetActive(true);
		}
	}

	public void GenComplete() {
		// The smoke effect hides itself so GetEffect can reuse it.
		gameObject.SetActive(false); //để ẩn nó đi sau khi tạo conmoe xong 
	}
}
