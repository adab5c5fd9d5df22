/*
 * xUnit tests for LesterService that read console output written by the stubs. Each check sets the
 * wanted level and money, dials the Fixer and raises one tick. Game state is static and shared, so
 * parallel runs are turned off and the constructor resets mission and language.
 */
using System;
using System.IO;
using GTA;
using iFruitAddon2;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LesterServiceTests
{
    private readonly StringWriter output = new StringWriter();

    public LesterServiceTests()
    {
        // xUnit builds a new instance for each test, so every test reads only the output it
        // produced.
        Console.SetOut(output);
        Game.IsMissionActive = false;
        Game.Language = Language.American;
    }

    private static void CallFixer(LesterService lester, int wanted, int money)
    {
        Game.Player.Wanted.WantedLevel = wanted;
        Game.Player.Money = money;
        CustomiFruit.Call("Fixer");
        // The dial is recorded before the tick so that the tick can act on it.
        lester.RaiseTick();
    }

    [Fact]
    public void LoadingShowsTickerAndHelpText()
    {
        new LesterService();
        Assert.Contains("Ticker: ~b~Lester:~s~ Lester's service loaded.", output.ToString());
        Assert.Contains("Help: Call the ~b~Fixer~s~", output.ToString());
    }

    [Fact]
    public void TwoStarsArePaidAndCleared()
    {
        CallFixer(new LesterService(), 2, 3000);
        // Two stars cost $1000 here (3000 to 2000), and the same $500 per star matches 3 stars for
        // 1500, the $2000 needed for 4 and 2500 for 5.
        Assert.Equal(2000, Game.Player.Money);
        Assert.Equal(0, Game.Player.Wanted.WantedLevel);
        Assert.Contains("The cops were temporarily blinded.", output.ToString());
        Assert.Contains("Call ended.", output.ToString());
    }

    [Fact]
    public void ThreeStarsAreClearedFullyOrInPart()
    {
        CallFixer(new LesterService(), 3, 3000);
        int level = Game.Player.Wanted.WantedLevel;
        Assert.Equal(1500, Game.Player.Money);
        // Either outcome is accepted because the clearing may be full or partial, but the price is
        // the same.
        Assert.Contains(level == 0 ? "The cops were temporarily blinded." : "I was able to remove only part of the noise.", output.ToString());
        Assert.InRange(level, 0, 2);
    }

    [Theory]
    [InlineData(2, 3000, true, "I can't help you during a mission.")]
    [InlineData(0, 3000, false, "You don't have a wanted list.")]
    [InlineData(4, 800, false, "Not enough money. Need $2000.")]
    public void RefusalsTakeNothing(int wanted, int money, bool mission, string line)
    {
        Game.IsMissionActive = mission;
        CallFixer(new LesterService(), wanted, money);
        Assert.Contains(line, output.ToString());
        // Money and wanted level must come back unchanged, so a refusal charges nothing.
        Assert.Equal(money, Game.Player.Money);
        Assert.Equal(wanted, Game.Player.Wanted.WantedLevel);
    }

    [Fact]
    public void SecondCallRightAfterPaidOneIsBusy()
    {
        LesterService lester = new LesterService();
        CallFixer(lester, 1, 3000);
        // CallFixer resets money to 2500, so the unchanged 2500 shows the busy call took nothing.
        CallFixer(lester, 2, 2500);
        Assert.Contains("I'm busy. Call me back.", output.ToString());
        Assert.Equal(2500, Game.Player.Money);
        Assert.Equal(2, Game.Player.Wanted.WantedLevel);
    }

    [Fact]
    public void FiveStarsAreTooHotOrPaid()
    {
        CallFixer(new LesterService(), 5, 3000);
        // Five stars may be refused or served, and the test checks the money for whichever line
        // was printed.
        if (output.ToString().Contains("It's too hot. I can't help you now."))
        {
            Assert.Equal(3000, Game.Player.Money);
        }
        else
        {
            Assert.Equal(500, Game.Player.Money);
        }
    }

    [Fact]
    public void RussianGameGetsRussianTexts()
    {
        // The language is set before the service is built, so even the loading ticker is expected
        // in Russian.
        Game.Language = Language.Russian;
        CallFixer(new LesterService(), 0, 3000);
        Assert.Contains("Сервис Лестера загружен.", output.ToString());
        Assert.Contains("ты не в розыске.", output.ToString());
    }
}
