/*
 * Controls one falling block in the five-column stack. On first landing it picks its kind and
 * builds the matching visuals through the block's creator components. Once a tiled block settles,
 * it checks its four tiles against the neighbours and then either scores and removes itself or,
 * for kind 8, wears down its shield. The Rigidbody2D sleep state drives the moving flag, which
 * gates both the settle check in FixedUpdate and the energy drain in Update. Removal always goes
 * through DestroySelf, which asks the scene's creator to renumber its column lists and drop this
 * block's entry.
 */
using UnityEngine;

public class BlockControll : MonoBehaviour
{
	/// <summary>
	/// Column index and position inside the creator's column list; the creator renumbers idRow
	/// after removals so it always matches the list index.
	/// </summary>
	public int idCol;
	public int idRow;
	/// <summary>
	/// Zero means the kind is not chosen yet; it is assigned on first landing. Kinds 1, 2 and 8
	/// carry tiles, and 1 and 8 also count as rotary.
	/// </summary>
	public int type;
	
	public AudioClip sfxCollision;
	public ParticleSystem dropParticle;
	/// <summary>
	/// Set to 0 for kinds 1 and 2 and to 6 for the others on landing; for kind 8 each matching
	/// contact check lowers it.
	/// </summary>
	public float shield;
	/// <summary>
	/// True while a resting block sits at rounded height 5; in Arcade each flip adds or withdraws
	/// exactly one alarm, so the alarm count stays balanced.
	/// </summary>
	public bool killer;
	/// <summary>
	/// True until the block has landed and run its contact check; the creator sets it again on
	/// blocks left in a column after a removal, so they re-settle.
	/// </summary>
	public bool drop = true;
	GameObject energy;
	/// <summary>
	/// Whether the Rigidbody2D was awake on the previous physics step.
	/// </summary>
	bool moving;
	
	
	void Start()
	{
		energy = GameObject.Find ("Energy");
	}
	
	void FixedUpdate()
	{
	
		// Marks the start of a fall, so the sleep test below fires once per fall instead of every
		// step.
		if(!gameObject.GetComponent<Rigidbody2D>().IsSleeping() && !moving)
		{
			moving = true;
		}			
		
		if(gameObject.GetComponent<Rigidbody2D>().IsSleeping() && moving)
		{
			moving = false;			
			// Blocks that already cleared drop on collision skip this, so the contact check runs
			// once per landing.
			if(drop)
			{
				drop = false;
				if(IsTiledBlock())
					CheckContact(0);
			}
		}		
		
	}
	
	void Update()
	{			
		
		if(!moving)
		{
			// A resting block at rounded height 5 drains 3 energy per second for as long as it
			// stays there.
			if(Mathf.Round(transform.position.y) == 5f)
			{
				energy.GetComponent<EnergyBar>().DecEnergy(3f * Time.deltaTime);
				// Only the first frame at that height raises the Arcade alarm.
				if(!killer)
				{
					killer = true;
					if(Application.loadedLevelName == "Arcade")
					{
						Arcade.arcade.AddAlarm(1);
					}
				}
			}
		}
		else
		{	
			// Once the block moves again, the alarm it raised is withdrawn.
			if(killer)
			{
				killer = false;
				if(Application.loadedLevelName == "Arcade")
				{
					Arcade.arcade.AddAlarm(-1);
				}
			}
		}
	}
	
