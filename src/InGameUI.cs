/*
 * Drives the in-game HUD: the health, AP, bomb-removal and enemy health sliders, ammo and grenade
 * counts, weapon icons, pickup notices and timed screen effects. Callers reach it through
 * InGameUIMain, which forwards each call to it. InGameUIMain also invokes the private Init by
 * SendMessage each time the in-game state is entered. Blood overlays and the heat wave are started
 * by setting a factor, and Update advances each factor every frame with scaled time and writes the
 * result to the widgets. Weapon display state is kept in curEquipIndex, curUnEquipIndex and
 * posIndex, which UpdateWeaponUI and UpdateWeaponUIPos read.
 */
using UnityEngine;

public class InGameUI : MonoBehaviour
{

    public UISlider HPBar;
    public UISlider APBar;
    public UISlider RBBar;
    public UISlider enemyHPBar;

    public GameObject heatwave;

    // Bullet time notice
    public GameObject APBarNotice;
    public GameObject pressENotice;

    //weapon ui parts
    public GameObject bulletSprite;
    public GameObject weaponNonequiped;

    public GameObject screenBloodBack;
    public GameObject[] screenBloodRight;
    public GameObject[] screenBloodLeft;

    public GameObject[] weaponsBig;
    public GameObject[] weaponsSmall;

    public GameObject weaponEquiped;

    public GameObject infiniteLabel;
    public GameObject infiniteLabel2;

    /// <summary>
    /// Each array needs at least two entries, because posIndex alternates between 0 and 1 and
    /// indexes both arrays.
    /// </summary>
    public Vector3[] weaponEquipedPos;
    public Vector3[] weaponNonequipedPos;

    // heatwave bullet time material
    public Material startMat;
    public Material endMat;

    public UILabel grenadeNum;
    public UILabel bulletNum;

    public FlashComponent headShoot;
    public FlashComponent timeBomb;

    // UI window
    public MissionState missionState;
    public NoticeManager moneyEarned;
    public NoticeManager hpBagGot;
    public NoticeManager atkUp;
    public NoticeManager shieldGot;

    // Sound
    public SoundSource startBulletTimeSource;
    public SoundSource endBulletTimeSource;

    private const float lastTime = 5.0f;
    /// <summary>
    /// Alpha lost per second of scaled time; at 1.0 a full overlay fades out in one second.
    /// </summary>
    private float bloodSpeed = 1.0f;
    /// <summary>
    /// Heat wave factor gained per second; at 0.5 the wave grows from start to end scale in two
    /// seconds of scaled time.
    /// </summary>
    private float heatWaveSpeed = 0.5f;

    private const float heatWaveOrginScale = 8.0f;
    private const float heatWaveDestScale = 180.0f;
    private Color bloodBackColor;
    private Color bloodRightColor;
    private Color bloodLeftColor;
    /// <summary>
    /// Each blood factor is set to 1 by its ScreenBlood method and decays to 0 in Update; it is
    /// used directly as the overlay alpha.
    /// </summary>
    private float bloodBackFactor;
    private float bloodRightFactor;
    private float bloodLeftFactor;

    private int curEquipIndex;
    private int curUnEquipIndex;
    /// <summary>
    /// Alternates 0, 1, 0, ... on each equip call and picks which preset positions the two weapon
    /// icons take.
    /// </summary>
    private int posIndex;
    private float heatWaveFactor;

    private bool showBulletTimeNotice;

    /// <summary>
    /// While set, UpdateEnemyHPProgress keeps the enemy bar hidden; ShowHint sets it and HideHint
    /// clears it.
    /// </summary>
    private bool HideEnemyHPProgressFlag = false;

    public enum HeadShootState
    {
        Expand = 0,
        Unexpand,
        Trans,
    };

    void Start()
    {
    }

    /// <summary>
    /// Makes every blood overlay transparent and hides the heat wave, both labels, the flash
    /// parents and both progress bars. It then redraws the weapon icons and the bullet time notice
    /// from the fields that are already stored.
    /// </summary>
    private void Init()
    {
        bloodBackColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        bloodRightColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);
        bloodLeftColor = new Color(1.0f, 1.0f, 1.0f, 0.0f);

        heatwave.active = false;

        infiniteLabel.active = false;
        infiniteLabel2.active = false;

        headShoot.transform.parent.gameObject.active = false;
        timeBomb.transform.parent.gameObject.active = false;

        RBBar.gameObject.SetActiveRecursively(false);
        enemyHPBar.transform.parent.gameObject.SetActiveRecursively(false);

        screenBloodBack.GetComponent<UIWidget>().color = bloodBackColor;

        foreach (GameObject obj in this.screenBloodRight)
        {
            obj.GetComponent<UIWidget>().color = bloodRightColor;
        }
        foreach (GameObject obj in this.screenBloodLeft)
        {
            obj.GetComponent<UIWidget>().color = bloodLeftColor;
        }

        missionState.Init();

