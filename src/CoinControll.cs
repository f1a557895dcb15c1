/*
 * A collectible coin. Tapping it adds coins through the "Score" object's ScoreControll, or counts
 * a drop in the tutorial. It then plays a sound through the current scene's arcade, spawns a burst
 * and removes itself. A coin that falls below y = -5 is removed unclaimed.
 */
using UnityEngine;

public class CoinControll : MonoBehaviour {
	//------------variables--------
	public ParticleSystem burst;
	public GameObject coinText;
	private GameObject scoreObject;
		
	//---------methods------------

	void Start ()
	{
		scoreObject = GameObject.Find("Score");
		// The hint text shows only for the first three coins of a level (levelCoin 0, 1, 2), and
		// only up to level 7, because the counter is raised after this check.
		if (Arcade.arcade.levelCoin > 2 || Game.control.level > 7)
		{
			coinText.SetActive(false);
		}
		Arcade.arcade.levelCoin ++;
	}
	
	void Update () {
		if (gameObject.transform.position.y < - 5)
			Destroy(this.gameObject);
	}

	void OnMouseDown()
	{
		if (Application.loadedLevelName == "Tutorial")
		{
			TutorialArcade.arcade.dropCount ++;
		}
		else
		{
			// With the triple-coins bonus a tap is worth 30 coins instead of 10.
			if (Game.control.addTripleCoins)
			{
				scoreObject.GetComponent<ScoreControll>().AddCoins(30);
			}
			else
			{
				scoreObject.GetComponent<ScoreControll>().AddCoins(10);
			}
		}

		if (Application.loadedLevelName == "Arcade")
		{
			Arcade.arcade.PlaySfx("sfxCoin");
		}
		else
		{
			TutorialArcade.arcade.PlaySfx("sfxCoin");
		}
		Instantiate (burst, gameObject.transform.position, Quaternion.identity);
		Destroy (this.gameObject);
	}
}
