/*
 * Sets up the level map from Game.control: it picks the big or small map image, resets a finished
 * run, labels the endless mode button, and scrolls to the current level. It shows solved, current
 * and locked levels. ChangeLevel jumps to the level typed in the text field, and EndlessMode
 * starts the Arcade scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapControll : MonoBehaviour {

	public Image [] Level;
	public Image [] Solved;
	public RectTransform ScrImg;
	public Text levelToGo;
    public GameObject inputField;
    public Button endlessBtn;
    public Text endlessTxt;

    public Animation cloud1;
    public Animation cloud2;

    public Image bigMap;
    public Image smallMap;

	// Use this for initialization
	void Start () 
	{
        // Without bigTexture the settings from the scene stay as they are.
        if (Game.control.bigTexture)
        {
            bigMap.enabled = true;
            smallMap.enabled = false;
        }

        // Level 95 is past the last map level, so the run restarts at level 1 with a zero score.
        if (Game.control.level == 95)
        {
            Game.control.level = 1;
            Game.control.score = 0;
        }
        // The endless button becomes clickable only once endlessMode is set; the label text comes
        // from the localized table.
        if (Game.control.endlessMode)
        {
            endlessBtn.interactable = true;
            endlessTxt.text = Game.control.GetTextData("victoriousbtnstart");
        }
        else
        {
            endlessTxt.text = Game.control.GetTextData("victoriousbtnreach");
        }
        // Only the specific profile name also checked in MainMenu sees this field.
        if (Game.control.profiles[0] == "Ch3at5y5t3m")
        {
            inputField.SetActive(true);
        }
		SetMap ();
        // Starting the clouds partway through their clips keeps them from beginning at their first
        // frame.
        cloud1["Cloud1Move"].time = 25.0f;
        cloud2["Cloud2Move"].time = 30.0f;
	}

	private void SetMap()
	{
		// Max keeps level 0 or below on the first map point; the y offset of that point drives the
		// scroll.
		float dist = Level[Mathf.Max(Game.control.level, 1) - 1].gameObject.transform.localPosition.y;
		// Example: a level at y 1500 clamps to 1310 and scrolls the content to -1310 so that level
		// comes into view.
		dist = Mathf.Clamp (dist, -1310.0f, 1310.0f) * -1.0f;
		ScrImg.localPosition = new Vector3 (ScrImg.localPosition.x, dist, ScrImg.localPosition.z);
		// Example: at level 3, levels 1 and 2 show as solved, level 3 is shown and open, and
		// levels 4 to 94 are hidden.
		for(int i = 0; i<94; i++)
		{
			if(i<Game.control.level-1)
			{

				Level[i].gameObject.SetActive(true);
				Solved[i].gameObject.SetActive(true);
			}
			else if(i<Game.control.level)
			{
				Level[i].gameObject.SetActive(true);
			}
			else
			{
				Level[i].gameObject.SetActive(false);
			}
		}
		levelToGo.text = Game.control.level.ToString ();
	}
	
	public void ChangeLevel()
	{
		// Convert.ToInt32 throws on text that is not a number.
		Game.control.level = System.Convert.ToInt32 (levelToGo.text); 
		Game.control.status = 0;
		SetMap ();
	}

    public void EndlessMode()
    {
        // Level -1 marks endless play, and SetMap's Max keeps the map usable if it is shown again.
        Game.control.level = -1;
        GameObject.Find("Fader").GetComponent<FadeInOut>().LoadNextLevel("Arcade");
    }
}
