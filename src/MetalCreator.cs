/*
 * Gives a block six metal damage sprites, one visible per shield band. A repeating sonic tick
 * wears the shield down. The tick starts half a second after Create and repeats every second while
 * the shield is above zero. BreakMetal shows the sprite for the current shield and destroys the
 * block once the shield reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class MetalCreator : MonoBehaviour {
	//------------variables--------
	public GameObject[] metalList;
	public ParticleSystem metalBreak;
	public GameObject[] metal = new GameObject[6];
	Slider gunPosition;

	//---------methods------------

	public void Create()
	{
		gunPosition = Arcade.arcade.sonicGun.GetComponent<Slider>();
		for (int i = 0; i < metal.Length; i ++)
		{
			GameObject temp = Instantiate(metalList[i]);
			temp.transform.parent = transform.FindChild("Roto");
			temp.transform.localPosition = new Vector3(0, 0, 0f);
			// Clamp01(1 - i) is 1 only for i = 0, so only the first, undamaged sprite starts
			// visible.
			temp.GetComponent<SpriteRenderer>().color = new Color(1,1,1, Mathf.Clamp01(1 - i));
			metal[i] = temp;
		}
		Invoke("SonicTick",0.5f);
	}

	public void BreakMetal()
	{
		float shieldLevel = GetComponent<BlockControll>().shield;
		foreach (GameObject temp in metal)
		{
			temp.GetComponent<SpriteRenderer>().color = new Color(1,1,1,0);
		}

		// Bands are exclusive above each integer: a shield above 5 shows sprite 0, above 4 up to 5
		// shows sprite 1, and so on to above 0 up to 1 showing sprite 5; zero or less destroys the
		// block without a break effect.
		if (shieldLevel > 5)
		{
			metal[0].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		}
		else 
			if (shieldLevel > 4)
		{
			metal[1].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		}
		else 
			if (shieldLevel > 3)
		{
			metal[2].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		}
		else 
			if (shieldLevel > 2)
		{
			metal[3].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		}
		else 
			if (shieldLevel > 1)
		{
			metal[4].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		}
		else 
			if (shieldLevel > 0)
		{
			metal[5].GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		}
		else
		{
			GetComponent<BlockControll>().DestroySelf();
		}
	}
	
	void SonicTick()
	{
		BlockCreator creator = GameObject.Find("Creator").GetComponent<BlockCreator>();
		int row = GetComponent<BlockControll>().idRow;
		int col = GetComponent<BlockControll>().idCol;
		int blockCount = 0;
		// The base damage per block counted is 0.1, 0.5 with the metal-gun upgrade, or 1.5 when
		// the active gun slider sits on this column.
		float nominal = 0.1f;

		if (Game.control.addMetalGun) nominal = 0.5f;
		if (Game.control.addMetalGun && gunPosition.IsActive() && (gunPosition.value == col)) nominal = 1.5f;

		// Only blocks whose type is above 0 are counted in this block's column.
		foreach (GameObject block in creator.column[col])
		{
			if(block.GetComponent<BlockControll>().type > 0) 
			{
				blockCount ++;
				
			}
		}
		// Subtracting 1 + row leaves the typed blocks beyond this one's row; for example, 5 typed
		// blocks at row 2 give 2, so with the gun upgrade the damage is 0.5 * 2 = 1.0.
		blockCount -= 1 + row;
		nominal *= blockCount;
		// A block with nothing stacked above still loses 1 per tick while the bought, active gun
		// points at its column.
		if (nominal == 0 && Game.control.addMetalGun && gunPosition.IsActive() && gunPosition.value == col)
		{
			nominal = 1f;
		}
		GetComponent<BlockControll>().shield -= nominal;

		BreakMetal();

		// The tick stops rescheduling once the shield is gone, because BreakMetal has already
		// destroyed the block.
		if (GetComponent<BlockControll>().shield > 0)
		{
			Invoke("SonicTick",1f);
		}
	}
}