    void OnCollisionEnter2D(Collision2D localColl) 
	{
	
		if(drop)
		{			
			// Another block counts as a landing surface only when it lies lower than this one, so
			// side or top hits are ignored; the "flor" tag always counts.
			if((localColl.gameObject.tag == "block" && localColl.transform.position.y < transform.position.y) || localColl.gameObject.tag == "flor")
			{
				GetComponent<AudioSource>().PlayOneShot(sfxCollision);
				// Kind 0 means this is the first landing, so the drop particle stops and a kind is
				// rolled.
				if(type == 0)
				{
					if(dropParticle != null)
					{
						dropParticle.Stop();
					}				
					type = GetBlockType();
					if(Application.loadedLevelName == "Arcade")
					{
						// Each typed block raises the creator's count, and DestroyBlock lowers it
						// again; hitting zero awards the clear bonus.
						Arcade.arcade.creator.GetComponent<BlockCreator>().tempTheCleaner++;	
					}
												
					switch(type)
					{																	
						case 1: 							
							// On levels below 9, landing a plain tile block in an early wave
							// advances that level's tutorial animation.
							if(Game.control.level < 9)
							{ 								
								
								if(Game.control.level == 1 && Arcade.arcade.creator.GetComponent<BlockCreator>().vaveCount == 1)
								{
									Arcade.arcade.tutorial1.GetComponent<SpriteSheetState>().SetAnimationState(1);
								}
								
								if(Game.control.level == 2 && Arcade.arcade.tutorial2.GetComponent<Animator>().GetInteger("status") == 0 && Arcade.arcade.creator.GetComponent<BlockCreator>().vaveCount < 4)
								{
									Arcade.arcade.tutorial2.GetComponent<SpriteSheetState>().SetAnimationState(1);
								}
		
								if(Game.control.level == 3 && Arcade.arcade.tutorial3.GetComponent<Animator>().GetInteger("status") == 0 && Arcade.arcade.creator.GetComponent<BlockCreator>().vaveCount < 4)
								{
									Arcade.arcade.tutorial3.GetComponent<SpriteSheetState>().SetAnimationState(1);
								}	

								if(Game.control.level == 4 && Arcade.arcade.tutorial4.GetComponent<Animator>().GetInteger("status") == 0 && Arcade.arcade.creator.GetComponent<BlockCreator>().vaveCount < 4)
								{
									Arcade.arcade.tutorial4.GetComponent<SpriteSheetState>().SetAnimationState(1);
								}	

								if(Game.control.level == 6 && Arcade.arcade.tutorial6.GetComponent<Animator>().GetInteger("status") == 0 && Arcade.arcade.creator.GetComponent<BlockCreator>().vaveCount < 4)
								{
									Arcade.arcade.tutorial6.GetComponent<SpriteSheetState>().SetAnimationState(1);
								}

							}
							GetComponent<TileCreator>().Create(idCol,idRow);
							shield = 0;							
							break;
						
						case 2: 
							GetComponent<TileCreator>().Create(idCol,idRow);
							GetComponent<FixedCreator>().Create();							
							shield = 0;
							break;
											
						case 3: 
							GetComponent<IceCreator>().Create();
							shield = 6;
							break;
						
						case 4: 
							GetComponent<StoneCreator>().Create();
							shield = 6;
							break;
							
						case 5: 
							GetComponent<NetCreator>().Create();
							shield = 6;
							break;
						
						case 6: 
							GetComponent<MetalCreator>().Create();
							shield = 6;
							break;
							
						case 7: 
							GetComponent<BubbleCreator>().Create();
							shield = 6;
							break;
							
						case 8: 
							GetComponent<TileCreator>().Create(idCol,idRow);
							GetComponent<ShieldCreator>().Create();
							shield = 6;
							break;
							
						
					}				
				}
				// Landing at a height equal to the row index counts as settled, so the contact
				// check runs now instead of waiting for physics sleep, e.g. row 2 resting near y =
				// 2.
				if(Mathf.RoundToInt(transform.position.y) == idRow)
				{			
					drop = false;
					if(IsTiledBlock())
						CheckContact(0);
				}
			}
		}
    }
	
