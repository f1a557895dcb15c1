/*
 * Turns presses and drags on one block into actions and animates the block's Roto child. A press
 * on a rotary block enters phase 1, where dragging tilts Roto and passing 60 degrees commits a
 * 180-degree flip in phase 2; otherwise type 3 drains shield while held, type 4 loses shield per
 * tap and type 5 calls NetCreator.ActivateNet. After every completed flip Roto returns to rest and
 * TileCreator.ArangeTile reorders the tiles, so the visible sides and the tile array agree.
 * ActivateRotation starts phases 3 to 10, an endless automatic flip loop that StopRotation ends.
 */
using UnityEngine;

public class TouchControll : MonoBehaviour
{
    private GameObject mainBlock;
    public GameObject rotoObject;

    /// <summary>
    /// 0 rest, 1 pressed and dragging, 2 finishing a committed flip, 3 to 10 the automatic loop,
    /// where odd phases flip and even ones pause.
    /// </summary>
    public int rotationPhase;
    public Vector2 startPosition;
    private GameObject creator;

    public AudioClip click;
    public AudioClip rotate;
    public AudioClip spider;

    /// <summary>
    /// Shared scene sprites found by name; a tap shows one at full alpha and release or destroy
    /// hides it.
    /// </summary>
    private SpriteRenderer tapStoneSprite;
    private SpriteRenderer tapIceSprite;
    private bool tapStoneFlag = false;

    private Vector3 rotObjBasePosition = new Vector3(0, 0, -1);
    /// <summary>
    /// Offset toward the camera, recomputed on each rotary press and added to the rest position in
    /// phase 1.
    /// </summary>
    private Vector3 rotObjCorrection = new Vector3(0, 0, -1);

	public bool hotTouch;
	private float hotTimer;

	/// <summary>
	/// x and y form the flip axis (x, y, 0); raw during a drag, rounded to -1, 0 or 1 once a flip
	/// commits.
	/// </summary>
	public float y;
	/// <summary>
	/// Degrees while flipping, but a plain timer during the pause phases.
	/// </summary>
	private float angle;
	public float x = 1;

    private void Start()
    {
        // TapIceSprite, TapStoneSprite and Creator must exist in the scene when Start runs.
        mainBlock = transform.parent.gameObject;
        tapIceSprite = GameObject.Find("TapIceSprite").GetComponent<SpriteRenderer>();
        tapStoneSprite = GameObject.Find("TapStoneSprite").GetComponent<SpriteRenderer>();
	creator = GameObject.Find ("Creator");
    }

    public void ActivateRotation()
    {
        // The automatic loop begins two seconds later, in DelayActivation.
        Invoke("DelayActivation", 2.0f);
    }

    private void DelayActivation()
    {
        angle = 0;
        rotationPhase = 3;
        x = 1;
        y = 0;
    }

    public void StopRotation()
    {
        // Forces the current flip to its end, then resets Roto and reorders tiles as for axis
        // (1,0) whatever axis was in use; phase 0 also ends the automatic loop.
        angle = 180;
        rotoObject.transform.rotation = Quaternion.AngleAxis(angle, new Vector3(x, y, 0));

        if (angle >= 180 )
        {
            rotationPhase = 0;

            // An angle of 0 gives the identity rotation whatever the axis.
            rotoObject.transform.rotation = Quaternion.AngleAxis(0, Vector3.zero);
            rotoObject.transform.localPosition = rotObjBasePosition;

            gameObject.transform.parent.GetComponent<TileCreator>().ArangeTile(1, 0);
            angle = 0;
        }
    }

