/*
 * Boots a level scene and relays its events. Awake spawns the selected character at the spawn
 * point, initializes the message hub, data collector and camera with it, and finds the Level.
 * Start loads the saved grenade count. Each frame it drives the message hub and input singletons.
 * The callback methods forward mission events to the Level and do nothing if the scene has none,
 * and Retry moves the player back to the spawn point and resets the level.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour
{
    // resource
    public GameObject[] playerPrefab;

    // script obj
    public PlayerSpawnPoint playerSpawnPoint;

    public int enemyMaxNumInScene;

    GameObject player;
    int grenadeNum;
    Level ptrLevel;
    MusicSource bgSource;

    void Awake()
    {
        int characterNum = UIDatabaseScript.getCurrentSelectCharacterNum();

        // The saved character number indexes playerPrefab, so it must be below the array's length.
        player = Instantiate(playerPrefab[characterNum], playerSpawnPoint.Point, playerSpawnPoint.transform.localRotation) as GameObject;
        Player ptrPlayer = player.GetComponent<Player>();

        MessageCenter.Instance().Init(ptrPlayer, enemyMaxNumInScene);
        DataCollector.Instance().Init();

        ptrLevel = FindObjectOfType(typeof(Level)) as Level;

        ShooterGameCamera cam = Camera.main.GetComponent<ShooterGameCamera>();
        cam.Init(ptrPlayer);

        // The quality manager is initialized only when the stored quality is -1.
        if (UIDatabaseScript.getQuality() == -1)
        {
            GameQualityManager.Instance().Init();
        }

    }


    void Start()
    {
        grenadeNum = UIDatabaseScript.getGrenadesNum();
        MessageCenter.Instance().InitGrenade(grenadeNum);

        if (bgSource == null)
        {
            bgSource = gameObject.GetComponent<MusicSource>();
        }  
    }

    void Update()
    {
        MessageCenter.Instance().Update();
        GameInput.Instance().Update();
    }

    public void Retry()
    {
        // 角色初始位置
        player.transform.position = playerSpawnPoint.Point;
        player.transform.rotation = playerSpawnPoint.transform.rotation;
        // SendMessage calls Revive on every component of the player object.
        player.SendMessage("Revive");

        if (ptrLevel != null)
        {
            // Rebuilds step one and its mission states.
            ptrLevel.MyReset();
        }

        DataCollector.Instance().Init();

        if (bgSource != null)
        {
            bgSource.Play();
        }
    }

    public void StopBGMusic()
    {
        if (bgSource != null)
        {
            bgSource.Stop();
        }
    }

    public bool HasGrenade()
    {
        // A count of zero or below both mean no grenade.
        if (grenadeNum <= 0)
        {
            return false;
        }

        return true;
    }

    public int UpdateGrenade()
    {
        // Decrements without checking and returns the new count; outside the HowToPlay scene the
        // count is also saved, so grenades used in that scene leave the saved total unchanged.
        grenadeNum--;

        if (Application.loadedLevelName != "HowToPlay")
        {
            UIDatabaseScript.setGrenadesNum(grenadeNum);
        }
        
        return grenadeNum;
    }

    // Callback
    public void MissionStart()
    {
        // Each callback ends quietly when the scene has no Level.
        if (ptrLevel == null)
        {
            return;
        }
        ptrLevel.MissionStart();
    }

    public void RemoveTimeBomb()
    {
        if (ptrLevel == null)
        {
            return;
        }
        ptrLevel.RemoveTimeBomb();
    }

    public void EnemyKilled(Enemy emy)
    {
        if (ptrLevel == null)
        {
            return;
        }
        ptrLevel.EnemyKilled(emy);
    }

    public void WaveEnd()
    {
        if (ptrLevel == null)
        {
            return;
        }
        ptrLevel.WaveEnd();
    }

    public void LevelFailed()
    {
        if (ptrLevel == null)
        {
            return;
        }
        ptrLevel.LevelFailed();
    }

    public string GetMissionHint()
    {
        if (ptrLevel == null)
        {
            return string.Empty;
        }
        return ptrLevel.GetHint();
    }

    public void NextWave()
    {
        if (ptrLevel == null)
        {
            return;
        }
        ptrLevel.NextWave();
    }

    private void OnApplicationQuit()
    {
        // Achievement data is saved when the application quits.
        UIDatabaseScript.SaveAchievementData();
    }
}
