/*
 * Shows the current coin count in this object's Text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoneyText : MonoBehaviour {

	private Text text;

	void Start()
	{
		text = GetComponent<Text> ();
	}

	void Update()
	{
		text.text = Game.control.addCoins.ToString ();
	}
}
