/*
 * Binds the settings screen controls to Game.control: the sliders load the saved volumes at start
 * and write them back when moved. Other handlers reset saved data, switch the language or
 * serialize the settings into PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour {

	public Slider mVol;
	public Slider sVol;
	public Toggle vibro;
	public AudioSource tapBtn;
	public AudioSource music;
	public Button facebookBtn;
	public Text facebookText;
	public GameObject fbPanel;
	public Text fbPanelText;
	public GameObject fbPanelOk;
	public GameObject fbPanelCancel;

	void Awake()
	{
		// The vibration toggle mirrors the fullscreen state, and Vibration below switches the
		// window mode from it.
		vibro.isOn = Screen.fullScreen;
	}
	void Start ()
	{
		mVol.value = Game.control.musicVol;
		sVol.value = Game.control.sfxVol;
		music.volume = Game.control.musicVol;
	}
	//DELETE ALL SAVED DATA AND RELOAD MAIN MENU
	public void ResetAllData()
	{
		// Clears every PlayerPrefs key, including the settingsNew entry written by SaveSettings,
		// before the game variables are rebuilt.
		PlayerPrefs.DeleteAll ();
		Game.control.CreateGameVar ();
		Application.LoadLevel ("Main Menu");
	}
	public void SvitchLanguage(string language)
	{
		Game.control.gameLanguage = language;
		Game.control.LoadXmlData ();
	}
	//SAVE ALL USER DATA
	public void SaveSettings()
	{
        DatSettings ds = new DatSettings();

        ds.musicVolume = Game.control.musicVol;
        ds.sfxVolume = Game.control.sfxVol;
        ds.vibrate = Game.control.vibration;
        ds.language = Game.control.gameLanguage;
        ds.profiles = Game.control.profiles;
        ds.bestScore = Game.control.bestScore;
        ds.bestName = Game.control.bestName;

        // Stored under the settingsNew key as the string that DatManager.Save produces.
        PlayerPrefs.SetString("settingsNew", DatManager.Save(ds));
    }
	///MUSIC VOLUME
	public void MusicVolume()
	{
		Game.control.musicVol = mVol.value;
		music.volume = Game.control.musicVol;
	}
	//SFX VOLUME
	public void SfxVolume()
	{
		Game.control.sfxVol = sVol.value;
		tapBtn.volume = Game.control.sfxVol;
		tapBtn.Play ();
	}
	//VIBRATION
	public void Vibration()
	{
		if(!vibro.isOn && Screen.fullScreen)
		{
			// Leaving fullscreen shrinks the window to 75% of its current size, so 1920x1080
			// becomes 1440x810.
			Screen.SetResolution((int)(Screen.width * 0.75f), (int)(Screen.height * 0.75f), vibro.isOn);
		}
		else if(vibro.isOn && !Screen.fullScreen)
		{
			Screen.SetResolution(Screen.currentResolution.width, Screen.currentResolution.height, vibro.isOn);
		}
	}
}
