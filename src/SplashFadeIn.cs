/*
 * Fades the sprite in from transparent to opaque white over about one second, then stops changing
 * its colour.
 */
using UnityEngine;

public class SplashFadeIn : MonoBehaviour 
{
	private float tAlpha = 0;
	private bool fadeIn = false;

	void Start () 
	{
    }
	// Update is called once per frame
	void Update () 
	{
		if (!fadeIn)
		{
			tAlpha += Time.deltaTime;
			if (tAlpha >= 1f)
			{
				fadeIn = true;
			}
			tAlpha = Mathf.Clamp01(tAlpha);
			gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, tAlpha);
		}
	}
}
