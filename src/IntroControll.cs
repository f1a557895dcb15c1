/*
 * Plays the intro as a numbered series of animator steps. Each call to AnimationSwitch advances
 * one step and reschedules itself ten seconds later, so the intro advances automatically or sooner
 * whenever something calls AnimationSwitch directly. Step 11 sets a flag that Update turns into a
 * single fade to the Main Menu scene.
 */
using UnityEngine;

public class IntroControll : MonoBehaviour {

	public GameObject fader;

	public Animator page1;
    public Animator logo;
    public Animator scene1;
    public Animator text1;
    public Animator scene2;
    public Animator text2;
    public Animator scene3;
	public Animator scene4;
	public Animator page2;
	public Animator scene5;
	public Animator text5;
	public Animator scene6;
	public Animator text6;
	public Animator scene7;
	public Animator gorangutan;
	public Animator text7;
	public Animator destudio;
	public Animator text8;
	public Animator text9;

	public int animeStatus;
	private bool introFinished;

	// Use this for initialization
	void Start () {
		// The first step starts ten seconds after the scene begins.
		Invoke ("AutomaticSwitch", 10.0f);
	}

	public void Update()
	{
		// The flag is cleared right after loading, so the menu load is requested only once.
		if (introFinished)
		{
			fader.GetComponent<FadeInOut>().LoadNextLevel("Main Menu");
			introFinished = false;
		}
	}
	
	private void AutomaticSwitch()
	{
		AnimationSwitch ();
	}

	public void AnimationSwitch()
	{
		// Cancelling first keeps one pending timer, so a manual call restarts the ten-second wait
		// instead of adding a second timer.
		CancelInvoke ("AutomaticSwitch");
		Invoke ("AutomaticSwitch", 10.0f);

		// Example: the first call makes it 1 and shows scene1 and text1; each following call moves
		// one step further.
		animeStatus += 1;
		switch(animeStatus)
		{
		case 1:
			destudio.SetInteger ("status", 1);
			scene1.SetInteger ("status", 1);
			text1.SetInteger ("status", 1);
			break;
		case 2:
			destudio.SetInteger ("status", 1);
			scene2.SetInteger ("status", 1);
			text2.SetInteger ("status", 1);
			break;
		case 3:
			scene3.SetInteger ("status", 1);
			break;
		case 4:
			scene4.SetInteger ("status", 1);
			break;
		case 5:
			page1.SetInteger ("status", 1);
			scene5.SetInteger ("status", 1);
			text5.SetInteger ("status", 1);
			break;
		case 6:
			scene6.SetInteger ("status", 1);
			text6.SetInteger ("status", 1);
			break;
		case 7:
			scene7.SetInteger ("status", 1);
			gorangutan.SetInteger ("status", 1);
			text7.SetInteger ("status", 1);
			break;
		case 8:
			page2.SetInteger ("status", 1);
			text8.SetInteger ("status", 1);
			break;
		case 9:
			text8.SetInteger ("status", 2);
			text9.SetInteger ("status", 1);
			break;
		// A status of 2 on a text animator, used for text8 and text9, follows its earlier status
		// of 1.
		case 10:
			text9.SetInteger ("status", 2);
			logo.SetInteger ("statusLogo", 1);
			break;
		// Step 11 only raises the flag; Update performs the scene change on the next frame.
		case 11:
			introFinished = true;
			break;
		}
	}
}
