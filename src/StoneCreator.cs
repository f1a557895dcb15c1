/*
 * Gives a block six stone damage sprites chosen by the BlockControll shield. BombDestroy lowers
 * the shield, and BreakeStone redraws and spawns a break effect, destroying the block when little
 * shield is left.
 */
using UnityEngine;

public class StoneCreator : MonoBehaviour {
	public GameObject[] stoneList;
	public ParticleSystem stoneBreak;
	public GameObject[] stone = new GameObject[6];

	public void Create()
	{
		for (int i = 0; i < stone.Length; i ++)
		{
			GameObject temp = Instantiate(stoneList[i]);
			temp.transform.parent = transform.FindChild("Roto");
			temp.transform.localPosition = new Vector3(0, 0, 0f);
			temp.GetComponent<SpriteRenderer>().color = new Color(1,1,1, Mathf.Clamp01(1 - i));
			stone[i] = temp;
		}
	}

	public void BreakeStone()
	{
		float shieldLevel = GetComponent<BlockControll>().shield;
		foreach (GameObject temp in stone)
		{
			temp.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
		}
		
		// Thresholds sit at half units, so the shield is rounded to the nearest integer: 5.5 and
		// above shows sprite 0, 0.5 up to 1.5 shows sprite 5, and below 0.5 destroys the block, so
		// a shield of 0.4 already breaks it.
		if (shieldLevel >= 5.5)
		{
			stone[0].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		}
		else 
			if (shieldLevel >= 4.5)
		{
			stone[1].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		}
		else 
			if (shieldLevel >= 3.5)
		{
			stone[2].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		}
		else 
			if (shieldLevel >= 2.5)
		{
			stone[3].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		}
		else 
			if (shieldLevel >= 1.5)
		{
			stone[4].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		}
		else 
			if (shieldLevel >= 0.5)
		{
			stone[5].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		}
		else
		{
			GetComponent<BlockControll>().DestroySelf();
		}

		Instantiate (stoneBreak, transform.position + new Vector3(0,0,-0.2f), Quaternion.identity);
	}

	
	public void BombDestroy(int power)
	{
		// Damage is (power + 1) * 0.4 plus 0.4 per hammer upgrade; for example, power 0 with
		// addHamer 1 removes 0.8.
		GetComponent<BlockControll>().shield -= (power + 1) * 0.4f + Game.control.addHamer * 0.4f;
		if (GetComponent<BlockControll>().shield < 0)
			GetComponent<BlockControll>().shield = 0;
		BreakeStone();
	}
}
