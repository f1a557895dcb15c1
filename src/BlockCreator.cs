/*
 * Spawns blocks into five columns and keeps one list per column in stack order, so each block's
 * idRow is its index. Awake sets maxBlock from the level. Update starts or cancels a repeating
 * Create whenever liveBlocks crosses that cap. DestroyBlock removes an entry, renumbers the column
 * and flags the remaining blocks to settle again, while DestroyAllBlock clears the board one block
 * every 0.1 s. FillSaveBlocks and CreateSavedBlocks convert the columns to and from DefBlock
 * lists.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BlockCreator : MonoBehaviour 
{
	public AudioClip sfxDestroy;
	public GameObject prefab;
	public GameObject coinChest;
	public GameObject coinAdd100;
	public GameObject scoreCtrl;
	/// <summary>
	/// True while no spawn loop is scheduled, so Update starts InvokeRepeating once per transition
	/// rather than every frame.
	/// </summary>
	bool stopedInvoke = true;
	
	/// <summary>
	/// Blocks added minus blocks destroyed; compared against maxBlock.
	/// </summary>
	private int liveBlocks;
	/// <summary>
	/// Typed blocks still on the board; reaching zero after a removal pays the clear bonus.
	/// </summary>
	public int tempTheCleaner;
	private bool boostType;
	private bool levelFinished;
	
	RaycastHit hit;
	
	/// <summary>
	/// Index i is column i and x position i; list order is bottom to top.
	/// </summary>
	public List<GameObject>[] column = new List<GameObject>[5];
	
	/// <summary>
	/// Number of Create calls so far; scripted tutorial steps key off it.
	/// </summary>
	public int vaveCount;	
	public bool wrongTurn;
	
	void Awake() 
	{
		for(int i=0;i<column.Length;++i)
		{
			column[i] = new List<GameObject>();
		}
		
		
		// Level 1 allows 1 block, levels 2 to 4 allow 3, and higher levels allow 25 to 30; level
		// 0, negative levels and levels above 20 fall through to 30.
		if(Game.control.level == 1)
		{
			Game.control.maxBlock = 1;
		}
		else if(Game.control.level == 2)
		{
			Game.control.maxBlock = 3;
		}
		else if(Game.control.level == 3)
		{
			Game.control.maxBlock = 3;
		}
		else if(Game.control.level == 4)
		{
			Game.control.maxBlock = 3;
		}
		else if(Game.control.level == 5)
		{
			Game.control.maxBlock = 25;
		}
		else if(Game.control.level == 6)
		{
			Game.control.maxBlock = 26;
		}		
		else if(Game.control.level == 7)
		{
			Game.control.maxBlock = 26;
		}		
		else if(Game.control.level == 8)
		{
			Game.control.maxBlock = 26;
		}		
		else if(Game.control.level < 13 && Game.control.level > 8)
		{
			Game.control.maxBlock = 27;
		}
		else if(Game.control.level < 17 && Game.control.level > 12)
		{
			Game.control.maxBlock = 28;
		}
		else if(Game.control.level < 21 && Game.control.level > 16)
		{
			Game.control.maxBlock = 29;
		}
		else
		{
			Game.control.maxBlock = 30;
		}
		
	}
	
	void Update()
	{
		if(liveBlocks > (Game.control.maxBlock - 1) && !stopedInvoke)
		{
			CancelInvoke();
			stopedInvoke = true;
		}	
	
		// Restarts spawning only when below the cap, unpaused and the level is not finished.
		if(liveBlocks < Game.control.maxBlock && stopedInvoke && !Game.control.pause && !levelFinished)
		{
			stopedInvoke = false;
			if(Game.control.level > 0)
			{
				if(boostType)
				{
					// The boosted interval is half the speed, floored at 0.35 s: speed 1.0 gives
					// 0.5 s and speed 0.5 gives 0.35 s.
					InvokeRepeating("Create",0.1f, Mathf.Max(0.35f,Arcade.arcade.speed /2f));
				}
				else 
				{
					if(Game.control.level < 5 && vaveCount > 5)
					{
						InvokeRepeating("Create",0.1f, 1.5f);
						
					}
					else if(Game.control.level == 7) 
					{
						// Level 7 waits 5 s before its first block.
						InvokeRepeating("Create",5,Arcade.arcade.speed);
					}					
					else
					{
						InvokeRepeating("Create",0.1f, Arcade.arcade.speed);
					}
				}
			}
			else
			{
				// Level 0 and below schedule one Create; for level -1, Create schedules the next
				// one itself.
				Invoke("Create",0.5f);
			}
		}
		
		// At wave 25 on levels below 5 spawning stops; bumping vaveCount past 25 keeps this from
		// firing again.
		if(Game.control.level < 5 && vaveCount == 25)
		{
			vaveCount++;
			CancelInvoke("Create");
			stopedInvoke = true;
		}
	}
	
	/// <summary>
	/// Switches between boosted and normal intervals and returns true if spawning restarted. When
	/// it cannot restart (at the cap or paused), boostType is set opposite to bType and false is
	/// returned.
	/// </summary>
	public bool BoostSpeed(bool bType)
	{
		boostType = bType;
		if(boostType)
		{
			if(liveBlocks < Game.control.maxBlock && !Game.control.pause)
			{
				CancelInvoke("Create");
				// The floor here is 0.4 s, not the 0.35 s used in Update.
				InvokeRepeating("Create",0.5f, Mathf.Max(0.4f,Arcade.arcade.speed /2f));
				return true;
			}
			else
			{
				boostType = false;
				return false;
			}
		}
		else
		{
			if(liveBlocks < Game.control.maxBlock && !Game.control.pause)
			{
				CancelInvoke("Create");
				InvokeRepeating("Create",0.5f, Arcade.arcade.speed);
				return true;
			}
			else
			{
				boostType = true;
				return false;
			}
			
		}
	}
	
	public void TutorialCreate()
	{
		if(vaveCount == 1)
		{
			Game.control.maxBlock = 2;
			Arcade.arcade.tutorial1.GetComponent<SpriteSheetState>().SetAnimationState(5);
		}
	}
	
	void Create()
	{
		if(levelFinished)
		{
			CancelInvoke("Create");
		}
		else
		{
			vaveCount++;
			
			// During a level -1 board clear, Create retries every 2 s without placing a block.
			if(Game.control.level == -1 && Game.control.destroyAllCheck)
			{	
				Invoke("Create",2);
			}
			else
			{			
				// Collects every column tied for fewest blocks and picks one at random; counts
				// 2,1,3,1,2 give column 1 or 3.
				List<int> minBlock = new List<int>();
				int minCount = 100;

		
				foreach(List<GameObject> eachCol in column)
				{
					if(eachCol.Count < minCount)
					{
						minCount = eachCol.Count;
					}
				}
				
				for(int col = 0; col < column.Length; col++)
				{
					if(column[col].Count == minCount)
					{
						minBlock.Add(col);
					}
				}
			
			
				int blockCol = minBlock[Random.Range(0,minBlock.Count)];

				if(Game.control.level < 9)
				{
				
					// vaveCount is already incremented, so the first three waves go to columns 1,
					// 2 and 3.
					if(Game.control.level < 9 && vaveCount < 4)
					{
						blockCol = vaveCount; 
					}
					
					if(Game.control.level == 8)
					{
						if(vaveCount == 1)
						{
							Arcade.arcade.tutorial8.GetComponent<Animator>().SetInteger("status",1);
						}
						if(vaveCount == 20)
						{
							Arcade.arcade.tutorial8.GetComponent<Animator>().SetInteger("status",3);
						}
					}
					
					if(Game.control.level == 1 && vaveCount == 25)
					{
						Arcade.arcade.infoTab.GetComponent<InfoTabControll>().LaunchTab("infotab1");
					}
				}				
				Vector3 localVect = new Vector3(blockCol, 8, 0);
			
				if(column[blockCol].Count > 0)
				{		
					// Spawns 1.1 above the top block's current height, never below 8, so a new
					// block doesn't overlap one still above the spawn point.
					localVect.y = Mathf.Max(8,column[blockCol] [column[blockCol].Count - 1].transform.position.y + 1.1f);
				}

				GameObject localBlock = (GameObject)Instantiate(prefab,localVect,Quaternion.identity);
				localBlock.GetComponent<BlockControll>().idCol = blockCol;
				// The count before Add equals the new block's list index.
				localBlock.GetComponent<BlockControll>().idRow = column[blockCol].Count;
				localBlock.GetComponent<BlockControll>().type = 0;
			
				column[blockCol].Add(localBlock); 
				
				liveBlocks++;

				if(Game.control.level == -1)
				{
					Invoke("Create",Arcade.arcade.speed);
				}
			}
		}
	}
	
	/// <summary>
	/// The column comes from truncated x and idRow from the current count, so each column's saved
	/// blocks must come bottom to top, as FillSaveBlocks writes them. Typed blocks are counted
	/// toward the clear bonus.
	/// </summary>
	public void CreateSavedBlocks(List<DefBlock> tBlock)
	{
		foreach(DefBlock eachBlock in tBlock)
		{
			
			Vector3 localVect = new Vector3(eachBlock.xPos, eachBlock.yPos, 0);
			int blockCol = (int) localVect.x;
			GameObject localBlock = (GameObject)Instantiate(prefab,localVect,Quaternion.identity);
			localBlock.GetComponent<BlockControll>().idCol = blockCol;
			localBlock.GetComponent<BlockControll>().idRow = column[blockCol].Count;
			localBlock.GetComponent<BlockControll>().type = eachBlock.type;
			localBlock.GetComponent<BlockControll>().shield = eachBlock.power;
			column[blockCol].Add(localBlock); 			

			liveBlocks++;
			if(eachBlock.type > 0)
			{
				tempTheCleaner++;
			}
			localBlock.GetComponent<BlockControll>().CreateSavedTile(eachBlock);
		}
	}

	/// <summary>
	/// Walks each column bottom to top; tile colours are saved only for tiled kinds 1, 2 and 8.
	/// </summary>
	public void FillSaveBlocks(out List<DefBlock> tBlock)
	{		
		tBlock = new List<DefBlock>();
	
		// For all cols.
		for(int currCol = 0; currCol < column.Length; currCol++)
		{
			if(column[currCol].Count > 0)
			{			
				//Go through all the blocks in column.
				for(int currRow = 0; currRow < column[currCol].Count; currRow++)
				{
					DefBlock tempBlock = new DefBlock();
					BlockControll cBlock = column[currCol][currRow].GetComponent<BlockControll>();
					tempBlock.type = cBlock.type;
					tempBlock.power = cBlock.shield;
					tempBlock.xPos = cBlock.transform.position.x;
					tempBlock.yPos = cBlock.transform.position.y;
					if(cBlock.type == 1 || cBlock.type == 2 || cBlock.type == 8)
					{
						// Fill all tiles Id's.
						TileCreator	tCreator = cBlock.GetComponent<TileCreator>();
						for(int tileLoop = 0; tileLoop < tempBlock.tile.Length; tileLoop++)
						{
							tempBlock.tile[tileLoop] = tCreator.tile[tileLoop].GetComponent<TileDetector>().tileColor;							
						}						
					}
					tBlock.Add(tempBlock);
				}
			}
		}
	}
	
	/// <summary>
	/// Each call removes the top block of the first non-empty column and calls itself again 0.1 s
	/// later. Once the board is empty, levels other than -1 wait for finishLevel status 2 and then
	/// load Outro on level 95 or WellDone otherwise; level -1 clears the flags so spawning resumes.
	/// </summary>
	public void DestroyAllBlock()
	{		
		levelFinished = true;
		bool destroyed = false;
			
		foreach(List<GameObject> eachCol in column)
		{
			if(eachCol.Count > 0 && !destroyed)
			{
				eachCol[eachCol.Count-1].GetComponent<BlockControll>().DestroySelf();
				destroyed = true;
			}
		}
		
		if(destroyed)
		{
			Invoke("DestroyAllBlock",0.1f);
		}
		else
		{	
			if(Game.control.level != -1)
			{
				if(Arcade.arcade.finishLevel.GetInteger("status") == 2)
				{
					if(Game.control.level == 95)
					{
						GameObject.Find("Fader").GetComponent<FadeInOut>().LoadNextLevel("Outro");	
					}
					else
					{
						GameObject.Find("Fader").GetComponent<FadeInOut>().LoadNextLevel("WellDone");				
					}
				}
				else
				{
					Invoke("DestroyAllBlock",0.1f);		
				}
			}
			else
			{
				Game.control.destroyAllCheck = false;
				levelFinished = false;
			}
			liveBlocks = 0;
			tempTheCleaner = 0;
		}
	}
	
	/// <summary>
	/// Resets every block's idRow to its list index.
	/// </summary>
	public void SortBlock()
	{
		for(int colIter = 0; colIter < column.Length;colIter++)
		{
			for(int rowIter = 0; rowIter < column[colIter].Count;rowIter++)
			{
				column[colIter] [rowIter].GetComponent<BlockControll>().idRow = rowIter;
			}
		}	
	}
	
	public void DestroyBlock(int tCol, int tRow)
	{
		// On levels below 5, the first removal while the cap is still under 11 raises it to 25 and
		// advances the tutorial animation.
		if(Game.control.level < 5 && Game.control.maxBlock < 11)
		{
			Game.control.maxBlock = 25;
			if(Game.control.level == 1 && vaveCount == 2)
			{
				Arcade.arcade.tutorial1.GetComponent<SpriteSheetState>().SetAnimationState(7);

			}
			if(Game.control.level == 2 && vaveCount < 4)
			{
				Arcade.arcade.tutorial2.GetComponent<SpriteSheetState>().SetAnimationState(3);
			}
			if(Game.control.level == 3 && vaveCount < 4)
			{
				Arcade.arcade.tutorial3.GetComponent<SpriteSheetState>().SetAnimationState(3);
			}						
			if(Game.control.level == 4 && vaveCount < 4)
			{
				Arcade.arcade.tutorial4.GetComponent<SpriteSheetState>().SetAnimationState(3);
			}						
		}

		GetComponent<AudioSource>().PlayOneShot(sfxDestroy);
		liveBlocks--;
		tempTheCleaner--;
		// When the last typed block leaves a running positive level, 100 coins and 1000 score are
		// awarded.
		if(tempTheCleaner == 0 && Game.control.level > 0 && !levelFinished)
		{
			GameObject.Find("Score").GetComponent<ScoreControll>().AddCoins(100);
			coinAdd100.GetComponent<SpriteSheetState>().SetAnimationState(1);
			coinChest.GetComponent<SpriteSheetState>().SetAnimationState(1);
			GameObject.Find("Score").GetComponent<ScoreControll>().AddScore(1000);
			Game.control.theCleaner++;
			// theCleaner counts clear bonuses: the 1st and 25th show rolo messages, and the 50th
			// plays the achievement instead of the clear effects.
			if(Game.control.theCleaner == 1)
			{
				GameObject.Find("Roletna").GetComponent<RoloControll>().SetRolo("roloclear1","roloclear2");
			}
			else if(Game.control.theCleaner == 25)
			{
				GameObject.Find("Roletna").GetComponent<RoloControll>().SetRolo("roloclear3","roloclear4");
			}
			
			if(Game.control.theCleaner == 50)
			{
				Game.control.AchievementPlay();
			}
			else
			{
				Arcade.arcade.clearScreen.Play();
				Arcade.arcade.sfxSkyClear.Play();
			}
		}					
		
		// Only level -1's board clear goes on spawning, its Create waiting while destroyAllCheck; a
		// finished level stays finished.
		if(Game.control.level < 0) levelFinished = false;
		// Positive levels advance the progress slider once per removed block; otherwise score is
		// added unless a board clear is running.
		if(Game.control.level > 0)
		{
			GameObject.Find("Progress").GetComponent<Slider>().value++;
		}
		else if(!Game.control.destroyAllCheck)
		{
			scoreCtrl.GetComponent<ScoreControll>().AddVictoriousScore(1);
		}
		// Removes by index and destroys the object afterwards; a bad index is logged instead of
		// thrown.
		try
		{
			GameObject tempBlock = column[tCol][tRow];
			column[tCol].RemoveAt(tRow);
			Destroy(tempBlock);
		}
		catch
		{
			Debug.Log("ERROR: BlockCreator_DestroyBlock");
		}

		// drop is set again so the remaining blocks rerun their landing and contact check after
		// shifting down.
		for(int currRow = 0; currRow < column[tCol].Count ; currRow++)
		{
			column[tCol][currRow].GetComponent<BlockControll>().idRow = currRow;
			column[tCol][currRow].GetComponent<BlockControll>().drop = true;
		}	
	}
}
