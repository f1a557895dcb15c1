/*
 * Drives the Arcade scene through the Play helper and checks the results on game state, on screen
 * and in saved files. Each test creates a Play, sometimes with a seed, and moves to a level with
 * ToLevel. It then feeds Do a script of steps: waits, presses of a named method on a component,
 * pointer down, move and up, key presses and focus changes. The assertions read the static
 * Game.control and Arcade.arcade objects, the block list, and Shows or Screen for what is
 * displayed. Play is disposable, and some tests open a second Play in the same method to check
 * another run.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The Arcade scene: levels, falling blocks, flips, special blocks, pickups, losing, winning, pause, boost and endless mode.</summary>
public class ArcadeTests
{
    /// <summary>
    /// Level 10 opens with an intro that keeps the game paused with no blocks until StartAfterIntro
    /// is pressed.
    /// </summary>
    [Fact]
    public void LevelWithIntroWaitsPausedAndACheckpointPaysAfterIt()
    {
        using var play = new Play();
        play.ToLevel(10).Do("wait 5");
        Assert.True(play.Shows("introLevel"));
        Assert.True(Game.control.pause);
        Assert.Empty(play.Blocks);
        play.Do("press Arcade StartAfterIntro", "wait 5");
        Assert.False(play.Shows("introLevel"));
        // The Ch3at5y5t3m profile holds 300000 coins when it is created (see MenuTests), so the
        // expected 310000 means passing this checkpoint pays 10000.
        Assert.Equal(310000, Game.control.addCoins);
        Assert.Equal(10, Game.control.checkPointLevel);
        Assert.NotEmpty(play.Blocks);
        // A second run at level 12, which has no intro, must start unpaused and without the intro
        // panel.
        using var plain = new Play();
        plain.ToLevel(12).Do("wait 1");
        Assert.False(plain.Shows("introLevel"));
        Assert.False(Game.control.pause);
    }

    [Fact]
    public void BlocksFillTheLowestColumnsAndArriveWithoutAMatch()
    {
        using var play = new Play(seed: 7);
        play.ToLevel(45).Do("wait 30");
        var blocks = play.Blocks;
        // Counts the blocks in each of the five columns 0 to 4. A spread of at most one, such as
        // heights {3,3,2,3,3}, shows that new blocks fill the lowest columns first.
        int[] heights = Enumerable.Range(0, 5).Select(c => blocks.Count(b => b.idCol == c)).ToArray();
        Assert.True(heights.Max() - heights.Min() <= 1);
        Assert.Contains(blocks, b => b.type > 1);
        // The indices follow from the neighbour checks: tile 0 is the top edge, 2 the bottom, 3
        // the right and 1 the left. A block's right edge must differ from its right neighbour's
        // left edge, and its top edge from the upper block's bottom edge. A tile value of 6 is
        // exempt from both checks.
        foreach (BlockControll b in blocks.Where(b => b.type > 0 && b.IsTiledBlock()))
        {
            BlockControll right = play.Block(b.idCol + 1, b.idRow), above = play.Block(b.idCol, b.idRow + 1);
            if (right != null && right.IsTiledBlock() && Play.Tile(b, 3) != 6) Assert.NotEqual(Play.Tile(b, 3), Play.Tile(right, 1));
            if (above != null && above.IsTiledBlock() && Play.Tile(b, 0) != 6) Assert.NotEqual(Play.Tile(b, 0), Play.Tile(above, 2));
        }
    }

    /// <summary>
    /// FlipToMatch must find and make a matching flip. Score then comes in steps of 50, and the
    /// progress slider has risen by at least 2.
    /// </summary>
    [Fact]
    public void FlipSwapsTilesAMatchScoresAndAMissCostsEnergy()
    {
        using var play = new Play();
        play.ToLevel(12).Do("wait 12");
        Assert.True(play.FlipToMatch());
        Assert.True(Game.control.score >= 50 && Game.control.score % 50 == 0);
        Assert.True(Arcade.arcade.progress.value >= 2);
        // A plain type 1 block on the bottom row is dragged up from row 0 to row 1, which swaps
        // tiles 0 and 2: [a,b,c,d] becomes [c,b,a,d].
        BlockControll b = play.Blocks.First(x => x.type == 1 && x.idRow == 0);
        int[] before = Play.Tiles(b);
        play.Drag(b.idCol, 0, b.idCol, 1);
        // The remaining checks run only if b still exists after the flip.
        if (b != null)
        {
            Assert.Equal(new[] { before[2], before[1], before[0], before[3] }, Play.Tiles(b));
            // A flip that makes no match costs one energy point, taking energy from 100 to 99.
            Assert.True(play.Shows("Energy 99/100"));
            // A sideways drag then swaps tiles 1 and 3, so [c,b,a,d] becomes [c,d,a,b].
            play.Drag(b.idCol, 0, b.idCol + 1, 0);
            if (b != null) Assert.Equal(new[] { before[2], before[3], before[0], before[1] }, Play.Tiles(b));
        }
    }

    /// <summary>
    /// Each ComboGod true press adds one match to the streak, and false ends it. Five in a row pay
    /// nothing, and the sixth pays 2000 score and 300 coins. After a break, ten in a row pay 2000
    /// at the sixth and 5000 at the tenth, so the score ends 9000 above where it started.
    /// </summary>
    [Fact]
    public void SixAndTenMatchesInARowPay()
    {
        using var play = new Play();
        play.ToLevel(12);
        int score = Game.control.score, coins = Game.control.addCoins;
        for (int i = 0; i < 5; i++) play.Do("press Arcade ComboGod true");
        Assert.Equal(score, Game.control.score);
        play.Do("press Arcade ComboGod true");
        Assert.Equal((score + 2000, coins + 300), (Game.control.score, Game.control.addCoins));
        play.Do("press Arcade ComboGod false");
        for (int i = 0; i < 10; i++) play.Do("press Arcade ComboGod true");
        Assert.Equal(score + 2000 + 2000 + 5000, Game.control.score);
    }

    /// <summary>
    /// On level 35 with spiderbot_item bought, PlayUntil runs the board, with a limit of 120, until
    /// blocks of types 2, 3, 4 and 5 are all present.
    /// </summary>
    [Fact]
    public void SpecialBlocksFollowTheirOwnRules()
    {
        using var play = new Play(seed: 3);
        play.ToLevel(35, "press MainShop BuyForCoins spiderbot_item");
        Assert.True(play.PlayUntil(() => new[] { 2, 3, 4, 5 }.All(t => play.BlockOf(t) != null), 120));

        // A type 2 block keeps its tiles when it is dragged.
        BlockControll fixedBlock = play.BlockOf(2);
        int[] tiles = Play.Tiles(fixedBlock);
        play.Drag(fixedBlock.idCol, fixedBlock.idRow, fixedBlock.idCol, fixedBlock.idRow + 1);
        Assert.Equal(tiles, Play.Tiles(fixedBlock));

        // A single tap leaves a type 4 block's shield at 5.5.
        BlockControll stone = play.BlockOf(4);
        play.Do($"down {stone.idCol} {stone.idRow}", "up");
        Assert.Equal(5.5f, stone.shield);

        // A 0.4 second hold does not wear a type 3 block, whose shield stays 6 within one decimal
        // place. A 3.2 second hold breaks the block.
        BlockControll ice = play.BlockOf(3);
        play.Do($"down {ice.idCol} {ice.idRow}", "wait 0.4", "up");
        Assert.Equal(6f, ice.shield, 1);
        play.Do($"down {ice.idCol} {ice.idRow}", "wait 3.2", "up", "wait 0.1");
        Assert.True(ice == null);

        // Tapping a type 5 block removes it and turns on the spider net. While the net is on, a
        // tap leaves the stone's shield at 5.5. Once the net is off three seconds later, the next
        // tap takes the shield to 5.
        BlockControll net = play.BlockOf(5);
        play.Do($"down {net.idCol} {net.idRow}", "up");
        Assert.True(net == null);
        Assert.True(Arcade.arcade.spiderNet.enabled);
        play.Do($"down {stone.idCol} {stone.idRow}", "up");
        Assert.Equal(5.5f, stone.shield);
        play.Do("wait 3");
        Assert.False(Arcade.arcade.spiderNet.enabled);
        play.Do($"down {stone.idCol} {stone.idRow}", "up");
        Assert.Equal(5f, stone.shield);
    }

    /// <summary>
    /// Covers the type 6 metal block under the sonic gun, type 7 blocks that vanish without input,
    /// type 8 blocks whose shield drops without taps, and a metal block that keeps its shield when
    /// no gun was bought.
    /// </summary>
    [Fact]
    public void MetalWearsFasterUnderTheSonicGunAndBubblesAndShieldsGiveWay()
    {
        using var play = new Play(seed: 4);
        play.ToLevel(43, "press MainShop BuyForCoins spiderbot_item");
        Assert.True(play.Shows("sonicGun 0/4"));
        Assert.True(play.PlayUntil(() => play.BlockOf(6) != null, 300));
        BlockControll metal = play.BlockOf(6);
        // The gun is slid to the metal block's column. After 2.5 seconds the shield must be at
        // least 1.9 lower, or the block must be gone.
        play.Do("slide sonicGun " + metal.idCol);
        float shield = metal.shield;
        play.Do("wait 2.5");
        Assert.True(metal == null || metal.shield <= shield - 1.9f);
        Assert.True(play.PlayUntil(() => play.BlockOf(7) != null, 300));
        BlockControll bubble = play.BlockOf(7);
        // A type 7 block must be gone within 36 seconds with no input.
        play.Do("wait 36");
        Assert.True(bubble == null);
        // With seed 5 on level 12, some type 8 block must drop below a shield of 6 without being
        // touched.
        using var shields = new Play(seed: 5);
        shields.ToLevel(12);
        Assert.True(shields.PlayUntil(() => shields.Blocks.Any(b => b.type == 8 && b.shield < 6), 300));
        using var noGun = new Play(seed: 3);
        noGun.ToLevel(35);
        // Waits up to 120 one-second steps for a type 6 block at column 0, row 5. Without the gun
        // bought, three more seconds leave its shield at 6.
        for (int second = 0; second < 120 && noGun.Block(0, 5)?.type != 6; second++) noGun.Do("wait 1");
        Assert.Equal(6, noGun.Block(0, 5).type);
        noGun.Do("wait 3");
        Assert.Equal(6f, noGun.Block(0, 5).shield);
    }

    [Fact]
    public void PickupsPayCoinsEnergyAndScoreAndTheSkullTakesEnergy()
    {
        using var play = new Play(seed: 2);
        // Level 19 starts with triple_coin bought and upgrade 1 taken.
        play.ToLevel(19, "press MainShop BuyForCoins triple_coin", "press MainShop PreUpgrade 1", "wait 0.2");
        Assert.True(play.PlayUntil(() => GameObject.Find("coinPick(Clone)") != null, 30));
        GameObject coin = GameObject.Find("coinPick(Clone)");
        int coins = Game.control.addCoins;
        // Each pickup is tapped at its own world position. With triple_coin bought, a coin pays
        // 30.
        play.Do($"down {coin.transform.position.x} {coin.transform.position.y}", "up");
        Assert.Equal(coins + 30, Game.control.addCoins);

        // A star pickup must also be present at this point, and tapping it adds 100 score.
        GameObject star = GameObject.Find("starPick(Clone)");
        int score = Game.control.score;
        play.Do($"down {star.transform.position.x} {star.transform.position.y}", "up");
        Assert.Equal(score + 100, Game.control.score);

        Assert.True(play.PlayUntil(() => GameObject.Find("skullPick(Clone)") != null, 30));
        GameObject skull = GameObject.Find("skullPick(Clone)");
        float energy = Arcade.arcade.energy.value;
        // The skull acts when the pointer merely moves over it, with no tap, and takes 10 energy.
        play.Do($"move {skull.transform.position.x} {skull.transform.position.y}");
        Assert.Equal(energy - 10, Arcade.arcade.energy.value, 1);

        Assert.True(play.PlayUntil(() => GameObject.Find("energyPick(Clone)") != null, 60));
        GameObject pick = GameObject.Find("energyPick(Clone)");
        energy = Arcade.arcade.energy.value;
        play.Do($"down {pick.transform.position.x} {pick.transform.position.y}", "up");
        // An energy pickup adds 3 but cannot raise energy above 100; for example, 98.5 becomes
        // 100.
        Assert.Equal(System.Math.Min(100, energy + 3), Arcade.arcade.energy.value, 1);
    }

    [Fact]
    public void BombDraggedOverTheBoardDestroysTheBlocksInItsBlast()
    {
        using var play = new Play(seed: 2);
        // Upgrade 0 is taken twice before play. The test then waits for a bomb pickup and for a
        // block at column 2, row 0.
        play.ToLevel(12, "press MainShop PreUpgrade 0", "wait 0.2", "press MainShop PreUpgrade 0", "wait 0.2");
        Assert.True(play.PlayUntil(() => GameObject.Find("bombPick(Clone)") != null && play.Block(2, 0) != null, 60));
        GameObject bomb = GameObject.Find("bombPick(Clone)");
        BlockControll target = play.Block(2, 0), left = play.Block(1, 0), far = play.Block(4, 0);
        // The bomb is pressed at its own position, moved to column 2, row 0, and released. The
        // bomb and the target must be gone. The block at column 1 may survive only if its type is
        // above 2, and the block at column 4 must survive.
        play.Do($"down {bomb.transform.position.x} {bomb.transform.position.y}", "move 2 0", "wait 0.1", "up", "wait 0.1");
        Assert.True(bomb == null);
        Assert.True(target == null);
        Assert.True(left == null || left.type > 2);
        Assert.True(far != null);
    }

    /// <summary>
    /// Level 12 runs without input for 40 seconds, then in one-second steps until some block is
    /// marked killer. At that point the background alarm plays and energy has dropped below 100.
    /// Within 60 more seconds the level is lost: the Game Over scene loads and status is 2.
    /// </summary>
    [Fact]
    public void BlocksOnTheTopRowDrainEnergyAndSoundTheAlarmUntilTheLevelIsLost()
    {
        using var play = new Play();
        play.ToLevel(12);
        BackgroundCtrl bg = GameObject.Find("Background").GetComponent<BackgroundCtrl>();
        play.Do("wait 40");
        while (!play.Blocks.Any(b => b.killer)) play.Do("wait 1");
        Assert.True(bg.alarm.isPlaying);
        Assert.True(Arcade.arcade.energy.value < 100);
        play.Do("wait 60");
        Assert.Equal(("Game Over", 2), (play.Scene, Game.control.status));
    }

    [Fact]
    public void AFullBarSavesTheNextLevelAndTheFinishPanelLeadsToWellDone()
    {
        using var play = new Play();
        play.ToLevel(12).Do("wait 5");
        // Gets a score, either from a matching flip or by waiting, before boosting and finishing
        // the level with CheatFinish.
        Assert.True(play.FlipToMatch() || play.PlayUntil(() => Game.control.score > 0, 30));
        play.Do("press Arcade BoostSpeed", "wait 10", "press Arcade CheatFinish");
        // For 100 steps of 0.02 seconds the block count must never rise, so after the finish
        // blocks are only cleared and never added.
        for (int count = play.Blocks.Count, i = 0; i < 100; count = play.Blocks.Count, i++)
            Assert.True(play.Do("wait 0.02").Blocks.Count <= count);
        // The finish has already moved the level to 13 with status 0 while the scene is still
        // Arcade. The high score stands at least 1900 above the score.
        Assert.Equal((13, 0), (Game.control.level, Game.control.status));
        Assert.True(Game.control.highScore >= Game.control.score + 1900);
        Assert.Empty(play.Blocks);
        Assert.Equal("Arcade", play.Scene);
        // Animation state 2 on the finish panel leads to WellDone. After a fresh Start to the menu
        // the level is still 13, so it was saved.
        play.Do("press finishLevel SetAnimationState 2", "wait 2");
        Assert.Equal("WellDone", play.Scene);
        play.Start().ToMenu(null);
        Assert.Equal(13, Game.control.level);
    }

    [Fact]
    public void PauseAndFocusLossSaveTheBoardThatTheNextVisitRestores()
    {
        using var play = new Play();
        // Losing focus writes the board to b_Ch3at5y5t3m.txt. The file is deleted here so that its
        // return after escape proves the pause wrote it again.
        play.ToLevel(12).Do("wait 10", "focus off");
        string board = Path.Combine(play.Data, "b_Ch3at5y5t3m.txt");
        Assert.True(File.Exists(board));
        File.Delete(board);
        // The shop button is hidden until the game is paused. Pausing shows the panel with the
        // shop button and sets timeScale to 0.
        Assert.DoesNotContain("shopBtn", play.Screen);
        play.Do("focus on", "key escape", "wait 1");
        Assert.True(play.Shows("panel"));
        Assert.Contains("shopBtn", play.Screen);
        Assert.Equal(0, Time.timeScale);
        Assert.True(File.Exists(board));
        // The block list is captured before leaving. After a trip through Shop, Main Menu and Map
        // back to Arcade, the level reopens paused with the same number of blocks.
        var saved = play.Blocks.Select(b => (b.idCol, b.type)).OrderBy(x => x).ToList();
        play.Do("press Arcade GoToShop", "wait 2");
        Assert.Equal("Shop", play.Scene);
        play.Do("key escape", "wait 2", "press MainMenu ChangeScene", "wait 2", "press Fader LoadNextLevel Arcade", "wait 2");
        Assert.True(play.Shows("panel"));
        Assert.Equal(saved.Count, play.Blocks.Count);
        // ResumeGame hides the panel and the shop button and clears Game.control.pause.
        play.Do("press Arcade ResumeGame", "wait 1");
        Assert.False(play.Shows("panel"));
        Assert.DoesNotContain("shopBtn", play.Screen);
        Assert.False(Game.control.pause);

        // A run that enters Arcade from the menu, starts after the intro and pauses five seconds
        // later must show the panel. It must not write a b_Ann.txt board file.
        using var early = new Play();
        early.ToMenu().Do("press MainMenu ChangeScene", "wait 2", "press Fader LoadNextLevel Arcade", "wait 2",
            "press Arcade StartAfterIntro", "wait 5", "key escape", "wait 1");
        Assert.True(early.Shows("panel"));
        Assert.False(File.Exists(Path.Combine(early.Data, "b_Ann.txt")));
    }

    [Fact]
    public void BoostRaisesTheBlockRateAndRainsCoinsUntilSlowDown()
    {
        using var play = new Play();
        play.ToLevel(12);
        // Boosting swaps the boost button for the slow button. Five seconds of boost pay 10 or 11
        // coins and bring at least 8 blocks. After SlowDown the boost button returns, and three
        // more seconds pay no coins.
        Assert.True(play.Shows("boostBtn \"\" [on]"));
        int coins = Game.control.addCoins;
        play.Do("press Arcade BoostSpeed", "wait 5");
        Assert.True(play.Shows("slowBtn \"\" [on]"));
        Assert.InRange(Game.control.addCoins - coins, 10, 11);
        Assert.True(play.Blocks.Count >= 8);
        play.Do("press Arcade SlowDown");
        coins = Game.control.addCoins;
        play.Do("wait 3");
        Assert.True(play.Shows("boostBtn \"\" [on]"));
        Assert.Equal(coins, Game.control.addCoins);
    }

    [Fact]
    public void EndlessModeScoresEachBlockRaisesZonesAndBanksTheRunAsCoins()
    {
        using var play = new Play();
        // A level 20 board is first saved by pausing. The game then enters endless mode from the
        // Map, where the score text reads BONUS COINS.
        play.ToLevel(20).Do("press Arcade StartAfterIntro", "wait 5", "key escape", "wait 1");
        string board = Path.Combine(play.Data, "b_Ch3at5y5t3m.txt"), saved = File.ReadAllText(board);
        play.Do("press Arcade GoToMainMenu", "wait 2", "press MainMenu ChangeScene", "wait 2", "press MapControll EndlessMode", "wait 2");
        Assert.True(play.Shows("scoreText \"BONUS COINS\""));
        int coins = Game.control.addCoins;
        Assert.True(play.PlayUntil(() => Game.control.score > 0, 60));
        // In endless mode every point scored is also paid as a coin, so the score equals the coins
        // gained; for example, 250 score goes with 250 coins.
        Assert.True(Game.control.score == Game.control.addCoins - coins);
        play.Do("key escape", "wait 1", "press Arcade GoToMainMenu", "wait 2");
        // Leaving endless mode keeps level 20 and leaves the saved board file's text unchanged.
        Assert.Equal((20, saved), (Game.control.level, File.ReadAllText(board)));
        play.Do("press MainMenu ChangeScene", "wait 2", "press MapControll EndlessMode", "wait 2");
        // A second endless run plays, with a limit of 900, until zone 2. In that zone the first
        // creationData value is 5, speed is 0.8 and the zone text shows ZONE 2.
        Assert.True(play.PlayUntil(() => Arcade.arcade.endlessZone == 2, 900));
        Assert.Equal(5, Arcade.arcade.creationData[0]);
        Assert.Equal(0.8f, Arcade.arcade.speed);
        Assert.Contains("ZONE 2", GameObject.Find("zoneText").GetComponent<Text>().text);
        int score = Game.control.score;
        // 200 more seconds end the run in Game Over with the endless panel. The run's score has
        // been added to the coins, so they are at least 300000 plus the score counted at zone 2.
        play.Do("wait 200");
        Assert.Equal("Game Over", play.Scene);
        Assert.True(play.Shows("panelEndlessOver"));
        Assert.True(Game.control.addCoins >= 300000 + score);
    }
}
