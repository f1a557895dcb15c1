/*
 * Waits twenty seconds after the scene starts, then fades to the WellDone scene.
 */
using UnityEngine;

public class OutroControl : MonoBehaviour {

	public GameObject fader;

	// Use this for initialization
	void Start () {
	Invoke ("FadeOut", 20.0f);
	}
	
	private void FadeOut()
	{
		fader.GetComponent<FadeInOut> ().LoadNextLevel ("WellDone");
	}
}
