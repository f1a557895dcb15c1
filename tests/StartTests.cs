/*
 * Checks a whole start of the program against its saved data and data files, each test driving it
 * through a Play with its own data folder and seed. Starting over on the same Play reruns the
 * program over the files the last run left behind, which is how saving and loading get checked.
 * Profile files are edited directly between starts to steer what the next start reads. Level data
 * is read under a comma-decimal culture to show that its numbers still parse the same way.
 */
using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The build, the start, the saved data and the data files.</summary>
public class StartTests
{
    [Fact]
    public void ProfileSavedByTheGameComesBackOnANewStart()
    {
        using var play = new Play();
        // The cheat profile reaches level 12 through Map, then Escape leaves the level before
        // quitting.
        play.ToLevel(12).Do("key escape", "wait 1");
        // Null skips entering a profile, since the saved one should be loaded without asking.
        play.Do("quit").Start().ToMenu(null);
        Assert.Equal("Main Menu", play.Scene);
        Assert.Equal(12, Game.control.level);
        Assert.Equal(300000, Game.control.addCoins);
        Assert.Equal(-2, Game.control.currentRow);
        play.Do("press Fader LoadNextLevel Shop", "wait 2", "press MainShop PreUpgrade 2", "wait 1");
        // There is no quit before this restart, so the shield and the 1500-coin cost only show up
        // if the purchase was written to disk when it was made.
        play.Start().ToMenu(null);
        Assert.Equal(1, Game.control.addShield);
        Assert.Equal(300000 - 1500, Game.control.addCoins);
        Assert.True(File.Exists(Path.Combine(play.Data, "Ch3at5y5t3m.txt")));
        Assert.True(File.Exists(Path.Combine(play.Data, "playerprefs.json")));
    }

    [Fact]
    public void StartRunsSplashAaaEnterFacebookLoginAndIntroIntoMainMenu()
    {
        using var play = new Play();
        // Waits add up: Splash at 4 s, AAA Enter at 5 s, FacebookLogin at 10 s, the skip button by
        // 14 s, Intro at 22 s.
        play.Do("wait 4");
        Assert.Equal("Splash", play.Scene);
        play.Do("wait 1");
        Assert.Equal("AAA Enter", play.Scene);
        play.Do("wait 5");
        Assert.Equal("FacebookLogin", play.Scene);
        play.Do("wait 4");
        Assert.Contains("skipBtn", play.Screen);
        play.Do("wait 8");
        Assert.Equal("Intro", play.Scene);
        // At 122 s the intro still runs, and Main Menu only comes by 134 s, so the intro holds
        // until it ends on its own.
        play.Do("wait 100");
        Assert.Equal("Intro", play.Scene);
        play.Do("wait 12");
        Assert.Equal("Main Menu", play.Scene);
        Assert.True(play.Shows("btnPlay \"Play\" [on]"));
    }

    [Fact]
    public void DailyCounterGrowsOnTheNextDayAndRestartsAfterAGap()
    {
        using var play = new Play();
        play.ToMenu();
        string file = Path.Combine(play.Data, "Ann.txt");
        // Rewrites the profile file as if it had last been played daysAgo days before today, with
        // the given counter.
        void SetDay(int daysAgo, int addicted)
        {
            DatList d = DatManager.Load<DatList>(File.ReadAllText(file));
            d.datAchievement.dateTime = DateTime.Today.AddDays(-daysAgo);
            d.datAchievement.addicted = addicted;
            File.WriteAllText(file, DatManager.Save(d));
        }
        // Yesterday with 4 gives 5, three days ago resets it to 0, and yesterday with 29 gives 30
        // with 2000 coins.
        SetDay(1, 4);
        play.Start().ToMenu(null);
        Assert.Equal(5, Game.control.addicted);
        SetDay(3, 4);
        play.Start().ToMenu(null);
        Assert.Equal(0, Game.control.addicted);
        SetDay(1, 29);
        play.Start().ToMenu(null);
        Assert.Equal(30, Game.control.addicted);
        Assert.Equal(2000, Game.control.addCoins);
    }

    [Fact]
    public void TextsComeFromTheChosenLanguage()
    {
        using var play = new Play();
        play.ToMenu().Do("press Fader LoadNextLevel Settings", "wait 2");
        Assert.True(play.Shows("settingsMusic \"Music\""));
        play.Do("press Settings SvitchLanguage spanish", "press Labels ChangeLanguage");
        Assert.True(play.Shows("settingsMusic \"Música\""));
        Assert.Equal("Wrong Text Key!", Game.control.GetTextData("no such key"));
    }

    [Fact]
    public void LevelTakesSpeedTargetAndBlockKindsFromItsRow()
    {
        using var play = new Play();
        // The current culture is shared by every test, so it is restored in finally even if the
        // level fails to load.
        CultureInfo culture = CultureInfo.CurrentCulture, comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        CultureInfo.CurrentCulture = comma;
        try { play.ToLevel(25); } finally { CultureInfo.CurrentCulture = culture; }
        Assert.Equal(1.34f, Arcade.arcade.speed, 2);
        Assert.True(play.Shows("Progress 0/23"));
        Assert.Equal(new[] { 5, 0, 0, 8, 100, 10, 8, 8, 6, 6, 0, 8 }, Arcade.arcade.creationData);
        Assert.Equal(146, Arcade.arcade.totalRand);
    }
}