	/// <summary>
	/// Rebuilds the visuals for a saved block without rolling a kind; the caller has already set
	/// type and shield. For kinds 3, 4, 6 and 8 the Break call follows Create.
	/// </summary>
	public void CreateSavedTile(DefBlock tBlock)
	{
		if(dropParticle != null)
		{
			dropParticle.Stop();
		}		

		switch(tBlock.type)
		{
			case 1: 
					GetComponent<TileCreator>().ReCreate(tBlock.tile);						
					break;
			
			case 2: 
					GetComponent<TileCreator>().ReCreate(tBlock.tile);
					GetComponent<FixedCreator>().Create();
					break;
					
			case 3: 
					GetComponent<IceCreator>().Create();
					GetComponent<IceCreator>().BreakeIce();
					break;
					
			case 4: 
					GetComponent<StoneCreator>().Create();
					GetComponent<StoneCreator>().BreakeStone();
					break;
					
			case 5: 
					GetComponent<NetCreator>().Create();					
					break;
					
			case 6: 
					GetComponent<MetalCreator>().Create();
					GetComponent<MetalCreator>().BreakMetal();
					break;
					
			case 7: 
					GetComponent<BubbleCreator>().Create();
					break;		
					
			case 8: 
					GetComponent<TileCreator>().ReCreate(tBlock.tile);
					GetComponent<ShieldCreator>().Create();
					GetComponent<ShieldCreator>().BreakeShield();
					break;								
		}	
	}
	
	/// <summary>
	/// These are the kinds that CheckContact and DestroySelf treat as carrying tiles.
	/// </summary>
	public bool IsTiledBlock()
	{
		if(type == 1 || type == 2 || type == 8)
			return true;
		else
			return false;
	}
	
	/// <summary>
	/// Kind 2 carries tiles but is not rotary.
	/// </summary>
	public bool IsRotaryBlock()
	{
		if(type == 1 || type == 8)
			return true;
		else
			return false;
	}
	
	/// <summary>
	/// Sums the four tile detector results. chType only matters when nothing matched: a value of 1
	/// applies the energy penalty and the tutorial and perfect-play resets, while the landing paths
	/// pass 0.
	/// </summary>
	public void CheckContact(int chType)
	{
		TileCreator myTiles = transform.GetComponent<TileCreator>();
		int count = 0;
		int result = 0;					
		
		// Tiles are queried in order 0, 1, 3, 2, and each detector receives this block's column,
		// row and tile index.
		result = myTiles.tile[0].GetComponent<TileDetector>().CheckContact(idCol,idRow,0);
		// For kind 8, a detector result of 2 counts as a single match and recolours that tile.
		if(result == 2 && type == 8)
		{
			result = 1;
			myTiles.ChangeTileColor(0);
		}	
		count += result;
		
		result = myTiles.tile[1].GetComponent<TileDetector>().CheckContact(idCol,idRow,1);
		if(result == 2 && type == 8)
		{
			result = 1;
			myTiles.ChangeTileColor(1);
		}	
		count += result;		
		
		result = myTiles.tile[3].GetComponent<TileDetector>().CheckContact(idCol,idRow,3);
		if(result == 2 && type == 8)
		{
			result = 1;
			myTiles.ChangeTileColor(3);	
		}		
		count += result;
		
		result = myTiles.tile[2].GetComponent<TileDetector>().CheckContact(idCol,idRow,2);
		if(result == 2 && type == 8)
		{
			result = 1;
			myTiles.ChangeTileColor(2);	
		}			
		count += result;
		
		if(count > 0)
		{			
			if(Application.loadedLevelName == "Tutorial") 
			{
				TutorialBlockCreator myCreator = GameObject.Find("Creator").GetComponent<TutorialBlockCreator>();
				if(myCreator.mainStatus == 4)
				{
					myCreator.popUpStatus = 3;
				}
			}
			
			// Score grows fourfold per matched tile: 1 gives 50, 2 gives 200, 3 gives 800 and 4
			// gives 3200.
			int addScore = Mathf.RoundToInt(Mathf.Pow(4,count-1)) * 50;	
			if(Application.loadedLevelName == "Arcade")
			{
				GameObject.Find("Score").GetComponent<ScoreControll>().AddScore(addScore);
			}
			
			if(type == 8)
			{
				// Each matching check removes 6/(6 - addShield): with addShield 0 that is 1 of 6,
				// and with addShield 3 it is 2, so three matching checks clear the shield.
				shield = shield - (6f / (6f - Game.control.addShield));
				if(shield <= 0)
				{
					// Reverting to plain kind 1 lets the next match destroy the block.
					type = 1;
				}
				GetComponent<ShieldCreator>().BreakeShield();
			}
			else
			{
				if(Application.loadedLevelName == "Arcade")
				{
					Arcade.arcade.ComboGod(true);
				}
				DestroySelf();
			}
		}
		else
		{
			if(chType == 1)
			{
				energy.GetComponent<EnergyBar>().DecEnergy(1);
				
				// On level 1's first wave a miss switches the tutorial; elsewhere only the first
				// miss shows the tutorial5 hint.
				if(Game.control.level == 1 && Arcade.arcade.creator.GetComponent<BlockCreator>().vaveCount == 1)
				{
					Game.control.maxBlock = 2;
					Arcade.arcade.tutorial1.GetComponent<SpriteSheetState>().SetAnimationState(5);
				}	
				else if(!Game.control.wrongTurn)
				{
					Game.control.wrongTurn = true;
					Arcade.arcade.tutorial5.GetComponent<Animator>().SetInteger("status",1);
				}
				
				// A miss clears currentPerson and resets perfectPerson unless it has already
				// reached 3.
				Game.control.currentPerson = false;
				if(Game.control.perfectPerson < 3)
				{
					Game.control.perfectPerson = 0;
				}
				
			}
		}
	}	

