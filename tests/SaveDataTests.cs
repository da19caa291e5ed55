using System.Reflection;
using UnityEngine;
using Xunit;

// The save data (UIDatabaseScript on "Database"): first-run defaults, then read back by a new load.
public class SaveDataTests : GameTest
{
    [Fact]
    public void FirstRunWritesDefaultsThatTheNextLoadReadsBack()
    {
        Load("StartMenu");
        Assert.Equal("true", PlayerPrefs.GetString("init"));
        Assert.Equal(2500f, PlayerPrefs.GetFloat("currentMoney"));
        Assert.Equal("true", PlayerPrefs.GetString("weapons_MP9"));
        Assert.Equal("false", PlayerPrefs.GetString("weapons_AWP"));
        Assert.Equal(5, PlayerPrefs.GetInt("toolkits_grenades"));
        Assert.Equal(new[] { true, false }, PlayerPrefsX.GetBoolArray("waveStates")[..2]);

        // A purchase is saved, and a new load (the next scene) reads it back instead of the defaults.
        UIDatabaseScript.setCurrentMoney(1200);
        UIDatabaseScript.setToolkitSelected("grenades", 2);
        Load("MainMenu");
        Assert.Equal(1200f, UIDatabaseScript.GetCurrentMoney());
        Assert.Equal(7, UIDatabaseScript.getToolkitSelected("grenades"));
        Assert.Equal("HandGun", UIDatabaseScript.getCurrentViceEquipId());
        Assert.True(UIDatabaseScript.getWeaponselected("HandGun"));
        Assert.False(UIDatabaseScript.getWeaponselected("AWP"));
        Assert.Empty(Errors());
    }

    [Fact]
    public void TheCharacterChosenPlaysAfterARestart()
    {
        Load("StartMenu");
        PlayerPrefs.SetInt("completeHowToPlay", 1);
        UIDatabaseScript.setCurrentMoney(6000);
        Load("MainMenu");
        Type("click StoreTab", "click CharacterTab", "click character_1/Buy");
        Assert.Equal("FutureSoldier", PlayerPrefs.GetString("currentCharacter"));
        PlayerLoop.Quit();

        // The next start of the program, at a level: a new process holds no character id and no defence table yet.
        PlayerLoop.Reset();
        NewRun();
        foreach (var name in new[] { "characterId", "objectDefence" })
            typeof(UIDatabaseScript).GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        UIDatabaseScript.initObjectDefence = true;
        Load("Map(7)");
        Assert.NotNull(GameObject.Find("FutureSoldier(Clone)"));
        Assert.Empty(Errors());
    }
}
