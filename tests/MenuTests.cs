/*
 * Walks the menu scenes with the same Play helper and checks scene changes, profile data,
 * settings, shop prices and saved files. Tests begin with ToMenu, with or without a profile name,
 * or with ToLevel. They move between scenes with Fader LoadNextLevel and MainMenu ChangeScene
 * presses, each followed by a wait. Calling Start on the same Play and returning to the menu
 * checks which values survived a restart.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The menu scenes: Main Menu, Profiles, Settings, Shop, Achievements, Map, Game Over, Outro and WellDone.</summary>
public class MenuTests
{
    /// <summary>
    /// ToMenu(null) begins with no profile. NewProfile opens the name prompt, and pressing it again
    /// with a name typed creates the profile and closes the prompt.
    /// </summary>
    [Fact]
    public void MainMenuAsksForANameOnTheFirstStartAndQuitsFromItsPopup()
    {
        using var play = new Play();
        play.ToMenu(null).Do("press MainMenu NewProfile");
        Assert.True(play.Shows("enterProfile"));
        Assert.Empty(Game.control.profiles);
        play.Do("type inputProfile Ann", "press MainMenu NewProfile");
        Assert.False(play.Shows("enterProfile"));
        Assert.True(play.Shows("currentProfileName \"Ann\""));
        // Escape opens the quit popup. QuitGame false closes it without quitting, and QuitGame
        // true sets Quit. The profile made here is still current after the restart.
        play.Do("key escape");
        Assert.True(play.Shows("quitPopUp"));
        play.Do("press MainMenu QuitGame false");
        Assert.False(play.Shows("quitPopUp"));
        Assert.False(play.Quit);
        play.Start().ToMenu(null);
        Assert.True(play.Shows("currentProfileName \"Ann\""));
        play.Do("key escape", "press MainMenu QuitGame true");
        Assert.True(play.Quit);
    }

    [Fact]
    public void PlayGoesToMapTutorialOrGameOverAndABestScoreIsShown()
    {
        using var play = new Play();
        // A score made on level 12 appears in the main menu as the best score, under the
        // Ch3at5y5t3m name.
        play.ToLevel(12);
        Assert.True(play.PlayUntil(() => Game.control.score > 0, 30));
        play.Do("key escape", "wait 1", "press Arcade GoToMainMenu", "wait 2");
        Assert.True(play.Shows("hiName \"Ch3at5y5t3m\""));
        Assert.True(play.Shows($"hiScore \"{Game.control.score}\""));
        play.Do("press MainMenu ChangeScene", "wait 2");
        Assert.Equal("Map", play.Scene);
        // Typing 0 in the map's level field and pressing ChangeLevel makes the next ChangeScene
        // press open Tutorial.
        play.Do("type inputField 0", "press MapControll ChangeLevel", "key escape", "wait 2", "press MainMenu ChangeScene", "wait 2");
        Assert.Equal("Tutorial", play.Scene);
        // Losing level 12 after 150 idle seconds sets status 2. With that status, the main menu's
        // ChangeScene opens Game Over again.
        play.Start().ToLevel(12).Do("wait 150");
        Assert.Equal("Game Over", play.Scene);
        Assert.Equal(2, Game.control.status);
        play.Do("press GameOver Menu", "wait 2", "press MainMenu ChangeScene", "wait 2");
        Assert.Equal("Game Over", play.Scene);
    }

    [Fact]
    public void ProfilesAreAddedRefusedSwitchedAndDeleted()
    {
        using var play = new Play();
        play.ToMenu("Ann").Do("press Fader LoadNextLevel Profiles", "wait 2");
        // NewProfileEnter with nothing typed adds no profile, so only the first profile remains.
        play.Do("press ProfileControll NewProfile", "press ProfileControll NewProfileEnter");
        Assert.Single(Game.control.profiles);
        play.Do("type insertProfile Ch3at5y5t3m", "press ProfileControll NewProfileEnter");
        // The new profile becomes the main one with 300000 coins, and the earlier profile moves to
        // slot 1.
        Assert.True(play.Shows("mainProfile \"Ch3at5y5t3m\""));
        Assert.True(play.Shows("profileName1 \"Ann\""));
        Assert.Equal(300000, Game.control.addCoins);
        play.Do("press ProfileControll NewProfile", "type insertProfile Ann", "press ProfileControll NewProfileEnter");
        Assert.True(play.Shows("placeholderText \"Name already exists!\""));
        Assert.Equal(2, Game.control.profiles.Count);
        // SwapProfile 1 makes the slot 1 profile main, which has 0 coins. A second swap brings
        // back the 300000.
        play.Do("press ProfileControll SwapProfile 1");
        Assert.True(play.Shows("mainProfile \"Ann\""));
        Assert.Equal(0, Game.control.addCoins);
        play.Do("press ProfileControll SwapProfile 1");
        Assert.Equal(300000, Game.control.addCoins);
        // Each of the three additions must find the new button on. After a sixth profile is added,
        // the button is gone.
        foreach (string name in new[] { "Cy", "Di", "Ed" })
        {
            Assert.True(play.Shows("btnNew \"\" [on]"));
            play.Do("press ProfileControll NewProfile", "type insertProfile " + name, "press ProfileControll NewProfileEnter");
        }
        Assert.True(play.Shows("btnNew \"\" [on]"));
        play.Do("press ProfileControll NewProfile", "type insertProfile Fay", "press ProfileControll NewProfileEnter");
        Assert.Equal(6, Game.control.profiles.Count);
        Assert.DoesNotContain("btnNew", play.Screen);
        // After SwapProfile 4 and a round trip through Arcade, Ch3at5y5t3m is main again and its
        // save file exists. DeleteProfile removes both the profile and the file and brings the new
        // button back.
        play.Do("press ProfileControll SwapProfile 4", "key escape", "wait 2", "press MainMenu ChangeScene", "wait 2",
            "press Fader LoadNextLevel Arcade", "wait 2", "key escape", "wait 1", "press Arcade GoToMainMenu", "wait 2",
            "press Fader LoadNextLevel Profiles", "wait 2");
        Assert.True(play.Shows("mainProfile \"Ch3at5y5t3m\""));
        Assert.True(File.Exists(Path.Combine(play.Data, "Ch3at5y5t3m.txt")));
        play.Do("press ProfileControll DeleteProfile");
        Assert.DoesNotContain("Ch3at5y5t3m", Game.control.profiles);
        Assert.False(File.Exists(Path.Combine(play.Data, "Ch3at5y5t3m.txt")));
        Assert.True(play.Shows("btnNew \"\" [on]"));
    }

    [Fact]
    public void SettingsAreKeptForTheNextStartAndResetClearsAll()
    {
        using var play = new Play();
        // Saves music 0.8, sound 0.3, the vibro toggle flipped and Spanish. The flipped toggle
        // turns full screen off and sets the width to 1440, and flipping it back restores full
        // screen.
        play.ToMenu().Do("press Fader LoadNextLevel Settings", "wait 2", "slide mVol 0.8", "slide sVol 0.3", "toggle vibro",
            "press Settings SvitchLanguage spanish", "press Settings SaveSettings");
        Assert.False(Screen.fullScreen);
        Assert.Equal(1440, Screen.width);
        play.Do("toggle vibro");
        Assert.True(Screen.fullScreen);
        // After a restart the slider values and the Spanish music label are back. ResetAllData
        // returns to Main Menu with the name prompt, sets music volume to 0.25 and removes the
        // settingsNew key from PlayerPrefs.
        play.Start().ToMenu(null).Do("press Fader LoadNextLevel Settings", "wait 2");
        Assert.True(play.Shows("mVol 0.8/1"));
        Assert.True(play.Shows("sVol 0.3/1"));
        Assert.True(play.Shows("settingsMusic \"Música\""));
        play.Do("press Settings ResetAllData", "wait 1");
        Assert.Equal("Main Menu", play.Scene);
        Assert.True(play.Shows("enterProfile"));
        Assert.Equal(0.25f, Game.control.musicVol);
        Assert.False(PlayerPrefs.HasKey("settingsNew"));
    }

    [Fact]
    public void ShopUpgradesAndSellsForCoinsOnlyWhatThePlayerCanPay()
    {
        using var play = new Play();
        // The default profile cannot pay for upgrade 1 and gets a message. After a gloves_item
        // press, gloves stand at 5.
        play.ToMenu().Do("press Fader LoadNextLevel Shop", "wait 2", "press MainShop PreUpgrade 1", "wait 0.2");
        Assert.True(play.Shows("infoText \"Not enough coins!\""));
        Assert.Equal(0, Game.control.addEnergy);
        play.Do("press MainShop BuyForCoins gloves_item");
        Assert.Equal(5, Game.control.addGloves);
        // A new Ch3at5y5t3m profile with 300000 coins pays 1500 for upgrade 1, leaving 298500. The
        // next level costs 3500, and the info text describes level 2.
        play.Start().ToMenu("Ch3at5y5t3m").Do("press Fader LoadNextLevel Profiles", "wait 2", "press ProfileControll NewProfile",
            "type insertProfile Ch3at5y5t3m", "press ProfileControll NewProfileEnter", "key escape", "wait 2",
            "press Fader LoadNextLevel Shop", "wait 2");
        Assert.True(play.Shows("price1 \"cost:   1500\""));
        play.Do("press MainShop PreUpgrade 1", "wait 0.2", "press MainShop GetInfo energy");
        Assert.Equal(1, Game.control.addEnergy);
        Assert.Equal(298500, Game.control.addCoins);
        Assert.True(play.Shows("price1 \"cost:   3500\""));
        Assert.True(play.Shows("upLvl1_1"));
        Assert.True(play.Shows("infoText \"Energy level 2: a stronger energy.\""));
        // The five purchases cost 2000, 10000, 10000, 15000 and 15000, 52000 in all, leaving
        // 246500 (298500 − 52000). Gloves reach 13, and all three item flags are set.
        play.Do("press MainShop BuyForCoins gloves_item", "press MainShop BuyForCoins gloves_unlimited",
            "press MainShop BuyForCoins triple_coin", "press MainShop BuyForCoins barbed_wire_item", "press MainShop BuyForCoins spiderbot_item");
        Assert.Equal(5 + 1 + 7, Game.control.addGloves);
        Assert.True(Game.control.addTripleCoins && Game.control.addBarbedWire && Game.control.addMetalGun);
        Assert.Equal(298500 - 2000 - 10000 - 10000 - 15000 - 15000, Game.control.addCoins);
        // Shop buttons 6 to 10 turn off after these purchases, while button 3 stays on.
        foreach (int b in new[] { 6, 7, 8, 9, 10 }) Assert.True(play.Shows($"shopBtn{b} \"\" [off]"));
        Assert.True(play.Shows("shopBtn3 \"\" [on]"));
        // Five upgrade presses for each of items 0 to 5 must end at 246500 − 28500 − 150000 + 2000
        // = 70000 coins, with item 0's buy button off. The net count of 5 is still there after a
        // restart.
        for (int item = 0; item < 6; item++)
            for (int n = 0; n < 5; n++) play.Do("press MainShop PreUpgrade " + item, "wait 0.2");
        Assert.Equal(246500 - 28500 - 5 * 30000 + 2000, Game.control.addCoins);
        Assert.True(play.Shows("buyBtn0 \"\" [off]"));
        play.Start().ToMenu(null);
        Assert.Equal(5, Game.control.addNet);
    }

    [Fact]
    public void AchievementsShowPercentOrStar()
    {
        using var play = new Play();
        // Five upgrades of item 0 show 16% for achievement 1 and 0% for achievement 4, with no
        // star. Buying five levels of items 1 to 5 as well replaces the percent1 value with star1.
        play.ToLevel(12).Do("key escape", "wait 1", "press Arcade GoToShop", "wait 2");
        for (int n = 0; n < 5; n++) play.Do("press MainShop PreUpgrade 0", "wait 0.2");
        play.Do("key escape", "wait 2", "press Fader LoadNextLevel Achievements", "wait 2");
        Assert.True(play.Shows("percent1 \"16%\""));
        Assert.True(play.Shows("percent4 \"0%\""));
        Assert.DoesNotContain("star", play.Screen);
        play.Do("key escape", "wait 2", "press Fader LoadNextLevel Shop", "wait 2");
        for (int item = 1; item < 6; item++)
            for (int n = 0; n < 5; n++) play.Do("press MainShop PreUpgrade " + item, "wait 0.2");
        play.Do("key escape", "wait 2", "press Fader LoadNextLevel Achievements", "wait 2");
        Assert.True(play.Shows("star1"));
        Assert.DoesNotContain("percent1 \"", play.Screen);
    }

    [Fact]
    public void MapShowsReachedLevelsAndOpensEndlessModeFromLevelTwenty()
    {
        using var play = new Play();
        // A fresh map shows only Level1, has no level field and keeps endless mode locked until
        // level 20. At level 20 the map marks levels up to 19 as solved and enables endless mode,
        // which loads Arcade with level -1.
        play.ToMenu().Do("press MainMenu ChangeScene", "wait 2");
        Assert.True(play.Shows("Level1"));
        Assert.DoesNotContain("Level2", play.Screen);
        Assert.DoesNotContain("inputField", play.Screen);
        Assert.True(play.Shows("endlessBtn \"\" [off]"));
        Assert.True(play.Shows("endlessTxt \"Reach level 20\""));
        using var cheat = new Play();
        cheat.ToLevel(20).Do("key escape", "wait 1", "press Arcade GoToMainMenu", "wait 2", "press MainMenu ChangeScene", "wait 2");
        Assert.True(cheat.Shows("Level20"));
        Assert.True(cheat.Shows("Solved19"));
        Assert.DoesNotContain("Solved20", cheat.Screen);
        Assert.True(cheat.Shows("endlessBtn \"\" [on]"));
        cheat.Do("press MapControll EndlessMode", "wait 2");
        Assert.Equal("Arcade", cheat.Scene);
        Assert.Equal(-1, Game.control.level);
    }

    [Fact]
    public void GameOverSpendsAGloveGoesToShopWithoutOneAndBacksToTheCheckpoint()
    {
        using var play = new Play();
        // Level 47 is lost after 150 seconds. With 5 gloves the Game Over button reads Continue,
        // and PayLife spends one glove, goes to Map and sets status 1.
        play.ToLevel(47).Do("wait 150");
        Assert.Equal("Game Over", play.Scene);
        Assert.True(play.Shows("unlimited \"x5\""));
        Assert.True(play.Shows("btnContShop \"Continue\""));
        play.Do("press GameOver PayLife", "wait 2");
        Assert.Equal("Map", play.Scene);
        Assert.Equal((4, 1), (Game.control.addGloves, Game.control.status));
        // Gloves are set to 0 directly so that the next loss offers the shop, where PayLife now
        // leads. GoToMenu from Game Over then puts the player back at level 40 with status and
        // score at 0.
        Game.control.addGloves = 0;
        play.Do("press Fader LoadNextLevel Arcade", "wait 2", "press Arcade ResumeGame", "wait 150");
        Assert.True(play.Shows("btnContShop \"Shop\""));
        play.Do("press GameOver PayLife", "wait 2");
        Assert.Equal("Shop", play.Scene);
        play.Do("key escape", "wait 2", "press MainMenu ChangeScene", "wait 2", "press GameOver GoToMenu", "wait 2");
        Assert.Equal("Main Menu", play.Scene);
        Assert.Equal((40, 0, 0), (Game.control.level, Game.control.status, Game.control.score));

        // The save file is edited through DatManager to grant unlimited gloves and status 2. After
        // a restart the menu's ChangeScene opens Game Over, which shows Unlimited, and PayLife
        // goes to Map while gloves stay at 0.
        string file = Path.Combine(play.Data, "Ch3at5y5t3m.txt");
        DatList d = DatManager.Load<DatList>(File.ReadAllText(file));
        d.datUpgrade.unlimitedGloves = true;
        d.datMain.status = 2;
        File.WriteAllText(file, DatManager.Save(d));
        play.Start().ToMenu(null).Do("press MainMenu ChangeScene", "wait 2");
        Assert.True(play.Shows("unlimited \"Unlimited\""));
        play.Do("press GameOver PayLife", "wait 2");
        Assert.Equal(("Map", 0), (play.Scene, Game.control.addGloves));
    }

    [Fact]
    public void OutroLeadsToWellDoneAndANewRoundOnTheMap()
    {
        using var play = new Play();
        // Finishing level 94 leads to Outro rather than WellDone. Outro is still showing after 19
        // more seconds and has given way to WellDone 2 seconds later. Going from there to the Map
        // starts again at level 1.
        play.ToLevel(94).Do("press Arcade CheatFinish", "wait 3", "press finishLevel SetAnimationState 2", "wait 2");
        Assert.Equal("Outro", play.Scene);
        play.Do("wait 19");
        Assert.Equal("Outro", play.Scene);
        play.Do("wait 2");
        Assert.Equal("WellDone", play.Scene);
        play.Do("press Fader LoadNextLevel Map", "wait 2");
        Assert.Equal(1, Game.control.level);
        Assert.True(play.Shows("levelToGo \"1\""));
    }
}
