/*
 * Drives the energy slider on this object. DecEnergy lowers it and ends the run once when it
 * reaches zero, loading "Game Over". Above zero but below 50, it shows one low-energy warning tab
 * with a matching voice clip. The warning flag stays set until something else clears it. SetEnergy
 * writes the value and tints the fill by it.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnergyBar : MonoBehaviour {
	//------------variables--------
	public Image fill;
	public Slider progress;
	public AudioSource music;
	public GameObject fader;
	bool finish;

	//---------methods---------

	public void DecEnergy (float val) 
	{ 
		// Energy drains only while the separate progress slider is below its maximum, and only in
		// the Arcade scene.
		if (progress.value < progress.maxValue)
		{
			if (Application.loadedLevelName == "Arcade")
				GetComponent<Slider>().value -= val;
		}
		// The finish flag makes the game-over sequence run once, even if later calls still find
		// the value at or below zero.
		if ((GetComponent<Slider>().value <= 0) && !finish) 
		{ 
			finish = true;
			// Only positive levels store score, status 2 and progress, then save before leaving;
			// other levels only pause.
			if (Game.control.level > 0)
			{
				Game.control.score = Game.control.levelScore;
				Game.control.status = 2;
				Game.control.progress = progress.value;
				Game.control.pause = true;
				Arcade.arcade.SaveGame();
				music.Pause ();
				fader.GetComponent<FadeInOut>().LoadNextLevel("Game Over");

			}
			else
			{
				Game.control.pause = true;
				music.Pause ();
				fader.GetComponent<FadeInOut>().LoadNextLevel("Game Over");
			}
		}
		else
		{
			if (GetComponent<Slider>().value < 50 && !Arcade.arcade.infoTabWatch)
			{
				// Random.Range with int bounds excludes 4, so rnd is 0 to 3 and picks the same
				// index for the tab text key and the voice clip.
				int rnd = Random.Range(0,4);
				Arcade.arcade.infoTab.GetComponent<InfoTabControll>().LaunchTab("infotabwatch"+ rnd);
				Arcade.arcade.voiceMonkey[rnd].Play ();
				Arcade.arcade.infoTabWatch = true;
			}
		}
	}
	
	public void SetEnergy (float val) 
	{ 
		GetComponent<Slider>().value = val; 
		// The value is scaled by 0.01, so 0 gives red, 100 gives yellow and 50 the midpoint
		// between them.
		fill.color = Color.Lerp (Color.red, Color.yellow, GetComponent<Slider>().value * 0.01f); 
	}
}
