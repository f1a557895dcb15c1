/*
 * Checks one side of this tile's block for a matching neighbour and acts on it. Side tAng 0 looks
 * up (row idR+1) at that block's tile[2], 1 left (column idC-1) at tile[3], 2 down (row idR-1) at
 * tile[0], and 3 right (column idC+1) at tile[1]; the neighbour must be a tiled block of the same
 * color. In the Tutorial scene the grid comes from TutorialBlockCreator and any match is
 * destroyed; elsewhere it comes from BlockCreator, a type 8 neighbour loses shield instead, and a
 * destroy also calls ComboGod. Returns 0 for no effect, 1 for a destroy, 2 for a shield hit.
 */
using UnityEngine;

public class TileDetector : MonoBehaviour 
{
	/// <summary>
	/// 0 to colorMax-1 for normal colors, 6 for broken; set by TileCreator when the tile is made.
	/// </summary>
	public int tileColor;

    /// <summary>
    /// idC and idR are the grid cell of the block owning this tile and tAng the side 0 to 3 it
    /// faces; each call tests only that one side.
    /// </summary>
    public int CheckContact(int idC, int idR, int tAng)
    {
        // Broken tiles never match and return before any grid look-up.
        if (tileColor == 6) return 0; // broken

        // Both creators are fetched from the same object on every call; the scene name alone
        // decides which one is read.
        BlockCreator creatorCtrl = GameObject.Find("Creator").GetComponent<BlockCreator>();
        TutorialBlockCreator tutCreatorCtrl = GameObject.Find("Creator").GetComponent<TutorialBlockCreator>();

        if (Application.loadedLevelName == "Tutorial")
        {
            if (tAng == 0)
            {
                // The column list must reach index idR+1 before it is read.
                if (tutCreatorCtrl.column[idC].Count > (idR + 1))
                {
                    // List position alone is not enough: the block's y must round to the expected
                    // row, so y 3.4 counts for row 3 but 3.6 rounds to 4 and is skipped.
                    if (Mathf.RoundToInt(tutCreatorCtrl.column[idC][idR + 1].transform.position.y) == idR + 1)
                    {
                        if (tutCreatorCtrl.column[idC][idR + 1].GetComponent<BlockControll>().IsTiledBlock())
                        {
                            // The upper block's tile[2] is the side facing back down toward this
                            // tile.
                            if (tutCreatorCtrl.column[idC][idR + 1].GetComponent<TileCreator>().tile[2].GetComponent<TileDetector>().tileColor == tileColor)
                            {
                                // In the tutorial every match destroys the neighbour, with no
                                // shield or combo handling.
                                tutCreatorCtrl.column[idC][idR + 1].GetComponent<BlockControll>().DestroySelf();
                                return 1;
                            }
                        }
                    }
                }
            }
            if (tAng == 1)
            {
                if (idC > 0 && tutCreatorCtrl.column[idC - 1].Count > idR)
                {
                    if (Mathf.RoundToInt(tutCreatorCtrl.column[idC - 1][idR].transform.position.y) == idR)
                    {
                        if (tutCreatorCtrl.column[idC - 1][idR].GetComponent<BlockControll>().IsTiledBlock())
                        {
                            if (tutCreatorCtrl.column[idC - 1][idR].GetComponent<TileCreator>().tile[3].GetComponent<TileDetector>().tileColor == tileColor)
                            {
                                tutCreatorCtrl.column[idC - 1][idR].GetComponent<BlockControll>().DestroySelf();
                                return 1;
                            }
                        }
                    }
                }
            }
            if (tAng == 2)
            {
                // Downward has no Count or height check: with idR > 0 the column must already hold
                // entry idR-1.
                if (idR > 0)
                {
                    if (tutCreatorCtrl.column[idC][idR - 1].GetComponent<BlockControll>().IsTiledBlock())
                    {
                        if (tutCreatorCtrl.column[idC][idR - 1].GetComponent<TileCreator>().tile[0].GetComponent<TileDetector>().tileColor == tileColor)
                        {
                            tutCreatorCtrl.column[idC][idR - 1].GetComponent<BlockControll>().DestroySelf();
                            return 1;
                        }
                    }
                }
            }
            if (tAng == 3)
            {
                // The right side is bounded by the grid width xField as well as the column height.
                if (idC < Game.control.xField - 1 && tutCreatorCtrl.column[(idC + 1)].Count > idR)
                {
                    if (Mathf.RoundToInt(tutCreatorCtrl.column[idC + 1][idR].transform.position.y) == idR)
                    {
                        if (tutCreatorCtrl.column[idC + 1][idR].GetComponent<BlockControll>().IsTiledBlock())
                        {
                            if (tutCreatorCtrl.column[idC + 1][idR].GetComponent<TileCreator>().tile[1].GetComponent<TileDetector>().tileColor == tileColor)
                            {
                                tutCreatorCtrl.column[idC + 1][idR].GetComponent<BlockControll>().DestroySelf();
                                return 1;
                            }
                        }
                    }
                }
            }
            // No match on the requested side, including a tAng outside 0 to 3.
            return 0;
        }
        
        else
        {
            if (tAng == 0)
            {
                if (creatorCtrl.column[idC].Count > (idR + 1))
                {
                    if (Mathf.RoundToInt(creatorCtrl.column[idC][idR + 1].transform.position.y) == idR + 1)
                    {
                        if (creatorCtrl.column[idC][idR + 1].GetComponent<BlockControll>().IsTiledBlock())
                        {
                            if (creatorCtrl.column[idC][idR + 1].GetComponent<TileCreator>().tile[2].GetComponent<TileDetector>().tileColor == tileColor)
                            {
                                // A type 8 neighbour takes shield damage instead of being
                                // destroyed.
                                if (creatorCtrl.column[idC][idR + 1].GetComponent<BlockControll>().type == 8)
                                {
                                    // Damage is 6/(6-addShield) - 0.1: addShield 0 removes 0.9,
                                    // addShield 3 removes 1.9.
                                    creatorCtrl.column[idC][idR + 1].GetComponent<BlockControll>().shield -= (6.0f / (6.0f - Game.control.addShield)) - 0.1f;
                                    // At zero or below it becomes type 1, so the next match
                                    // destroys it; this hit still returns 2.
                                    if (creatorCtrl.column[idC][idR + 1].GetComponent<BlockControll>().shield <= 0) creatorCtrl.column[idC][idR + 1].GetComponent<BlockControll>().type = 1;
                                    // BreakeShield runs on every hit, including the one that
                                    // empties the shield.
                                    creatorCtrl.column[idC][idR + 1].GetComponent<ShieldCreator>().BreakeShield();                             
                                }
                                else
                                {
                                    // Only a destroy counts toward ComboGod, called before
                                    // DestroySelf; Arcade.arcade must exist in every non-tutorial
                                    // scene that reaches here.
                                    Arcade.arcade.ComboGod(true);
                                    creatorCtrl.column[idC][idR + 1].GetComponent<BlockControll>().DestroySelf();
                                    return 1;
                                }
                                // A shield hit reports 2 without calling ComboGod.
                                return 2;
                            }
                        }
                    }
                }
            }
            if (tAng == 1)
            {
                if (idC > 0 && creatorCtrl.column[idC - 1].Count > idR)
                {
                    // Same rounded-height check as upward, against row idR in the left column.
                    if (Mathf.RoundToInt(creatorCtrl.column[idC - 1][idR].transform.position.y) == idR)
                    {
                        if (creatorCtrl.column[idC - 1][idR].GetComponent<BlockControll>().IsTiledBlock())
                        {
                            if (creatorCtrl.column[idC - 1][idR].GetComponent<TileCreator>().tile[3].GetComponent<TileDetector>().tileColor == tileColor)
                            {
                                if (creatorCtrl.column[idC - 1][idR].GetComponent<BlockControll>().type == 8)
                                {
                                    creatorCtrl.column[idC - 1][idR].GetComponent<BlockControll>().shield -= (6.0f / (6.0f - Game.control.addShield)) - 0.1f;
                                    if (creatorCtrl.column[idC - 1][idR].GetComponent<BlockControll>().shield <= 0) creatorCtrl.column[idC - 1][idR].GetComponent<BlockControll>().type = 1;
                                    creatorCtrl.column[idC - 1][idR].GetComponent<ShieldCreator>().BreakeShield();
                                }
                                else
                                {
                                    Arcade.arcade.ComboGod(true);
                                    creatorCtrl.column[idC - 1][idR].GetComponent<BlockControll>().DestroySelf();
                                    return 1;
                                }
                                return 2;
                            }
                        }
                    }
                }
            }
            // Downward again skips the Count and height checks, unlike the other three sides.
            if (tAng == 2)
            {
                if (idR > 0)
                {
                    if (creatorCtrl.column[idC][idR - 1].GetComponent<BlockControll>().IsTiledBlock())
                    {
                        if (creatorCtrl.column[idC][idR - 1].GetComponent<TileCreator>().tile[0].GetComponent<TileDetector>().tileColor == tileColor)
                        {
                            if (creatorCtrl.column[idC][idR - 1].GetComponent<BlockControll>().type == 8)
                            {
                                creatorCtrl.column[idC][idR - 1].GetComponent<BlockControll>().shield -= (6.0f / (6.0f - Game.control.addShield)) - 0.1f;
                                if (creatorCtrl.column[idC][idR - 1].GetComponent<BlockControll>().shield <= 0) creatorCtrl.column[idC][idR - 1].GetComponent<BlockControll>().type = 1;
                                creatorCtrl.column[idC][idR - 1].GetComponent<ShieldCreator>().BreakeShield();
                            }
                            else
                            {
                                Arcade.arcade.ComboGod(true);
                                creatorCtrl.column[idC][idR - 1].GetComponent<BlockControll>().DestroySelf();
                                return 1;
                            }
                            return 2;
                        }
                    }
                }
            }
            if (tAng == 3)
            {
                // The right side mirrors the left: width bound, column height and rounded height
                // must all pass.
                if (idC < Game.control.xField - 1 && creatorCtrl.column[(idC + 1)].Count > idR)
                {
                    if (Mathf.RoundToInt(creatorCtrl.column[idC + 1][idR].transform.position.y) == idR)
                    {
                        if (creatorCtrl.column[idC + 1][idR].GetComponent<BlockControll>().IsTiledBlock())
                        {
                            if (creatorCtrl.column[idC + 1][idR].GetComponent<TileCreator>().tile[1].GetComponent<TileDetector>().tileColor == tileColor)
                            {
                                if (creatorCtrl.column[idC + 1][idR].GetComponent<BlockControll>().type == 8)
                                {
                                    creatorCtrl.column[idC + 1][idR].GetComponent<BlockControll>().shield -= (6.0f / (6.0f - Game.control.addShield)) - 0.1f;
                                    if (creatorCtrl.column[idC + 1][idR].GetComponent<BlockControll>().shield <= 0) creatorCtrl.column[idC + 1][idR].GetComponent<BlockControll>().type = 1;
                                    creatorCtrl.column[idC + 1][idR].GetComponent<ShieldCreator>().BreakeShield();
                                }
                                else
                                {
                                    Arcade.arcade.ComboGod(true);
                                    creatorCtrl.column[idC + 1][idR].GetComponent<BlockControll>().DestroySelf();
                                    return 1;
                                }
                                return 2;
                            }
                        }
                    }
                }
            }
            return 0;
        }
    }
}
