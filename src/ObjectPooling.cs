using UnityEngine;
using System.Collections.Generic;

public class ObjectPooling : MonoBehaviour {
	
	public int pooledAmount = 5;
	public bool willGrow = true; //Allow the pooled amount to grow if needed.
	
	//bullet nè
	public GameObject pooledObject;
	public List<GameObject> pooledObjects;
	public List<GameObject> bulletChildList = new List<GameObject>();
	//monster 1 nè
	public GameObject monster2Pool;
	public GameObject effect2Pool; //hiệu ứng conmoe nó tạo khói để xuất hiện ý các bạn 
	public List<GameObject> pooledMonsters;
	public List<GameObject> pooledEffects;
		
	public static ObjectPooling pooledObj;
	public int pooledMonster;
	public int pooledEffect;

	//monster 2 nè
	public GameObject monster2;
	public GameObject monsetBullet;
	public List<GameObject> poolMonsters2;
	public List<GameObject> pooledMonsterBullet;

	//nổ
	public GameObject explosionEffect;
	public List<GameObject> poolExplosion;

	//chết coin
	public List<GameObject> pooledCoins;
	public GameObject coin2Pool;

	//blood
	public List<GameObject> pooledBlood;
	public GameObject blood2Pool;
	
	void Start() {
		// Assigned in Start, so any caller that runs before this Start finds the static still
		// null.
		pooledObj = this;

		//bulet nè
		pooledObjects = new List<GameObject>();
		for (int i = 0; i < pooledAmount; i++)
		{
			GameObject obj = Instantiate(pooledObject); //cái này tạo bulletpool
			obj.transform.SetParent(transform);
			obj.SetActive(false);
			
			pooledObjects.Add(obj);
		}
		
		//monster 1 nè
		for (int i = 0; i < pooledMonster; i++) {
			GameObject monsterObj = Instantiate(monster2Pool);
			monsterObj.transform.SetParent(transform);
			monsterObj.SetActive(false);
			
			pooledMonsters.Add(monsterObj);
		}

		for (int  i = 0; i < pooledEffect; i++) {
			GameObject effectObj = Instantiate(effect2Pool);
			effectObj.transform.SetParent(transform);
			effectObj.SetActive(false);

			pooledEffects.Add(effectObj);
		}

		// Coins, blood, explosions and monster bullets all start with the pooledEffect count. When
		// none are free their getters add an inactive one if willGrow, else they return null.
		for (int i = 0; i < pooledEffect; i++) {
			GameObject coinObj = Instantiate(coin2Pool);
			coinObj.transform.SetParent(transform);
			coinObj.SetActive(false);

			pooledCoins.Add(coinObj);
		}

		for (int  i = 0; i < pooledEffect; i++) {
			GameObject bloodObj = Instantiate(blood2Pool);
			bloodObj.transform.SetParent(transform);
			bloodObj.SetActive(false);

			pooledBlood.Add(bloodObj);
		}

		//monster2
		for (int i = 0; i < 2; i++) {
			GameObject monster2Obj = Instantiate(monster2);
			monster2Obj.transform.SetParent(transform);
			monster2Obj.SetActive(false);

			poolMonsters2.Add(monster2Obj);
		}

		for (int i = 0; i < pooledEffect; i++) {
			GameObject explosionObj = Instantiate(explosionEffect);
			explosionObj.transform.SetParent(transform);
			explosionObj.SetActive(false);

			poolExplosion.Add(explosionObj);
		}

		for (int  i = 0; i < pooledEffect; i++) {
			GameObject monsterBulletObj = Instantiate(monsetBullet);
			monsterBulletObj.transform.SetParent(transform);
			monsterBulletObj.SetActive(false);

			pooledMonsterBullet.Add(monsterBulletObj);
		}
	}
		
	//Use this to disable all active bullets
	public void Rotate() {
		for (int i = 0; i < pooledObjects.Count; i++)
		{
			if (pooledObjects[i].activeInHierarchy) {
				pooledObjects[i].SetActive(false);
			} 
		}
	}
	