    private void Update()
    {
        if (rotationPhase == 0) rotoObject.transform.localPosition = rotObjBasePosition;
        else if (rotationPhase == 1) rotoObject.transform.localPosition = rotObjBasePosition + rotObjCorrection;

        if (rotationPhase == 2)
        { 
            // 600 degrees per second capped at 180; a flip committed at 60 degrees finishes in 0.2
            // s.
            angle = Mathf.Min (180, angle + Time.deltaTime * 600);
			rotoObject.transform.rotation = Quaternion.AngleAxis(angle, new Vector3(x, y, 0));

            // approach falls from 0.8 at a 60-degree commit to 0 at 180 (105 gives 0.5), easing
            // Roto back from the camera offset.
            float approach = ((angle - 180) / 150) * -1;
            rotoObject.transform.localPosition = rotObjBasePosition + (rotObjCorrection * approach);

            if (angle >= 180)
            {
                Game.control.SwitchSprite(0);
                if (Application.loadedLevelName == "Arcade") Arcade.arcade.ComboGod(false);

                rotationPhase = 0;

                rotoObject.transform.rotation = Quaternion.AngleAxis(0, Vector3.zero);
                rotoObject.transform.localPosition = rotObjBasePosition;

                // The tiles are reordered before CheckContact is called, so the array already
                // matches the new orientation.
                gameObject.transform.parent.GetComponent<TileCreator>().ArangeTile((int)x, (int)y);
                gameObject.transform.parent.GetComponent<BlockControll>().CheckContact(1);
            }
        }

        if (rotationPhase == 3)
        {
			// Automatic flips run at 300 degrees per second, 0.6 s each.
			angle = Mathf.Min (180, angle + (Time.deltaTime) * 300 );
			rotoObject.transform.rotation = Quaternion.AngleAxis(angle, new Vector3(x, y, 0));

            if (angle >= 180)
            {
                rotationPhase = 4;

                rotoObject.transform.rotation = Quaternion.AngleAxis(0, Vector3.zero);
                rotoObject.transform.localPosition = rotObjBasePosition;
				
                gameObject.transform.parent.GetComponent<TileCreator>().ArangeTile((int)x, (int)y);

                angle = 0;
                // Next axis (1,1); the loop goes (1,0), (1,1), (0,1), (-1,1) and repeats.
                y = 1;
            }
        }

        if (rotationPhase == 4)
        {
            // angle gains 2 per second here, so each pause lasts about 0.5 s.
            angle += Time.deltaTime * 2;

            if ( angle > 1 ) 
            {
                angle = 0;
                rotationPhase = 5;
            }
        }

        if (rotationPhase == 5)
        {
			angle = Mathf.Min (180, angle + (Time.deltaTime)* 300 );
			rotoObject.transform.rotation = Quaternion.AngleAxis(angle, new Vector3(x, y, 0));

            if (angle >= 180)
            {
                rotationPhase = 6;

                rotoObject.transform.rotation = Quaternion.AngleAxis(0, Vector3.zero);
                rotoObject.transform.localPosition = rotObjBasePosition;

                gameObject.transform.parent.GetComponent<TileCreator>().ArangeTile((int)x, (int)y);

                angle = 0;
                x = 0;
            }
        }

        if (rotationPhase == 6)
        {
            angle += Time.deltaTime * 2;

            if (angle > 1)
            {
                angle = 0;
                rotationPhase = 7;
            }
        }

        if (rotationPhase == 7)
        {
			angle = Mathf.Min (180, angle + (Time.deltaTime) * 300 );
			rotoObject.transform.rotation = Quaternion.AngleAxis(angle, new Vector3(x, y, 0));

            if (angle >= 180)
            {
                rotationPhase = 8;

                rotoObject.transform.rotation = Quaternion.AngleAxis(0, Vector3.zero);
                rotoObject.transform.localPosition = rotObjBasePosition;

                gameObject.transform.parent.GetComponent<TileCreator>().ArangeTile((int)x, (int)y);

                angle = 0;
                x = -1;
            }
        }

        if (rotationPhase == 8)
        {
            angle += Time.deltaTime * 2;

            if ( angle > 1 )
            {
                angle = 0;
                rotationPhase = 9;
            }
        }

        if (rotationPhase == 9)
        {
			angle = Mathf.Min (180, angle + (Time.deltaTime) * 300 );
			rotoObject.transform.rotation = Quaternion.AngleAxis(angle, new Vector3(x, y, 0));

            if (angle >= 180)
            {
                rotationPhase = 10;

                rotoObject.transform.rotation = Quaternion.AngleAxis(0, Vector3.zero);
                rotoObject.transform.localPosition = rotObjBasePosition;

                gameObject.transform.parent.GetComponent<TileCreator>().ArangeTile((int)x, (int)y);

                angle = 0;
                x = 1;
                y = 0;
            }
        }

        if (rotationPhase == 10)
        {
            angle += Time.deltaTime * 2;

            if (angle > 1)
            {
                angle = 0;
                // The loop never ends on its own; StopRotation sets phase 0.
                rotationPhase = 3;
            }
        }

		if (hotTouch)
		{
            hotTimer += Time.deltaTime;
            // Shield drains at 6/(3 - 0.5*addHot) per second, 2 at addHot 0 and 3 at addHot 2;
            // reaching zero destroys the block.
            mainBlock.GetComponent<BlockControll>().shield -= Time.deltaTime * ((3.0f / (3.0f - (Game.control.addHot * 0.5f))) * 2);

            if (mainBlock.GetComponent<BlockControll>().shield <= 0) mainBlock.GetComponent<BlockControll>().DestroySelf();
		}
    }