	/// <summary>
	/// The Tutorial scene always gets kind 1. Levels below 5 count calls in tutProgress: levels 2
	/// to 4 return a special kind on the second call and 1 otherwise, until the fourth call.
	/// </summary>
	public int GetBlockType()
	{
		if(Application.loadedLevelName == "Tutorial")
		{
			return 1;
		}
		else
		{
			if(Game.control.level < 5)
			{
				Arcade.arcade.tutProgress++;
				int blockType = 1;			
				if(Game.control.level == 2 && Arcade.arcade.tutProgress < 4)
				{
					if(Arcade.arcade.tutProgress == 2)
					{
						blockType = 2;
					}
				
					return blockType;
				}
				else if(Game.control.level == 3 && Arcade.arcade.tutProgress < 4)
				{
					if(Arcade.arcade.tutProgress == 2)
					{
						blockType = 4;
					}						
						
					return blockType;
				}	
				else if(Game.control.level == 4 && Arcade.arcade.tutProgress < 4)
				{
					if(Arcade.arcade.tutProgress == 2)
					{
						blockType = 3;
					}						
						
					return blockType;
				}
			}
			
			// Weighted draw over creationData from index 4, where weight i gives kind i+1. For
			// example, weights 5, 3, 2 with a total of 10 and a draw of 6 give cumulative sums 5
			// and then 8, so kind 2 is returned.
			int totalRand = Arcade.arcade.totalRand;
			int blockRand = 0;
			int newRand = Random.Range(0,totalRand);
			
			for(int i = 0;newRand >= blockRand;i++)
			{
				blockRand += Arcade.arcade.creationData[i+4];  
				if(newRand < blockRand) 
				{
					return i + 1;
				}			
			}		
			return 0;			
		}
	}
	
	/// <summary>
	/// Renumbers rows first, then removes this block's entry (idCol, idRow) through the creator
	/// matching the scene.
	/// </summary>
	public void DestroySelf()
	{		
		GameObject creator = GameObject.Find("Creator");
		
		if(Application.loadedLevelName == "Tutorial")
		{
			creator.GetComponent<TutorialBlockCreator>().SortBlock();
		}
		else
		{
			creator.GetComponent<BlockCreator>().SortBlock();
		}
		
		// Tiled blocks end their tile particles; in Arcade, removing a non-tiled block ends the
		// combo.
		if(IsTiledBlock())
		{	
			GetComponent<TileCreator>().DestroyParticle();						
		}
		else
		{
			if(Application.loadedLevelName == "Arcade")
			{
				Arcade.arcade.ComboGod(false);
			}
		}
		
		if(Application.loadedLevelName == "Tutorial")
		{
			creator.GetComponent<TutorialBlockCreator>().DestroyBlock(idCol,idRow);
		}
		else
		{
			creator.GetComponent<BlockCreator>().DestroyBlock(idCol,idRow);
		}

	}
}
