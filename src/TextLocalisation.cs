/*
 * Fills each Text with the localized string for the key at the same index, at start and on each
 * later ChangeLanguage call; if the array lengths differ, it only logs.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextLocalisation : MonoBehaviour 
{
	public int numberOfLine;
	public Text[] textObject;
	public string[] keyString;

	void Start()
	{
		ChangeLanguage ();
	}

	public void ChangeLanguage()
	{
		if(textObject.Length != keyString.Length)
		{
			Debug.Log ("GRESKA: nejednak broj dugmadi i stringova");
		}
		else
		{
			for(int i = 0; i < textObject.Length; i++)
			{
				textObject[i].text = Game.control.GetTextData (keyString[i]);
			}
		}
	}
}
