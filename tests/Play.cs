using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the program for a test: its own GAME_DATA folder and seed, the same Host, scenes and
/// frame loop as example/, and the player's commands.
/// </summary>
public sealed class Play : IDisposable
{
    public readonly string Data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
    public readonly List<string> Log = new List<string>();
    Host host;

    public Play(int seed = 1)
    {
        Environment.SetEnvironmentVariable("GAME_DATA", Data);
        Environment.SetEnvironmentVariable("GAME_SEED", seed.ToString());
        Engine.Output = Log.Add;
        Start();
    }

    /// <summary>A new start of the program on the same data.</summary>
    public Play Start()
    {
        host = new Host();
        host.Start();
        return this;
    }

    public Play Do(params string[] lines)
    {
        foreach (string line in lines) host.Run(line);
        return this;
    }

    public string Screen => Host.Show();
    public string Scene => Application.loadedLevelName;
    public bool Quit => host.Quit;
    public bool Shows(string line) => Screen.Split('\n').Contains(line);

    /// <summary>From the start through the intro to Main Menu, entering a profile name when asked.</summary>
    public Play ToMenu(string profile = "Ann")
    {
        Do("wait 24");
        for (int i = 0; i < 11; i++) Do("press IntroControll AnimationSwitch");
        Do("wait 2");
        if (profile != null && GameObject.Find("enterProfile") != null) Do("type inputProfile " + profile, "press MainMenu NewProfile");
        return this;
    }

    /// <summary>The cheat profile moves to a level on Map and plays it.</summary>
    public Play ToLevel(int level, params string[] shopping)
    {
        ToMenu("Ch3at5y5t3m");
        if (shopping.Length > 0) Do("press Fader LoadNextLevel Shop", "wait 2").Do(shopping).Do("key escape", "wait 2");
        Do("press MainMenu ChangeScene", "wait 2", "type inputField " + level, "press MapControll ChangeLevel",
            "press Fader LoadNextLevel Arcade", "wait 2");
        return this;
    }

    public List<BlockControll> Blocks => Engine.Objects.Select(o => o.GetComponent<BlockControll>()).Where(b => b != null).ToList();

    public BlockControll Block(int col, int row) => Blocks.FirstOrDefault(b => b.idCol == col && b.idRow == row && Rests(b));

    static bool Rests(BlockControll b) => b.type > 0 && Math.Abs(b.transform.position.y - b.idRow) < 0.01f;

    public static int Tile(BlockControll b, int side) => b.GetComponent<TileCreator>().tile[side].GetComponent<TileDetector>().tileColor;

    /// <summary>A block's tile colours: up, left, down, right.</summary>
    public static int[] Tiles(BlockControll b) => Enumerable.Range(0, 4).Select(i => Tile(b, i)).ToArray();

    /// <summary>Finds a flip of a resting block that brings equal colours face to face and drags it.</summary>
    public bool FlipToMatch()
    {
        foreach (BlockControll b in Blocks.Where(b => Rests(b) && b.IsRotaryBlock()))
        {
            int c = b.idCol, r = b.idRow;
            int[] t = Tiles(b);
            foreach (bool sideways in new[] { true, false })
            {
                int[] n = sideways ? new[] { t[0], t[3], t[2], t[1] } : new[] { t[2], t[1], t[0], t[3] };
                if (Faces(Block(c, r + 1), 2, n[0]) || Faces(Block(c - 1, r), 3, n[1]) ||
                    Faces(Block(c, r - 1), 0, n[2]) || Faces(Block(c + 1, r), 1, n[3]))
                {
                    Drag(c, r, sideways ? c + 1 : c, sideways ? r : r + 1);
                    return true;
                }
            }
        }
        return false;
    }

    static bool Faces(BlockControll other, int side, int colour) =>
        other != null && other.IsTiledBlock() && colour != 6 && Tile(other, side) == colour;

    public BlockControll BlockOf(int type) => Blocks.FirstOrDefault(b => b.type == type && Rests(b));

    public Play Drag(float x, float y, float toX, float toY) =>
        Do($"down {x} {y}", $"move {toX} {toY}", "up", "wait 1");

    /// <summary>Plays matches until the condition holds or the time is up.</summary>
    public bool PlayUntil(Func<bool> done, float seconds = 300)
    {
        for (float t = 0; t < seconds && !done(); t += 1)
            if (!FlipToMatch()) Do("wait 1");
        return done();
    }

    public void Dispose()
    {
        Engine.Output = Console.WriteLine;
        try { Directory.Delete(Data, true); } catch (IOException) { }
    }
}
