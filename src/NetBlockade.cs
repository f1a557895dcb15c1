/*
 * Runs the spider-net blockade that temporarily covers the gun. ActivateNet hides the gun slider,
 * enables the net's collider, starts the net animation and blinks the eye. It then schedules
 * TimerOut, which undoes all of that and brings the gun back 0.2 seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class NetBlockade : MonoBehaviour {
	//------------variables--------
	public Image sliderGun;
	public Animator netAnim;
	public SpriteRenderer blinkEye;

	float timeOut;
	//---------methods------------

	public void ActivateNet()
	{
		sliderGun.CrossFadeAlpha(0, 0.1f, true);
		timeOut = 0;
		Arcade.arcade.PlaySfx("sfxSpider");
		// Each net upgrade point shortens the net by half a second; for example, addNet 2 makes it
		// last 3 - 1 = 2 seconds.
		if (Game.control.addNet > 0)
		{
			timeOut = Game.control.addNet * 0.5f;
		}
		Invoke("TimerOut",3 - timeOut);
		gameObject.GetComponent<BoxCollider>().enabled = true;
		netAnim.SetInteger("Progress", 1);
		StartCoroutine ("NetFadeIn");
	}

	void TimerOut()
	{
		Invoke("GunOn",0.2f);
		// Stopping the coroutine by name ends any blinking still pending when the net ends early,
		// and the eye is then hidden.
		StopCoroutine ("NetFadeIn"); 
		blinkEye.color = new Color (1,1,1,0);
		netAnim.SetInteger("Progress", 2);
		gameObject.GetComponent<BoxCollider>().enabled = false;
	}

	void GunOn()
	{
		sliderGun.CrossFadeAlpha(1, 0.1f, true);
	}

	/// <summary>
	/// The eye flashes for 0.1 seconds at 0.6, 1.3 and 2.4 seconds after activation, so a net
	/// shorter than 2.4 seconds cuts the later flashes off.
	/// </summary>
	IEnumerator NetFadeIn()
	{
		yield return new WaitForSeconds(0.6f);
		blinkEye.color = new Color (1,1,1,1);
		yield return new WaitForSeconds(0.1f);
		blinkEye.color = new Color (1,1,1,0);
		yield return new WaitForSeconds(0.6f);
		blinkEye.color = new Color (1,1,1,1);
		yield return new WaitForSeconds(0.1f);
		blinkEye.color = new Color (1,1,1,0);
		yield return new WaitForSeconds(1f);
		blinkEye.color = new Color (1,1,1,1);
		yield return new WaitForSeconds(0.1f);
		blinkEye.color = new Color (1,1,1,0);
	}
}
