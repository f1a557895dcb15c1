/*
 * Shows score and coins and counts the displayed numbers up gradually. Game.control holds the real
 * totals, while tempScore and bufferCoins hold the amounts still to animate. AddScore feeds the
 * level score. AddVictoriousScore feeds endless mode and moves to the next zone once the shown
 * score passes that zone's checkpoint. Each zone change sets colour count, black count and speed
 * from tables indexed by the new zone, grants a bonus and shows a fading zone banner.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ScoreControll : MonoBehaviour {
	//------------variables--------
	public int tempScore;
	public GameObject zoneText;
	public ParticleSystem zoneParticle;
	public Text scoreText;
	public Text coinsText;

	int screenCoins;
	/// <summary>
	/// screenCoins is the shown coin count, and bufferCoins is the part of the total not yet
	/// counted onto the screen.
	/// </summary>
	int bufferCoins;
	/// <summary>
	/// stopCoins and stopCount are true when no counter coroutine is running, which stops duplicate
	/// coroutines from starting.
	/// </summary>
	bool stopCoins;
	/// <summary>
	/// checkPoint[z] is the shown score needed to leave zone z; the last, very large entry sits
	/// past the 24-zone limit used below.
	/// </summary>
	int[] checkPoint = new int[]{0,200,600,1200,
						2000,3000,4200,5600,7200,
						9000,11000,13200,15600,18200,
						21000,24000,27200,30600,34200,
						38000,42000,46200,50600,55200,
						99000000};

	/// <summary>
	/// checkColor, checkBlack and checkSpeed have 26 entries and are read at the new zone index,
	/// which reaches at most 24.
	/// </summary>
	int[] checkColor = new int[]{4,4,5,6,
						6,4,5,6,6,4,5,6,6,4,
						5,6,6,4,5,6,6,6,6,6,
						6,6};

	int[] checkBlack = new int[]{0,0,0,0,
						10,0,0,0,10,0,0,0,10,0,
						0,0,10,0,0,0,10,8,6,4,
						2,2};

	float[] checkSpeed = new float[]{1f,0.75f,0.8f,0.85f,
						0.9f,0.65f,0.7f,0.75f,0.8f,0.55f,0.6f,0.65f,0.7f,0.45f,
						0.5f,0.55f,0.6f,0.4f,0.45f,0.5f,0.55f,0.35f,0.3f,0.3f,0.3f,
						0.3f};


	int scrnScore;
	bool stopCount;
	
	Text text;
	
	//---------methods------------
	
	void Start () 
	{
		coinsText.text = Game.control.addCoins.ToString();
		screenCoins = Game.control.addCoins;
		bufferCoins = 0;
		stopCoins = true;

		text = GetComponent<Text>();
		tempScore = 0;
		scrnScore = Game.control.score;
		text.text = "" + scrnScore;
		stopCount = true;
		if (Game.control.level == -1)
		{
			scoreText.text = "BONUS COINS";
		}
	}
	
	public void AddScore(int toAdd)
	{
		// Only positive levels score here; endless mode uses AddVictoriousScore.
		if (Game.control.level > 0)
		{
			tempScore += toAdd;
			Game.control.score += toAdd;
			if (stopCount)
			{
				StartCoroutine ("ScoreCounter");
				stopCount = false;
			}

			// for the achievement
			if (Game.control.score >= 1000000 && Game.control.levelScore < 1000000)
			{
				Game.control.levelScore = 1000000;
				if (Game.control.highScore < 1000000)
				{
					Game.control.AchievementPlay();
				}
			}

			if (Game.control.score > Game.control.highScore)
			{
				Game.control.highScore = Game.control.score;
			}
		}
	}

	public void AddCoins(int toAdd)
	{
		// The total is updated at once, while the display catches up through bufferCoins.
		Game.control.addCoins += toAdd;
		bufferCoins += toAdd;
		if (stopCoins)
		{
			StartCoroutine ("CoinsCounter");
			stopCoins = false;
		}
	}

	public void AddVictoriousScore(int toAdd)
	{
			Game.control.score += toAdd;
			Game.control.addCoins += toAdd;
			// What ScoreCounter still has to count up is left out of the shown score.
			scrnScore = Game.control.score - tempScore;
			text.text = "" + scrnScore;
			// For example, in zone 2 with checkPoint 600, a shown score of 650 moves to zone 3:
			// energy +20, colour 6, black 0, speed 0.85 and a (3 - 1) * 200 = 400 bonus. Because
			// checkPoint[0] is 0, the first call moves from zone 0 to zone 1 with no bonus.
			if (Arcade.arcade.endlessZone < 24 && scrnScore >= checkPoint[Arcade.arcade.endlessZone])
			{
				Arcade.arcade.sfxSuperCombo.Play();
				Arcade.arcade.energy.value += 20;
				Arcade.arcade.endlessZone ++;
				// set color or greyscale
				Arcade.arcade.creationData[0] = checkColor[Arcade.arcade.endlessZone];
				Arcade.arcade.creationData[1] = checkBlack[Arcade.arcade.endlessZone];
				Arcade.arcade.speed = checkSpeed[Arcade.arcade.endlessZone];


				// Zones 1, 5, 9 and so on clear every block, which includes the first move into
				// zone 1.
				if (Arcade.arcade.endlessZone % 4 == 1) 
				{
					// destroy all block
					Game.control.destroyAllCheck = true;
					GameObject.Find("Creator").GetComponent<BlockCreator>().DestroyAllBlock();
				}

				zoneText.GetComponent<Text>().text = "ZONE " + Arcade.arcade.endlessZone +
																				"\nBONUS COINS " + (Arcade.arcade.endlessZone - 1) * 200;
				zoneText.SetActive(true);
				StartCoroutine("ZoneFader", true);
				zoneParticle.Play();

				// The bonus goes into tempScore so that ScoreCounter animates it instead of it
				// appearing at once.
				tempScore += (Arcade.arcade.endlessZone - 1) * 200; //bonus for come to next zone point
				Game.control.score += (Arcade.arcade.endlessZone - 1) * 200; // correct score for add victory score
				Game.control.addCoins += (Arcade.arcade.endlessZone - 1) * 200; // correct coins for bonus
				if (stopCount)
				{
					StartCoroutine ("ScoreCounter");
					stopCount = false;
				}
			}
	}

	void DelayFadeOut()
	{
		StartCoroutine("ZoneFader", false);
	}

	IEnumerator ZoneFader (bool fadeIn)
	{
		float speedVal = 1f;
		float startVal = 1f;
		float stopVal = 0f;
		// Progress starts from the current alpha, so a fade that begins from a half-visible banner
		// takes proportionally less time; at speed 1 a full fade lasts about one second.
		float progresVal = 1f - zoneText.GetComponent<CanvasGroup>().alpha ;
		
		if (fadeIn)
		{
			startVal = 0f;
			stopVal = 1f;
			progresVal = zoneText.GetComponent<CanvasGroup>().alpha;
		}
		while (progresVal < 1f)
		{
			progresVal += Time.deltaTime * speedVal;
			float tAlpha = Mathf.Lerp(startVal, stopVal, progresVal);
			zoneText.GetComponent<CanvasGroup>().alpha = tAlpha;
			yield return null;
		}

		// After fading in, the banner stays for 5 seconds before DelayFadeOut fades it out; fading
		// out ends by deactivating it.
		if (fadeIn)
		{
			Invoke("DelayFadeOut", 5);
			zoneParticle.Stop();
		}
		else
		{
			zoneText.SetActive(false);
		}
	}

	IEnumerator CoinsCounter ()
	{
		while (bufferCoins > 0)
		{
			// Each step moves a tenth of the buffer, at least 1, every 0.1 seconds; for example,
			// 30 moves 3, then 27 moves 2.
			int sub = Mathf.Max(bufferCoins / 10, 1);
			screenCoins += sub;
			bufferCoins -= sub;
			coinsText.text = screenCoins.ToString();
			yield return new WaitForSeconds(0.1f);
		}
		stopCoins = true;
	}
	IEnumerator ScoreCounter ()
	{
		while (tempScore > 0)
		{
			// The step is the remaining score rounded down to hundreds and divided by 10, at least
			// 10; for example, 450 steps by 40 and anything below 200 steps by 10.
			int sub = Mathf.Max(tempScore/100*10, 10);
			scrnScore += sub;
			tempScore -= sub;
			text.text = "" + scrnScore;
			yield return new WaitForSeconds(0.1f);
		}
		stopCount = true;
	}
}
