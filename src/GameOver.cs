/*
 * Runs the game-over screen. Awake fills in the glove count and the continue button text. In
 * endless mode (level below 0) it shows the run's score and banks it as coins. GoToMenu resets the
 * run to a checkpoint level. PayLife spends a glove to continue on the map, or sends the player to
 * the shop when none are left.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour {
	//------------variables--------
	public GameObject fader;
	public Text unlimited;
	public Text btnContShop;
	public GameObject panelGameOver, panelEndlessOver;
	public Text score;
	int life;

	//---------methods------------

	void Awake ()
	{
		// The cached glove count lets PayLife decide without rereading, and it is decremented
		// alongside the stored one.
		life = Game.control.addGloves;
		if (Game.control.addUnlimitedGloves)
		{
			unlimited.text = Game.control.GetTextData("gameovergloves");
		}
		else
		{
			unlimited.text = "x" + life;
		}
		// With no gloves and no unlimited upgrade, the button text changes to the shop variant,
		// matching PayLife's shop branch.
		if (life == 0 && !Game.control.addUnlimitedGloves)
		{
			btnContShop.text = Game.control.GetTextData("gameoverbtn1shop");
		}
		else
		{
			btnContShop.text = Game.control.GetTextData("gameoverbtn1");
		}
		if (Game.control.level < 0)
		{
			panelGameOver.SetActive(false);
			panelEndlessOver.SetActive(true);
			score.text = Game.control.score.ToString();

			// keep the run's score for use in the menu
			int temp = Game.control.score;
			Game.control.LoadMainData();
			Game.control.addCoins += temp;
			Game.control.SaveGame();
		}
	}


	void Start () 
	{
		Game.control.SwitchSprite(0);
	}

	public void GoToMenu()
	{
		// Integer division rounds the level down to a multiple of 10, with a minimum of 1: 37
		// gives 30, and 5 gives 0, raised to 1.
		Game.control.level = Mathf.Max(1, Game.control.level / 10 * 10);
		// Levels above 80 are capped, so 95 rounds to 90 and then becomes 80.
		if (Game.control.level > 80)
		{
			Game.control.level = 80;
		}
		Game.control.status = 0;
		Game.control.score = Game.control.checkPointScore;
		Game.control.energy = 100;
		Game.control.progress = 0;
		Game.control.SaveGame();
		fader.GetComponent<FadeInOut>().LoadNextLevel("Main Menu");
	}

	public void PayLife()
	{
		// Continuing needs a spare glove or the unlimited upgrade; only the limited case consumes
		// one.
		if (life > 0 || Game.control.addUnlimitedGloves)
		{
			if (!Game.control.addUnlimitedGloves)
			{
				Game.control.addGloves --;
				life --;
			}
			Game.control.status = 1;
			Game.control.energy = 100;
			// Progress steps back by 20 but not below 0; for example, 15 becomes 0 and 45 becomes
			// 25.
			Game.control.progress = Mathf.Max(Game.control.progress - 20 , 0);

			string path = Application.persistentDataPath;

			// Both the "b_<profile>" file in persistent data and the PlayerPrefs key of the same
			// name are removed before saving and reloading the map.
			string nameFile = "b_" + Game.control.profiles[0] + ".txt"; 
			path = path + "/"+ nameFile;


			// A failed delete is only logged, so continuing still saves and loads the map.
			try
			{
				System.IO.File.Delete(path);
			}
			
			catch (System.IO.IOException ) 
			{ 
				Debug.Log ("Fail to delete file"); 
			}

			// remove it from PlayerPrefs	
			PlayerPrefs.DeleteKey("b_" + Game.control.profiles[0]);

			Game.control.SaveGame();

			fader.GetComponent<FadeInOut>().LoadNextLevel("Map");
		}
		else
		{
			Game.control.SaveGame();
			fader.GetComponent<FadeInOut>().LoadNextLevel("Shop");
		}
	}

	public void Menu()
	{
		fader.GetComponent<FadeInOut>().LoadNextLevel("Main Menu");
	}
}
