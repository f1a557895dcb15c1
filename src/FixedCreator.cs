/*
 * Creates a bolt-head sprite under this block's "Roto" child, placed 0.1 units toward the camera
 * on z.
 */
using UnityEngine;

public class FixedCreator : MonoBehaviour {
	public GameObject boltHead;
	private GameObject boltBlock;
	
	public void Create()
	{
		boltBlock = Instantiate(boltHead);
		boltBlock.transform.parent = transform.FindChild("Roto");
		boltBlock.transform.localPosition = new Vector3(0, 0, - 0.1f);
	}

}
