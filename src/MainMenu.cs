/*
 * Runs the main menu: asks for a profile name when no settings are saved yet, otherwise greets the
 * current profile. On entry it updates and shows the best score, and its buttons choose the next
 * scene from the stored status and level. NewProfile saves settings, resets game values for the
 * new profile and writes its save file.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenu : MonoBehaviour {

	public GameObject quitPopUp;
	public GameObject enterProfile;
	public InputField inputProfile;
	public Text inputText;
	public GameObject welcome;
	public Text currentProfileName;
    public FadeInOut fade;

    public GameObject hiPanel;
    public Text hiName;
    public Text hiScore;

    public Button mBtn1;
    public Button mBtn2;
    public Button mBtn3;
    public Button mBtn4;
    public Button mBtn5;

	// Use this for initialization
	void Start () 
	{
        Game.control.SwitchSprite(0);
        // With no saved settings, the profile entry panel opens with the input focused.
        if (!PlayerPrefs.HasKey("settingsNew"))
        {
			enterProfile.SetActive(true);
            inputProfile.ActivateInputField();
        }
		else
		{
			currentProfileName.text = Game.control.profiles[0];
			welcome.SetActive(true);
		}

        // A current score above the record replaces it under the current profile's name and is
        // saved at once.
        if (Game.control.score > Game.control.bestScore)
        {
            Game.control.bestScore = Game.control.score;
            Game.control.bestName = Game.control.profiles[0];
            Game.control.SaveSettings();
        }

        // The best score panel stays hidden until some score above zero has been recorded.
        if (Game.control.bestScore > 0)
        {
            hiPanel.SetActive(true);
            hiName.text = Game.control.bestName;
            hiScore.text = Game.control.bestScore.ToString();
        }
	}
	
	// Update is called once per frame
	void Update () 
	{
		// GetKey is true on every frame the key is held, so the popup is simply activated again
		// each frame.
		if (Input.GetKey(KeyCode.Escape))            
        {
            quitPopUp.SetActive(true);
        }
	}

	/// <summary>
	/// true quits the application; false only closes the popup.
	/// </summary>
	public void QuitGame(bool val)
	{
		quitPopUp.SetActive (false);
		if(val)
		{
			Application.Quit();
		}
	}
    public void ChangeScene()
    {
        // Status 2 goes to Game Over before the level is checked; level 0 goes to Tutorial, and
        // any other level goes to Map.
        if (Game.control.status == 2)
        {
            fade.LoadNextLevel("Game Over");
        }

        else if (Game.control.level == 0)
        {
            fade.LoadNextLevel("Tutorial");
        }
        else
        {
            fade.LoadNextLevel("Map");
        }
    }

    public void NewProfile()
	{
		// Empty input is ignored and the panel stays open.
		if (inputText.text.Length > 0)
		{
			Game.control.profiles.Add (inputText.text);
			enterProfile.SetActive (false);
			Game.control.SaveSettings();
			// The new name is appended, so it becomes current only when the list was empty before.
			currentProfileName.text = Game.control.profiles[0];
			welcome.SetActive(true);
			// CreateGameVar runs after SaveSettings, so it also resets the in-memory volumes and
			// language, while the stored settings keep the values saved before it.
			Game.control.CreateGameVar();
            // One specific profile name starts with 300000 coins; MapControll shows an extra input
            // field for that same name.
            if (Game.control.profiles[0] == "Ch3at5y5t3m")
            {
                Game.control.addCoins = 300000;
            }
            Game.control.SaveGame();
		}
	}
}
