using UnityEngine;
using System.Xml;
using System.IO;
using UnityEngine.UI;

public class TutorialArcade : MonoBehaviour {
	//===TUTORIAL HARDCODED RAND VALUES===
	//0 - power bar
	//1 - broken cube min
	//2 - broken cube max
	//3 - shield cube
	//4 - normal cube
	//5 - small cube
	//6 - ice cube
	//7 - stone cube
	//8 - poison cube
	//9 - metal cube
	//10 - pulse cube
	//11 - shield cube
	//===BEGIN CLASS===

	public static TutorialArcade arcade;

	//audio
	public AudioSource music;

	public GameObject panel;
	public GameObject introLevel;
	public Slider progress;
	public Slider energy;
	public GameObject fader;

	//items
	public GameObject coinPick;
	public GameObject energyPick;
	public GameObject bombPick;
	public GameObject starPick;

	public AudioSource sfxBomb;
	public AudioSource sfxEnergy;
	public AudioSource sfxStar;
	public AudioSource sfxCoin;

	public float speed;
	/// <summary>
	/// Indices follow the table above; 4 to 11 are the cube weights summed into totalRand.
	/// </summary>
	public int[] creationData = new int[12];
	public int totalRand;
	public int dropCount;

	void Awake () 
	{
		arcade = this;
	}

	void Start ()
	{
		Game.control.pause = false;
		energy.value = Game.control.energy;
		progress.value = Game.control.progress;
		if(Game.control.status == 0) //start level
		{
			// Status 0 and 1 both start paused until StartAfterIntro.
			Game.control.pause = true;
		}
		else if(Game.control.status == 1) //normal playing
		{
			Game.control.pause = true;
		}
		else //level won or died (2 or 3)
		{
		}
		// The level number as text is matched against each data element's level attribute.
		LoadXmlData (Game.control.level.ToString());
	}

	// Update is called once per frame
	void Update () 
	{
		// Escape pauses only while unpaused, so holding the key doesn't pause again.
		if (Input.GetKey (KeyCode.Escape)&& !Game.control.pause)
		{
			PauseGame ();
		}
	}
	//SET ENERGY AND PROGRESS IN GAME CONTROLLER
	void SetGameData()
	{
		Game.control.energy = energy.value;
		Game.control.progress = progress.value;
	}

	//CALLED FROM VIDEO SKIP OR INTRO LEVEL
	public void StartAfterIntro()
	{
		Game.control.status = 1;
		introLevel.SetActive(false);
		music.Play();
		Game.control.pause = false;
	}
	//PAUSE.RESUME
	public void PauseGame()
	{
		// timeScale 0 also stops Invoke timers, so drops wait while paused.
		Time.timeScale = 0;
		Game.control.pause = true;
		music.Pause ();
		panel.SetActive (true);
		// Energy and progress are stored on pause so they survive leaving the scene.
		SetGameData ();
	}

	public void ResumeGame()
	{
		Time.timeScale = 1;
		Game.control.pause = false;
		music.Play ();
		panel.SetActive (false);
	}

	//CHECK IF LEVEL IS OVER SAVE DATA AND LOAD SPLASH SCREEN
	public void CheckProgress()
	{
		if(progress.value >= progress.maxValue)
		{
			// Status goes back to 0 so the next level opens with its intro pause.
			Game.control.status = 0;
			Game.control.level++;
			Game.control.energy = energy.value;
			fader.GetComponent<FadeInOut>().LoadNextLevel("WellDone");
		}
	}
	//ACTIVATE FIRST DROP OF ITEMS
	public void ActivateTutorialDrop()
	{
		// Staggered by one second each: coins every 6 seconds, while energy and star reschedule
		// themselves.
		InvokeRepeating ("CreateCoin", 1, 6);
		Invoke ("CreateEnergy", 2);
		Invoke ("CreateStar", 3);
	}
	//STOP DROP OF ITEMS
	public void StopTutorialDrop()
	{
		// CancelInvoke also stops the self-scheduled Invoke calls made inside the create methods.
		CancelInvoke ("CreateCoin");
		CancelInvoke ("CreateEnergy");
		CancelInvoke ("CreateStar");
	}
	//START BOMB DROP
	public void ActivateTutorialBomb()
	{
		// CreateBomb reschedules itself.
		Invoke ("CreateBomb", 1);
	}
	//STOP BOMB DROP
	public void StopTutorialBomb()
	{
		CancelInvoke ("CreateBomb");
	}

