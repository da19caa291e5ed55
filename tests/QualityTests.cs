/*
 * Checks how GameQualityManager picks a quality level from fill rate, memory and screen size, how
 * each level sets the camera, trees, antialiasing and full-screen resolution, and how the pause
 * menu and SwitchQualityLevel change it. Further tests cover image effects turning themselves off,
 * the lamp's flicker timing and camera switching, most of them in a small scene built through
 * PlayerLoop.
 */
using System;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Picture quality (GameQualityManager), image effects (PostProcessBase), the flickering light and the camera switch.
public class QualityTests : GameTest
{
    void Scene(string name, Action build)
    {
        PlayerLoop.RegisterScene(name, build);
        Load(name);
    }

    [Fact]
    public void ALevelPicksTheQualityAndThePauseMenuSwitchesItAndGoesFullScreen()
    {
        Load("Map(2)");
        var cam = Camera.main;
        // Level 1 gives 600 for far clip and tree distance with forward rendering; level 2 below
        // gives 800, deferred lighting and antialiasing.
        Assert.Equal(1, QualitySettings.GetQualityLevel());
        Assert.Equal((600f, RenderingPath.Forward, 600f), (cam.farClipPlane, cam.renderingPath, Terrain.activeTerrain.treeDistance));
        Assert.False(cam.GetComponent<AntialiasingAsPostEffect>().enabled);

        Type("key Space", "wait 0.5", "key Tab", "click Pause/Quality", "click Pause/FullScreen");
        Assert.Equal(2, UIDatabaseScript.getQuality());
        Assert.NotNull(GameObject.Find("Pause/Quality/High"));
        Assert.Equal((800f, RenderingPath.DeferredLighting, 800f), (cam.farClipPlane, cam.renderingPath, Terrain.activeTerrain.treeDistance));
        Assert.True(cam.GetComponent<AntialiasingAsPostEffect>().enabled);
        Assert.Equal((1920, 1080, true), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.Empty(Errors());
    }

    /// <summary>
    /// Every pick starts at level 2, so a lower result comes from Init. At 1024x768, (786432 +
    /// 120000) * 3e-5 is about 27.2, so medium needs about 3535 and high about 8158, and 4000 gives
    /// 1.
    /// </summary>
    int Pick(int fillrate, int memory = 512, int width = 1024, int height = 768)
    {
        NewRun();
        SystemInfo.graphicsPixelFillrate = fillrate;
        SystemInfo.graphicsMemorySize = memory;
        PlayerLoop.SetScreen(width, height);
        QualitySettings.SetQualityLevel(2, false);
        GameQualityManager.Instance().Init();
        return QualitySettings.GetQualityLevel();
    }

    void CameraScene()
    {
        Scene("QualityCamera", () =>
        {
            var go = Kit.Obj("Main Camera");
            go.tag = "MainCamera";
            go.AddComponent<Camera>();
        });
    }

    // Per frame at 30 fps the screen needs (pixels + 120000) * 3e-5 fill rate; medium needs 130 times that, high 300.
    [Fact]
    public void TheFirstPickWeighsTheFillRateAgainstTheScreen()
    {
        CameraScene();
        Assert.Equal(1, Pick(4000));
        // At 1920x1080 the frame needs about 65.8, so medium needs about 8555 and 4000 falls to 0.
        Assert.Equal(0, Pick(4000, width: 1920, height: 1080));
        // Unknown fill rate: shader level 30 gives 3000, doubled for 4 cores, doubled for 512 MB or halved for 128 MB.
        Assert.Equal(2, Pick(-1));
        Assert.Equal(0, Pick(-1, memory: 128));
    }

    [Fact]
    public void AChosenQualityStaysAndSetsTheFullScreenResolution()
    {
        CameraScene();
        Pick(4000);
        var q = GameQualityManager.Instance();
        q.SwitchQualityLevel(0);
        // A second Init keeps the switched level 0 and its 400 far clip plane rather than picking
        // again.
        q.Init();
        Assert.Equal((0, 400f), (q.CurQuality(), Camera.main.farClipPlane));
        q.FullScreen();
        Assert.Equal((1280, 720, true), (Screen.width, Screen.height, Screen.fullScreen));
        // Switching while full screen applies the new level's resolution at once.
        q.SwitchQualityLevel(1);
        Assert.Equal((1280, 800), (Screen.width, Screen.height));
        // Level 3 is out of range: only the message is logged and level 1 stays.
        q.SwitchQualityLevel(3);
        Assert.Contains("Error: Qulity Level is out of range!", Logs);
        Assert.Equal(1, q.CurQuality());
    }

    class Effect : PostProcessBase
    {
        public Material Made => material;
    }

    Effect PostEffect(Shader shader)
    {
        var e = new GameObject("Effect").AddComponent<Effect>();
        e.shader = shader;
        // One frame lets the effect run its support checks before enabled is read.
        PlayerLoop.Step();
        return e;
    }

    [Fact]
    public void AnImageEffectTurnsItselfOffWhereUnsupported()
    {
        var supported = PostEffect(Shader.Find("Hidden/Supported"));
        Assert.True(supported.enabled);
        var made = supported.Made;
        supported.enabled = false;
        // Unity's == treats a destroyed object as null, so this shows that disabling releases the
        // material.
        Assert.True(made == null);

        Assert.False(PostEffect(null).enabled);
        var unsupported = Shader.Find("Hidden/Unsupported");
        unsupported.isSupported = false;
        Assert.False(PostEffect(unsupported).enabled);
        SystemInfo.supportsImageEffects = false;
        Assert.False(PostEffect(Shader.Find("Hidden/Supported")).enabled);
    }

    // Bursts of 1 to 4 flickers (dark 0.02-0.1 s, lit 0.03-0.05 s), then 1 to 2 s lit.
    [Fact]
    public void TheLightFlickersInBursts()
    {
        AnimateLight lamp = null;
        Texture lit = new Texture2D(1, 1), dark = new Texture2D(1, 1);
        PlayerLoop.RegisterScene("Lamp", () =>
        {
            lamp = Kit.Add<AnimateLight>("Lamp");
            lamp.lightMaterial = new Material(Shader.Find("Lamp"));
            lamp.lightTexture = lit;
            lamp.darkTexture = dark;
            lamp.lights = new[] { Kit.Add<Light>("Light") };
        });
        PlayerLoop.LoadScene("Lamp");
        string frames = "";
        for (int i = 0; i < 400; i++, PlayerLoop.Step())
        {
            bool off = lamp.lights[0].intensity == 0;
            Assert.Same(off ? dark : lit, lamp.lightMaterial.mainTexture);
            frames += off ? "D" : "L";
        }
        // Cutting after the last D drops a trailing, possibly cut-off pause; each piece between
        // pauses of 49 or more L must then be a whole burst that starts dark.
        var bursts = Regex.Split(frames.Substring(0, frames.LastIndexOf('D') + 1), "L{49,}");
        Assert.True(bursts.Length >= 3, frames);
        Assert.All(bursts, b => Assert.Matches("^(D{1,5}L{1,3}){0,3}D{1,5}$", b));
        // Trimming trailing L leaves out the last pause, so only whole pauses are held to 49 to
        // 103 frames.
        Assert.All(Regex.Matches(frames.TrimEnd('L'), "L{49,}"), m => Assert.InRange(m.Length, 49, 103));
    }

    [Fact]
    public void SwitchCamerasLeavesOnlyTheChosenCameraOn()
    {
        SwitchCameras cams = null;
        Scene("Cameras", () =>
        {
            cams = Kit.Add<SwitchCameras>("Switch");
            cams.cameras = new[] { Kit.Obj("Front"), Kit.Obj("Back") };
            foreach (var go in cams.cameras) { go.tag = "MainCamera"; go.AddComponent<Camera>(); }
        });
        cams.SwitchToCamera(1);
        Assert.Equal((false, true), (cams.cameras[0].active, cams.cameras[1].active));
        Assert.Equal("Back", Camera.main.name);
        // Afterwards neither camera is active, so both are turned off before the bad index throws.
        Assert.Throws<IndexOutOfRangeException>(() => cams.SwitchToCamera(2));
        Assert.DoesNotContain(cams.cameras, c => c.active);
    }
}
