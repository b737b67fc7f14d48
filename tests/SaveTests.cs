/*
 * Exercises saving and loading end to end: each test runs the game in a new folder with a script
 * of clicks, keys, waits and focus, then checks the printed screens or the Save.xml written under
 * PlayerData. Load and LeftOnline read and rewrite that XML with XmlSerializer, so a test can move
 * the save's LastOnline back before the next run. Asserted screen indexes point into the list
 * Game.Screens splits from one run's output, so changing a script changes which index holds a
 * given state.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Xunit;

public class SaveTests
{
    private static PlayerData Load(string folder)
    {
        using var stream = File.OpenRead(folder + "/PlayerData/Save.xml");
        return (PlayerData)new XmlSerializer(typeof(PlayerData)).Deserialize(stream);
    }

    /// <summary>
    /// Rewrites the save with LastOnline moved back by local time, so the next run sees the player
    /// as away; in these tests one minute counts as one day, e.g. 10 minutes gives 你离开了10天 and 食物
    /// rises from 0 to 5.0 at 0.5 a day.
    /// </summary>
    private static void LeftOnline(string folder, double minutesAgo)
    {
        var save = Load(folder);
        save.LastOnline = DateTime.Now.AddMinutes(-minutesAgo);
        File.Delete(folder + "/PlayerData/Save.xml");
        using var stream = File.Create(folder + "/PlayerData/Save.xml");
        new XmlSerializer(typeof(PlayerData)).Serialize(stream, save);
    }

    // 农田 built and the stores emptied: 食物 grows by 0.5 a day from 0.
    private const string Farm = "key F\nclick Tab1\nclick Op0Operate\nkey E\n";

    [Fact]
    public void SaveWritesTheWholeGameAndAutoSaveRepeatsIt()
    {
        var folder = Game.NewFolder();
        var screens = Game.Screens(Game.Play(folder, Game.Agriculture + "click Tab3\nclick Op1Operate\nclick Save\nwait 1\n"));

        // The saving message shows on the screen right after Save and is gone after the one-second
        // wait.
        Assert.Contains("InfoText 正在保存...", screens[12]);
        Assert.DoesNotContain("InfoText", screens[13]);
        var save = Load(folder);
        Assert.Equal(80, save.AllRes.Single(r => r.Name == "食物").Value);
        Assert.Equal(150, save.AllRes.Single(r => r.Name == "木头").Max);
        Assert.True(save.AllRes.Single(r => r.Name == "科学").IsUnlocked);
        Assert.Equal("农业", save.AllRes.Single(r => r.Name == "食物").Growth.MultMods.Single().Source);
        // The last argument compares to three decimal places.
        Assert.Equal(11.5f, save.AllBuildings.Single(b => b.Name == "农田").BuildingCosts[0].Value, 3);
        Assert.True(save.AllTech.Single().IsUnlocked);
        Assert.True(save.AllOperations.OfType<PolicyOperation>().Single(p => p.Name == "政策二").Applied);
        Assert.True(save.AllTabs.All(t => t.IsUnlocked));
        Assert.Equal(150, save.OfflineMax);

        // With the file removed, a 120-second run can only pass if the game writes the save again
        // by itself.
        File.Delete(folder + "/PlayerData/Save.xml");
        Game.Play(folder, "wait 120\n");
        Assert.True(File.Exists(folder + "/PlayerData/Save.xml"));
    }

    [Fact]
    public void ContinueShowsTheSavedGame()
    {
        var folder = Game.NewFolder();
        var saved = Game.Screens(Game.Play(folder, Game.Agriculture + "wait 1\nclick Tab1\nclick Save\n")).Last();
        var continued = Game.Screens(Game.Play(folder, "click Tab1\n")).Last();

        // Only resource, tab and operation lines are compared between the saved and continued
        // runs.
        string Shown(string screen) => string.Join("\n", screen.Split('\n').Where(l => l.StartsWith("Res") || l.StartsWith("Tab") || l.StartsWith("Op")));
        Assert.Contains("农田(1)", Shown(continued));
        Assert.Equal(Shown(saved), Shown(continued));
    }

    [Fact]
    public void SaveLoadsWithAnOldTailAfterItAndAnUnfinishedSaveIsKept()
    {
        var folder = Game.NewFolder();
        Game.Play(folder, "click Tab0\nclick Op0Operate\nclick Save\n");
        // Puts stray text after the closing tag, like the tail of a longer, older save; the run
        // must still load, and the file it leaves must end with the closing tag.
        File.AppendAllText(folder + "/PlayerData/Save.xml", "yerData>\n</PlayerData>");

        var screen = Game.Screens(Game.Play(folder, "")).Last();
        Assert.Contains("食物 : 1.0/100.0", screen);
        Assert.EndsWith("</PlayerData>", File.ReadAllText(folder + "/PlayerData/Save.xml"));

        // Keeps the first 3000 characters, which cuts the XML short; the run after it must leave
        // this file byte for byte unchanged.
        var unfinished = File.ReadAllText(folder + "/PlayerData/Save.xml")[..3000];
        File.WriteAllText(folder + "/PlayerData/Save.xml", unfinished);
        Game.Play(folder, "");
        Assert.Equal(unfinished, File.ReadAllText(folder + "/PlayerData/Save.xml"));
    }

    [Fact]
    public void OfflineDaysAreOfferedOnceOnLoadAndNotAgainOnFocus()
    {
        var folder = Game.NewFolder();
        Game.Play(folder, Farm + "click Save\n");
        LeftOnline(folder, 10);
        var screens = Game.Screens(Game.Play(folder, "click PopupLeft\nfocus\n"));

        Assert.Contains("PopupInfo 你离开了10天", screens[0]);
        Assert.Contains("食物 : 5.0/100.0", screens[1]);
        Assert.DoesNotContain("PopupInfo", screens[2]);
        Assert.Contains("食物 : 5.0/100.0", screens[2]);
    }

    [Fact]
    public void OfflinePopupNeedsMoreThanFiveDaysAndStopsAtTheMaximum()
    {
        var folder = Game.NewFolder();
        Game.Play(folder, "click Save\n");
        // Five minutes is five days, which is not more than five, so no popup; 1000 minutes is
        // capped at 100 days.
        LeftOnline(folder, 5);
        Assert.DoesNotContain("PopupInfo", Game.Play(folder, ""));
        LeftOnline(folder, 1000);
        Assert.Contains("PopupInfo 你离开了100天", Game.Play(folder, ""));
    }

    [Fact]
    public void NewGameAsksTwiceThenStartsAfresh()
    {
        var folder = Game.NewFolder();
        // Right on the first question keeps the game, as does left then left; only left on the
        // first question and right on the second resets 食物 to 0.0 and removes the save.
        var screens = Game.Screens(Game.Play(folder, "click Tab0\nclick Op0Operate\nclick Save\n" +
            "click NewGame\nclick PopupRight\nclick NewGame\nclick PopupLeft\nwait 0.5\nclick PopupLeft\n" +
            "click NewGame\nclick PopupLeft\nwait 0.5\nclick PopupRight\nclick WatchAd\n"));

        Assert.Contains("PopupInfo 是否要重新开始游戏?", screens[4]);
        Assert.Contains("食物 : 1.0/100.0", screens[5]);
        Assert.Contains("PopupInfo 真的要重新开始游戏?", screens[8]);
        Assert.DoesNotContain("Popup", screens[9]);
        Assert.Contains("食物 : 1.0/100.0", screens[9]);
        Assert.Contains("食物 : 0.0/100.0", screens[13]);
        Assert.False(File.Exists(folder + "/PlayerData/Save.xml"));
        Assert.Contains("PopupInfo 是否要观看广告获得100天离线收益?", screens[14]);
    }

    [Fact]
    public void WatchingTheAdAddsAHundredDays()
    {
        // Right on the ad question adds nothing; left adds 100 days, 100 × 0.5 = 50.0 食物.
        var screens = Game.Screens(Game.Play(Game.NewFolder(), Farm + "click WatchAd\nclick PopupRight\nclick WatchAd\nclick PopupLeft\n"));

        Assert.Contains("PopupInfo 是否要观看广告获得100天离线收益?", screens[5]);
        Assert.DoesNotContain("食物 : 50.0/100.0", screens[6]);
        Assert.Contains("食物 : 50.0/100.0", screens[8]);
    }

    [Fact]
    public void DeveloperKeys()
    {
        var folder = Game.NewFolder();
        // The screenshot is checked under this folder's Assets, so the run's current directory is
        // set to it.
        Environment.CurrentDirectory = folder;
        var printed = Game.Play(folder, Farm + "key Q\nkey F\nwait 1\nkey E\nwait 1\nkey G\nkey G\n" + string.Concat(Enumerable.Repeat("click Tab0\n", 50)));
        var screens = Game.Screens(printed);

        Assert.Contains("食物 : 50.0/100.0", screens[5]);
        Assert.Contains("Res1Value 木头 : 100.0/100.0", screens[7]);
        Assert.Contains("食物 : 0.5/100.0", screens[9]);
        Assert.Contains("Res1Value 木头 : 0.0/100.0", screens[9]);
        Assert.StartsWith("---- screen ----", File.ReadAllText(folder + "/Assets/screenshot1.png"));
        // Counts output lines that parse as a number; exactly two are expected from this script.
        Assert.Equal(2, printed.Split('\n').Count(l => float.TryParse(l, out _)));
    }
}
