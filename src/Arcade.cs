/*
 * Runs one arcade level scene from the shared Game.control state. Start uses the level number to
 * set up pickup spawners, the intro popup or the resume of a saved board, and the zone background
 * and music. It also reads the level's tuning from the "Arcade Level" XML resource into speed,
 * progress.maxValue and creationData. Level -1 is a separate run with fixed tuning and skips the
 * XML load. Spawner methods reschedule themselves through Invoke and only spawn while
 * Game.control.pause is false. SaveGame writes Game.control data and, while status is 1, the
 * BlockCreator's blocks to a per-profile text file that Start reloads when resuming.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Arcade : MonoBehaviour {
    /// <summary>
    /// Set to the latest instance in Awake; CheckProgress reaches finishLevel through it.
    /// </summary>
    public static Arcade arcade;

    private GameObject background;
    public Image popUpInfo;

    public GameObject creator;
    public GameObject tutorial1, tutorial2, tutorial3, tutorial4, tutorial5, tutorial6, tutorial8;
    public Animator finishLevel;
    public GameObject infoTab;
    /// <summary>
    /// Set the first time progress passes three quarters of its maximum, so the good-news tab plays
    /// once per scene.
    /// </summary>
    private bool infoTabGood;
    public bool infoTabWatch;
    public GameObject coinChest, coinAdd300;
    public AudioSource music;
    public GameObject panel, introLevel;
    public Slider progress, energy;
    public GameObject fader;

    public GameObject shopBtn, boostBtn, slowBtn;
    public GameObject RocketL;
    public ParticleSystem RocketWarp;

    /// <summary>
    /// Index 0 color, 1 broken, 2 brokenMax, 3 shield; indices 4 to 11 are spawn weights read from
    /// the normal, fixed, ice, stone, poison, metal, pulse and shield attributes.
    /// </summary>
    public int[] creationData = new int[12];
    public int tutProgress;

    public int levelStar, levelCoin;
    public GameObject coinPick, energyPick, bombPick, starPick, skullPick, barbedWire, sonicGun;
    public Animation superCombo, clearScreen;

    /// <summary>
    /// Count used by AddAlarm; the alarm shows at 1 and hides at 0.
    /// </summary>
    private int alarmKiller;

    public AudioSource sfxBomb, sfxEnergy, sfxSkull, sfxSpider, sfxStar, sfxBaloon, sfxSuperCombo, sfxSkyClear, sfxCoin, sfxIceBlock;

    public AudioSource[] voiceMonkey;
    private int currentPerson;

    private int comboTotal;
    public float speed;
    /// <summary>
    /// Sum of the weights creationData[4..11]; for level -1 only normal is 100, so it is 100.
    /// </summary>
    public int totalRand;

    //---------------
    public int endlessZone;
    public BoxCollider spiderNet;

    public GameObject cheatBtn;

    /// <summary>
    /// Background and Creator are looked up here, before Start, so AddAlarm(0) in Start finds the
    /// background.
    /// </summary>
    void Awake() {
        arcade = this;
        background = GameObject.Find("Background");
        creator = GameObject.Find("Creator");
    }
    void Start () {
        // Shows the cheat button only when the first profile name equals this fixed string.
        if(Game.control.profiles[0] == "Ch3at5y5t3m") cheatBtn.SetActive(true);

        // Reaching level 20 turns on endless mode; CheckProgress sets the same flag.
        if (Game.control.level == 20) Game.control.endlessMode = true;
        //-----------------
        Game.control.SwitchSprite(0);
        // Value 0 resets the alarm count and hides the alarm sprite.
        AddAlarm(0);
        // Level -1 uses fixed settings and returns before LoadXmlData and the zone background and
        // music code, so it sets background 10 and its own clip here.
        if (Game.control.level == -1) {
            boostBtn.SetActive(false);
            endlessZone = 1;
            Game.control.pause = false;
            // The previous score is kept in levelScore and the run counts from 0; GoToMainMenu
            // later adds this run's score as coins.
            Game.control.levelScore = Game.control.score;
            Game.control.score = 0;
            Game.control.energy = 100;
            Game.control.progress = 0f;

            background.GetComponent<BackgroundCtrl>().ChangeBackground(10);
            music.clip = Resources.Load("Lbgr2") as AudioClip;
            music.Play();

            energy.value = Game.control.energy;
            progress.value = Game.control.progress;
            progress.maxValue = 1f;

            speed = 0.6f;
            // Four colors and only the normal weight set, so every block is normal.
            creationData[0] = 4;
            creationData[1] = 0;
            creationData[2] = 0;
            creationData[3] = 0;
            creationData[4] = 100;
            creationData[5] = 0;
            creationData[6] = 0;
            creationData[7] = 0;
            creationData[8] = 0;
            creationData[9] = 0;
            creationData[10] = 0;
            creationData[11] = 0;

            totalRand = 0;
            for (int i = 0; i < 8; i++)
                totalRand += creationData[i + 4];
            return;
        } else {
            // The boost button appears only from level 8.
            if (Game.control.level > 7) boostBtn.SetActive(true);
            else boostBtn.SetActive(false);
            //--------------
            if (Game.control.level > 6) InvokeRepeating("CreateCoin",6, 6);
            // The first star drops after 1 to 2 s; CreateStar keeps the chain going.
            if (Game.control.level > 6) Invoke("CreateStar", Random.Range(1f, 2f));
            //--------------
            if (Game.control.addEnergy > 0 && Game.control.level > 0) Invoke("CreateEnergy", Random.Range(20f, 40f));
            //--------------
            if (Game.control.level > 4) {
                try {
                    // On level 5 the first bomb drops after 5 s, on higher levels after 10 to 20
                    // s.
                    if (Game.control.level == 5) Invoke("CreateBomb", 5f);
                    else Invoke("CreateBomb", Random.Range(10f, 20f));
                } catch {
                    Debug.Log("Horrible things happened!");
                }
            }
            //--------------
            if (Game.control.addBarbedWire && Game.control.level > 0) barbedWire.SetActive(true);
            // Barbed wire and sonic gun are enabled only on positive levels when the matching
            // Game.control flags are set.
            if (Game.control.addMetalGun && Game.control.level > 0) sonicGun.SetActive(true);
            //--------------
            if (Game.control.level > 18)
                if (Game.control.level % 10 == 9 || Game.control.level % 10 == 0) Invoke("CreateSkull", 20f);
            //--------------
            Game.control.pause = false;
            // A fresh start happens when status is 0 or the level is below 5, so levels 1 to 4
            // never resume a saved board.
            if (Game.control.status == 0 || Game.control.level < 5) {
                if (Game.control.level > 0) {
                    // Resets the per-level tracking used by CheckProgress's achievements, plus
                    // full energy, empty progress and status 1.
                    Game.control.currentPerson = true;
                    Game.control.currentRow = -2;
                    Game.control.levelScore = Game.control.score;
                    Game.control.energy = 100;
                    Game.control.progress = 0f;
                    Game.control.status = 1;

                    string introTextKey = "intro" + Game.control.level;
                    introTextKey = Game.control.GetTextData(introTextKey);
                    // When the lookup gives "Wrong Text Key!" the intro panel is hidden and status
                    // stays 1.
                    if (introTextKey == "Wrong Text Key!") introLevel.SetActive(false);
                    else {
                        // Status stays 0 while the intro is up, so a SaveGame now writes no block
                        // file; StartAfterIntro sets it back to 1.
                        Game.control.status = 0;

                        string introPicFile = "PopUps/" + introTextKey;
                        // A level that is a multiple of 10 shows its intro only if above
                        // checkPointLevel; e.g. level 30 with checkPointLevel 30 shows none.
                        if (Game.control.level % 10 != 0 || (Game.control.level % 10 == 0 && Game.control.level > Game.control.checkPointLevel)) {
                            // Checkpoint levels below 90 record the score reached on entry.
                            if (Game.control.level % 10 == 0 && Game.control.level < 90) Game.control.checkPointScore = Game.control.score;

                            introLevel.SetActive(true);
                            popUpInfo.overrideSprite = Resources.Load(introPicFile, typeof(Sprite)) as Sprite;
                            boostBtn.GetComponent<Button>().interactable = false;
                            slowBtn.GetComponent<Button>().interactable = false;
                            // The pause flag holds the spawners and Escape handling until
                            // StartAfterIntro clears it.
                            Game.control.pause = true;
                            music.Pause();
                        }
                    }
                }
            } else if (Game.control.status == 1 && Game.control.level > 0) {
                boostBtn.GetComponent<Button>().interactable = false;
                slowBtn.GetComponent<Button>().interactable = false;
                Game.control.pause = true;
                music.Pause();
                panel.SetActive(true);

                LoadGameBlocks();
            }
        }
        // Tuning is matched by the level number as text, e.g. "12".
        LoadXmlData(Game.control.level.ToString());
        //--------------
        energy.value = Game.control.energy;
        progress.value = Game.control.progress;
        //--------------
        int currentZone = (Game.control.level - 1) / 10;
        background.GetComponent<BackgroundCtrl>().ChangeBackground(currentZone);
        
        string audioName = "Lbgr1";
        // Zone 0 and any zone above 9 keep Lbgr1.
        switch (currentZone) {
            case 1: audioName = "Lbgr2"; break;
            case 2: audioName = "Lbgr3"; break;
            case 3: case 4: audioName = "Lbgr4_5"; break;
            case 5: case 6: audioName = "Lbgr6_7"; break;
            case 7: case 8: case 9: audioName = "Lbgr8_9"; break;
        }

        music.clip = Resources.Load(audioName) as AudioClip;
        // When an intro or the resume panel paused the level, music starts later in
        // StartAfterIntro or ResumeGame.
        if (!Game.control.pause) music.Play();
    }

    void Update () {
        // GetKey is true every frame the key is held; the pause check lets PauseGame run once
        // until ResumeGame clears it.
        if (Input.GetKey(KeyCode.Escape)) {
            if (Game.control.pause == false) PauseGame();
        }
    }

    void OnApplicationFocus(bool focus) {
        // Losing focus saves on positive levels, including the block file while status is 1.
        if (focus == false && Game.control.level > 0) SaveGame();
    }

    /// <summary>
    /// Copies the slider values into Game.control; only levels above 4 are saved to disk here.
    /// </summary>
    private void SetGameData() {
        Game.control.energy = energy.value;
        Game.control.progress = progress.value;
        if (Game.control.level > 4) SaveGame();
    }

    public void StartAfterIntro() {
        Game.control.status = 1;
        // Recording the checkpoint makes Start skip this intro the next time the same level is
        // entered.
        if (Game.control.level % 10 == 0 && Game.control.level < 90) Game.control.checkPointLevel = Game.control.level;
        boostBtn.GetComponent<Button>().interactable = true;
        slowBtn.GetComponent<Button>().interactable = true;
        Game.control.status = 1;
        introLevel.SetActive(false);
        music.Play();
        Game.control.pause = false;

        // Every multiple of 10 grants 10000 coins and plays the chest animation once the intro is
        // dismissed.
        if(Game.control.level % 10 == 0) {
            GameObject.Find("Score").GetComponent<ScoreControll>().AddCoins(10000);
            coinChest.GetComponent<SpriteSheetState>().SetAnimationState(1);
        }
    }

    public void PauseGame() {
        // The shop button is shown only from level 5.
        shopBtn.SetActive(Game.control.level >= 5);
        boostBtn.GetComponent<Button>().interactable = false;
        slowBtn.GetComponent<Button>().interactable = false;
        // Time scale 0 freezes scaled time until ResumeGame sets it back to 1.
        Time.timeScale = 0;
        Game.control.pause = true;
        music.Pause();
        panel.SetActive(true);
        // Saves through SetGameData, so levels 1 to 4 are not written here.
        SetGameData();
    }
    
    public void ResumeGame() {
        boostBtn.GetComponent<Button>().interactable = true;
        slowBtn.GetComponent<Button>().interactable = true;
        Time.timeScale = 1;
        Game.control.pause = false;
        music.Play();
        panel.SetActive(false);
    }

    public void GoToMainMenu() {
        // After a level -1 run, main data is reloaded and the run's score is added as coins before
        // saving; the run's board is not written over the profile's saved board.
        if (Game.control.level < 0) {
            int tempAddCoins = Game.control.score;
            Game.control.LoadMainData();
            Game.control.addCoins += tempAddCoins;
            Game.control.SaveGame();
        }
        else if (Game.control.level < 5) Game.control.LoadMainData();
        fader.GetComponent<FadeInOut>().LoadNextLevel("Main Menu");
    }

    public void GoToShop() {
        // For level -1 the stored "mainData" fields are restored when the key exists; unlike
        // GoToMainMenu, the run's score is not added as coins.
        if (Game.control.level < 0) {
            if (PlayerPrefs.HasKey("mainData")) {
                DatMain loadGame = DatManager.Load<DatMain>("mainData");
                Game.control.levelScore = loadGame.levelScore;
                Game.control.score = loadGame.totalScore;
                Game.control.highScore = loadGame.highScore;
                Game.control.level = loadGame.level;
                Game.control.status = loadGame.status;
                Game.control.progress = loadGame.progress;
                Game.control.energy = loadGame.energy;
                Game.control.endlessMode = loadGame.endlessMode;
            }
        } else if (Game.control.level < 5) Game.control.LoadMainData();
        fader.GetComponent<FadeInOut>().LoadNextLevel("Shop");
    }

    public void CheatFinish() {
        // A full bar ends the level at the next CheckProgress call on a positive level.
        progress.value = progress.maxValue;
    }

    public void BoostSpeed() {
        // Runs only when BlockCreator.BoostSpeed(true) returns true; otherwise the buttons stay as
        // they are.
        if (GameObject.Find("Creator").GetComponent<BlockCreator>().BoostSpeed(true)) {
            boostBtn.SetActive(false);
            slowBtn.SetActive(true);
            RocketL.SetActive(true);
            RocketL.GetComponent<Animation>().Play();
            RocketWarp.Play();

            // One bonus coin every 0.2 s after a 3 s delay while boosted.
            InvokeRepeating("BonusCoins", 3, 0.2f);
            // Levels above 1 get coin pickups every 2 s instead of the usual 6 s.
            if (Game.control.level > 1) {
                CancelInvoke("CreateCoin");
                InvokeRepeating("CreateCoin", 2f, 2);
            }
        }
    }

    public void SlowDown() {
        // Undoes BoostSpeed only when BlockCreator.BoostSpeed(false) returns true.
        if (GameObject.Find("Creator").GetComponent<BlockCreator>().BoostSpeed(false)) {
            boostBtn.SetActive(true);
            slowBtn.SetActive(false);
            RocketL.SetActive(false);
            RocketWarp.Stop();

            CancelInvoke("BonusCoins");
            if (Game.control.level > 1) {
                CancelInvoke("CreateCoin");
                // Restores the 6 s coin schedule for levels above 1, even when Start scheduled
                // none.
                InvokeRepeating("CreateCoin",6, 6);
            }
        }
    }

    void BonusCoins() {
        GameObject.Find("Score").GetComponent<ScoreControll>().AddCoins(1);
    }

    public void CheckProgress() {
        // The level counts as finished only on positive levels once progress reaches its maximum.
        if (progress.value >= progress.maxValue && Game.control.level > 0) {
            Game.control.status = 0;
            // The level is advanced before SaveGame, so the save stores the next level with status
            // 0.
            Game.control.level++;
            Game.control.energy = energy.value;
            // Each remaining energy point is worth 20; e.g. score 5000 with energy 80 gives 6600.
            int currentScore = Game.control.score + (int)Game.control.energy * 20;
            if (Game.control.highScore < currentScore) Game.control.highScore = currentScore;

            //--------------- achievment
            if (Game.control.currentPerson && Game.control.perfectPerson < 3 && Game.control.level > 0) {
                Game.control.perfectPerson++;
                if (Game.control.perfectPerson == 3) Game.control.AchievementPlay();
            }
            
            // currentRow values 0 to 3 each advance their own counter; Start sets -2, which
            // matches none.
            if (Game.control.currentRow == 0 && Game.control.rotoBoss1st < 3 && Game.control.level > 0) {
                Game.control.rotoBoss1st++;
                if (Game.control.rotoBoss1st == 3) Game.control.AchievementPlay();
            }
            if (Game.control.currentRow == 1 && Game.control.rotoBoss2nd < 3 && Game.control.level > 0) {
                Game.control.rotoBoss2nd++;
                if (Game.control.rotoBoss2nd == 3) Game.control.AchievementPlay();
            }
            if (Game.control.currentRow == 2 && Game.control.rotoBoss3rd < 3 && Game.control.level > 0) {
                Game.control.rotoBoss3rd++;
                if (Game.control.rotoBoss3rd == 3) Game.control.AchievementPlay();
            }
            if (Game.control.currentRow == 3 && Game.control.rotoBoss4th < 3 && Game.control.level > 0) {
                Game.control.rotoBoss4th++;
                if (Game.control.rotoBoss4th == 3) Game.control.AchievementPlay();
            }

            // Finishing with full energy counts up to 30, with an achievement at 10 and at 30.
            if (Game.control.energy == 100 && Game.control.sghMaster < 30 && Game.control.level > 0) {
                Game.control.sghMaster++;
                if (Game.control.sghMaster == 10) Game.control.AchievementPlay();
                if (Game.control.sghMaster == 30) Game.control.AchievementPlay();
            }

            if (Game.control.level == 20) Game.control.endlessMode = true;
            // Status is 0 here, so the save writes no block file before the board is cleared and
            // the finish animation starts.
            SaveGame();
            GameObject.Find("Creator").GetComponent<BlockCreator>().DestroyAllBlock();
            arcade.finishLevel.SetInteger("status", 1);
        } else if (progress.value > progress.maxValue*3/4 && !infoTabGood) {
            infoTabGood = true;
            // Integer Random.Range excludes its maximum, so rand is 0 to 3, choosing tabs
            // infotabgood0 to infotabgood3 and voiceMonkey[4] to voiceMonkey[7].
            int rand = UnityEngine.Random.Range(0, 4);
            infoTab.GetComponent<InfoTabControll>().LaunchTab("infotabgood" + rand);
            voiceMonkey[rand + 4].Play();
        }
    }

    public void SaveGame() {
        Game.control.SaveGame();
        // The board is saved only while a level is in play; status 0 leaves any earlier block file
        // in place.
        if(Game.control.status == 1){
            List<DefBlock> saveBlocks;
            GameObject.Find("Creator").GetComponent<BlockCreator>().FillSaveBlocks(out saveBlocks);
            string saveData = DatManager.Save(saveBlocks);
            string path = Application.persistentDataPath;
            // One block file per profile, named from the first profile entry, e.g. b_name.txt.
            string fileName = "b_" + Game.control.profiles[0] + ".txt";
            string saveFile = path + "/"+fileName;
            File.WriteAllText(saveFile, saveData);
        }
    }

    void LoadGameBlocks() {
        string path = Application.persistentDataPath;
        string fileName = "b_" + Game.control.profiles[0] + ".txt";
        string loadFile = path + "/" + fileName;
        // With no saved file the board is left as BlockCreator built it.
        if(File.Exists(loadFile)){
            string loadData = File.ReadAllText(loadFile);
            List<DefBlock> loadBlocks = DatManager.Load<List<DefBlock>>(loadData);
            GameObject.Find("Creator").GetComponent<BlockCreator>().CreateSavedBlocks(loadBlocks);
        }
    }

    void LoadXmlData(string targetLevel) {
        TextAsset levelsData = (TextAsset)Resources.Load("Arcade Level");
        Stream stream = new MemoryStream(levelsData.bytes);
        // Every data element is checked; a later match overwrites an earlier one, and no match
        // leaves the previous speed, maximum and creationData.
        using (XmlReader reader = XmlReader.Create(stream)) {
            while (reader.Read()) {
                if (reader.IsStartElement()) {
                    switch (reader.Name) {
                        case "data":
                            string testLevel = reader["level"];
                            if (testLevel == targetLevel) {
                                // Invariant culture parses "0.5" the same on any device locale.
                                speed = (float)Convert.ToDouble(reader["speed"], CultureInfo.InvariantCulture);
                                progress.maxValue = (float)Convert.ToDouble(reader["progress"], CultureInfo.InvariantCulture);
                                creationData[0] = Convert.ToInt32(reader["color"]);
                                creationData[1] = Convert.ToInt32(reader["broken"]);
                                creationData[2] = Convert.ToInt32(reader["brokenMax"]);
                                creationData[3] = Convert.ToInt32(reader["shield"]);
                                creationData[4] = Convert.ToInt32(reader["normal"]);
                                creationData[5] = Convert.ToInt32(reader["fixed"]);
                                creationData[6] = Convert.ToInt32(reader["ice"]);
                                creationData[7] = Convert.ToInt32(reader["stone"]);
                                creationData[8] = Convert.ToInt32(reader["poison"]);
                                creationData[9] = Convert.ToInt32(reader["metal"]);
                                creationData[10] = Convert.ToInt32(reader["pulse"]);
                                creationData[11] = Convert.ToInt32(reader["shield"]);

                                // E.g. weights normal 60, fixed 20, ice 20 and the rest 0 give
                                // totalRand 100.
                                totalRand = 0;
                                for (int i = 0; i < 8; i++)
                                    totalRand += creationData[i + 4];
                            }
                            break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// True adds to the streak and false resets it to 0.
    /// </summary>
    public void ComboGod(bool value) {
        if (value) {
            comboTotal++;
            // The sixth consecutive combo on a positive level gives 2000 points and 300 coins and
            // counts toward comboGod.
            if (comboTotal == 6 && Game.control.level > 0) {
                ScoreControll curScore = GameObject.Find("Score").GetComponent<ScoreControll>();
                curScore.AddScore(2000);
                curScore.AddCoins(300);
                coinAdd300.GetComponent<SpriteSheetState>().SetAnimationState(1);
                coinChest.GetComponent<SpriteSheetState>().SetAnimationState(1);
                Game.control.comboGod++;
                //------------------------------------------
                if (Game.control.comboGod == 1) GameObject.Find("Roletna").GetComponent<RoloControll>().SetRolo("rolocombo1", "rolocombo2");
                else if (Game.control.comboGod == 10) GameObject.Find("Roletna").GetComponent<RoloControll>().SetRolo("rolocombo3", "rolocombo4");
                //------------------------------------------
                if (Game.control.comboGod != 20) {
                    sfxSuperCombo.Play();
                    superCombo.Play();
                }
                else Game.control.AchievementPlay();
            }
            // The tenth gives 5000 more points; past 10 the streak grows with no further bonus
            // until reset.
            if (comboTotal == 10) GameObject.Find("Score").GetComponent<ScoreControll>().AddScore(5000);
        } else comboTotal = 0;
    }

    /// <summary>
    /// Names not listed do nothing.
    /// </summary>
    public void PlaySfx(string sfx) {
        switch (sfx) {
            case "sfxBomb":
                sfxBomb.Play();
                break;
            case "sfxEnergy":
                sfxEnergy.Play();
                break;
            case "sfxSkull":
                sfxSkull.Play();
                break;
            case "sfxSpider":
                sfxSpider.Play();
                break;
            case "sfxStar":
                sfxStar.Play();
                break;
            case "sfxBaloon":
                sfxBaloon.Play();
                break;
            case "sfxCoin":
                sfxCoin.Play();
                break;
            case "sfxIceBlock":
                sfxIceBlock.Play();
                break;
        }
    }

    public void AddAlarm(int value) {
        // Callers pass +1 or -1 to track overlapping alarms; e.g. +1, +1, -1, -1 goes 1, 2, 1, 0,
        // showing the alarm at 1 and hiding it at 0.
        alarmKiller += value;
        if (value == 0) alarmKiller = 0;
        if (alarmKiller == 1 && background != null) {
            background.GetComponent<BackgroundCtrl>().alarmSprite.color = new Color(1, 1, 1, 1);
            background.GetComponent<BackgroundCtrl>().SetAlarm(true);
        }else if(alarmKiller == 0 && background != null) {
            background.GetComponent<BackgroundCtrl>().alarmSprite.color = new Color(1, 1, 1, 0);
            background.GetComponent<BackgroundCtrl>().SetAlarm(false);
        }
    }

    /// <summary>
    /// Each spawner drops its pickup at a random x between 0.2 and 3.8 at height 8, with its own z
    /// depth per pickup type.
    /// </summary>
    void CreateCoin() {
        if (!Game.control.pause) {
            Instantiate(coinPick, new Vector3(Random.Range(0.2f, 3.8f), 8, -2), Quaternion.identity);
        }
    }

    void CreateEnergy() {
        if (!Game.control.pause) {
            Instantiate(energyPick, new Vector3(Random.Range(0.2f, 3.8f), 8, -2.3f), Quaternion.identity);
        }

        // Rescheduling also happens while paused, so the chain keeps running and resumes dropping
        // after the pause.
        Invoke("CreateEnergy", Random.Range(20f, 40f));
    }

    void CreateBomb() {
        if (!Game.control.pause) {
            Instantiate(bombPick, new Vector3(Random.Range(0.2f, 3.8f), 8, -1.15f), Quaternion.identity);
        }

        // Level 5 drops a bomb every 8 s; higher levels wait 20 to 50 s.
        if (Game.control.level == 5) Invoke("CreateBomb", 8f);
        else Invoke("CreateBomb", Random.Range(20f, 50f));
    }

    void CreateStar() {
        if (!Game.control.pause) {
            Instantiate(starPick, new Vector3(Random.Range(0.2f, 3.8f), 8, -2), Quaternion.identity);
        }
        // Stars keep coming every 1 to 10 s.
        Invoke("CreateStar", Random.Range(1f, 10f));
    }

    void CreateSkull() {
        if (!Game.control.pause) {
            Instantiate(skullPick, new Vector3(Random.Range(0.2f, 3.8f), 8, -2f), Quaternion.identity);
        }
        // Integer division shrinks the wait with level: level 19 gives 10 to 19 s, level 40 gives
        // 8 to 16 s.
        Invoke("CreateSkull", Random.Range((float)(10 - Game.control.level / 20), (float)(20 - Game.control.level / 10)));
    }
}
