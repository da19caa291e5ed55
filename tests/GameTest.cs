// Shared set-up for the job tests: a fresh engine with the host's scenes and a PlayerPrefs file of the test's own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    protected readonly List<string> Logs = new List<string>();
    readonly string prefs = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".txt");

    protected GameTest()
    {
        PlayerLoop.Reset();
        PlayerLoop.PrefsPath = prefs;
        PlayerLoop.BundleRoot = AppContext.BaseDirectory;
        PlayerLoop.Log = Logs.Add;
        Scenes.RegisterAll();
        NewRun();
    }

    // As on a new start of the program: the game's singletons and statics of an earlier test are gone.
    protected static void NewRun()
    {
        var flags = BindingFlags.NonPublic | BindingFlags.Static;
        typeof(MessageCenter).GetField("m_intance", flags).SetValue(null, null);
        typeof(GameInput).GetField("m_instance", flags).SetValue(null, null);
        typeof(GameQualityManager).GetField("m_instance", flags).SetValue(null, null);
        Player.baseAttack = 0;
    }

    public void Dispose()
    {
        PlayerLoop.Reset();
        File.Delete(prefs);
    }

    // Starts the host's scene and lets it settle, as the host does.
    protected void Load(string scene, float seconds = 0.1f)
    {
        PlayerLoop.LoadScene(scene);
        PlayerLoop.Run(seconds);
    }

    // Typed commands, as a player gives them to the host.
    protected void Type(params string[] lines)
    {
        foreach (var line in lines)
            Assert.True(Program.Command(line), line);
    }

    protected static T Find<T>(string name) where T : Component
    {
        var go = Program.FindAny(name);
        Assert.True(go != null, "no object " + name);
        return go.GetComponent<T>();
    }

    protected IEnumerable<string> Errors()
    {
        return Logs.FindAll(l => l.StartsWith("Error") || l.Contains("Exception"));
    }
}
