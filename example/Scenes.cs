/*
 * Each builder runs while Engine.LoadScene has building set, so nothing it makes is awoken until
 * the builder returns. Then every active object gets Awake in creation order, and objects made
 * inactive, together with their children, are not awoken at load. Builders only create objects and
 * link them through fields and listeners, leaving all behaviour to the scripts. Obj underlies
 * every helper, and Add, Label, Btn, Field and Many wrap it for the common shapes. Arcade and
 * Tutorial share Board for their common objects and Prefabs for the block and pickup templates,
 * which are made inside Engine.Prefab so they stay outside every scene.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code, as the engine's scene files would: their components, their
/// fields and the event wiring of sliders and toggles. Prefabs are built once and shared.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each name is the key that LoadScene and RequestLoad look up. A name not registered here is
    /// refused with a message, and registering a name again replaces its builder.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene("Splash", Splash);
        Engine.RegisterScene("AAA Enter", AaaEnter);
        Engine.RegisterScene("FacebookLogin", FacebookLogin);
        Engine.RegisterScene("Intro", Intro);
        Engine.RegisterScene("Main Menu", MainMenuScene);
        Engine.RegisterScene("Profiles", Profiles);
        Engine.RegisterScene("Settings", SettingsScene);
        Engine.RegisterScene("Achievements", Achievements);
        Engine.RegisterScene("Shop", Shop);
        Engine.RegisterScene("Map", Map);
        Engine.RegisterScene("Arcade", ArcadeScene);
        Engine.RegisterScene("Tutorial", Tutorial);
        Engine.RegisterScene("Game Over", GameOverScene);
        Engine.RegisterScene("WellDone", WellDone);
        Engine.RegisterScene("Outro", Outro);
    }

    /// <summary>
    /// The GameObject constructor adds the components. The parent is set with worldPositionStays
    /// false, so the child keeps its zero local position relative to the parent. With active false,
    /// the object and anything parented under it are inactive in the hierarchy, so LoadScene does
    /// not awake them.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, params Type[] types)
    {
        var go = new GameObject(name, types);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component =>
        Obj(name, parent, active, typeof(T)).GetComponent<T>();

    static Text Label(string name, GameObject parent = null, bool active = true, string text = "")
    {
        Text t = Add<Text>(name, parent, active);
        t.text = text;
        return t;
    }

    /// <summary>
    /// Button and Text share one object, so the button's label is its own Text component;
    /// MainMenuScene hands those components to TextLocalisation.
    /// </summary>
    static Button Btn(string name, GameObject parent = null, bool active = true) =>
        Obj(name, parent, active, typeof(Button), typeof(Text)).GetComponent<Button>();

    /// <summary>
    /// The field's textComponent is a Text made separately, usually a sibling under the same panel,
    /// rather than a child of the field.
    /// </summary>
    static InputField Field(string name, Text textComponent, GameObject parent = null, bool active = true)
    {
        InputField f = Add<InputField>(name, parent, active);
        f.textComponent = textComponent;
        return f;
    }

    /// <summary>
    /// make gets the indices 0 to n-1, so names built with i + 1 run from 1 to n; an n of 0 gives
    /// an empty array.
    /// </summary>
    static T[] Many<T>(int n, Func<int, T> make) => Enumerable.Range(0, n).Select(make).ToArray();

    /// <summary>
    /// Every scene makes its own Fader because LoadScene destroys the previous scene's root objects
    /// unless they are kept.
    /// </summary>
    static GameObject Fader() => Obj("Fader", null, true, typeof(FadeInOut), typeof(Animator));

    static void Back(string level, GameObject fader)
    {
        BackBtnAndroid back = Add<BackBtnAndroid>("BackBtnAndroid");
        back.levelToBack = level;
        back.fader = fader;
    }

    static void Splash()
    {
        GameObject gameObj = Obj("Game", null, true, typeof(Game));
        Game game = gameObj.GetComponent<Game>();
        game.crsr = Add<Image>("crsr", gameObj);
        // Four cursor sprites, named cursor0 to cursor3; achieveImage below starts as an empty
        // array.
        game.crsrSprite = Many(4, i => new Sprite { name = "cursor" + i });
        game.achieveImage = new Image[0];
        game.AchievementEffect = Add<Animation>("AchievementEffect", gameObj);
        game.AchievementSfx = Add<AudioSource>("AchievementSfx", gameObj);

        GameObject bgObj = Obj("Background", null, true, typeof(BackgroundCtrl), typeof(SpriteRenderer));
        BackgroundCtrl bg = bgObj.GetComponent<BackgroundCtrl>();
        // Eleven inactive children, Background0 to Background10, under the Background object.
        bg.background = Many(11, i => Obj("Background" + i, bgObj, false));
        bg.alarm = Add<Animation>("alarm", bgObj);
        bg.alarmSprite = Add<SpriteRenderer>("alarmSprite", bgObj);

        Obj("Logo", null, true, typeof(SpriteRenderer), typeof(SplashFadeIn));
        Fader();
    }

    static void AaaEnter()
    {
        GameObject fader = Fader();
        Add<TempTimer>("TempTimer").fader = fader;
        Add<WinTest>("WinTest");
    }

    static void FacebookLogin()
    {
        GameObject fader = Fader();
        GameObject video = Obj("IntroVideo", null, true, typeof(RawImage), typeof(IntroVideo));
        // The intro is a MovieTexture lasting 10 s; skipBtn starts inactive and IntroVideo moves
        // on to Intro.
        video.GetComponent<RawImage>().mainTexture = new MovieTexture { name = "intro", duration = 10 };
        IntroVideo iv = video.GetComponent<IntroVideo>();
        iv.fader = fader;
        iv.skipBtn = Btn("skipBtn", null, false).gameObject;
        iv.levelToGo = "Intro";
    }

    static void Intro()
    {
        IntroControll ic = Add<IntroControll>("IntroControll");
        ic.fader = Fader();
        // Reflection fills every public Animator field of IntroControll with a child object named
        // after the field, so a new Animator field gets its object with no change here.
        foreach (var f in typeof(IntroControll).GetFields().Where(f => f.FieldType == typeof(Animator)))
            f.SetValue(ic, Add<Animator>(f.Name, ic.gameObject));
    }

    static void MainMenuScene()
    {
        GameObject fader = Fader();
        MainMenu mm = Add<MainMenu>("MainMenu");
        // MainMenu takes the fader's FadeInOut component rather than the fader object, which other
        // scenes take.
        mm.fade = fader.GetComponent<FadeInOut>();
        mm.quitPopUp = Obj("quitPopUp", null, false);
        mm.enterProfile = Obj("enterProfile", null, false);
        // inputText and inputProfile sit under the inactive enterProfile panel, so neither is
        // awoken at load or found by name until the panel is active.
        mm.inputText = Label("inputText", mm.enterProfile);
        mm.inputProfile = Field("inputProfile", mm.inputText, mm.enterProfile);
        mm.welcome = Obj("welcome", null, false);
        mm.currentProfileName = Label("currentProfileName", mm.welcome);
        mm.hiPanel = Obj("hiPanel", null, false);
        mm.hiName = Label("hiName", mm.hiPanel);
        mm.hiScore = Label("hiScore", mm.hiPanel);
        string[] keys = { "menuPlay", "menuShop", "menuSettings", "menuProfiles", "menuAchievements" };
        // Substring(4) drops the four letters of "menu", so menuPlay gives btnPlay and
        // menuAchievements gives btnAchievements.
        Button[] buttons = Many(5, i => Btn("btn" + keys[i].Substring(4)));
        // Button order follows key order, so mBtn1 is btnPlay and mBtn5 is btnAchievements.
        mm.mBtn1 = buttons[0]; mm.mBtn2 = buttons[1]; mm.mBtn3 = buttons[2]; mm.mBtn4 = buttons[3]; mm.mBtn5 = buttons[4];
        TextLocalisation labels = Add<TextLocalisation>("Labels");
        // numberOfLine, textObject and keyString line up by index with the five keys.
        labels.numberOfLine = 5;
        labels.textObject = buttons.Select(b => b.GetComponent<Text>()).ToArray();
        labels.keyString = keys;
    }

    static void Profiles()
    {
        GameObject fader = Fader();
        ProfileControll pc = Add<ProfileControll>("ProfileControll");
        pc.mainProfile = Label("mainProfile");
        // Five slots, profile1 to profile5, each holding a Text named profileName1 to
        // profileName5.
        pc.profileList = Many(5, i => { GameObject slot = Obj("profile" + (i + 1)); Label("profileName" + (i + 1), slot); return slot; });
        pc.insertPanel = Obj("insertPanel", null, false);
        pc.inputText = Label("inputText", pc.insertPanel);
        // The field's textComponent is inputText. Both are children of the inactive insertPanel,
        // as is placeholderText.
        pc.insertProfile = Field("insertProfile", pc.inputText, pc.insertPanel).gameObject;
        pc.placeholderText = Label("placeholderText", pc.insertPanel);
        pc.btnNew = Btn("btnNew");
        pc.btnDel = Btn("btnDel");
        pc.btnBack = Btn("btnBack");
        Back("Main Menu", fader);
    }

    static void SettingsScene()
    {
        GameObject fader = Fader();
        Settings st = Add<Settings>("Settings");
        st.mVol = Add<Slider>("mVol");
        st.sVol = Add<Slider>("sVol");
        st.vibro = Add<Toggle>("vibro");
        // Each listener discards the new value and calls the Settings method, which takes no
        // argument.
        st.mVol.onValueChanged.AddListener(v => st.MusicVolume());
        st.sVol.onValueChanged.AddListener(v => st.SfxVolume());
        st.vibro.onValueChanged.AddListener(v => st.Vibration());
        st.tapBtn = Add<AudioSource>("tapBtn");
        st.music = Add<AudioSource>("music");
        st.facebookBtn = Btn("facebookBtn");
        st.facebookText = Label("facebookText");
        st.fbPanel = Obj("fbPanel", null, false);
        st.fbPanelText = Label("fbPanelText", st.fbPanel);
        st.fbPanelOk = Obj("fbPanelOk", st.fbPanel);
        st.fbPanelCancel = Obj("fbPanelCancel", st.fbPanel);
        string[] keys = { "settingsMusic", "settingsSound", "settingsFullscreen", "settingsLanguage", "settingsReset", "settingsSave" };
        BtnLocalisation labels = Add<BtnLocalisation>("Labels");
        labels.keyString = keys;
        // Each key gets a root Text named after the key, in key order, for BtnLocalisation.
        labels.textObject = keys.Select(k => Label(k)).ToArray();
        Back("Main Menu", fader);
    }

    static void Achievements()
    {
        GameObject fader = Fader();
        AchieveControl ac = Add<AchieveControl>("AchieveControl");
        // Targets, percent labels and stars line up by index: target i belongs to percent(i+1) and
        // star(i+1). The stars start inactive.
        ac.achieveTarget = new[] { 30, 20, 30, 1000000, 10, 30, 3, 50, 3, 3, 3, 3 };
        ac.achievePercent = Many(12, i => Label("percent" + (i + 1)));
        ac.achieveStar = Many(12, i => Add<Image>("star" + (i + 1), null, false));
        Back("Main Menu", fader);
    }

    static void Shop()
    {
        GameObject fader = Fader();
        MainShop shop = Add<MainShop>("MainShop");
        shop.tapBtn = Add<AudioSource>("tapBtn");
        shop.tapPlus = Add<AudioSource>("tapPlus");
        shop.tapInfo = Add<AudioSource>("tapInfo");
        shop.shopBtn = Many(12, i => Btn("shopBtn" + i));
        shop.buyBtn = Many(6, i => Btn("buyBtn" + i));
        shop.infoBtn = Many(6, i => Btn("infoBtn" + i));
        shop.priceTxt = Many(6, i => Label("price" + i));
        // Names come from integer division and remainder: i = 0 gives upLvl0_1, i = 7 gives
        // upLvl1_3 and i = 29 gives upLvl5_5. That makes six groups of five, one group per buyBtn
        // entry.
        shop.upLvl = Many(30, i => Obj("upLvl" + i / 5 + "_" + (i % 5 + 1), null, false));
        shop.infoPopUp = Obj("infoPopUp", null, false);
        shop.infoText = Label("infoText", shop.infoPopUp);
        // Money and Gloves each pair a Text with its script on one object.
        Obj("Money", null, true, typeof(Text), typeof(MoneyText));
        Obj("Gloves", null, true, typeof(Text), typeof(GlovesText));
        Back("Main Menu", fader);
    }

    static void Map()
    {
        GameObject fader = Fader();
        MapControll map = Add<MapControll>("MapControll");
        GameObject scroll = Obj("ScrImg", null, true, typeof(RectTransform));
        map.ScrImg = (RectTransform)scroll.transform;
        // Level and Solved hold 94 images each under the scroll object; the Solved images start
        // inactive.
        map.Level = Many(94, i => Add<Image>("Level" + (i + 1), scroll));
        map.Solved = Many(94, i => Add<Image>("Solved" + (i + 1), scroll, false));
        // Levels stack 30 units apart from y = -1400: Level1 sits at -1400 and Level94 at -1400 +
        // 93 * 30 = 1390.
        for (int i = 0; i < 94; i++) map.Level[i].transform.localPosition = new Vector3(0, -1400 + i * 30, 0);
        map.levelToGo = Label("levelToGo");
        // The inactive field writes into levelToGo, which is an active root Text.
        map.inputField = Field("inputField", map.levelToGo, null, false).gameObject;
        map.endlessBtn = Btn("endlessBtn");
        // The endless button starts not interactable, so Show prints it as [off].
        map.endlessBtn.interactable = false;
        map.endlessTxt = Label("endlessTxt");
        map.cloud1 = Add<Animation>("cloud1");
        map.cloud2 = Add<Animation>("cloud2");
        map.bigMap = Add<Image>("bigMap");
        map.smallMap = Add<Image>("smallMap");
        BackgroundAnimation ba = Add<BackgroundAnimation>("Sky");
        // Add made the object with BackgroundAnimation only. Its Animation is added afterwards and
        // linked as clip, and SatelliteAnimation below gets the same treatment.
        ba.clip = ba.gameObject.AddComponent<Animation>();
        ba.anime = "SkyMove";
        ba.time = 10;
        SatelliteAnimation satellite = Add<SatelliteAnimation>("Satellite");
        satellite.clip = satellite.gameObject.AddComponent<Animation>();
        Add<Orbit>("Planet");
        Obj("Light", null, true, typeof(Light), typeof(LightRot));
        SetParentText texts = Add<SetParentText>("MapTexts");
        texts.textBox = Many(3, i => Label("mapText" + (i + 1)).gameObject);
        Obj("Stars", null, true, typeof(ParticleSystem), typeof(Renderer), typeof(ParticleUI));
        Back("Main Menu", fader);
    }

    static void GameOverScene()
    {
        GameObject fader = Fader();
        GameOver go = Add<GameOver>("GameOver");
        go.fader = fader;
        go.panelGameOver = Obj("panelGameOver");
        go.unlimited = Label("unlimited", go.panelGameOver);
        // btnContShop is a Text label inside the game-over panel; the endless panel, with the
        // score, starts inactive.
        go.btnContShop = Label("btnContShop", go.panelGameOver);
        go.panelEndlessOver = Obj("panelEndlessOver", null, false);
        go.score = Label("score", go.panelEndlessOver);
    }

    static void WellDone()
    {
        Fader();
        Btn("continue");
    }

    static void Outro()
    {
        Add<OutroControl>("OutroControl").fader = Fader();
    }

    // ---------------- Arcade, Tutorial and their prefabs ----------------

    class PrefabSet
    {
        public GameObject block, coin, energy, bomb, star, skull;
    }

    /// <summary>
    /// This static cache is built on the first Arcade or Tutorial load and reused by every later
    /// load, also after Engine.Reset, which does not clear it.
    /// </summary>
    static PrefabSet prefabs;

    static GameObject Particle(string name) => Obj(name, null, true, typeof(ParticleSystem), typeof(ParticleKillSelf));
    static GameObject Sprite(string name) => Obj(name, null, true, typeof(SpriteRenderer));

    /// <summary>
    /// Everything built inside Engine.Prefab is marked as a prefab and not registered. So it never
    /// updates, is never found by name and survives every scene change.
    /// </summary>
    static PrefabSet Prefabs() => prefabs ??= Engine.Prefab(() =>
    {
        var p = new PrefabSet();
        // One block template carries every creator script. The tag block lets Host.Show list
        // blocks apart from other objects.
        p.block = Obj("Block", null, true, typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(AudioSource), typeof(BlockControll),
            typeof(TileCreator), typeof(FixedCreator), typeof(IceCreator), typeof(StoneCreator), typeof(NetCreator),
            typeof(MetalCreator), typeof(BubbleCreator), typeof(ShieldCreator));
        p.block.tag = "block";
        // Roto and TouchZone are children, so each clone gets its own copies, and the clone's
        // TouchControll points at the clone's own Roto.
        GameObject roto = Obj("Roto", p.block);
        roto.transform.localPosition = new Vector3(0, 0, -1);
        GameObject zone = Obj("TouchZone", p.block, true, typeof(BoxCollider), typeof(AudioSource), typeof(TouchControll));
        zone.transform.localPosition = new Vector3(0, 0, -0.5f);
        zone.GetComponent<BoxCollider>().isTrigger = true;
        zone.GetComponent<TouchControll>().rotoObject = roto;
        TileCreator tc = p.block.GetComponent<TileCreator>();
        // Seven tile templates, Tile0 to Tile6, each with a TileDetector colour equal to its
        // index. These and the sprite and particle templates below are root prefabs, not children,
        // so every clone shares them.
        tc.tileList = Many(7, i => { GameObject t = Sprite("Tile" + i); t.AddComponent<TileDetector>().tileColor = i; return t; });
        tc.tParticle = Many(7, i => Particle("TileBurst" + i).GetComponent<ParticleSystem>());
        p.block.GetComponent<FixedCreator>().boltHead = Sprite("Bolt");
        IceCreator ice = p.block.GetComponent<IceCreator>();
        ice.iceList = Many(3, i => Sprite("Ice" + i));
        // touchCtrl is the TouchZone child, so copying remaps it to each clone's own zone.
        ice.touchCtrl = zone;
        StoneCreator stone = p.block.GetComponent<StoneCreator>();
        stone.stoneList = Many(6, i => Sprite("Stone" + i));
        stone.stoneBreak = Particle("StoneBreak").GetComponent<ParticleSystem>();
        p.block.GetComponent<NetCreator>().netList = Sprite("Net");
        MetalCreator metal = p.block.GetComponent<MetalCreator>();
        metal.metalList = Many(6, i => Sprite("Metal" + i));
        metal.metalBreak = Particle("MetalBreak").GetComponent<ParticleSystem>();
        BubbleCreator bubble = p.block.GetComponent<BubbleCreator>();
        bubble.bubbleList = Sprite("Bubble");
        bubble.bubbleBoom = Particle("BubbleBoom").GetComponent<ParticleSystem>();
        ShieldCreator shield = p.block.GetComponent<ShieldCreator>();
        shield.shieldList = Many(6, i => Sprite("Shield" + i));
        shield.shieldBreak = Particle("ShieldBreak").GetComponent<ParticleSystem>();

        // Every pickup is a 3D Rigidbody with drag 5 and a sphere collider of radius 0.4, plus a
        // sprite and its own script.
        GameObject Pickup(string name, Type script)
        {
            GameObject go = Obj(name, null, true, typeof(Rigidbody), typeof(SphereCollider), typeof(SpriteRenderer), script);
            go.GetComponent<Rigidbody>().drag = 5;
            go.GetComponent<SphereCollider>().radius = 0.4f;
            return go;
        }
        p.coin = Pickup("coinPick", typeof(CoinControll));
        p.coin.GetComponent<CoinControll>().burst = Particle("CoinBurst").GetComponent<ParticleSystem>();
        p.coin.GetComponent<CoinControll>().coinText = Label("coinText", p.coin, true, "+10").gameObject;
        p.energy = Pickup("energyPick", typeof(EnergyControll));
        p.energy.GetComponent<EnergyControll>().burst = Particle("EnergyBurst").GetComponent<ParticleSystem>();
        p.star = Pickup("starPick", typeof(StarControll));
        p.star.GetComponent<StarControll>().burst = Particle("StarBurst").GetComponent<ParticleSystem>();
        p.star.GetComponent<StarControll>().starText = Label("starText", p.star, true, "+100").gameObject;
        p.skull = Pickup("skullPick", typeof(SkullControll));
        p.skull.GetComponent<SkullControll>().burst = Particle("SkullBurst").GetComponent<ParticleSystem>();
        p.bomb = Pickup("bombPick", typeof(BombControll));
        BombControll bomb = p.bomb.GetComponent<BombControll>();
        bomb.explose = Particle("Explosion").GetComponent<ParticleSystem>();
        // BombSphere is a separate trigger template tagged bomb and shared by all clones, while
        // ring and bombText are children copied with each bomb.
        bomb.coll = Obj("BombSphere", null, true, typeof(SphereCollider), typeof(BombSphere));
        bomb.coll.tag = "bomb";
        bomb.coll.GetComponent<SphereCollider>().isTrigger = true;
        bomb.ring = Sprite("ring");
        bomb.ring.transform.SetParent(p.bomb.transform, false);
        bomb.bombText = Label("bombText", p.bomb, true, "drag me").gameObject;
        return p;
    });

    /// <summary>What Arcade and Tutorial share: camera, floor, tap sprites, Energy and Progress bars.</summary>
    static (Slider energy, Slider progress, AdjustCamera camera) Board(GameObject fader, AudioSource music)
    {
        GameObject cam = Obj("Main Camera", null, true, typeof(Camera), typeof(AdjustCamera));
        cam.tag = "MainCamera";
        GameObject floor = Obj("Floor", null, true, typeof(BoxCollider2D));
        // A 20-by-1 2D collider centred at x 2, y -1, tagged flor.
        floor.tag = "flor";
        floor.transform.position = new Vector3(2, -1, 0);
        floor.GetComponent<BoxCollider2D>().size = new Vector2(20, 1);
        Add<SpriteRenderer>("TapIceSprite");
        Add<SpriteRenderer>("TapStoneSprite");
        Slider progress = Add<Slider>("Progress");
        // Both bars run from 0 to 100. Energy also pushes each new value to EnergyBar.SetEnergy,
        // and EnergyBar holds the Progress bar, music and fader.
        progress.maxValue = 100;
        GameObject energyObj = Obj("Energy", null, true, typeof(Slider), typeof(EnergyBar));
        Slider energy = energyObj.GetComponent<Slider>();
        energy.maxValue = 100;
        EnergyBar bar = energyObj.GetComponent<EnergyBar>();
        bar.fill = Add<Image>("fill", energyObj);
        bar.progress = progress;
        bar.music = music;
        bar.fader = fader;
        energy.onValueChanged.AddListener(bar.SetEnergy);
        // Returned so each level script can take the same bars and camera.
        return (energy, progress, cam.GetComponent<AdjustCamera>());
    }

    static GameObject Animated(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = Obj(name, parent, active, typeof(Animator), typeof(SpriteSheetState));
        // SpriteSheetState drives the Animator on its own object.
        go.GetComponent<SpriteSheetState>().anime = go.GetComponent<Animator>();
        return go;
    }

    /// <summary>An AudioSource object for each of the level script's sfx fields, named after the field.</summary>
    static void AddSounds(MonoBehaviour level)
    {
        // Only public AudioSource fields whose names start with sfx get an object, a root named
        // after the field; music and voiceMonkey are filled by the scene itself.
        foreach (var f in level.GetType().GetFields().Where(f => f.FieldType == typeof(AudioSource) && f.Name.StartsWith("sfx")))
            f.SetValue(level, Add<AudioSource>(f.Name));
    }

    static void ArcadeScene()
    {
        // Prefabs come first, so the block and pickup templates exist before the creator and
        // Arcade take them.
        PrefabSet p = Prefabs();
        GameObject fader = Fader();
        Arcade a = Add<Arcade>("Arcade");
        a.fader = fader;
        a.music = Add<AudioSource>("music");
        var (energy, progress, cam) = Board(fader, a.music);
        a.energy = energy;
        a.progress = progress;
        // The listener drops the value and just calls CheckProgress.
        progress.onValueChanged.AddListener(v => a.CheckProgress());

        GameObject score = Obj("Score", null, true, typeof(Text), typeof(ScoreControll));
        ScoreControll sc = score.GetComponent<ScoreControll>();
        // zoneText starts inactive, with a CanvasGroup beside its Text.
        sc.zoneText = Obj("zoneText", null, false, typeof(Text), typeof(CanvasGroup));
        sc.zoneParticle = Add<ParticleSystem>("zoneParticle");
        sc.scoreText = Label("scoreText", null, true, "SCORE");
        sc.coinsText = Label("coinsText");

        a.coinChest = Animated("coinChest");
        a.coinAdd300 = Animated("coinAdd300");
        GameObject creatorObj = Obj("Creator", null, true, typeof(BlockCreator), typeof(AudioSource));
        BlockCreator creator = creatorObj.GetComponent<BlockCreator>();
        creator.prefab = p.block;
        // Arcade and BlockCreator share one coinChest object.
        creator.coinChest = a.coinChest;
        creator.coinAdd100 = Animated("coinAdd100");
        creator.scoreCtrl = score;

        a.tutorial1 = Animated("tutorial1");
        a.tutorial2 = Animated("tutorial2");
        a.tutorial3 = Animated("tutorial3");
        a.tutorial4 = Animated("tutorial4");
        a.tutorial5 = Animated("tutorial5");
        a.tutorial6 = Animated("tutorial6");
        a.tutorial8 = Animated("tutorial8");
        // Arcade keeps finishLevel only as its Animator component.
        a.finishLevel = Animated("finishLevel").GetComponent<Animator>();

        GameObject roletna = Obj("Roletna", null, true, typeof(Animator), typeof(RoloControll));
        roletna.GetComponent<RoloControll>().roloTextBig = Label("roloTextBig", roletna);
        roletna.GetComponent<RoloControll>().roloTexSmall = Label("roloTextSmall", roletna);
        InfoTabControll info = Add<InfoTabControll>("InfoTab");
        info.tab1 = Add<Animator>("tab1", info.gameObject);
        info.tab2 = Add<Animator>("tab2", info.gameObject);
        info.tabText1 = Label("tabText1", info.tab1.gameObject);
        info.tabText2 = Label("tabText2", info.tab2.gameObject);
        a.infoTab = info.gameObject;

        a.panel = Obj("panel", null, false);
        a.introLevel = Obj("introLevel", null, false);
        a.popUpInfo = Add<Image>("popUpInfo", a.introLevel);
        // cheatBtn and slowBtn start hidden, shopBtn sits in the inactive panel, and boostBtn
        // shows from the start.
        a.cheatBtn = Btn("cheatBtn", null, false).gameObject;
        a.shopBtn = Btn("shopBtn", a.panel).gameObject;
        a.boostBtn = Btn("boostBtn").gameObject;
        a.slowBtn = Btn("slowBtn", null, false).gameObject;
        a.RocketL = Obj("RocketL", null, false, typeof(Animation));
        a.RocketWarp = Add<ParticleSystem>("RocketWarp");
        a.RocketWarp.Stop();
        a.superCombo = Add<Animation>("superCombo");
        a.clearScreen = Add<Animation>("clearScreen");
        // Arcade holds the pickup templates themselves, not copies in the scene.
        a.coinPick = p.coin;
        a.energyPick = p.energy;
        a.bombPick = p.bomb;
        a.starPick = p.star;
        a.skullPick = p.skull;
        AddSounds(a);
        // Eight voice sources, voiceMonkey0 to voiceMonkey7.
        a.voiceMonkey = Many(8, i => Add<AudioSource>("voiceMonkey" + i));

        a.barbedWire = Obj("barbedWire", null, false, typeof(BoxCollider), typeof(BarbedControll));
        // The inactive wire sits at (2, 5, 20) with a 5-by-1-by-1 trigger.
        a.barbedWire.transform.position = new Vector3(2, 5, 20);
        BoxCollider wire = a.barbedWire.GetComponent<BoxCollider>();
        wire.isTrigger = true;
        wire.size = new Vector3(5, 1, 1);
        a.sonicGun = Obj("sonicGun", null, false, typeof(Slider));
        Slider gun = a.sonicGun.GetComponent<Slider>();
        gun.maxValue = 4;
        // The gun slider takes whole steps from 0 to 4.
        gun.wholeNumbers = true;

        GameObject net = Obj("SpiderNet", null, true, typeof(BoxCollider), typeof(NetBlockade));
        net.transform.position = new Vector3(2, 2.5f, -3);
        a.spiderNet = net.GetComponent<BoxCollider>();
        a.spiderNet.size = new Vector3(5, 6, 1);
        // The net's 5-by-6 collider at (2, 2.5, -3) starts disabled.
        a.spiderNet.enabled = false;
        NetBlockade nb = net.GetComponent<NetBlockade>();
        nb.sliderGun = Add<Image>("sliderGun", a.sonicGun);
        nb.netAnim = Add<Animator>("netAnim", net);
        nb.blinkEye = Add<SpriteRenderer>("blinkEye", net);

        // The camera gets the wire's collider and the net's transform.
        cam.barbedWire = wire;
        cam.net = net.transform;
    }

    static void Tutorial()
    {
        PrefabSet p = Prefabs();
        GameObject fader = Fader();
        TutorialArcade t = Add<TutorialArcade>("TutorialArcade");
        t.fader = fader;
        t.music = Add<AudioSource>("music");
        var (energy, progress, cam) = Board(fader, t.music);
        t.energy = energy;
        t.progress = progress;
        progress.onValueChanged.AddListener(v => t.CheckProgress());
        // Finds Background only while the object Splash built is still loaded and active;
        // otherwise the camera gets null.
        cam.background = GameObject.Find("Background");
        t.panel = Obj("panel", null, false);
        // Unlike in Arcade, introLevel starts active here.
        t.introLevel = Obj("introLevel");
        GameObject creatorObj = Obj("Creator", null, true, typeof(TutorialBlockCreator), typeof(AudioSource));
        // The tutorial creator takes the same cached block template. No skull template is passed
        // to TutorialArcade.
        creatorObj.GetComponent<TutorialBlockCreator>().prefab = p.block;
        t.coinPick = p.coin;
        t.energyPick = p.energy;
        t.bombPick = p.bomb;
        t.starPick = p.star;
        AddSounds(t);
    }
}
