/*
 * Handles scene changes and music fades for a fader object. LoadNextLevel restores the time scale
 * and cursor and starts the fade-out animation. It then loads Arcade asynchronously with a
 * percentage readout, or waits a second and loads any other scene directly, while the music fades
 * to silence.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FadeInOut : MonoBehaviour {

	public AudioSource music;
	/// <summary>
	/// Seconds for the fade-in that runs on Start; the fade-out uses a fixed 0.8 seconds.
	/// </summary>
	private float fadeTime = 4.0f;
    public Text load;

	private enum Fade { In, Out };

	private void Start()
	{
        if (load != null)
        {
            load.text = string.Empty;
        }
        if (music!=null)
		StartCoroutine (FadeMusic (fadeTime, Fade.In));

	}

	public void LoadNextLevel(string name)
	{
		// WaitForSeconds and the Time.deltaTime fade both scale with time, so they would stall at
		// a time scale of zero.
		Time.timeScale = 1;

		Game.control.SwitchSprite (0);

		gameObject.GetComponent<Animator> ().SetBool ("fadeOut", true);
	
        if (name == "Arcade")
        {
            StartCoroutine(LoadArcadeLevel("Arcade"));
        }
        else
        {
            StartCoroutine(LevelLoad(name));
        }
		if (music!=null)
		StartCoroutine (FadeMusic (0.8f, Fade.Out));
	}

    public IEnumerator LoadArcadeLevel(string name)
    {
        AsyncOperation async = Application.LoadLevelAsync(name);
        while (!async.isDone)
        {
            // Example: a progress of 0.456 becomes 45.6, rounds to 46 and shows "Loading 46%".
            float p= async.progress * 100.0f;
            int pRounded = Mathf.RoundToInt(p);
            string perc = pRounded.ToString();
            if(load!=null)
            load.text = "Loading "+ perc +"%";
            yield return true;
        }
    }



	IEnumerator LevelLoad (string name)
	{
		yield return new WaitForSeconds (1.0f);
	

		GameObject.Find ("Background").GetComponent<BackgroundCtrl> ().ChangeBackground (-1);
		Application.LoadLevel (name);
	}
	
	IEnumerator FadeMusic (float timer, Fade fadeType)
	{
		float start = fadeType == Fade.In ? 0.0f : 1.0f;
		float end = fadeType == Fade.In ? 1.0f : 0.0f;
		
		float i = 0.0f;
		// Example: with timer 4, i gains a quarter of each frame's seconds and passes 1 after
		// about 4 seconds; Lerp clamps the last overshoot. Both ends are scaled by the stored
		// music volume.
		float step = 1.0f / timer;
		
		while (i <= 1.0f) 
		{
			i += step * Time.deltaTime;
			music.volume = Mathf.Lerp (start*Game.control.musicVol, end*Game.control.musicVol, i);
			yield return null;
		}
	}
}
