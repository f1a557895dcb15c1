/*
 * Gives a block three stacked ice layers whose opacity follows the BlockControll shield.
 * BombDestroy lowers the shield and destroys the block once the layers have faded out. While
 * TouchControll reports a hot touch, Update redraws the layers every frame. Only BombDestroy calls
 * DestroySelf.
 */
using UnityEngine;

public class IceCreator : MonoBehaviour {
	//------------variables--------
	public GameObject[] iceList;
	public GameObject[] ice = new GameObject[3];
	public GameObject touchCtrl;
	float iceAlpha;

	//---------methods------------

	public void Create()
	{
		for (int i = 0; i < ice.Length; i ++)
		{
			GameObject temp = Instantiate(iceList[i]);
			temp.transform.parent = transform.FindChild("Roto");
			// Each layer sits 0.02 further back on z, so the layers stack in a fixed draw order.
			temp.transform.localPosition = new Vector3(0, 0, i * 0.02f);
			temp.GetComponent<SpriteRenderer>().color = new Color(1,1,1, 1);
			ice[i] = temp;
		}
	}

	public void BombDestroy(int power)
	{
		// Damage is (power + 1) * 0.4 plus 0.4 per hot upgrade; for example, power 1 with addHot 2
		// removes 0.8 + 0.8 = 1.6 shield.
		GetComponent<BlockControll>().shield -= (power + 1) * 0.4f + Game.control.addHot * 0.4f;
		if (GetComponent<BlockControll>().shield < 0)
			GetComponent<BlockControll>().shield = 0;

		// Halving the shield maps it onto the three layers, each fading over one unit: shield 5
		// gives 2.5 and alphas 0.5, 1 and 1; shield 2 gives 1 and alphas 0, 0 and 1.
		iceAlpha = GetComponent<BlockControll>().shield / 2;
		ice[0].GetComponent<SpriteRenderer>().color = new Color(1,1,1,Mathf.Clamp01(iceAlpha - 2));
		ice[1].GetComponent<SpriteRenderer>().color = new Color(1,1,1,Mathf.Clamp01(iceAlpha - 1));
		ice[2].GetComponent<SpriteRenderer>().color = new Color(1,1,1,Mathf.Clamp01(iceAlpha));
		if (iceAlpha <= 0)
			GetComponent<BlockControll>().DestroySelf();
	}

	public void BreakeIce()
	{
		iceAlpha = GetComponent<BlockControll>().shield / 2;
		ice[0].GetComponent<SpriteRenderer>().color = new Color(1,1,1,Mathf.Clamp01(iceAlpha - 2));
		ice[1].GetComponent<SpriteRenderer>().color = new Color(1,1,1,Mathf.Clamp01(iceAlpha - 1));
		ice[2].GetComponent<SpriteRenderer>().color = new Color(1,1,1,Mathf.Clamp01(iceAlpha));
	}

	void Update ()
	{
		if (touchCtrl.GetComponent<TouchControll>().hotTouch)
		{
			BreakeIce();
		}
	}
}
