/*
 * Persistent singleton holding the game state: volumes, language, profile list, progress, upgrades
 * and achievement counters. On Start it sets defaults, overlays them with settings from
 * PlayerPrefs and the current profile file, then loads localized text for the chosen language, so
 * that order matters. SaveSettings writes device settings to PlayerPrefs, and SaveGame writes the
 * profile to a text file named after the first profile, both through DatManager. It also drives a
 * custom cursor image and plays the achievement reward.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System.Xml;

public class Game : MonoBehaviour {

    public Image crsr;
    public Sprite [] crsrSprite;

	/// <summary>
	/// Static access point used by every other script; Awake assigns it.
	/// </summary>
	public static Game control;
	public Image[] achieveImage;

	public int xField = 5;
	public int maxBlock = 30;

	public bool wrongTurn;
	public int bombExplode;
	public int checkPointScore;
	public int checkPointLevel;
	
	public int levelScore;
	public int score;
	public int highScore;
	public int level;
	public int life;
	public int status;
	public float musicVol;
	public float sfxVol;
	public float energy;
	public float progress;

	public bool addBarbedWire;
	public bool addMetalGun;
	public bool addUnlimitedGloves;
	public bool addTripleCoins;
	public bool vibration;
	public bool endlessMode;
	
	public int addBomb;
	public int addEnergy;
	public int addShield;
	public int addHot;
	public int addHamer;
	public int addNet;
	public int addCoins;
	public int addGloves;

	public int bestScore = 0;
	
	public int comboGod = 0;
	public int addicted = 0;
	public int sghMaster = 0;
	public int perfectPerson = 0;
	public int theCleaner = 0;
	public int currentRow = 0;
	public int rotoBoss1st = 0;
	public int rotoBoss2nd = 0;
	public int rotoBoss3rd = 0;
	public int rotoBoss4th = 0;
	public bool currentPerson = false;


	public Animation AchievementEffect;
	public AudioSource AchievementSfx;

    public List<int> achieveList = new List<int>();

	public List<string> profiles = new List<string>();
	public string gameLanguage="english";
	public string bestName = string.Empty;
	/// <summary>
	/// Day stored in the profile save; LoadMainData compares it with today to update the addicted
	/// streak.
	/// </summary>
	public DateTime fileDate = new DateTime();

	public bool pause;
	public bool destroyAllCheck;
    public bool bigTexture;
	
	/// <summary>
	/// Filled by LoadXmlData for the current language and read through GetTextData.
	/// </summary>
	private Dictionary<string, string> gameText = new Dictionary<string, string>();
    
    private void Awake()
    {
        // When another Game awakens, it replaces the previous one as control, and
        // DontDestroyOnLoad keeps it alive across scene loads.
        if (control != null)
        {
            DestroyImmediate(control);
        }
        control = this;
        DontDestroyOnLoad(this.gameObject);

        bigTexture = true;

        // After 3.5 seconds the object named Fader loads the first scene after the splash.
        Invoke("SplashWin", 3.5f);
    }
    private void SplashWin()
    {
        GameObject.Find("Fader").GetComponent<FadeInOut>().LoadNextLevel("AAA Enter");
    }
	
	private void Start () 
	{
        // Index 0 is the default cursor sprite, shown before any scene logic runs.
        SwitchSprite(0);

		pause = false;
		// Defaults first, then saved data on top of them, then text, because LoadXmlData reads the
		// gameLanguage that LoadMainData may have replaced.
		CreateGameVar();
		LoadMainData ();
		LoadXmlData ();
	}

	private void Update() 
	{
        // The custom cursor image follows the mouse every frame.
        crsr.transform.position = Input.mousePosition;
	}

    public void SwitchSprite(int sIndex)
    {
        // A negative index hides the custom cursor by making it fully transparent and shows the
        // system cursor again.
        if (sIndex < 0)
        {
            Cursor.visible = true;
            crsr.color = new Color(1, 1, 1, 0);
            return;
        }
        Cursor.visible = false;
        // Any non-negative index must be inside crsrSprite.
        crsr.sprite = crsrSprite[sIndex];
        crsr.color = new Color(1, 1, 1, 1);
    }

	public void AchievementPlay ()
	{
		// The effect volume follows the current sfx setting each time it plays.
		AchievementSfx.volume = control.sfxVol;
		AchievementSfx.Play ();
		AchievementEffect.Play ();
		// Inside the Arcade scene the 2000-coin reward goes to the live score controller;
		// elsewhere it is added to the stored coin total.
		if(Application.loadedLevelName == "Arcade")
		{
			GameObject.Find("Score").GetComponent<ScoreControll>().AddCoins(2000);
		}
		else
		{
			addCoins += 2000;
		}
	}
	
	/// <summary>
	/// Resets every progress, upgrade and achievement value to a new-profile state; gloves start at
	/// 5, checkpoint level at 1, and fileDate at today.
	/// </summary>
	public void CreateGameVar ()
	{	
		gameLanguage = "english";
		
		levelScore = 0;
		score = 0;
		highScore = 0;
		level = 1;
		status = 0;
		musicVol = 0.25f;
		sfxVol = 0.5f;
		energy = 100.0f;
		progress = 0.0f;
		vibration = true;
		endlessMode = false;
		bombExplode = 0;
		wrongTurn = false;
		checkPointScore = 0;
		checkPointLevel = 1;
		
		comboGod = 0;
		addicted = 0;
		sghMaster = 0;
		perfectPerson = 0;
		theCleaner = 0;
		currentRow = 0;
		rotoBoss1st = 0;
		rotoBoss2nd = 0;
		rotoBoss3rd = 0;
		rotoBoss4th = 0;
		
		fileDate = DateTime.Today;

		addEnergy = 0;
		addHamer = 0;
		addHot = 0;
		addNet = 0;
		addShield = 0;
		addBomb = 0;
		addGloves = 5;
		addCoins = 0;
		addMetalGun = false;
		addBarbedWire = false;
		addTripleCoins = false;
		addUnlimitedGloves = false;
	}

	// links the English variables with text shown in other languages
	// this function returns the other language text based on English key
    public string GetTextData(string key)
    {
        string val;

        if (gameText.TryGetValue(key, out val))
        {
            return val;
        }
        // Unknown keys return this marker text instead of throwing.
        val = "Wrong Text Key!";
        return val;
    }

	// XML are more accessible then those read from playerprefs in order to be modified
	// this XML file contains language data-English keys that are the English templates and other languages as value of that key
	// e.g. <english> menuPlay is Play
	//			<spanish> menuPlay is Jugar
	// etc.
	// this function loads this file 
	public void LoadXmlData()
	{
		// Clearing first keeps a language switch from mixing entries from two languages.
		gameText.Clear();
		// True only while the reader is inside the element named after the current language.
		bool isGameLanguage = false;
		
		// Reads the GameText resource; every language is kept in one XML asset.
		TextAsset textAsset = (TextAsset)Resources.Load("GameText");
		Stream stream = new MemoryStream(textAsset.bytes);
		using (XmlReader reader = XmlReader.Create(stream))
		{
			// Parse the file
			while (reader.Read())
			{
				// move to the start of next element
				if (reader.IsStartElement()) 
				{
					// find necessary language
					if (reader.Name == gameLanguage)
					{
						isGameLanguage = true;
						continue;
					}					
					// gain the words you need in a desired language
					// "key" stands for the English word that you have to link to other languages
					if (reader.Name == "add" && isGameLanguage == true) 
					{
						string key = reader["key"];
						if (key != null)
						{	
							// "value" stands for the word in a desired language
							if (reader.Read()) 
							{
								// Dictionary.Add throws on a duplicate key, so each key may appear
								// only once per language.
								gameText.Add(key, reader.Value);
							}
						}
					} 
					else
					{
						// Any other start element ends the language section, so only add entries
						// directly after the language element are collected.
						isGameLanguage = false;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Does nothing until settings exist under "settingsNew"; the profile file loads only when it
	/// exists, so a missing file leaves the defaults from CreateGameVar.
	/// </summary>
	public void LoadMainData()
	{
		// main player and game variables load
		if(PlayerPrefs.HasKey ("settingsNew"))
		{	
			DatSettings datSettings = DatManager.Load<DatSettings> (PlayerPrefs.GetString ("settingsNew"));
		
			musicVol = datSettings.musicVolume;
			sfxVol = datSettings.sfxVolume;
			vibration = datSettings.vibrate;
			gameLanguage = datSettings.language;
			profiles = datSettings.profiles;
			bestScore = datSettings.bestScore;
			bestName = datSettings.bestName;
			
			string path = Application.persistentDataPath;
			// The first profile in the list is the current one and names the save file.
			string fname = profiles[0] + ".txt";
			string finalPath = path + "/" + fname;
			
			
			if(System.IO.File.Exists(finalPath))
			{
				string datsave = System.IO.File.ReadAllText(finalPath);
				DatList datList = DatManager.Load<DatList>(datsave);
				
				levelScore = datList.datMain.levelScore;
				score = datList.datMain.totalScore;
				highScore = datList.datMain.highScore;
				level = datList.datMain.level;
				status = datList.datMain.status;
				progress = datList.datMain.progress;
				energy = datList.datMain.energy;
				endlessMode = datList.datMain.endlessMode;
				wrongTurn = datList.datMain.wrongTurn;
				bombExplode = datList.datMain.bombExplode;
				checkPointScore = datList.datMain.checkPointScore;
				checkPointLevel = datList.datMain.checPointLevel;

				addCoins = datList.datUpgrade.coins;
				addGloves = datList.datUpgrade.gloves;
				addBarbedWire = datList.datUpgrade.barbedWire;
				addMetalGun = datList.datUpgrade.metalGun;
				addTripleCoins = datList.datUpgrade.tripleCoin;
				addUnlimitedGloves = datList.datUpgrade.unlimitedGloves;
				addBomb = datList.datUpgrade.bomb;
				addEnergy = datList.datUpgrade.energy;
				addShield = datList.datUpgrade.shield;
				addHot = datList.datUpgrade.hot;
				addHamer = datList.datUpgrade.hamer;
				addNet = datList.datUpgrade.net;

				fileDate = datList.datAchievement.dateTime;

		
				comboGod = datList.datAchievement.comboGod;
				addicted = datList.datAchievement.addicted;
				sghMaster = datList.datAchievement.sghMaster;
				perfectPerson = datList.datAchievement.perfectPerson;
				currentPerson = datList.datAchievement.currentPerson;
				currentRow = datList.datAchievement.currentRow;
				theCleaner = datList.datAchievement.theCleaner;
				rotoBoss1st = datList.datAchievement.rotoBoss1st;
				rotoBoss2nd = datList.datAchievement.rotoBoss2nd;
				rotoBoss3rd = datList.datAchievement.rotoBoss3rd;
				rotoBoss4th = datList.datAchievement.rotoBoss4th;

				DateTime dtN = DateTime.Today;		
				TimeSpan ts = dtN - fileDate;
				// Example: saved yesterday gives exactly one day, and a streak of 29 becomes 30,
				// which plays the achievement once.
				if (ts.TotalDays == 1)
				{
					if(addicted<30)
					{
						addicted+=1;
						if(addicted==30)
						{
							AchievementPlay();
						}
					}
				}
				else if(ts.TotalDays > 1)
				{
					// A gap of more than a day resets the streak, unless it already reached 30,
					// which stays permanently.
					if(addicted<30)
						addicted=0;
				}
				// Stamping today means a second load on the same day gives zero days and leaves
				// the streak unchanged.
				fileDate = DateTime.Today;
				
				datList.datAchievement.dateTime = DateTime.Today;
				datList.datAchievement.addicted = addicted;
				
				// Writes the updated date and streak back to the profile file straight away.
				SaveGame();
				
			}
		}
	}

	/// <summary>
	/// Builds a fresh DatList from the current values, encodes it with DatManager and overwrites
	/// the current profile's file.
	/// </summary>
	public void SaveGame()
	{
		DatList datList = new DatList();

		datList.datMain.levelScore = control.levelScore;
		datList.datMain.totalScore = control.score;
		datList.datMain.highScore = control.highScore;
		datList.datMain.level = control.level;
		datList.datMain.status = control.status;
		datList.datMain.progress = control.progress;
		datList.datMain.energy = control.energy;
		datList.datMain.endlessMode = endlessMode;
		datList.datMain.wrongTurn = wrongTurn;
		datList.datMain.bombExplode = bombExplode;
		datList.datMain.checkPointScore = checkPointScore;
		datList.datMain.checPointLevel = checkPointLevel;

		datList.datUpgrade.coins = control.addCoins;
		datList.datUpgrade.gloves = control.addGloves;
		datList.datUpgrade.barbedWire = control.addBarbedWire;
		datList.datUpgrade.metalGun = control.addMetalGun;
		datList.datUpgrade.tripleCoin = control.addTripleCoins;
		datList.datUpgrade.unlimitedGloves = control.addUnlimitedGloves;
		datList.datUpgrade.bomb = control.addBomb;
		datList.datUpgrade.energy = control.addEnergy;
		datList.datUpgrade.shield = control.addShield;
		datList.datUpgrade.hot = control.addHot;
		datList.datUpgrade.hamer = control.addHamer;
		datList.datUpgrade.net = control.addNet;

		datList.datAchievement.dateTime = fileDate ;
		datList.datAchievement.comboGod = control.comboGod;
		datList.datAchievement.addicted = control.addicted;
		datList.datAchievement.sghMaster = control.sghMaster;
		datList.datAchievement.perfectPerson = control.perfectPerson;
		datList.datAchievement.theCleaner = control.theCleaner;
		datList.datAchievement.rotoBoss1st = control.rotoBoss1st;
		datList.datAchievement.rotoBoss2nd = control.rotoBoss2nd;
		datList.datAchievement.rotoBoss3rd = control.rotoBoss3rd;
		datList.datAchievement.rotoBoss4th = control.rotoBoss4th;
		// Example: a high score of 999999 stores false, while 1000000 or more keeps true.
		datList.datAchievement.milioner = true;
		datList.datAchievement.currentPerson = control.currentPerson;
		datList.datAchievement.currentRow = control.currentRow;
		if(control.highScore<1000000)
		{
			datList.datAchievement.milioner = false;
		}

		string data = DatManager.Save (datList);
		
		string path = Application.persistentDataPath;
		string fname = profiles[0] + ".txt";
		string finalPath = path + "/" + fname;
		
		System.IO.File.WriteAllText (finalPath, data);

	}

		
	// this function saves main variables for the game to PlayerPrefs
	public void SaveSettings()
	{
		DatSettings datSettings = new DatSettings();
		
		datSettings.musicVolume = control.musicVol;
		datSettings.sfxVolume = control.sfxVol;
		datSettings.vibrate = control.vibration;
		datSettings.language = control.gameLanguage;
		// Assigns the same list object, so later changes to control.profiles also change this
		// object.
		datSettings.profiles = control.profiles;
		datSettings.bestScore = bestScore;
		datSettings.bestName = bestName;

		// This key must match the one LoadMainData and MainMenu check for.
		PlayerPrefs.SetString ("settingsNew", DatManager.Save (datSettings));

	}
}
