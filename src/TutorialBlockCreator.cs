using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Block creator of the Tutorial scene, which has no Arcade. It spawns into BlockCreator's columns
/// and walks the tutorial's steps in mainStatus: 0 the first block falls, 1 it shows the demo flip,
/// 2 more blocks fall, 4 the player's own match (popUpStatus 3) is awaited, 5 the item drops,
/// 6 the bomb drop, 7 blocks fall until the Progress bar is full.
/// </summary>
public class TutorialBlockCreator : BlockCreator
{
	public int mainStatus;
	public int popUpStatus;

	private float statusTimer;
	private float spawnTimer;
	private int dropStart;
	private TouchControll demoTouch;

	void Update()
	{
		if (Game.control.pause) return;

		statusTimer += Time.deltaTime;
		spawnTimer += Time.deltaTime;
		if (mainStatus != 1 && spawnTimer >= TutorialArcade.arcade.speed && BlockCount(false) < Game.control.maxBlock)
		{
			spawnTimer = 0;
			Invoke("Create", 0);
		}

		switch (mainStatus)
		{
			case 0:
				foreach (var col in column)
				{
					foreach (GameObject block in col)
					{
						if (demoTouch == null && block.GetComponent<BlockControll>().type > 0 && !block.GetComponent<BlockControll>().drop)
						{
							demoTouch = block.transform.FindChild("TouchZone").GetComponent<TouchControll>();
							demoTouch.ActivateRotation();
							SetStatus(1);
						}
					}
				}
				break;
			case 1:
				// Two seconds' delay and one round of four demo flips.
				if (statusTimer > 6.5f)
				{
					if (demoTouch != null) demoTouch.StopRotation();
					SetStatus(2);
				}
				break;
			case 2:
				if (BlockCount(true) >= 5) SetStatus(4);
				break;
			case 4:
				if (popUpStatus == 3)
				{
					dropStart = TutorialArcade.arcade.dropCount;
					TutorialArcade.arcade.ActivateTutorialDrop();
					SetStatus(5);
				}
				break;
			case 5:
				if (TutorialArcade.arcade.dropCount >= dropStart + 3)
				{
					TutorialArcade.arcade.StopTutorialDrop();
					dropStart = TutorialArcade.arcade.dropCount;
					TutorialArcade.arcade.ActivateTutorialBomb();
					SetStatus(6);
				}
				break;
			case 6:
				if (TutorialArcade.arcade.dropCount > dropStart)
				{
					TutorialArcade.arcade.StopTutorialBomb();
					SetStatus(7);
				}
				break;
		}
	}

	private void SetStatus(int status)
	{
		mainStatus = status;
		statusTimer = 0;
	}

	private int BlockCount(bool landedOnly)
	{
		int count = 0;
		foreach (var col in column)
		{
			foreach (GameObject block in col)
			{
				if (!landedOnly || block.GetComponent<BlockControll>().type > 0) count++;
			}
		}
		return count;
	}

	public new void DestroyBlock(int tCol, int tRow)
	{
		GetComponent<AudioSource>().PlayOneShot(sfxDestroy);
		try
		{
			GameObject tempBlock = column[tCol][tRow];
			column[tCol].RemoveAt(tRow);
			Destroy(tempBlock);
		}
		catch
		{
			Debug.Log("ERROR: TutorialBlockCreator_DestroyBlock");
		}

		for (int currRow = 0; currRow < column[tCol].Count; currRow++)
		{
			column[tCol][currRow].GetComponent<BlockControll>().idRow = currRow;
			column[tCol][currRow].GetComponent<BlockControll>().drop = true;
		}
		GameObject.Find("Progress").GetComponent<Slider>().value++;
	}
}
