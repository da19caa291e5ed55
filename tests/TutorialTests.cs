using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The tutorial: the HowToPlay level (HowToPlayInSceneScript and its step scripts), the store tutorial in MainMenu
// (HowToPlayManagerScript and the click scripts), and the cut scenes (CutScreenControl).
public class TutorialTests : GameTest
{
    // The player's input for each step of the level, and the step it leads to. Space closes each NPC prompt.
    static readonly (string keys, int step)[] Level =
    {
        ("key Space", 4),                                                        // the control sheet
        ("key Space, wait 0.5, hold W, wait 3, release W", 5),                   // walk to the green block
        ("key Space, wait 0.5, key Q", 6),                                       // switch weapons
        ("key Space, wait 0.5, hold Mouse0, wait 3, release Mouse0", 7),        // shoot the first enemy
        ("key Space, wait 0.5, hold W, wait 2, release W", 8),                  // take its health pack
        ("key Space", 9),                                                        // the grenade prompt
        ("key Space, wait 3, key Space, wait 3, hold Mouse0, wait 5, release Mouse0", 10), // grenades on the wave
        ("hold W, wait 3, release W, wait 0.5, key Space", 11),                 // the coin
        ("key Space, wait 0.5, key R", 12),                                      // reload
        ("key Space, wait 0.5, key E, hold Mouse0, wait 10, release Mouse0", 13), // bullet time on two enemies
        ("key Space, wait 1, hold Mouse0, wait 3, release Mouse0", 15),         // the oil barrel and the gunners
        ("key Space, wait 5", 16),                                               // training complete
    };

    static int Step => HowToPlayManagerScript.getCurrentSteps();

    void Play(int from, int to)
    {
        foreach (var (keys, step) in Level[from..to])
        {
            Type(keys.Split(", "));
            Type("wait 1");
            Assert.Equal(step, Step);
        }
    }

    [Fact]
    public void NewGamePlaysTheTutorialLevelThroughToTheCutSceneAndMap2()
    {
        Load("StartMenu");
        Type("click Newgame", "wait 6");
        Assert.Equal("HowToPlay", Application.loadedLevelName);
        Play(0, Level.Length);
        Assert.Equal(1, PlayerPrefs.GetInt("HowToPlay"));
        Assert.Equal(1, UIDatabaseScript.IsMissionComplete(0));
        Assert.Equal("Mission complete!", Find<UILabel>("Win/Title").text);
        Assert.False(GameObject.Find("BulletTimeArrow"));

        Type("click Win/Continue", "wait 8");
        Assert.Equal("CutSceneStart", Application.loadedLevelName);
        Type("click Skip", "wait 8");
        Assert.Equal("Map(2)", Application.loadedLevelName);
        // Out of the tutorial, a grenade thrown counts towards the saved ones and the statistics.
        Type("wait 2", "hold Space", "wait 0.5", "release Space", "wait 2");
        Assert.Equal(4, PlayerPrefs.GetInt("toolkits_grenades"));
        Assert.Equal(1, UIDatabaseScript.GetGrenadeUsedNum());
        Assert.Empty(Errors());
    }

    [Fact]
    public void TutorialStepsWaitForTheirOwnCompletion()
    {
        Load("HowToPlay");
        Play(0, 2);
        // Q does nothing while step 5's prompt is up.
        Type("key Q", "wait 1");
        Assert.Equal(5, Step);

        // Step 9: the wave's three enemies must all die; the coin lies where the last one fell.
        Play(2, 6);
        var wave = Object.FindObjectsOfType(typeof(Enemy)).Cast<Enemy>().ToArray();
        Assert.Equal(3, wave.Length);
        wave[0].Attacked(1e6f);
        wave[1].Attacked(1e6f);
        Type("wait 1");
        Assert.Equal(9, Step);
        var last = wave[2].transform.position;
        wave[2].Attacked(1e6f);
        Type("wait 1");
        Assert.Equal(10, Step);
        Assert.True(Vector3.Distance(last, GameObject.Find("Coin").transform.position) < 3);
        // Step 10's text shows once the coin is taken, and says so.
        GameObject.FindWithTag("Player").transform.position = GameObject.Find("Coin").transform.position;
        Type("wait 1");
        Assert.Equal("Coin collected! Coins buy weapons in the store.", Find<UILabel>("Prompt10/Text").text);

        // A new tutorial after one that blew up the barrel: step 13 wants the barrel again, not just the gunners.
        HowToPlayInSceneScript.oilBarrel = 0;
        MessageCenter.Instance().ClearBattle();
        Load("HowToPlay");
        Type("key Space", "wait 0.1");
        HowToPlayManagerScript.setCurrentSteps(13);
        Type("wait 1");
        Assert.Equal("Gunners ahead! Shoot them down and shoot the oil barrel.", Find<UILabel>("Prompt13/Text").text);
        Type("key Space", "wait 1");
        foreach (var gunner in Object.FindObjectsOfType(typeof(GunSoldier)).Cast<GunSoldier>()) gunner.Attacked(1e6f);
        Type("wait 1");
        Assert.Equal(0, HowToPlayInSceneScript.enemyNum);
        Assert.Equal(13, Step);
        GameObject.Find("OilBarrel").GetComponent<Explosive>().Attacked(1000);
        Type("wait 1");
        Assert.Equal(15, Step);
    }

    [Fact]
    public void StoreTutorialRunsToCompleteHowToPlay()
    {
        Load("MainMenu");
        Assert.Equal(17, Step);
        // A click out of turn does not count.
        Type("click ToolkitTab", "click WeaponTab");
        Assert.Equal(17, Step);
        Type("click weapon_0/Buy", "click EquipReplace", "click weapon_1/Buy", "click ToolkitTab");
        Assert.Equal("Upgrade your health.", Find<UILabel>("Tutorial/Step23/Text").text);
        Type("click toolkit_1/Buy");
        Assert.Equal(1, PlayerPrefs.GetInt("completeHowToPlay"));
        Assert.True(UIDatabaseScript.getWeaponselected("M-16"));
        Assert.False(GameObject.Find("Step23"));

        // Once done, MainMenu no longer opens the store tutorial.
        Load("MainMenu");
        Assert.Equal(16, Step);
        Assert.False(GameObject.Find("Step17"));
        Assert.Empty(Errors());
    }

    [Fact]
    public void CutScenesMoveOnAtTheirEnd()
    {
        Load("CutSceneStart");
        Type("wait 16");
        Assert.Equal("Map(2)", Application.loadedLevelName);
        Load("CutSceneEnd");
        Type("wait 16");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }
}
