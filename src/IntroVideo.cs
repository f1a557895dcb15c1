using UnityEngine;
using UnityEngine.UI;

public class IntroVideo : MonoBehaviour {

	private MovieTexture movie;
	private bool isFinish;
	public GameObject fader;
	public GameObject skipBtn;
	public string levelToGo;

	private void Awake()
	{
		RawImage rawImage = GetComponent<RawImage> ();
		// The RawImage must hold a MovieTexture, or this cast throws.
		movie = (MovieTexture)rawImage.mainTexture;
	}
	// this is when the intro video will be played and stops when it's done
	private void Start()
	{
		movie.Play ();
		// The skip button appears only after 3 seconds.
		Invoke ("SkipButton", 3.0f);
	}

	private void Update()
	{
		// isPlaying stays false after the end, so isFinish keeps the scene load to a single
		// request.
		if (!movie.isPlaying) 
		{
			if (!isFinish)
			{
				isFinish = true;
				fader.GetComponent<FadeInOut> ().LoadNextLevel (levelToGo);
			}
		}
	}


	private void SkipButton()
	{
		skipBtn.SetActive (true);
	}

}
