using System.Linq;
using UnityEngine;
using Xunit;

// The Loading scene (LoadingMainScript), reached as the menus reach it: UIDatabaseScript.setEnterSceneName(scene).
public class LoadingTests : GameTest
{
    static string Text(string name)
    {
        return Find<UILabel>(name).text;
    }

    [Fact]
    public void TheLoadingScreenRunsAtLeastFourSecondsThenLoadsTheSceneItWasGiven()
    {
        Load("StartMenu");
        UIDatabaseScript.setEnterSceneName("MainMenu");
        Type("wait 0.1");
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.StartsWith("Tip: ", Text("Introduce"));
        Assert.True(Text("Introduce").Length > 10);
        var playing = Enumerable.Range(0, 4).SelectMany(i => Enumerable.Range(1, 4).Select(k => "weaponIcon_" + k)
            .Where(clip => Find<Animation>("WeaponIcon_" + i)[clip].enabled));
        Assert.Equal(new[] { "weaponIcon_1", "weaponIcon_2", "weaponIcon_3", "weaponIcon_4" }, playing.OrderBy(c => c));

        string run = Find<UISprite>("RunIcon").spriteName;
        Type("wait 0.3");
        Assert.NotEqual(run, Find<UISprite>("RunIcon").spriteName);
        Type("wait 1.6");
        Assert.Matches(@"^Loading   (49|50|51) %$", Text("LoadingNum"));
        Type("wait 1.8");
        Assert.Equal("Loading", Application.loadedLevelName);
        Type("wait 0.4");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Empty(Errors());
    }

    [Fact]
    public void ANameIsNeededASceneThatCannotLoadIsHeldAndAPauseIsLifted()
    {
        Load("StartMenu");
        UIDatabaseScript.setEnterSceneName("");
        Type("wait 0.1");
        Assert.Equal("StartMenu", Application.loadedLevelName);

        UIDatabaseScript.setEnterSceneName("Map(99)");
        Type("wait 6");
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Equal("Loading   0 %", Text("LoadingNum"));

        // A level left paused: the loading screen still counts its four seconds.
        Time.timeScale = 0;
        UIDatabaseScript.setEnterSceneName("MainMenu");
        Type("wait 4.3");
        Assert.Equal("MainMenu", Application.loadedLevelName);
        Assert.Empty(Errors());
    }
}
