/*
 * Places the camera and background once at startup from the field width Game.control.xField. It
 * centres the camera horizontally and pulls it back further for wider fields.
 */
using UnityEngine;

public class AdjustCamera : MonoBehaviour {
	public GameObject background;
	public BoxCollider barbedWire;
	public Transform net;

	// Use this for initialization
	void Start () {
		// Outside the Tutorial level the background is found by name, replacing the inspector
		// value.
		if(Application.loadedLevelName != "Tutorial")background = GameObject.Find("Background");
		float spaceBetweenPoint = 16f/9f;
		float xPos = (Game.control.xField-1)*0.5f;
		float yPos = 1;
		// For xField 7: (16/9*7 + 1) * -0.866 ≈ -11.64, so the camera sits at x 3, z ≈ -12.64.
		float pullBack = ((spaceBetweenPoint*Game.control.xField)+1)*-0.866f;
		transform.position = new Vector3 (xPos, yPos, pullBack-1);
		background.transform.localPosition = new Vector3(background.transform.localPosition.x,1,(spaceBetweenPoint*10)+(pullBack-1)-0.5f);
		if(net != null){
			net.position = new Vector3(net.position.x, net.position.y,net.position.z);
		}
		if(barbedWire != null){
			barbedWire.center = new Vector3(0,0.1f,background.transform.position.z*-1);
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
