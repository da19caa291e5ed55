using System;
using System.IO;
using Xunit;

// The start: the host program, run as a player runs it, on typed commands; its save outlives the run.
public class HostTests : GameTest
{
    static string RunHost(string input, params string[] args)
    {
        var output = new StringWriter();
        var oldOut = Console.Out;
        var oldIn = Console.In;
        Console.SetOut(output);
        Console.SetIn(new StringReader(input));
        try
        {
            Assert.Equal(0, Program.Main(args));
        }
        finally
        {
            Console.SetOut(oldOut);
            Console.SetIn(oldIn);
        }
        return output.ToString();
    }

    [Fact]
    public void TypedCommandsReachTheMenusAndTheSavedGameIsThereOnTheNextStart()
    {
        Environment.SetEnvironmentVariable("GAME_PREFS", UnityEngine.PlayerLoop.PrefsPath);
        string first = RunHost("show\nclick Newgame\nwait 6\nscene\ndance\nclick Nowhere\nprefs\nquit\n");
        Assert.Contains("Newgame", first);
        Assert.Contains("HowToPlay" + Environment.NewLine, first);
        Assert.Contains("unknown command 'dance'", first);
        Assert.Contains("no object named 'Nowhere'", first);
        Assert.Contains("New Game", first);
        Assert.Contains("Loaded scene HowToPlay", Logs);

        // The next start finds the saved game: a new game now asks before it wipes it.
        UnityEngine.PlayerLoop.Reset();
        string second = RunHost("click Newgame\nshow\nquit\n");
        Assert.Contains("WantToRestart/Yes", second);
        Assert.Empty(Errors());
    }
}
