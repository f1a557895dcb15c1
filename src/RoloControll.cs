/*
 * Fills the big and small labels with looked-up texts and sets the Animator status to 1. This
 * happens only while status is 0; otherwise the call is ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoloControll : MonoBehaviour {

	public Text roloTextBig, roloTexSmall;

	public void SetRolo(string rText1, string rText2){
		if(gameObject.GetComponent<Animator>().GetInteger("status") == 0){
			roloTextBig.text = Game.control.GetTextData(rText1);
			roloTexSmall.text = Game.control.GetTextData(rText2);
			gameObject.GetComponent<Animator>().SetInteger("status",1);
		}
	}
}
