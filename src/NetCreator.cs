/*
 * Gives a block a net sprite under its "Roto" child. ActivateNet triggers the shared spider-net
 * blockade and consumes this block.
 */
using UnityEngine;

public class NetCreator : MonoBehaviour {
	//------------variables--------
	public GameObject netList;
	public GameObject netBase;
	
	//---------methods------------

	public void Create()
	{
		GameObject temp = Instantiate(netList);
		temp.transform.parent = transform.FindChild("Roto");
		temp.transform.localPosition = new Vector3(0, 0, 0f);
		temp.GetComponent<SpriteRenderer>().color = new Color(1,1,1, 1);
		netBase = temp;
	}


	public void ActivateNet()
	{
		// The block is consumed only when the arcade's spider-net component is not enabled;
		// otherwise the call does nothing and the block remains.
		if (!Arcade.arcade.spiderNet.enabled)
		{
			Arcade.arcade.spiderNet.gameObject.GetComponent<NetBlockade>().ActivateNet();
			GetComponent<BlockControll>().DestroySelf();
		}
	}


}
