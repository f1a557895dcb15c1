/*
 * Four seconds after the scene starts, hands off to the fader to load the login scene.
 */
using UnityEngine;

public class TempTimer : MonoBehaviour {

	public GameObject fader;
	// Use this for initialization
	void Start ()
	{
		Invoke ("NextScene", 4.0f);
	}
	private void NextScene()
	{
		fader.GetComponent<FadeInOut> ().LoadNextLevel ("FacebookLogin");
	}

}
