/*
 * Builds and keeps the four colored tiles of one block as children of its Roto object, one per
 * side. Create picks colors: scripted for tutorial steps, otherwise random, steering the left,
 * lower and right tiles away from the facing color of a tiled neighbour in BlockCreator's grid and
 * sometimes replacing a tile with broken color 6. ChangeTileColor cycles one tile, ArangeTile
 * reorders the array after a flip so each index keeps naming its side, and DestroyParticle spawns
 * effects by color. Other code reads tile[i] and its TileDetector.tileColor, so the array must
 * stay in side order.
 */
using UnityEngine;
using System.Collections.Generic;

public class TileCreator : MonoBehaviour
{
    /// <summary>
    /// Index is the side each tile faces: 0 up, 1 left, 2 down, 3 right, matching the 90-degree
    /// steps and the particle offsets below.
    /// </summary>
    public GameObject[] tile = new GameObject[4];
    public GameObject[] tileList;
    public int colorMax = 4;
    public ParticleSystem[] tParticle;
    /// <summary>
    /// Zero means no broken tiles; a value n gives each tile a one-in-n chance of color 6.
    /// </summary>
    private int colorBroken;

    public void Create(int col, int row)
    {
        if (Application.loadedLevelName == "Tutorial")
        {
            colorMax = 4;
            colorBroken = 0;
        }
        else
        {
            colorMax = Arcade.arcade.creationData[0];
            colorBroken = Arcade.arcade.creationData[1];
        }

        BlockCreator creatorCtrl = GameObject.Find("Creator").GetComponent<BlockCreator>();

        // Levels 1 and 2 at tutorial steps 1 and 2 get scripted colors and skip the random path.
        if (Game.control.level == 1 || Game.control.level == 2)
        {
            if (Arcade.arcade.tutProgress == 1 || Arcade.arcade.tutProgress == 2)
            {
                if (Arcade.arcade.tutProgress == 1)
                {
                    for (int i=0; i<tile.Length; i++)
                    {
                        int color = i;

                        GameObject oneTile = Instantiate(tileList[color]);

                        oneTile.GetComponent<TileDetector>().tileColor = color;
                        oneTile.transform.parent = transform.FindChild("Roto");
                        oneTile.transform.localRotation = Quaternion.Euler(0, 0, 90 * i);
                        oneTile.transform.localPosition = new Vector3(0, 0, 0);
                        tile[i] = oneTile;
                    }
                }
                else
                {
                    for (int i=0; i<tile.Length; i++)
                    {
                        // Step 2 copies the block at column 1, row 0 shifted by one side: i=0
                        // takes its tile[1], i=3 wraps to its tile[0]; that block must already
                        // exist.
                        int next = i + 1;
                        if (next == 4) next = 0;

                        int color = creatorCtrl.column[1][0].GetComponent<TileCreator>().tile[next].GetComponent<TileDetector>().tileColor;
                        GameObject oneTile = Instantiate(tileList[color]);
                        oneTile.GetComponent<TileDetector>().tileColor = color;
                        oneTile.transform.parent = transform.FindChild("Roto");
                        oneTile.transform.localRotation = Quaternion.Euler(0, 0, 90 * i);
                        oneTile.transform.localPosition = new Vector3(0, 0, 0);
                        tile[i] = oneTile;
                    }
                }
                return;
            }
        }

        for (int i = 0; i < tile.Length; i++)
        {
            int color = Random.Range(0, colorMax);
            if (i == 1)
            {
                // Left neighbour only when a column to the left exists and holds a block at this
                // row; the new left tile then differs from that block's right tile.
                if ( col > 0 && creatorCtrl.column[col - 1].Count > row)
                {
                    if (creatorCtrl.column[col - 1][row].GetComponent<BlockControll>().IsTiledBlock())
                    {
                        color = RndExclude(colorMax, creatorCtrl.column[col - 1][row].GetComponent<TileCreator>().tile[3].GetComponent<TileDetector>().tileColor);
                    }    
                }
            }
            if (i == 2)
            {
                // No Count check here, so column[col] must already hold row entries.
                if (row > 0)
                {
                    if (creatorCtrl.column[col][row-1].GetComponent<BlockControll>().IsTiledBlock())
                    {
                        color = RndExclude(colorMax, creatorCtrl.column[col][row - 1].GetComponent<TileCreator>().tile[0].GetComponent<TileDetector>().tileColor);
                    }
                }
            }
            if (i == 3)
            {
                // Right neighbour is bounded by the grid width xField; the new right tile differs
                // from that block's left tile.
                if (col < Game.control.xField - 1 && creatorCtrl.column[col+1].Count > row)
                {
                    if (creatorCtrl.column[col+1][row].GetComponent<BlockControll>().IsTiledBlock())
                    {
                        color = RndExclude(colorMax, creatorCtrl.column[col+1][row].GetComponent<TileCreator>().tile[1].GetComponent<TileDetector>().tileColor);
                    }
                }
            }
            // Applied after the neighbour checks, so a broken tile can replace an excluded color;
            // colorBroken 5 gives a 1-in-5 chance per tile.
            if (colorBroken > 0)
            {
                if (Random.Range(0, colorBroken) == 0)
                {
                    color = 6;
                }
            }
            GameObject oneTile = Instantiate(tileList[color]);
            oneTile.GetComponent<TileDetector>().tileColor = color;
            // Parenting first makes the local values place the tile at Roto's centre, turned 90
            // degrees per index.
            oneTile.transform.parent = transform.FindChild("Roto");
            oneTile.transform.localRotation = Quaternion.Euler(0, 0, 90 * i);
            oneTile.transform.localPosition = new Vector3(0, 0, 0);
            tile[i] = oneTile; 
        }
    }