    private void OnMouseDrag()
    {
        // Only the press that set phase 1 drives a drag, and not while paused.
        if (rotationPhase == 1 && !Game.control.pause)
        {
            Vector2 currentPos = Input.mousePosition;

            // Tilt scales with drag length over screen height: 100 px on a 1080 px screen gives
            // about 65 degrees.
            angle = (currentPos - startPosition).magnitude * 700 / Screen.height;

            Vector2 dragDirection = currentPos - startPosition;
            dragDirection.Normalize();
            // The axis is the drag direction turned 90 degrees, so the block tips toward the
            // finger; dragging up gives axis (1,0).
            x = dragDirection.y;
            y = dragDirection.x * (-1);
            rotoObject.transform.rotation = Quaternion.AngleAxis(angle, new Vector3(x, y, 0));

            if (angle > 60)
            {
                int blockRow = Mathf.RoundToInt (gameObject.transform.position.y);
            // currentRow -2 means no row yet: the first commit records its row, a commit in the
            // same row keeps it, and any other sets -1.
            if( Game.control.currentRow == -2 || Game.control.currentRow == blockRow)   
            {
                Game.control.currentRow = blockRow;
            } else 
            {
                Game.control.currentRow = -1;
            }

                GetComponent<AudioSource>().PlayOneShot(rotate);

                rotationPhase = 2;
                // A drag up-right, direction (0.71, 0.71), gives axis (0.71, -0.71), rounded to
                // (1,-1), which ArangeTile treats as a diagonal flip.
                x = Mathf.Round(x);
                y = Mathf.Round(y);
            }
        } 
    }

