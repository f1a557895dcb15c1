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
	public DateTime fileDate = new DateTime();

	public bool pause;
	public bool destroyAllCheck;
    public bool bigTexture;
	
	private Dictionary<string, string> gameText = new Dictionary<string, string>();
    
    private void Awake()
    {
        if (control != null)
        {
            DestroyImmediate(control);
        }
        control = this;
        DontDestroyOnLoad(this.gameObject);

        bigTexture = true;

        Invoke("SplashWin", 3.5f);
    }
    private void SplashWin()
    {
        GameObject.Find("Fader").GetComponent<FadeInOut>().LoadNextLevel("AAA Enter");
    }
	
	private void Start () 
	{
        SwitchSprite(0);

		pause = false;
		CreateGameVar();
		LoadMainData ();
		LoadXmlData ();
	}

	private void Update() 
	{
        crsr.transform.position = Input.mousePosition;
	}

    public void SwitchSprite(int sIndex)
    {
        if (sIndex < 0)
        {
            Cursor.visible = true;
            crsr.color = new Color(1, 1, 1, 0);
            return;
        }
        Cursor.visible = false;
        crsr.sprite = crsrSprite[sIndex];
        crsr.color = new Color(1, 1, 1, 1);
    }

	public void AchievementPlay ()
	{
		AchievementSfx.volume = control.sfxVol;
		AchievementSfx.Play ();
		AchievementEffect.Play ();
		if(Application.loadedLevelName == "Arcade")
		{
			GameObject.Find("Score").GetComponent<ScoreControll>().AddCoins(2000);
		}
		else
		{
			addCoins += 2000;
		}
	}
	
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
		gameText.Clear();
		bool isGameLanguage = false;
		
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
								gameText.Add(key, reader.Value);
							}
						}
					} 
					else
					{
						isGameLanguage = false;
					}
				}
			}
		}
	}
	
	public void LoadMainData()
	{
		// main player and game variables load
		if(PlayerPrefs.HasKey ("settingsNew"))
		{	
			DatSettings datManager = DatManager.Load<DatSettings> (PlayerPrefs.GetString ("settingsNew"));
		
			musicVol = datManager.musicVolume;
			sfxVol = datManager.sfxVolume;
			vibration = datManager.vibrate;
			gameLanguage = datManager.language;
			profiles = datManager.profiles;
			bestScore = datManager.bestScore;
			bestName = datManager.bestName;
			
			string path = Application.persistentDataPath;
			string fname = profiles[0] + ".txt";
			string finalPath = path + "/" + fname;
			
			
			if(System.IO.File.Exists(finalPath))
			{
				string datsave = System.IO.File.ReadAllText(finalPath);
				DatList datManagerS = DatManager.Load<DatList>(datsave);
				
				levelScore = datManagerS.datMain.levelScore;
				score = datManagerS.datMain.totalScore;
				highScore = datManagerS.datMain.highScore;
				level = datManagerS.datMain.level;
				status = datManagerS.datMain.status;
				progress = datManagerS.datMain.progress;
				energy = datManagerS.datMain.energy;
				endlessMode = datManagerS.datMain.endlessMode;
				wrongTurn = datManagerS.datMain.wrongTurn;
				bombExplode = datManagerS.datMain.bombExplode;
				checkPointScore = datManagerS.datMain.checkPointScore;
				checkPointLevel = datManagerS.datMain.checPointLevel;

				addCoins = datManagerS.datUpgrade.coins;
				addGloves = datManagerS.datUpgrade.gloves;
				addBarbedWire = datManagerS.datUpgrade.barbedWire;
				addMetalGun = datManagerS.datUpgrade.metalGun;
				addTripleCoins = datManagerS.datUpgrade.tripleCoin;
				addUnlimitedGloves = datManagerS.datUpgrade.unlimitedGloves;
				addBomb = datManagerS.datUpgrade.bomb;
				addEnergy = datManagerS.datUpgrade.energy;
				addShield = datManagerS.datUpgrade.shield;
				addHot = datManagerS.datUpgrade.hot;
				addHamer = datManagerS.datUpgrade.hamer;
				addNet = datManagerS.datUpgrade.net;

				fileDate = datManagerS.datAchievement.dateTime;

		
				comboGod = datManagerS.datAchievement.comboGod;
				addicted = datManagerS.datAchievement.addicted;
				sghMaster = datManagerS.datAchievement.sghMaster;
				perfectPerson = datManagerS.datAchievement.perfectPerson;
				currentPerson = datManagerS.datAchievement.currentPerson;
				currentRow = datManagerS.datAchievement.currentRow;
				theCleaner = datManagerS.datAchievement.theCleaner;
				rotoBoss1st = datManagerS.datAchievement.rotoBoss1st;
				rotoBoss2nd = datManagerS.datAchievement.rotoBoss2nd;
				rotoBoss3rd = datManagerS.datAchievement.rotoBoss3rd;
				rotoBoss4th = datManagerS.datAchievement.rotoBoss4th;

				DateTime dtN = DateTime.Today;		
				TimeSpan ts = dtN - fileDate;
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
					if(addicted<30)
						addicted=0;
				}
				fileDate = DateTime.Today;
				
				datManagerS.datAchievement.dateTime = DateTime.Today;
				datManagerS.datAchievement.addicted = addicted;
				
				SaveGame();
				
			}
		}
	}

	public void SaveGame()
	{
		DatList datManager = new DatList();

		datManager.datMain.levelScore = control.levelScore;
		datManager.datMain.totalScore = control.score;
		datManager.datMain.highScore = control.highScore;
		datManager.datMain.level = control.level;
		datManager.datMain.status = control.status;
		datManager.datMain.progress = control.progress;
		datManager.datMain.energy = control.energy;
		datManager.datMain.endlessMode = endlessMode;
		datManager.datMain.wrongTurn = wrongTurn;
		datManager.datMain.bombExplode = bombExplode;
		datManager.datMain.checkPointScore = checkPointScore;
		datManager.datMain.checPointLevel = checkPointLevel;

		datManager.datUpgrade.coins = control.addCoins;
		datManager.datUpgrade.gloves = control.addGloves;
		datManager.datUpgrade.barbedWire = control.addBarbedWire;
		datManager.datUpgrade.metalGun = control.addMetalGun;
		datManager.datUpgrade.tripleCoin = control.addTripleCoins;
		datManager.datUpgrade.unlimitedGloves = control.addUnlimitedGloves;
		datManager.datUpgrade.bomb = control.addBomb;
		datManager.datUpgrade.energy = control.addEnergy;
		datManager.datUpgrade.shield = control.addShield;
		datManager.datUpgrade.hot = control.addHot;
		datManager.datUpgrade.hamer = control.addHamer;
		datManager.datUpgrade.net = control.addNet;

		datManager.datAchievement.dateTime = fileDate ;
		datManager.datAchievement.comboGod = control.comboGod;
		datManager.datAchievement.addicted = control.addicted;
		datManager.datAchievement.sghMaster = control.sghMaster;
		datManager.datAchievement.perfectPerson = control.perfectPerson;
		datManager.datAchievement.theCleaner = control.theCleaner;
		datManager.datAchievement.rotoBoss1st = control.rotoBoss1st;
		datManager.datAchievement.rotoBoss2nd = control.rotoBoss2nd;
		datManager.datAchievement.rotoBoss3rd = control.rotoBoss3rd;
		datManager.datAchievement.rotoBoss4th = control.rotoBoss4th;
		datManager.datAchievement.milioner = true;
		datManager.datAchievement.currentPerson = control.currentPerson;
		datManager.datAchievement.currentRow = control.currentRow;
		if(control.highScore<1000000)
		{
			datManager.datAchievement.milioner = false;
		}

		string data = DatManager.Save (datManager);
		
		string path = Application.persistentDataPath;
		string fname = profiles[0] + ".txt";
		string finalPath = path + "/" + fname;
		
		System.IO.File.WriteAllText (finalPath, data);

	}

		
	// this function saves main variables for the game to PlayerPrefs
	public void SaveSettings()
	{
		DatSettings datManager = new DatSettings();
		
		datManager.musicVolume = control.musicVol;
		datManager.sfxVolume = control.sfxVol;
		datManager.vibrate = control.vibration;
		datManager.language = control.gameLanguage;
		datManager.profiles = control.profiles;
		datManager.bestScore = bestScore;
		datManager.bestName = bestName;

		PlayerPrefs.SetString ("settingsNew", DatManager.Save (datManager));

	}
}
