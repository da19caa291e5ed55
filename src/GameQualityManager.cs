/*
 * Picks one of three graphics tiers (0 to 2) and applies its settings to Unity's QualitySettings,
 * the active terrain, the main camera and the screen resolution. All of this goes through a lazily
 * created shared instance. Init starts from Unity's current quality level, fills the tier
 * parameters, applies them, then estimates the pixel fill rate once and may move to another tier.
 * SwitchQualityLevel changes tier at run time through UpdateAllSettings, which applies nothing
 * when Unity's level already equals the chosen tier.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 用来控制游戏画面质量的类，在游戏初始化的时候会调用AutoChooseQualityLevel()函数来自动对机器进行分析，选择其中一个画质。
/// </summary>
public class GameQualityManager
{
    const int MaxLevel = 3;

    bool autoChoosed;
    static private GameQualityManager m_instance = null;

    int overallQuality;
    float heightmapPixelError;
    float treeDistance;

    float detailObjectDistance;
    float detailObjectDensity;

    RenderingPath currentRenderingPath;

    /// <summary>
    /// Camera far clip distance per tier, indexed by overallQuality, so that value must stay
    /// between 0 and 2.
    /// </summary>
    float[] FarClipPlane =
    {
        400f, 600f, 800f
    };

    bool enablePFAA;

    int resolutionLevel;  

    List<Resolution> fitResolutions = null;


    static public GameQualityManager Instance()
    {
        if (m_instance == null)
        {
            m_instance = new GameQualityManager();
        }
        return m_instance;
    }

    protected GameQualityManager() { }
    /// <summary>
    /// /初始化 调用游戏设置初始化， 地图设置初始化 摄像机设置初始化 屏幕分辨率设置初始化 自动设置画质设置
    /// </summary>
    public void Init()
    {
        // The list is only built while it is null, so the second call leaves the first call's list
        // unchanged.
        InitializeResolutionList();
        InitializeResolutionList();
        //游戏设置初始化
        InitializeGameSettings();
        
        //画质类型初始化
        ApplyCustomQualityLevel(overallQuality);
        //地图初始化
        InitializeSceneSettings();
        //摄像机
        InitializeCameraSettings();
        //分辨率
        InitializeScreenResolutions();
        //自动选择质量
        AutoChooseQualityLevel();
    }

    /// <summary>
    /// 获得适合分辨率
    /// </summary>
    private void InitializeResolutionList()
    {
        if (fitResolutions == null)
        {
            fitResolutions = new List<Resolution>();
            // Keeps only the modes whose aspect ratio matches the desktop's. The float.Epsilon
            // tolerance makes this effectively exact equality, so on a 16:9 desktop both 1920x1080
            // and 1280x720 pass.
            float fitAspectRatio = (float)Screen.currentResolution.width / Screen.currentResolution.height;
            foreach (var res in Screen.resolutions)
            {
                if (Mathf.Abs(((float)(res.width) / res.height) - fitAspectRatio) < float.Epsilon)
                {
                    fitResolutions.Add(res);
                }
            }
        }
    }
    /// <summary>
    /// 初始化 获得当前画面质量
    /// </summary>
    private void InitializeGameSettings()
    {
        // Clamps Unity's level into the three tiers, so a project level of 5 becomes tier 2.
        overallQuality = Mathf.Min(QualitySettings.GetQualityLevel(), MaxLevel - 1);
    }

    /// <summary>
    /// 地图初始化
    /// </summary>
    private void InitializeSceneSettings()
    {
        if (Terrain.activeTerrain == null)
            return;

        Terrain.activeTerrain.heightmapPixelError = heightmapPixelError;
        Terrain.activeTerrain.treeDistance = treeDistance;
    }

    /// <summary>
    /// 摄像机设置初始化
    /// 功能 摄像机 开启反锯齿 
    /// </summary>
    private void InitializeCameraSettings()
    {
        // Orthographic cameras return before any change, so their rendering path, far plane and
        // anti-aliasing stay as they were.
        if (Camera.main.orthographic)
            return;

        Camera.main.renderingPath = currentRenderingPath;
        Camera.main.farClipPlane = FarClipPlane[overallQuality];

        //后期反锯齿
        AntialiasingAsPostEffect antiAliasing = Camera.main.GetComponent(typeof(AntialiasingAsPostEffect)) as AntialiasingAsPostEffect;
        if (antiAliasing != null)
        {
            antiAliasing.enabled = enablePFAA;
        }
    }

    /// <summary>
    /// 屏幕分辨率
    /// </summary>
    private void InitializeScreenResolutions()
    {

        if (Screen.fullScreen)
        {
            FullScreen();
        }

    }

    /// <summary>
    /// 切换质量
    /// </summary>
    /// <param name="level"></param>
    public void SwitchQualityLevel(int level)
    {
        if (level < 0 || level > 2)
        {
            Debug.LogError("Qulity Level is out of range!");
            return;
        }

        overallQuality = level;

        //质量更新
        UpdateAllSettings();
    }
    /// <summary>
    /// 全屏设置
    /// </summary>
    public void FullScreen()
    {
        // The index is into the full Screen.resolutions array, which resolutionLevel was computed
        // from, not into the filtered list.
        Screen.SetResolution(Screen.resolutions[resolutionLevel].width, Screen.resolutions[resolutionLevel].height, true);
    }

    /// <summary>
    /// 获得当前质量等级
    /// </summary>
    /// <returns></returns>
    public int CurQuality()
    {
        return overallQuality;
    }
    /// <summary>
    /// 质量更新
    /// 更新画质 分辨率 地图设置 摄像机
    /// </summary>
    private void UpdateAllSettings()
    {      
        // If Unity already runs at the chosen tier, nothing is reapplied, including the terrain,
        // camera and resolution settings.
        if (QualitySettings.GetQualityLevel() == overallQuality)
        {
            return;
        }

        //更新画质
        UpdateGameQuality();
        //更新场景
        UpdateSceneQuality();
        //更新相机
        UpdateCameraSettings();
        //更新分辨率
        UpdateScreenResolutions();

    }
    /// <summary>
    /// 更新画质
    /// </summary>
    private void UpdateGameQuality()
    {
        // The false argument skips Unity's expensive changes such as anti-aliasing.
        // ApplyCustomQualityLevel then refreshes the tier parameters before the scene, camera and
        // resolution steps read them.
        QualitySettings.SetQualityLevel(overallQuality, false);
        ApplyCustomQualityLevel(overallQuality);
        //游戏设置
        InitializeGameSettings();
    }
    /// <summary>
    /// 更新地图
    /// </summary>
    private void UpdateSceneQuality()
    {
        //地图设置
        InitializeSceneSettings();
    }
    /// <summary>
    /// 更新摄像机
    /// </summary>
    private void UpdateCameraSettings()
    {
        InitializeCameraSettings();
    }
    /// <summary>
    /// 再次获得分辨率设置
    /// </summary>
    private void UpdateScreenResolutions()
    {
        InitializeScreenResolutions();
    }
   



    /// <summary>
    /// 自动选择质量
    /// 屏幕像素填充率 = 屏幕宽度 * 屏幕高度  * Overdraw的最大值 * 帧速率
    /// 有许多硬件资料会给出对应的GPU的像素渲染能力。在不同分辨率下，可渲染像素数量的知识可以帮助你选取一个合适的渲染分辨率。
    /// </summary>
    void AutoChooseQualityLevel()
    {
        // Runs once per instance, and later calls return immediately.
        if (autoChoosed)
            return;

        int shaderLevel = SystemInfo.graphicsShaderLevel;//数值越大显卡档次越高
        int fillrate = SystemInfo.graphicsPixelFillrate;//显卡的像素填充率，unity通过使用上面两个数值判断显卡性能设置游戏画质
        int memorySize = SystemInfo.graphicsMemorySize;
        int processorCount = SystemInfo.processorCount;

        // When the reported fill rate is negative, an estimate is built from shader level, core
        // count and video memory. For example, shader level 30, 4 cores and 1024 MB give 3000 * 2
        // * 2 = 12000.
        if (fillrate < 0)
        {
            if (shaderLevel < 10)
                fillrate = 1000;
            else if (shaderLevel < 20)
                fillrate = 1300;
            else if (shaderLevel < 30)
                fillrate = 2000;
            else
                fillrate = 3000;

            if (processorCount >= 6)
                fillrate *= 3;
            else if (processorCount >= 3)
                fillrate *= 2;

            if (memorySize >= 512)
                fillrate *= 2;
            else if (memorySize <= 128)
                fillrate /= 2;
        }

        float screenWidth = Screen.width;
        float screenHeight = Screen.height;
        // Per-frame pixel load with a fixed 120000-pixel allowance, scaled by 3e-5. At 1920x1080
        // it is (2073600 + 120000) * 3e-5 = 65.808.
        float pixelPerFrame = (screenWidth * screenHeight + 120000) * 3 * 1e-5f;    // 帧速率为30帧 // 3 * 10^-5
        float[] pixelfillRate = { 30, 130, 300 };


        int quality;
        // Steps up a tier while the fill rate exceeds the load times the next table entry. At a
        // load of 65.808, tier 1 needs more than 8555.04 and tier 2 more than 19742.4, so the
        // 12000 estimate lands on tier 1.
        for (quality = 0; (quality < (MaxLevel - 1)) && (fillrate > pixelPerFrame * pixelfillRate[quality + 1]); ++quality)
        {
        }

        overallQuality = quality;

        UpdateAllSettings();

        autoChoosed = true;
    }
    //根据游戏画质类型 获得不同的分辨率
    private void ApplyCustomQualityLevel(int qualityLevel)
    {
        InitializeResolutionList();

        switch (qualityLevel)
        {
            case 0:
                currentRenderingPath = RenderingPath.Forward;
                heightmapPixelError = 200;
                treeDistance = 400;

                enablePFAA = false;

                // Picks the resolution index for the tier. With 10 modes, tier 0 takes ceil(2) =
                // 2, tier 1 takes floor(5) = 5 and tier 2 takes the last, 9.
                resolutionLevel = Mathf.Min(Mathf.CeilToInt(Screen.resolutions.Length * 0.2f), Screen.resolutions.Length - 1);

                break;
            case 1:
                currentRenderingPath = RenderingPath.Forward;
                heightmapPixelError = 200;
                treeDistance = 600;

                enablePFAA = false;

                resolutionLevel = Mathf.FloorToInt(Screen.resolutions.Length * 0.5f);

                break;
            case 2:
                currentRenderingPath = RenderingPath.DeferredLighting;
                heightmapPixelError = 200;
                treeDistance = 800;

                enablePFAA = true;

                resolutionLevel = Screen.resolutions.Length - 1;

                break;
        }
    }


    public int GetResolutionLevel()
    {
        return resolutionLevel;
    }
}