    /// <summary>
    /// Rebuilds all four tiles from the given colors in side order; reTile needs four valid
    /// tileList indices, and colorMax and neighbours are not consulted.
    /// </summary>
    public void ReCreate (int[] reTile)
    {
        for (int i = 0; i < tile.Length; i++)
        {
            GameObject oneTile = Instantiate(tileList[reTile[i]]);
            oneTile.GetComponent<TileDetector>().tileColor = reTile[i];
            oneTile.transform.parent = transform.FindChild("Roto");
            oneTile.transform.localRotation = Quaternion.Euler(0, 0, 90 * i);
            oneTile.transform.localPosition = new Vector3(0, 0, 0);
            tile[i] = oneTile;
        }
    }

    public void ChangeTileColor(int tileIndex)
    {
        int color = tile[tileIndex].GetComponent<TileDetector>().tileColor;

        Destroy(tile[tileIndex]);
        color++;
        // Cycles colors: with colorMax 4, color 3 wraps to 0; a broken 6 steps to 7 and also wraps
        // to 0.
        if (color == colorMax || color == 7) color = 0;

        GameObject oneTile = Instantiate(tileList[color]);
            oneTile.GetComponent<TileDetector>().tileColor = color;
            oneTile.transform.parent = transform.FindChild("Roto");
            oneTile.transform.localRotation = Quaternion.Euler(0, 0, 90 * tileIndex);
            oneTile.transform.localPosition = new Vector3(0, 0, 0);
        tile[tileIndex] = oneTile; 
    }

    /// <summary>
    /// Reorders tile after a 180-degree flip about axis (x, y, 0) so each index again names the
    /// side the tile now faces; (0,0) or any other values only reset the angles.
    /// </summary>
    public void ArangeTile (int x, int y)
    {
        GameObject oneTile;

        // An axis along y flips left and right, so 1 and 3 swap.
        if (y == 1 || y == -1)
        {
            if (x == 0)
            {
                oneTile = tile[1];
                tile[1] = tile[3];
                tile[3] = oneTile;
            }
        }
        // An axis along x flips up and down, so 0 and 2 swap.
        if (x == 1 || x == -1)
        {
            if (y == 0)
            {
                oneTile = tile[0];
                tile[0] = tile[2];
                tile[2] = oneTile;
            }
        }
        // Axis (1,1) or (-1,-1): up swaps with right, left with down.
        if (x == 1 && y == 1 || x == -1 && y == -1)
        {
            oneTile = tile[0];
            tile[0] = tile[3];
            tile[3] = oneTile;
            oneTile = tile[1];
            tile[1] = tile[2];
            tile[2] = oneTile;
        }
        else if (x == 1 && y == -1 || x == -1 && y == 1)
        {
            // Axis (1,-1) or (-1,1): up swaps with left, down with right.
            oneTile = tile[0];
            tile[0] = tile[1];
            tile[1] = oneTile;
            oneTile = tile[3];
            tile[3] = tile[2];
            tile[2] = oneTile;
        }
        
        // Sets each object to 90 degrees times its new index, so moved tiles sit on their new
        // sides once Roto is back at rest.
        tile[0].transform.localRotation = Quaternion.Euler(0, 0, 0);
        tile[1].transform.localRotation = Quaternion.Euler(0, 0, 90);
        tile[2].transform.localRotation = Quaternion.Euler(0, 0, 180);
        tile[3].transform.localRotation = Quaternion.Euler(0, 0, 270);
    }

    public void DestroyParticle()
    {
        // One particle per tile, chosen by its color, so tParticle needs entries up to index 6;
        // each is offset 0.2 toward that tile's side.
        Instantiate(tParticle[tile[0].GetComponent<TileDetector>().tileColor], tile[0].transform.position + new Vector3(0, 0.2f), Quaternion.identity);
        Instantiate(tParticle[tile[1].GetComponent<TileDetector>().tileColor], tile[1].transform.position + new Vector3(-0.2f, 0), Quaternion.identity);
        Instantiate(tParticle[tile[2].GetComponent<TileDetector>().tileColor], tile[2].transform.position + new Vector3(0, -0.2f), Quaternion.identity);
        Instantiate(tParticle[tile[3].GetComponent<TileDetector>().tileColor], tile[3].transform.position + new Vector3(0.2f, 0), Quaternion.identity);
    }

    /// <summary>
    /// Picks uniformly from 0..cnt-1 except exclude; list values equal their positions, so RemoveAt
    /// drops the right one. With cnt 4, exclude 2 picks from 0, 1, 3; exclude 6 leaves all four.
    /// </summary>
    private int RndExclude (int cnt, int exclude)
    {
        List<int> intList = new List<int>();
        for (int i=0; i<cnt; i++) intList.Add(i);
        if (exclude < cnt) intList.RemoveAt(exclude);
        return intList[Random.Range(0, intList.Count)];
    }
}
