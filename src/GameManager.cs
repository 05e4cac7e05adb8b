/*
 * Sets up the gameplay scene for the map chosen in Menu.mapIndex: it stops any music still
 * playing, starts that map's track, instantiates the map prefab from Resources and swaps the
 * background sprite. The pause and game-over panels freeze and resume play through Time.timeScale,
 * which must be set back to 1 before any scene load because it is global and outlives the scene.
 * The best score and the heart and boom stocks live in PlayerPrefs and are shared with Menu's
 * shop.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	public static GameManager gameMan;

	public GameObject finishGame;

	public GameObject pauseOption;
	public GameObject gameOverOption;

	public SpriteRenderer background;
	public Sprite[] bgSprite;

	[HideInInspector]public int totalEnemyKill;

	public Animator effectAnim;
	
	void Awake () {

		if(AudioManager.audioMan.source.isPlaying)
		{
			AudioManager.audioMan.source.Stop();
		}
		gameMan = this;
		// Each branch indexes bgAudio and bgSprite with mapIndex, so both arrays need an entry per
		// map; an index outside 0 to 3 leaves the music stopped and no map loaded.
		if(Menu.mapIndex == 0)
		{
		AudioManager.audioMan.source.clip = AudioManager.audioMan.bgAudio[Menu.mapIndex];
			AudioManager.audioMan.source.Play();
			GameObject map = (GameObject)Instantiate(Resources.Load("Hotel"));
			map.transform.position = new Vector3(0, -6.51f, 0);
			map.transform.localScale = new Vector3(1, 1, 1);
			background.sprite = bgSprite[Menu.mapIndex];
		}
		else if(Menu.mapIndex == 1)
		{
			AudioManager.audioMan.source.clip = AudioManager.audioMan.bgAudio[Menu.mapIndex];
			AudioManager.audioMan.source.Play();
			GameObject map = (GameObject)Instantiate(Resources.Load("Dersert"));
			map.transform.position = new Vector3(0.44f, -6.84f, 0);
			map.transform.localScale = new Vector3(1, 1, 1);
			background.sprite = bgSprite[Menu.mapIndex];
		}

		else if(Menu.mapIndex == 2)
		{
			AudioManager.audioMan.source.clip = AudioManager.audioMan.bgAudio[Menu.mapIndex];
			AudioManager.audioMan.source.Play();
			GameObject map = (GameObject)Instantiate(Resources.Load("Factory"));
			map.transform.position = new Vector3(0.5f, -9.5f, 0);
			map.transform.localScale = new Vector3(1, 1, 1);
			background.sprite = bgSprite[Menu.mapIndex];
		}

		else if(Menu.mapIndex == 3)
		{
			AudioManager.audioMan.source.clip = AudioManager.audioMan.bgAudio[Menu.mapIndex];
			AudioManager.audioMan.source.Play();
			GameObject map = (GameObject)Instantiate(Resources.Load("CairoShip"));
			map.transform.position = new Vector3(5.06f, -8.7f, 0);
			map.transform.localScale = new Vector3(1.4f, 1.4f, 1);
			background.sprite = bgSprite[Menu.mapIndex];
		}
	}

	/// <summary>
	/// Option 0 pauses, 1 resumes, 2 restarts the current scene and 3 returns to the menu.
	/// </summary>
	public void PauseOption(int option)
	{
		if(option == 0)
		{
			finishGame.SetActive(true);
			pauseOption.SetActive(true);
			Time.timeScale = 0f;
		}
		else if(option == 1)
		{
			finishGame.SetActive(false);
			pauseOption.SetActive(false);
			Time.timeScale = 1f;
		}
		else if(option == 2)
		{
			Time.timeScale = 1;
			Application.LoadLevel(Application.loadedLevel);		
		}
		else if(option == 3)
		{
			Time.timeScale = 1;
			Application.LoadLevel("Menu");
		}
	}

	public void GameOver()
	{
		AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[0]);
		// Score is 100 per kill, so 7 kills give 700; the multiplier is shown as 1, so the final
		// score equals the base.
		UIManager.uimanager.baseScore.text = (totalEnemyKill * 100).ToString();
		UIManager.uimanager.scoreMultiplier.text = 1.ToString();
		UIManager.uimanager.finalScore.text =(totalEnemyKill * 100).ToString();
		// GetInt returns 0 for a missing key, so the first game scoring above 0 sets the best
		// score.
		if((totalEnemyKill * 100) > PlayerPrefs.GetInt("bestscore"))
		{
			PlayerPrefs.SetInt("bestscore", totalEnemyKill * 100);
		}
		UIManager.uimanager.bestScore.text = PlayerPrefs.GetInt("bestscore").ToString();
		finishGame.SetActive(true);
		gameOverOption.SetActive(true);
		Time.timeScale = 0f;
	}

	public void GameOverOption(int option)
	{
		// Option 0 takes no action; 1 restarts and 2 returns to the menu, both after unfreezing
		// time.
		if(option == 0)
		{

		}

		else if(option == 1)
		{
			Time.timeScale = 1f;
			finishGame.SetActive(false);
			gameOverOption.SetActive(false);
			Application.LoadLevel(Application.loadedLevel);

		}

		else if(option == 2)
		{
			Time.timeScale = 1f;
			finishGame.SetActive(false);
			gameOverOption.SetActive(false);
			Application.LoadLevel("Menu");

		}
	}

	public void UseItem(int type)
	{
		if(type == 0)
		{
			// A heart is spent only below the full life of 3 and with stock left; reaching 2 or 3
			// lives shows the matching heart icon.
			if(PlayerController.life < 3 && PlayerPrefs.GetInt("heart") > 0)
			{
				AudioManager.audioMan.source.PlayOneShot(AudioManager.audioMan.effectAudio[2]);
				PlayerController.life += 1;
				PlayerPrefs.SetInt("heart", PlayerPrefs.GetInt("heart") - 1);
				UIManager.uimanager.heart.text = PlayerPrefs.GetInt("heart").ToString();
				if(PlayerController.life == 2)
				{
					UIManager.uimanager.heart2.gameObject.SetActive(true);
				}
				else if(PlayerController.life == 3)
				{
					UIManager.uimanager.heart3.gameObject.SetActive(true);
				}
			}
			else if(PlayerController.life >3 || PlayerPrefs.GetInt("heart") == 0)
			{
				return;
			}
		}
		else if(type == 1)
		{
			if(PlayerPrefs.GetInt("boom")>0)
			{
				effectAnim.Play("UseBoom");
				
				PlayerPrefs.SetInt("boom",PlayerPrefs.GetInt("boom") - 1);
				UIManager.uimanager.boom.text = PlayerPrefs.GetInt("boom").ToString();
				// Deactivates every active object in both monster lists; the objects stay in the
				// lists.
				for(int i = 0;i < ObjectPooling.pooledObj.pooledMonsters.Count;i++)
				{
					if(ObjectPooling.pooledObj.pooledMonsters[i].activeSelf)
					{
						ObjectPooling.pooledObj.pooledMonsters[i].SetActive(false);
					}
				}
				for(int i = 0;i < ObjectPooling.pooledObj.poolMonsters2.Count;i++)
				{
					if(ObjectPooling.pooledObj.poolMonsters2[i].activeSelf)
					{
						ObjectPooling.pooledObj.poolMonsters2[i].SetActive(false);
					}
				}
			}
			else if(PlayerPrefs.GetInt("boom") == 0)
			{
				return;
			}
			
		}
	}
}
