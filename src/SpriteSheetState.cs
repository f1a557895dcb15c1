/*
 * SetAnimationCounter makes later SetAnimationState calls skip. With counter 2, the first call
 * drops it to 1 and is ignored; the second reaches 0 and applies.
 */
using UnityEngine;

public class SpriteSheetState : MonoBehaviour {

	public Animator anime;
	public int counter =0;
	public int showStatus;

	public void SetAnimationState(int value){
		if(counter > 0)counter--;
		if(counter == 0)anime.SetInteger("status",value);
	}

	public void SetAnimationCounter(int value){
		// Set only at zero, so a pending count is never overwritten.
		if(counter == 0)counter = value;
	}

	void Update () {
		showStatus = anime.GetInteger("status");
	}
}
