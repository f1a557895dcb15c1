/*
 * Shows the current glove count in this object's Text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class GlovesText : MonoBehaviour {

	private Text text;

	void Start()
	{
		text = GetComponent<Text> ();
	}

	void Update()
	{
		text.text = Game.control.addGloves.ToString ();
	}
}