	//LOAD DATA FOR TRAPS CREATION
	void LoadXmlData(string targetLevel)
	{
		//create a text asset from the file:
		TextAsset levelText = (TextAsset)Resources.Load ("Arcade Level");
		//now assign that to a readable stream:
		MemoryStream levelTextStream = new MemoryStream(levelText.bytes);

		//create an instance of the xmlReader and set it to read from the memoryStream.
		using(XmlReader reader = XmlReader.Create(levelTextStream))
		{
			while(reader.Read())
			{
				if(reader.IsStartElement())
				{
					switch(reader.Name)
					{
					case "data":
						string tempLevel = reader["level"];
						if(tempLevel == targetLevel)
						{
							// Only the matching element is read; if none matches, the previous
							// values stay.
							speed = (float)System.Convert.ToDouble(reader["speed"], System.Globalization.CultureInfo.InvariantCulture);
							// The level ends when progress reaches this value, as checked in
							// CheckProgress.
							progress.maxValue = (float)System.Convert.ToDouble(reader["progress"], System.Globalization.CultureInfo.InvariantCulture);
							creationData[0] = System.Convert.ToInt32(reader["color"]);
							creationData[1] = System.Convert.ToInt32(reader["broken"]);
							creationData[2] = System.Convert.ToInt32(reader["brokenMax"]);
							creationData[3] = System.Convert.ToInt32(reader["shield"]);
							creationData[4] = System.Convert.ToInt32(reader["normal"]);
							creationData[5] = System.Convert.ToInt32(reader["fixed"]);
							creationData[6] = System.Convert.ToInt32(reader["ice"]);
							creationData[7] = System.Convert.ToInt32(reader["stone"]);
							creationData[8] = System.Convert.ToInt32(reader["poison"]);
							creationData[9] = System.Convert.ToInt32(reader["metal"]);
							creationData[10] = System.Convert.ToInt32(reader["pulse"]);
							creationData[11] = System.Convert.ToInt32(reader["shield"]);

							totalRand = 0;
							// Sums weights 4 through 11, giving the range for a weighted cube
							// pick.
							for(int i = 0; i < 8; i++)
							{
								totalRand += creationData[i + 4];
							}
						}
						break;
					}
				}
			}
		}

	}
	//PLAY SFX
	public void PlaySfx(string sfx)
	{
		switch(sfx)
		{
		case "sfxBomb": sfxBomb.Play();break;
		case "sfxEnergy": sfxEnergy.Play();break;
		case "sfxStar": sfxStar.Play();break;
		case "sfxCoin":	sfxCoin.Play();break;
		}
	}

	void CreateCoin()
	{
		// Spawns above the view at a random x from 0.2 to 3.8; the z values differ per item for
		// depth order.
		Instantiate (coinPick, new Vector3 (Random.Range (0.2f, 3.8f), 8, -2), Quaternion.identity);
	}
	
	void CreateEnergy()
	{
		Instantiate (energyPick, new Vector3 (Random.Range (0.2f, 3.8f), 8f, -2.3f), Quaternion.identity);
		// The next energy comes 20 to 40 seconds later.
		Invoke ("CreateEnergy", Random.Range (20f, 40f));
	}

	void CreateBomb()
	{
		Instantiate (bombPick, new Vector3 (Random.Range (0.2f, 3.8f), 8f, -1.15f), Quaternion.identity);
		Invoke ("CreateBomb", Random.Range (10f, 20f));
	}

	void CreateStar()
	{
		Instantiate (starPick, new Vector3 (Random.Range (0.2f, 3.8f), 8f, -2), Quaternion.identity);
		Invoke ("CreateStar", Random.Range (1f, 10f));
	}
}
