/*
 * Plays the game through typed commands on a fresh data folder and checks the printed screens,
 * plus two direct checks of resource clamping and modifier growth. Game.Screens puts the start
 * screen at index 0 and the screen after the n-th command at index n, so each index below counts
 * commands. A play writes into its folder, so a second play on the same folder starts from the
 * first play's files.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using UnityEngine;
using Xunit;

public class PlayTests
{
    [Fact]
    public void ExampleButtonWritesTheFiveExampleFiles()
    {
        var folder = Game.NewFolder();
        var path = folder + "/XMLHelper/";
        Directory.CreateDirectory(path);
        // The stale file is far longer than any new example. If the writer kept the old tail, the
        // leftover text would make the XML read below fail.
        File.WriteAllText(path + "OperationsExample.xml", new string(' ', 20000) + "old");
        Game.Play(folder, "click Example\n");

        foreach (var file in new[] { "ResourcesExample.xml", "BuildingsExample.xml", "TabsExample.xml", "TechsExample.xml" })
        {
            Assert.True(File.Exists(path + file), file);
        }
        using var stream = File.OpenRead(path + "OperationsExample.xml");
        var operations = (List<Operation>)new XmlSerializer(typeof(List<Operation>)).Deserialize(stream);
        Assert.Equal(new[] { typeof(ClickOperation), typeof(BuildingOperation), typeof(TechnologyOperation), typeof(PolicyOperation) },
            operations.Select(o => o.GetType()));
    }

    [Fact]
    public void NewGameStartsFromTheDefaultData()
    {
        var folder = Game.NewFolder();
        // With no commands, the list holds only the start screen.
        var screen = Game.Screens(Game.Play(folder, ""))[0];

        Assert.True(File.Exists(folder + "/DefaultData/AllResources.xml"));
        Assert.Contains("Res0Value 食物 : 0.0/100.0\nRes0Change 0.00\nRes1Value 木头 : 0.0/100.0", screen);
        Assert.Contains("Res2Value 石头 : 0.0/100.0", screen);
        Assert.Contains("Tab0Text 行动\nTab1Text 建筑\n", screen);
        Assert.DoesNotContain("科学", screen);
        Assert.DoesNotContain("Tab2", screen);

        // Default data kept from a build with fewer resources leaves a resource slot empty.
        var serializer = new XmlSerializer(typeof(List<Res>));
        // Rewrites the stored resources with only their first three. The second play on this
        // folder must then print no exception and still fill slot Res2.
        var resources = (List<Res>)serializer.Deserialize(new StringReader(File.ReadAllText(folder + "/DefaultData/AllResources.xml")));
        using (var stream = File.Create(folder + "/DefaultData/AllResources.xml"))
        {
            serializer.Serialize(stream, resources.Take(3).ToList());
        }
        var printed = Game.Play(folder, "");
        Assert.DoesNotContain("Exception", printed);
        Assert.Contains("Res2Value 石头 : 0.0/100.0", printed);
    }

    [Fact]
    public void ResourcesGrowEachDayShowFullAndDetail()
    {
        // Counting commands, index 5 follows the first wait 1, index 6 follows click Res0, and
        // index 8 follows the last wait 1.
        var screens = Game.Screens(Game.Play(Game.NewFolder(), "key F\nclick Tab1\nclick Op0Operate\nkey E\nwait 1\nclick Res0\nkey F\nwait 1\n"));

        Assert.Contains("Res0Value 食物 : 0.5/100.0\nRes0Change 0.50", screens[5]);
        Assert.DoesNotContain("Res0 RGBA", screens[5]);
        Assert.Contains("DetailText 食物: 养活人们的粮食\n\n农田: 0.50\n\n3分钟后会满", screens[6]);
        Assert.Contains("Res0 RGBA(1.00, 0.16, 0.00, 0.35)\nRes0Value 食物 : 100.0/100.0", screens[8]);
    }

    [Fact]
    public void TabsShowTheirUnlockedOperations()
    {
        // Index 1 follows click Tab0 and index 2 follows click Tab1; the building tab fills only
        // two slots, so Op2 is not printed.
        var screens = Game.Screens(Game.Play(Game.NewFolder(), "click Tab0\nclick Tab1\n"));

        Assert.Contains("Op0OperateText 收集食物", screens[1]);
        Assert.Contains("Op2OperateText 收集石头", screens[1]);
        Assert.Contains("Op0OperateText 农田(0)", screens[2]);
        Assert.Contains("Op1OperateText 仓库(0)", screens[2]);
        Assert.DoesNotContain("Op2", screens[2]);
    }

    [Fact]
    public void ClickOperationsSpendAndAdd()
    {
        // Index 2 shows that a wood gather with no food adds nothing. The food gather then gives
        // food 1, and the wood gather trades it for wood 1.
        var screens = Game.Screens(Game.Play(Game.NewFolder(), "click Tab0\nclick Op1Operate\nclick Op0Operate\nclick Op1Operate\n"));

        Assert.Contains("食物 : 0.0/100.0", screens[2]);
        Assert.Contains("木头 : 0.0/100.0", screens[2]);
        Assert.Contains("食物 : 1.0/100.0", screens[3]);
        Assert.Contains("食物 : 0.0/100.0", screens[4]);
        Assert.Contains("木头 : 1.0/100.0", screens[4]);
    }

    [Fact]
    public void BuildingsRaiseCostsAndApplyTheirEffects()
    {
        // Library is five commands, so index 3 follows the farm, 4 the warehouse and 5 the
        // library. Index 6 follows the farm's detail and 7 the new tech tab.
        var screens = Game.Screens(Game.Play(Game.NewFolder(), Game.Library + "click Op0Detail\nclick Tab2\n"));

        Assert.Contains("Op0OperateText 农田(1)", screens[3]);
        Assert.Contains("Res0Change 0.50", screens[3]);
        Assert.Contains("Res1Value 木头 : 70.0/150.0", screens[4]);
        Assert.Contains("Op2OperateText 图书馆(0)", screens[4]);
        Assert.Contains("Res3Value 科学 : 50.0/50.0\nRes3Change 0.20", screens[5]);
        Assert.Contains("Tab2Text 科技", screens[5]);
        Assert.Contains("农田: \n建造花费: \n木头: 11.50", screens[6]);
        Assert.Contains("Op0OperateText 农业\n", screens[7]);
    }

    [Fact]
    public void TechnologyIsResearchedOnce()
    {
        // Agriculture ends with two research clicks at indexes 8 and 9. Science ends at 40 of 50,
        // so only one research cost was spent.
        var screens = Game.Screens(Game.Play(Game.NewFolder(), Game.Agriculture));

        Assert.Contains("Res3Value 科学 : 40.0/50.0", screens[9]);
        Assert.Contains("Op0OperateText 农业(已研究)", screens[9]);
        Assert.Contains("Res0Change 0.60", screens[9]);
        Assert.Contains("Tab3Text 政策", screens[9]);
    }

    [Fact]
    public void PolicyIsChosenOnce()
    {
        // Index 11 follows the first policy click and index 12 the second; food stays at 80.0, so
        // the repeat spends nothing.
        var screens = Game.Screens(Game.Play(Game.NewFolder(), Game.Agriculture + "click Tab3\nclick Op0Operate\nclick Op0Operate\n"));

        Assert.Contains("Res0Value 食物 : 80.0/100.0\nRes0Change 0.85", screens[11]);
        Assert.Contains("Op0OperateText 政策一(已选择)", screens[11]);
        Assert.Contains("Res0Value 食物 : 80.0/100.0", screens[12]);
    }

    [Fact]
    public void DetailShowsCostsAndEffectsAndRefreshes()
    {
        // Index 2 follows Op1Detail, index 7 follows click Res0, and index 9 follows wait 0.5 (10
        // frames), so the detail text refreshes without another click.
        var screens = Game.Screens(Game.Play(Game.NewFolder(),
            "click Tab0\nclick Op1Detail\nkey F\nclick Tab1\nclick Op0Operate\nkey E\nclick Res0\nkey F\nwait 0.5\n"));

        Assert.Contains("DetailText 花费: \n食物: 1.00\n\n作用: \n增加1木头", screens[2]);
        Assert.Contains("3分钟后会满", screens[7]);
        Assert.Contains("0分钟后会满", screens[9]);
    }

    [Fact]
    public void DaysPassAndOperateColoursFollowThem()
    {
        // GetTime is read outside the play, so its day count carries over. Game.cs turns off
        // parallel tests, so only this play moves it, by three days.
        var before = Days(TimeManager.GetTime());
        var screens = Game.Screens(Game.Play(Game.NewFolder(), "click Tab1\nkey F\nwait 2\n"));

        Assert.Equal(before + 3, Days(TimeManager.GetTime()));
        Assert.Contains("Op0Operate RGBA(1.00, 1.00, 1.00, 1.00)", screens[2]);
        Assert.Contains("Op0Operate RGBA(0.80, 1.00, 0.70, 1.00)", screens[3]);
    }

    private static int Days(string time)
    {
        // Parses the optional 年 and 月 parts and the 天 count, so 1年2月3天 gives 1×403 + 2×31 + 3 =
        // 468. A string that does not match leaves every group unmatched and gives 0.
        var match = Regex.Match(time, @"^(?:(\d+)年)?(?:(\d+)月)?(\d+)天$");
        int Part(int i) => match.Groups[i].Success ? int.Parse(match.Groups[i].Value) : 0;
        return Part(1) * 403 + Part(2) * 31 + Part(3);
    }

    [Fact]
    public void EachActionPlaysItsSound()
    {
        var printed = Game.Play(Game.NewFolder(), Game.Agriculture + "click Tab0\nclick Op0Operate\nclick Op0Detail\n");

        foreach (var sound in new[] { "Tab", "Building", "Technology", "Click", "Detail" })
        {
            Assert.Contains("sound: " + sound + "\n", printed);
        }
    }

    [Fact]
    public void CostsAreSpentAllOrNone()
    {
        // Twenty food gathers, then twenty wood gathers that each cost 1 food, leave food at 0,
        // wood at 20 and stone at 0. The warehouse is then refused and takes none of these.
        var gather = string.Concat(Enumerable.Repeat("click Op0Operate\n", 20)) + string.Concat(Enumerable.Repeat("click Op1Operate\n", 20));
        var screen = Game.Screens(Game.Play(Game.NewFolder(), "click Tab0\n" + gather + "click Tab1\nclick Op1Operate\n")).Last();

        Assert.Contains("Op1OperateText 仓库(0)", screen);
        Assert.Contains("Res1Value 木头 : 20.0/100.0", screen);
        Assert.Contains("Res2Value 石头 : 0.0/100.0", screen);
    }

    [Fact]
    public void ResourceValueStaysBetweenZeroAndMax()
    {
        var res = new Res("食物", "", 10, true);
        res.ChangeValue(15);
        // Adding 15 to an empty store stops at the maximum of 10, and taking 20 stops at 0.
        Assert.Equal(10, res.Value);
        res.ChangeValue(-20);
        Assert.Equal(0, res.Value);
    }

    [Fact]
    public void GrowthIsBasePlusFlatTimesOnePlusMultiply()
    {
        var growth = new ModifiedFloat(1);
        growth.AddMod(new Mod(0.5f, "a", ModType.Flat));
        growth.AddMod(new Mod(0.5f, "b", ModType.Flat));
        growth.AddMod(new Mod(0.25f, "c", ModType.Multiply));
        growth.AddMod(new Mod(0.25f, "d", ModType.Multiply));
        // (1 + 0.5 + 0.5) × (1 + 0.25 + 0.25) = 2 × 1.5 = 3, compared to four decimal places.
        Assert.Equal(3f, growth.Value, 4);
    }
}