    private void OnMouseDown()
    {
        // On level 1 during the first wave, any touch moves the tutorial hint animation to state 3
        // if it is below that.
        if (Game.control.level == 1 && Arcade.arcade.creator.GetComponent<BlockCreator>().vaveCount == 1)
        {
            if (Arcade.arcade.tutorial1.GetComponent<Animator>().GetInteger("status") < 3)
            {
                Arcade.arcade.tutorial1.GetComponent<SpriteSheetState>().SetAnimationState(3);
            }  
        }

        if (!Game.control.pause)
        {
            // Every unpaused press plays a sound, the spider sound for type 5.
            if (mainBlock.GetComponent<BlockControll>().type == 5)
            {
                GetComponent<AudioSource>().PlayOneShot(spider);
            }
            else
            {
                GetComponent<AudioSource>().PlayOneShot(click);
            }

            if (mainBlock.GetComponent<BlockControll>().IsRotaryBlock())
            {
                Game.control.SwitchSprite(1);
                rotationPhase = 1;

                startPosition = Input.mousePosition;

                // The lift offset is 40% of the vector from the block to the camera.
                rotObjCorrection = new Vector3(
                    (Camera.main.transform.position.x - gameObject.transform.position.x) * 0.4f,
                    (Camera.main.transform.position.y - transform.position.y) * 0.4f,
                    (Camera.main.transform.position.z - transform.position.z) * 0.4f
                    );
            }
            else if (mainBlock.GetComponent<BlockControll>().type == 3)
            {
                Game.control.SwitchSprite(2);
                hotTouch = true;
                hotTimer = 0;
                tapIceSprite.color = new Color(1, 1, 1, 1);
                Arcade.arcade.PlaySfx("sfxIceBlock");
            }
            else if (mainBlock.GetComponent<BlockControll>().type == 4)
            {
                Game.control.SwitchSprite(3);
                // Each tap removes 3/(6-addHamer): 0.5 at addHamer 0, 1 at addHamer 3.
                mainBlock.GetComponent<BlockControll>().shield -= 3.0f / (6.0f - Game.control.addHamer);
                mainBlock.GetComponent<StoneCreator>().BreakeStone();
                tapStoneSprite.color = new Color(1, 1, 1, 1);
                tapStoneFlag = true;
            }
            else if (mainBlock.GetComponent<BlockControll>().type == 5)
            {
                mainBlock.GetComponent<NetCreator>().ActivateNet();
            }
        }
    }

    private void OnMouseUp()
    {
        Game.control.SwitchSprite(0);
        if (hotTouch)
        {
            hotTouch = false;
            // A hold under 0.6 s refunds what it drained at the same rate; 0.4 s at 2 per second
            // returns 0.8.
            if (hotTimer < 0.6f)
            {
                mainBlock.GetComponent<BlockControll>().shield += hotTimer * ((3.0f / (3.0f - (Game.control.addHot * 0.5f))) * 2);
            }

            tapIceSprite.color = new Color(1, 1, 1, 0);

        }
        // An uncommitted drag springs back; phases 2 and above keep running.
        if (rotationPhase < 2)
        {
            rotoObject.transform.rotation = Quaternion.AngleAxis(0, Vector3.zero);
            rotationPhase = 0;
        }
        if (tapStoneFlag) tapStoneSprite.color = new Color(1, 1, 1, 0);
    }

    private void OnMouseExit()
    {
        // Leaving the ice ends the hold as a release would.
        if (hotTouch) OnMouseUp();
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "bomb")
        {
            BlockControll controller = mainBlock.GetComponent<BlockControll>();
            int type = controller.type;
            // Bomb strength handed to the creators is addBomb minus one.
            int bomb = Game.control.addBomb - 1;

            switch (type)
            {
                // Types 1 and 2 are destroyed outright, 3, 4 and 8 go through their creator's
                // BombDestroy, and other types ignore bombs.
                case 1:
                    controller.DestroySelf();
                    break;
                case 2:
                    controller.DestroySelf();
                    break;
                case 3:
                    mainBlock.GetComponent<IceCreator>().BombDestroy(bomb);
                    break;
                case 4:
                    mainBlock.GetComponent<StoneCreator>().BombDestroy(bomb);
                    break;
                case 8:
                    mainBlock.GetComponent<ShieldCreator>().BombDestroy(bomb);
                    break;
            }
        }
    }

    private void OnDestroy()
    {
        Game.control.SwitchSprite(0);
        // Sprite cleanup and the alarm update happen only in the Arcade scene; the null checks
        // guard the sprite references.
        if (Application.loadedLevelName == "Arcade" && hotTouch && tapIceSprite != null)
        {
            tapIceSprite.color = new Color(1, 1, 1, 0);
        }
        if (Application.loadedLevelName == "Arcade" && tapStoneFlag && tapStoneSprite != null)
        {
            tapStoneSprite.color = new Color(1, 1, 1, 0);
        }

        // A block flagged killer lowers the alarm count by one when it is removed.
        if (Application.loadedLevelName == "Arcade" && transform.parent.GetComponent<BlockControll>().killer)
        {
            Arcade.arcade.AddAlarm(-1);
        }
    }
}
