/*
 * Holds the scene's HUD references and, on Start, fills the gold, heart and boom labels from saved
 * PlayerPrefs counts.
 */
using UnityEngine.UI;
using UnityEngine;

public class UIManager : MonoBehaviour {

	public static UIManager uimanager;

	public Text gold;
	public Image heart1;
	public Image heart2;
	public Image heart3;

	public Text heart;
	public Text boom;

	public Text baseScore;
	public Text scoreMultiplier;
	public Text finalScore;
	public Text bestScore;

	// Use this for initialization
	void Start () 
	{
		// Set in Start, so it is still null before then.
		uimanager = this;
		gold.text = PlayerPrefs.GetInt ("gold").ToString();
		heart.text = PlayerPrefs.GetInt ("heart").ToString();
		boom.text = PlayerPrefs.GetInt ("boom").ToString();
	}
	

}