	//Use this to grab bullets
	public GameObject GetPooledObject() {
		for (int i = 0; i < pooledObjects.Count; i++)
		{
			// A destroyed entry compares equal to null in Unity and is replaced by a new instance
			// in the same slot.
			if (pooledObjects[i] == null) {
				GameObject obj = Instantiate(pooledObject);
				obj.SetActive(false);
				pooledObjects[i] = obj;
				return pooledObjects[i];
			} 
			
			if (!pooledObjects[i].activeInHierarchy)
			{
				return pooledObjects[i];
			}
		}
		
		// The new object is not parented under the pool and is left active.
		if (willGrow) {
			GameObject obj = Instantiate(pooledObject);
			pooledObjects.Add(obj);
			return obj;
		}
		
		return null;
	}

	//conmoe :|
	public GameObject GetMonster() {
		for (int i = 0; i < pooledMonsters.Count; i++) {
			if (pooledMonsters[i] == null) {
				GameObject monsterObj = Instantiate(monster2Pool);
				monsterObj.SetActive(false);
				pooledMonsters[i] = monsterObj;
				return pooledMonsters[i];
			}
			
			if (!pooledMonsters[i].activeInHierarchy){
				return pooledMonsters[i];
			}
		}
		
		// A grown monster is returned already active, so the caller's SetActive(true) does not
		// trigger OnEnable on it.
		if (willGrow) {
			GameObject monsterObj = Instantiate(monster2Pool);
			pooledMonsters.Add(monsterObj);
			return monsterObj;
		}
		
		return null;
	}

	//hiệu ứng
	public GameObject GetEffect() {
		for (int i = 0; i < pooledEffects.Count; i++) {
			if (pooledEffects[i] == null) {
				GameObject effectObj = Instantiate(effect2Pool);
				effectObj.SetActive(false);
				pooledEffects[i] = effectObj;
				return pooledEffects[i];
			}
			
			if (!pooledEffects[i].activeInHierarchy){
				return pooledEffects[i];
			}
		}
		
		if (willGrow) {
			GameObject effectObj = Instantiate(effect2Pool);
			pooledEffects.Add(effectObj);
			return effectObj;
		}
		
		return null;
	}

	//tiền
	public GameObject GetCoin() {
		// A destroyed coin would throw on activeInHierarchy here, because this getter has no null
		// check.
		foreach (GameObject coin in pooledCoins) {
			if (!coin.activeInHierarchy) return coin;
		}
		return Grow(coin2Pool, pooledCoins);
	}

	//máu
	public GameObject GetBlood() {
		foreach (GameObject blood in pooledBlood) {
			if (!blood.activeInHierarchy) return blood;
		}

		return Grow(blood2Pool, pooledBlood);
	}

	//conmoe 2
	public GameObject GetMonster2() {
		foreach (GameObject monster2 in poolMonsters2) {
			if (!monster2.activeInHierarchy) return monster2;
		}

		return null;
	}

	//conmoe 2 bắn đạn đạn
	public GameObject GetMonsterBullet() {
		foreach (GameObject monsterBullet in pooledMonsterBullet) {
			if (!monsterBullet.activeInHierarchy) return monsterBullet;
		}

		return Grow(monsetBullet, pooledMonsterBullet);
	}

	//conmoe nổ
	public GameObject GetExplosion() {
		foreach (GameObject explosion in poolExplosion) {
			if (!explosion.activeInHierarchy) return explosion;
		}

		return Grow(explosionEffect, poolExplosion);
	}

	// A new pooled object, parented and left inactive like those made in Start, so a getter
	// called again before SetActive still returns it.
	GameObject Grow(GameObject prefab, List<GameObject> pool) {
		if (!willGrow) return null;
		GameObject obj = Instantiate(prefab);
		obj.transform.SetParent(transform);
		obj.SetActive(false);
		pool.Add(obj);
		return obj;
	}
}
