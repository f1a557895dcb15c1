/*
 * Follows the tutorial from its demo flip to WellDone, watching TutorialBlockCreator's mainStatus
 * as it moves from 2 through 7. Each stage is played out with PlayUntil or by tapping falling
 * items. Item drops are counted by sampling scene objects every 0.02 s.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The Tutorial scene and its TutorialBlockCreator.</summary>
public class TutorialTests
{
    [Fact]
    public void TutorialWalksFromTheDemoFlipThroughDropsAndBombToWellDone()
    {
        using var play = new Play();
        // Picking level 0 and then reopening the scene change from Main Menu leads into Tutorial.
        play.ToMenu("Ch3at5y5t3m").Do("press MainMenu ChangeScene", "wait 2", "type inputField 0", "press MapControll ChangeLevel",
            "key escape", "wait 2", "press MainMenu ChangeScene", "wait 2");
        Assert.Equal("Tutorial", play.Scene);
        play.Do("wait 3");
        Assert.Empty(play.Blocks);
        TutorialBlockCreator creator = GameObject.Find("Creator").GetComponent<TutorialBlockCreator>();
        play.Do("press TutorialArcade StartAfterIntro");
        bool demo = false;
        // Up to 600 steps of 0.02 s, so 12 s, recording whether any block reached rotation phase 3
        // during the demo.
        for (int i = 0; i < 600 && creator.mainStatus < 2; i++)
        {
            play.Do("wait 0.02");
            demo |= play.Blocks.Any(b => b.GetComponentInChildren<TouchControll>().rotationPhase >= 3);
        }
        Assert.True(demo);
        Assert.True(play.Blocks.All(b => b.GetComponentInChildren<TouchControll>().rotationPhase == 0));
        Assert.True(play.PlayUntil(() => creator.mainStatus == 4, 60));
        Assert.True(play.PlayUntil(() => creator.mainStatus == 5, 120));
        Assert.Equal(3, creator.popUpStatus);
        // Each item keeps one timer of its own, so drops come no faster as the tutorial goes on.
        var drops = new HashSet<GameObject>();
        // Samples 50 times per second and keeps every pick object seen, so repeated frames of the
        // same object count once; with no seconds it only counts what was already seen.
        int Dropped(string name, float seconds = 0)
        {
            for (int i = 0; i < seconds * 50; i++)
            {
                play.Do("wait 0.02");
                drops.UnionWith(Engine.Objects.Where(o => o.name.EndsWith("Pick(Clone)")));
            }
            return drops.Count(o => o.name == name);
        }
        // Over 30 s, stars arrive 1 to 10 times and energy 1 to 2 times.
        Assert.InRange(Dropped("starPick(Clone)", 30), 1, 10);
        Assert.InRange(Dropped("energyPick(Clone)"), 1, 2);

        string[] items = { "coinPick(Clone)", "energyPick(Clone)", "starPick(Clone)" };
        for (int i = 0; i < 120 && creator.mainStatus == 5; i++)
        {
            // Only items below y 7 are tapped, at most 120 tries while the status stays 5.
            GameObject item = items.Select(GameObject.Find).FirstOrDefault(o => o != null && o.transform.position.y < 7);
            if (item == null) play.Do("wait 0.5");
            else play.Do($"down {item.transform.position.x} {item.transform.position.y}", "up");
        }
        Assert.Equal(6, creator.mainStatus);
        Assert.InRange(Dropped("bombPick(Clone)", 25), 1, 3);
        Assert.True(play.PlayUntil(() => GameObject.Find("bombPick(Clone)") != null, 20));
        GameObject bomb = GameObject.Find("bombPick(Clone)");
        // Dragging the bomb onto the board at (2, 1) moves the tutorial to status 7.
        play.Do($"down {bomb.transform.position.x} {bomb.transform.position.y}", "move 2 1", "up", "wait 0.5");
        Assert.Equal(7, creator.mainStatus);
        Assert.True(play.PlayUntil(() => play.Scene == "WellDone", 300));
        Assert.Equal(1, Game.control.level);
    }
}
