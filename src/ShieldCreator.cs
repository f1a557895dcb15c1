/*
 * Gives a block six shield damage sprites, one visible per shield band. BombDestroy lowers the
 * shield by bomb power and the shield upgrade, then BreakeShield redraws the sprites. BreakeShield
 * also spawns a break effect on every call. When the shield is gone it reports a combo to the
 * arcade and destroys the block.
 */
using UnityEngine;

public class ShieldCreator : MonoBehaviour {
	//------------variables--------
	public GameObject[] shieldList;
	public ParticleSystem shieldBreak;
	public GameObject[] shieldObj = new GameObject[6];

	//---------methods------------


	public void Create()
	{
		for (int i = 0; i < shieldObj.Length; i ++)
		{
			GameObject temp = Instantiate(shieldList[i]);
			temp.transform.parent = transform.FindChild("Roto");
			// The layers sit 0.1 toward the camera, and only sprite 0 starts visible because
			// Clamp01(1 - i) is 0 for i above 0.
			temp.transform.localPosition = new Vector3(0, 0, - 0.1f);
			temp.GetComponent<SpriteRenderer>().color = new Color(1,1,1, Mathf.Clamp01(1 - i));
			shieldObj[i] = temp;
		}
	}
	
	public void BreakeShield()
	{
		float shieldLevel = GetComponent<BlockControll>().shield;
		foreach (GameObject temp in shieldObj)
		{
			temp.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
		}

		// Above 5 shows sprite 0, above 4 up to 5 shows sprite 1, down to above 0 up to 1 showing
		// sprite 5; zero or less ends the block.
		if (shieldLevel > 5)
		{
			shieldObj[0].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		}
		else 
			if (shieldLevel > 4)
		{
			shieldObj[1].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		}
		else 
			if (shieldLevel > 3)
		{
			shieldObj[2].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		}
		else 
			if (shieldLevel > 2)
		{
			shieldObj[3].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		}
		else 
			if (shieldLevel > 1)
		{
			shieldObj[4].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		}
		else 
			if (shieldLevel > 0)
		{
			shieldObj[5].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		}
		else
		{
			Arcade.arcade.ComboGod(true);
			gameObject.GetComponent<BlockControll>().DestroySelf();
		}

		// The break effect spawns even on the destroying call, 0.2 toward the camera.
		Instantiate (shieldBreak, transform.position + new Vector3(0,0,-0.2f), Quaternion.identity);
	}

	public void BombDestroy(int power)
	{
		// Damage is (power + 1) * 0.4 plus 0.4 per shield upgrade, and the result is floored at 0;
		// for example, power 2 with addShield 1 removes 1.6.
		gameObject.GetComponent<BlockControll>().shield -= (power + 1) * 0.4f + Game.control.addShield * 0.4f;
		if (gameObject.GetComponent<BlockControll>().shield < 0)
			gameObject.GetComponent<BlockControll>().shield = 0;
		BreakeShield();
	}

}