        UpdateWeaponUI();
        UpdateBulletTimeNotice();
    }

    void Update()
    {
        // Example: right after a hit the factor is 1; with bloodSpeed 1 and 0.25 s elapsed it
        // becomes 0.75, so alpha is 0.75. Clamp01 holds it at 0 once faded instead of going
        // negative.
        bloodBackFactor -= Time.deltaTime * bloodSpeed;
        bloodBackFactor = Mathf.Clamp01(bloodBackFactor);
        bloodBackColor.a = Mathf.Lerp(0.0f, 1.0f, bloodBackFactor);
        screenBloodBack.GetComponent<UIWidget>().color = bloodBackColor;

        bloodRightFactor -= Time.deltaTime * bloodSpeed;
        bloodRightFactor = Mathf.Clamp01(bloodRightFactor);
        bloodRightColor.a = Mathf.Lerp(0.0f, 1.0f, bloodRightFactor);
        foreach (GameObject obj in this.screenBloodRight)
        {
            obj.GetComponent<UIWidget>().color = bloodRightColor;
        }

        bloodLeftFactor -= Time.deltaTime * bloodSpeed;
        bloodLeftFactor = Mathf.Clamp01(bloodLeftFactor);
        bloodLeftColor.a = Mathf.Lerp(0.0f, 1.0f, bloodLeftFactor);
        foreach (GameObject obj in this.screenBloodLeft)
        {
            obj.GetComponent<UIWidget>().color = bloodLeftColor;
        }

        // Time.timeScale is 0 while paused, so the renderer is switched off then and on again once
        // time runs.
        if (heatwave.active)
        {
            if (Time.timeScale == 0.0f)
            {
                // in pause menu, dont want to see heat wave something silly
                heatwave.renderer.enabled = false;
            }
            else
            {
                heatwave.renderer.enabled = true;
            }
        }

        // Runs every frame even while the wave is inactive, where the factor just stays clamped at
        // 1. Example: 1 s after a start at speed 0.5 the factor is 0.5 and the scale is Lerp(8,
        // 180, 0.5) = 94 on x and z.
        heatWaveFactor += Time.deltaTime * heatWaveSpeed;
        heatWaveFactor = Mathf.Clamp01(heatWaveFactor);
        float scale = Mathf.Lerp(heatWaveOrginScale, heatWaveDestScale, heatWaveFactor);
        heatwave.transform.localScale = new Vector3(scale, 1.0f, scale);
        // The wave turns itself off when the factor reaches 1. Because deltaTime is 0 at timeScale
        // 0, the wave also stops growing during pause.
        if (Mathf.Abs(heatWaveFactor - 1) < float.Epsilon)
        {
            heatwave.active = false;
        }
    }

    public void SetHPBar(float percent)
    {
        HPBar.sliderValue = percent;
    }

    public void SetAPBar(float percent)
    {
        APBar.sliderValue = percent;
    }

    /// <summary>
    /// Values at or above 1, or below float.Epsilon (0 and negatives included), hide the bar, so it
    /// shows only while removal is under way.
    /// </summary>
    public void UpdateRemoveBombProgress(float ratio)
    {
        if (ratio >= 1.0f || ratio < float.Epsilon)
        {
            RBBar.gameObject.SetActiveRecursively(false);
        }
        else
        {
            if (!RBBar.gameObject.active)
            {
                RBBar.gameObject.SetActiveRecursively(true);
                RBBar.sliderValue = 0;
            }
            RBBar.sliderValue = ratio;
        }
    }

    /// <summary>
    /// Hides the bar at once whichever flag is passed; false only lets later UpdateEnemyHPProgress
    /// calls show it again.
    /// </summary>
    public void HideEnemyHPProgress(bool HideFlag)
    {
        HideEnemyHPProgressFlag = HideFlag;
        enemyHPBar.transform.parent.gameObject.SetActiveRecursively(false);
    }

    /// <summary>
    /// A ratio of zero or less hides the bar together with its parent; otherwise pos is applied as
    /// the bar's local position on each call.
    /// </summary>
    public void UpdateEnemyHPProgress(float ratio, Vector3 pos)
    {
        if (ratio <= 0.0f || HideEnemyHPProgressFlag)
        {
            enemyHPBar.transform.parent.gameObject.SetActiveRecursively(false);
        }
        else
        {
            if (!enemyHPBar.gameObject.active)
            {
                enemyHPBar.transform.parent.gameObject.SetActiveRecursively(true);
                enemyHPBar.sliderValue = 0;
            }
            enemyHPBar.sliderValue = ratio;
            enemyHPBar.transform.localPosition = pos;
        }
    }

    public void HeadShoot()
    {
        headShoot.Flash();
    }

    public void RemoveTimeBomb()
    {
        timeBomb.Flash();
    }

    /// <summary>
    /// Restarts the back overlay at full opacity, and Update fades it from there; repeated hits
    /// reset the fade rather than stack.
    /// </summary>
    public void ScreenBloodBG()
    {
        bloodBackFactor = 1.0f;
    }

    public void ScreenBloodRight()
    {
        bloodRightFactor = 1.0f;
    }

    public void ScreenBloodLeft()
    {
        bloodLeftFactor = 1.0f;
    }

    public void UpdateGrenade(int num)
    {
        grenadeNum.text = "" + num;
    }

    /// <summary>
    /// Shows the wave at its starting scale with the start material and restarts growth from 0;
    /// Update then scales it up and hides it at full size. EndHeatWave does the same with the end
    /// material and its own sound.
    /// </summary>
    public void StartHeatWave()
    {
        heatwave.active = true;
        heatwave.transform.localScale = new Vector3(heatWaveOrginScale, 1.0f, heatWaveOrginScale);
        heatWaveFactor = 0.0f;
        heatwave.renderer.material = startMat;

        startBulletTimeSource.Play();
    }

    public void EndHeatWave()
    {
        heatwave.active = true;
        heatwave.transform.localScale = new Vector3(heatWaveOrginScale, 1.0f, heatWaveOrginScale);
        heatWaveFactor = 0.0f;
        heatwave.renderer.material = endMat;

        endBulletTimeSource.Play();
    }

    /// <summary>
    /// Positions are applied with the current posIndex before it flips, so the first call uses
    /// entry 0 and the next entry 1. Example: three calls use 0, 1, 0.
    /// </summary>
    public void UpdateEquipWeaponUI(int index)
    {
        curEquipIndex = index;
        UpdateWeaponUI();
        UpdateWeaponUIPos();
        posIndex++;
        if (posIndex > 1)
        {
            posIndex = 0;
        }
    }

    public void UpdateUnequipWeaponUI(int index)
    {
        curUnEquipIndex = index;
        UpdateWeaponUI();
    }

    public void ShowBulletTimeNotice(bool b)
    {
        showBulletTimeNotice = b;
        UpdateBulletTimeNotice();
    }

    /// <summary>
    /// -1 hides the bullet sprite and count and shows infiniteLabel2. Any value of -2 or less shows
    /// the sprite with infiniteLabel in place of a count. Values of 0 and above show the number
    /// with infiniteLabel2.
    /// </summary>
    public void UpdateBulletNum(int num)
    {
        if (num == -1)
        {
            bulletSprite.active = false;
            bulletNum.text = string.Empty;
            infiniteLabel.active = false;
            infiniteLabel2.active = true;
        }
        else if (num <= -2)
        {
            bulletSprite.active = true;
            bulletNum.text = string.Empty;
            infiniteLabel.active = true;
            infiniteLabel2.active = false;
        }
        else
        {
            bulletSprite.active = true;
            bulletNum.text = "" + num;
            infiniteLabel.active = false;
            infiniteLabel2.active = true;
        }
    }

    public void UpdateMissionState(string name, int complete, int total)
    {
        missionState.UpdateMissionState(name, complete, total);
    }

    public void ResetMissionState()
    {
        missionState.ResetMissionState();
    }

    public void EarnMoney(float num)
    {
        moneyEarned.ShowNotice(num);
    }

    public void GetHPBag()
    {
        hpBagGot.ShowNotice(200);
    }

    public void AtkUp()
    {
        atkUp.ShowNotice();
    }

    public void GetShield()
    {
        shieldGot.ShowNotice();
    }

    /// <summary>
    /// Shows only the big icon whose index matches curEquipIndex and the small icon matching
    /// curUnEquipIndex. Null slots are skipped, and an index outside an array leaves every icon in
    /// that array hidden.
    /// </summary>
    private void UpdateWeaponUI()
    {
        for (int i = 0; i < weaponsBig.Length; i++)
        {
            GameObject weapon = weaponsBig[i];
            if (weapon == null)
            {
                continue;
            }

            if (i == curEquipIndex)
            {
                weapon.active = true;
            }
            else
            {
                weapon.active = false;
            }
        }
        for (int i = 0; i < weaponsSmall.Length; i++)
        {
            GameObject weapon = weaponsSmall[i];
            if (weapon == null)
            {
                continue;
            }

            if (i == curUnEquipIndex)
            {
                weapon.active = true;
            }
            else
            {
                weapon.active = false;
            }
        }
    }

    private void UpdateWeaponUIPos()
    {
        weaponEquiped.transform.localPosition = weaponEquipedPos[posIndex];
        weaponNonequiped.transform.localPosition = weaponNonequipedPos[posIndex];
    }

    // Bullet Time Notice
    private void UpdateBulletTimeNotice()
    {
        // Both notice objects need a component that handles Init and Hide; SendMessage with
        // default options logs an error when no receiver exists.
        if (showBulletTimeNotice)
        {
            APBarNotice.SendMessage("Init");
            pressENotice.SendMessage("Init");
        }
        else
        {
            APBarNotice.SendMessage("Hide");
            pressENotice.SendMessage("Hide");
        }
    }
}
