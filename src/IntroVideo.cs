using UnityEngine;
using UnityEngine.UI;

public class IntroVideo : MonoBehaviour {

	private MovieTexture mT;
	private bool isFinish;
	public GameObject fader;
	public GameObject skipBtn;
	public string levelToGo;

	private void Awake()
	{
		RawImage r2d = GetComponent<RawImage> ();
		mT = (MovieTexture)r2d.mainTexture;
	}
	// this is when the intro video will be played and stops when it's done
	private void Start()
	{
		mT.Play ();
		Invoke ("SkipButton", 3.0f);
	}

	private void Update()
	{
		if (!mT.isPlaying) 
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
