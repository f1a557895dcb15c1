/*
 * Shows a looked-up text in the first of two tabs whose Animator status is 0, then sets that
 * status to 1. If neither is 0, the request is dropped.
 */
using UnityEngine;
using UnityEngine.UI;

public class InfoTabControll : MonoBehaviour {

	public Animator tab1,tab2;
	public Text tabText1, tabText2;

	public void LaunchTab(string keyText){
		if(tab1.GetInteger("status") == 0){
			this.tabText1.text = Game.control.GetTextData(keyText);
			this.tab1.SetInteger("status",1);
		}
		else if(tab2.GetInteger("status") == 0){
			this.tabText2.text = Game.control.GetTextData(keyText);
			this.tab2.SetInteger("status",1);
		}
	}
}
