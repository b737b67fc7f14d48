/*
 * Clicks the Toast, Sum and Send buttons in a new game and checks that each Android call's reply
 * is printed.
 */
using Xunit;

public class AndroidTests
{
    [Fact]
    public void AndroidCallsReachTheActivityAndComeBack()
    {
        var printed = Game.Play(Game.NewFolder(), "click Toast\nclick Sum\nclick Send\n");

        Assert.Contains("toast: hello unity\n", printed);
        Assert.Contains("计算结果:180\n", printed);
        Assert.Contains("loveyou\n", printed);
    }
}
