using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Level flow and HUD (issue 9) and the level scenes (issue 5): the host's levels played on typed keys, clicks and
// mouse moves, as a player gives them; fights turn the view to the nearest enemy with mouse moves and hold fire.
public class LevelFlowTests : GameTest
{
    float mouseX;

    static MessageCenter Center { get { return MessageCenter.Instance(); } }
    static Transform Me { get { return Center.GetPlayer().transform; } }
    static InGameUIMain.UI_STATUS Status { get { return Center.GetUIStatus(); } }

    // The text of a shown label under the interface's anchor, "" if it is hidden.
    static string Text(string path)
    {
        var go = GameObject.Find("InGameUI/Camera/Anchor/" + path);
        var label = go == null ? null : go.GetComponent<UILabel>();
        return label == null || !label.enabled ? "" : label.text;
    }

    static bool Shown(string path)
    {
        return GameObject.Find("InGameUI/Camera/Anchor/" + path) != null;
    }

    static string[] MissionRows()
    {
        return UnityEngine.Object.FindObjectsOfType(typeof(UILabel)).Cast<UILabel>()
            .Where(l => l.transform.parent.name == "MissionRow(Clone)").Select(l => l.text).ToArray();
    }

    static Enemy[] Enemies()
    {
        return UnityEngine.Object.FindObjectsOfType(typeof(Enemy)).Cast<Enemy>().Where(e => !e.IsDead()).ToArray();
    }

    // Turns the view toward a point with typed mouse moves (one frame each, about 3 degrees).
    void Face(Vector3 target)
    {
        var cam = Camera.main.transform;
        var to = target - cam.position;
        float angle = (float)(Math.Atan2(to.x, to.z) - Math.Atan2(cam.forward.x, cam.forward.z)) * 57.29578f;
        angle = ((angle % 360) + 540) % 360 - 180;
        for (int i = Mathf.RoundToInt(Mathf.Abs(angle) / 3.2f); i > 0; i--)
        {
            mouseX += Math.Sign(angle);
            Type("mouse " + mouseX + " 0");
        }
    }

    // Fire held, the view on the nearest enemy, until the condition holds (or 'seconds' of play pass).
    void Fight(Func<bool> until, float seconds)
    {
        Type("hold Mouse0");
        for (float t = 0; t < seconds && !until(); t += 0.1f)
        {
            var enemy = Enemies().OrderBy(e => Vector3.Distance(e.transform.position, Me.position)).FirstOrDefault();
            if (enemy != null) Face(enemy.transform.position);
            Type("wait 0.1");
        }
        Type("release Mouse0");
    }

    void WalkTo(Vector3 target, float near = 3)
    {
        Type("hold W");
        for (int i = 0; i < 300 && Vector3.Distance(Me.position, target) > near; i++)
        {
            Face(target);
            Type("wait 0.1");
        }
        Type("release W");
    }

    [Fact]
    public void ALevelStartsFrozenOnItsFirstHintUntilSpaceOrTheHintsTimeout()
    {
        Load("Map(2)");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("Clear the crossroads: kill all enemies.", Text("Prompt/Text"));
        Assert.InRange(Me.position.y, -0.5f, 1f);
        Assert.Equal(new Vector3(0, 0, -200), new Vector3(Me.position.x, 0, Me.position.z));
        Assert.Equal(8, Center.GetMaxEnemyNum());
        Assert.False(Center.WaveMode);
        Assert.Equal("5", Text("InGame/Grenade/GrenadeNum"));
        Type("wait 1");
        Assert.Empty(Enemies());

        // Space: the hint goes, time runs, and the missions and the spawner started by Direct begin.
        Type("key Space", "wait 0.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("Prompt"));
        Assert.Equal(InGameUIMain.UI_STATUS.UI_INGAME, Status);
        Assert.Equal("CloseSoldier", Assert.Single(Enemies()).name);

        // Left alone, Map(6)'s hint (24 characters: 3 + 1 s of real time) closes itself and starts the 60 s timer.
        Load("Map(6)");
        Type("wait 3.5");
        Assert.Equal("Hold out for 60 seconds.", Text("Prompt/Text"));
        Assert.Equal("", Text("Timer/Time"));
        Type("wait 1");
        Assert.False(Shown("Prompt"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("1:00", Text("Timer/Time"));
        Assert.Empty(Errors());
    }
}
