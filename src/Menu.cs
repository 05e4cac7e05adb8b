/*
 * Runs the main menu: Awake builds the hidden preview bullets, shows the stored gold, boom and
 * heart counts, and marks which characters are owned and selected. SelectMap keeps the chosen map
 * in the static mapIndex, which GameManager reads after PlayGame loads the gameplay scene. The
 * shop spends the PlayerPrefs "gold" key. The keys "player0" to "player2" flag owned characters
 * with 1, and "player" holds the selected index.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu : MonoBehaviour {


	public static Menu mainMenu;
	public GameObject pooledObject1;
	public GameObject pooledObject2;
	public GameObject pooledObject3;
	[HideInInspector] public GameObject obj1;
	[HideInInspector] public GameObject obj2;
	[HideInInspector] public GameObject obj3;

	public GameObject child1;
	public GameObject child2;
	public Vector3[] pos;
	public  int amount1;
	public int amount2;
	public int amount3;

	public GameObject menu1;
	public GameObject menu2;
	public Text goldHave;
	public Text boomHave;
	public Text heartHave;
	public Sprite select;

	public Image[] costSpr;
	
	public static int mapIndex;
	
	// Use this for initialization
	void Awake () {

		mainMenu = this;
		// Each loop reassigns its field, so obj1, obj2 and obj3 keep only the last copy made;
		// Menu2 shows and hides just those.
		for(int i = 0;i < amount1;i++)
		{
			obj1 = Instantiate(pooledObject1);
			obj1.SetActive(false);
			obj1.transform.position = pos[0];
			
		}
		for(int i = 0;i < amount2;i++)
		{
			obj2 = Instantiate(pooledObject2);
			obj2.SetActive(false);
			obj2.transform.position = pos[1];
			
		}
		for(int i = 0;i < amount3;i++)
		{
			obj3 = Instantiate(pooledObject3);
			obj3.SetActive(false);
			// The child references are taken from each obj3 in turn, so they end on the copy obj3
			// keeps, whose children MenuBullet recentres.
			child1 = obj3.transform.FindChild("GameObject").gameObject;
			child2 = obj3.transform.FindChild("GameObject (1)").gameObject;
			obj3.transform.position = pos[2];
		}

		// The first character is always owned.
		PlayerPrefs.SetInt("player0" , 1);
		goldHave.text = PlayerPrefs.GetInt("gold").ToString();
		boomHave.text = PlayerPrefs.GetInt("boom").ToString();
		heartHave.text = PlayerPrefs.GetInt("heart").ToString();

		// Owned characters hide their cost image; the second pass then shows the selected one with
		// the select sprite. A missing "player" key reads as 0, which selects the first character.
		for(int i = 0;i < costSpr.Length;i++)
		{
			if(PlayerPrefs.GetInt("player" + i.ToString()) == 1)
			{
				costSpr[i].gameObject.SetActive(false);
			}
		}

		for(int i = 0;i < costSpr.Length;i++)
		{
			if(PlayerPrefs.GetInt("player") == i )
			{
				costSpr[i].gameObject.SetActive(true);
				costSpr[i].sprite = select;
				costSpr[i].SetNativeSize();
			}
		}
	}

	public void SelectMap(int index)
	{
		mapIndex = index;
		menu1.SetActive(false);
		menu2.SetActive(true);
	}

	public void PlayGame()
	{
		Application.LoadLevel("GamePlay");
	}

	public void Back()
	{
		menu2.SetActive(false);
		menu1.SetActive(true);
	}

	public void buyItem(int type)
	{
		if(type == 0)
		{
			// Gold must exceed the cost, so with exactly 20 gold a boom is refused.
			int itemCost = 20 ;
			if(PlayerPrefs.GetInt("gold") > itemCost)
			{
				PlayerPrefs.SetInt("boom", PlayerPrefs.GetInt("boom") + 1);
				boomHave.text = PlayerPrefs.GetInt("boom").ToString();
				PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") - itemCost);
				goldHave.text = PlayerPrefs.GetInt("gold").ToString();
			}

		}
		else if(type == 1)
		{
			int itemCost = 50 ;
			if(PlayerPrefs.GetInt("gold") > itemCost)
			{
				PlayerPrefs.SetInt("heart", PlayerPrefs.GetInt("heart") + 1);
				heartHave.text = PlayerPrefs.GetInt("heart").ToString();
				PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") - itemCost);
				goldHave.text = PlayerPrefs.GetInt("gold").ToString();
			}

		}
	}

	/// <summary>
	/// Choosing an owned character moves the marker: the owned entry whose image is active is
	/// hidden, costSpr[type] shows the select sprite, and type is saved as "player". For example,
	/// with 1 selected, choosing an owned 2 hides costSpr[1] and stores 2.
	/// </summary>
	public void PlayerSelect(int type)
	{
		if(type == 0)
		{
			if(PlayerPrefs.GetInt("player" + type.ToString()) == 1)
			{
				for(int i = 0;i < costSpr.Length;i++)
				{
					if(PlayerPrefs.GetInt("player" + i.ToString()) == 1 && costSpr[i].gameObject.activeSelf)
					{
						costSpr[i].gameObject.SetActive(false);
						costSpr[type].gameObject.SetActive(true);
						costSpr[type].sprite = select;
						costSpr[type].SetNativeSize();
						PlayerPrefs.SetInt("player", type);
					}
				}
			}

		}
		else if(type == 1)
		{
			int itemCost = 1000;
			// An unowned character is bought only with more than 1000 gold. Buying hides its cost
			// image but does not select it, so selecting it takes a second call.
			if(PlayerPrefs.GetInt("player" + type.ToString()) == 0)
			{

				if(PlayerPrefs.GetInt("gold") > itemCost)
				{
					PlayerPrefs.SetInt("player" + type.ToString(), 1);
					PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") - itemCost);
					goldHave.text = PlayerPrefs.GetInt("gold").ToString();
					costSpr[type].gameObject.SetActive(false);
				}
				
			}
			else if(PlayerPrefs.GetInt("player" + type.ToString()) == 1)
			{
				for(int i = 0;i < costSpr.Length;i++)
				{
					if(PlayerPrefs.GetInt("player" + i.ToString()) == 1 && costSpr[i].gameObject.activeSelf)
					{
						costSpr[i].gameObject.SetActive(false);
						costSpr[type].gameObject.SetActive(true);
						costSpr[type].sprite = select;
						costSpr[type].SetNativeSize();
						PlayerPrefs.SetInt("player", type);
					}
				}
			}
			
		}
		else if(type == 2)
		{
			int itemCost = 5000;
			if(PlayerPrefs.GetInt("player" + type.ToString()) == 0)
			{
				
				if(PlayerPrefs.GetInt("gold") > itemCost)
				{
					PlayerPrefs.SetInt("player" + type.ToString(), 1);
					PlayerPrefs.SetInt("gold", PlayerPrefs.GetInt("gold") - itemCost);
					goldHave.text = PlayerPrefs.GetInt("gold").ToString();
					costSpr[type].gameObject.SetActive(false);
				}
				
			}
			else if(PlayerPrefs.GetInt("player" + type.ToString()) == 1)
			{
				for(int i = 0;i < costSpr.Length;i++)
				{
					if(PlayerPrefs.GetInt("player" + i.ToString()) == 1 && costSpr[i].gameObject.activeSelf)
					{
						costSpr[i].gameObject.SetActive(false);
						costSpr[type].gameObject.SetActive(true);
						costSpr[type].sprite = select;
						costSpr[type].SetNativeSize();
						PlayerPrefs.SetInt("player", type);
					}
				}
			}
		}
		
	}
}
