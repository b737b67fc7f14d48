using System;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as a user does, with the typed commands given, and returns what it printed.
public static class Game
{
    // From full stores: builds 农田, 仓库 and 图书馆, which bring 科学, the 科技 tab and 研究农业.
    public const string Library = "key F\nclick Tab1\nclick Op0Operate\nclick Op1Operate\nclick Op2Operate\n";
    public const string Agriculture = Library + "key F\nclick Tab2\nclick Op0Operate\nclick Op0Operate\n";

    public static string NewFolder()
    {
        return Directory.CreateTempSubdirectory("civbuilding").FullName;
    }

    public static string Play(string folder, string commands)
    {
        var printed = new StringWriter();
        var console = Console.Out;
        Console.SetOut(printed);
        Console.SetIn(new StringReader(commands));
        try
        {
            Program.Main(new[] { folder });
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    // The screen printed after each command, the start's first; each followed by what the next command printed.
    public static string[] Screens(string printed)
    {
        return printed.Split("---- screen ----\n").Skip(1).ToArray();
    }
}
