/*
 * Runs a third-person aiming camera: the mouse drives yaw and pitch, the camera sits at a pivot
 * offset beside the player, and the player is turned to the aim yaw. Each frame it blends the
 * field of view between idle, firing and AWP zoom, casts from screen centre to place the shared
 * aimTarget and set hitFlag, and reports the health of a Boss under the crosshair. Init(Player)
 * must run before Start. Bullet.Init reads IsLockTarget. The win and loss modes replace normal
 * control with a two-second orbit.
 */
using UnityEngine;
using System.Collections;

[System.Reflection.ObfuscationAttribute(Exclude = true)]
public class ShooterGameCamera : MonoBehaviour 
{
    /// <summary>
    /// Sensitivity range in degrees per second; SetSensitivityRatio maps a 0 to 1 ratio onto it.
    /// </summary>
    const float minAnimingSpeed = 80f;
    const float maxAnimingSpeed = 240f;

    /// <summary>
    /// Field-of-view targets in degrees: 70 idle, 50 while firing, 18 fully zoomed with the AWP.
    /// </summary>
    const float FOV_MAX = 70f;
    const float FOV_MIN = 50f;
    const float FOV_MIN_ZOOM = 18f;

    Transform player;
    Player ptrPlayer;
    /// <summary>
    /// Static and found by tag in Start, so every instance shares one target object.
    /// </summary>
    public static Transform aimTarget;
    public Texture reticle;
    public Texture reticleAim;
    public UISprite AWPAim;

    public float smoothingTime = 5.0f;

    public Vector3 pivotOffset = new Vector3(1.3f, 0.4f, 0.0f);

    private float horizontalAimingSpeed = 160.0f;

    private float verticalAimingSpeed = 160.0f;

    public float maxVerticalAngle = 80.0f;

    public float minVerticalAngle = -80.0f;

    // 玩家转身速度 越小越好
    public float playerRotationOffset = 10.0f;

    float angleH;

    private float angleV;

    private Transform cam;

    private float fovFactor = 1.0f;

    private float fovFactorZoom = 1.0f;

    private float camForwardFactor = 1.0f;

    private LayerMask mask;

    private bool showAimCircle;

    private Camera ptrCamera;

    private float aimTargetOffset;

    private float aimTargetFactor;

    private float camForwardOffset;

    private bool isFireing;

    private bool isZooming;

    private float fireResetTime;

    private bool hitFlag;

    public bool inWinMode;

    private bool inWinModeRotate;

    private bool inLossModeRotate;

    private float orginPlayerYAngle;

    /// <summary>
    /// Must run before Start, which reads player's layer and position; the saved yaw becomes the
    /// initial heading in InitPos.
    /// </summary>
    public void Init(Player p)
    {
        player = p.transform;
        ptrPlayer = p;
        orginPlayerYAngle = player.rotation.eulerAngles.y;
    }

    void Start()
    {
        // Setting the player's layer, Ignore Raycast and Fence bits and then inverting makes aim
        // rays skip exactly those layers.
        mask = 1 << player.gameObject.layer;
        mask = mask | 1 << LayerMask.NameToLayer("Ignore Raycast");
        mask = mask | 1 << LayerMask.NameToLayer("Fence");
        mask = ~mask;
        aimTarget = GameObject.FindWithTag("AimTarget").transform;
        InitPos();

        ptrCamera = gameObject.GetComponent<Camera>();
        inWinMode = false;

        if (AWPAim == null)
        {
            // Falls back to a fixed UI path when no sprite was assigned; that object must exist or
            // the next line fails.
            GameObject objUI = GameObject.Find("InGameUI/Camera/Anchor/InGame/AWPAIM");
            AWPAim = objUI.GetComponent<UISprite>();
        }

        AWPAim.enabled = false;

        //init ratio
        float ratio = UIDatabaseScript.GetSensitivityRatio();
        SetSensitivityRatio(ratio);
    }

    void InitPos()
    {
        angleV = 0;
        // 初始化水平旋转角
        angleH = orginPlayerYAngle;

        cam = transform;
        Quaternion rotation = Quaternion.Euler(-angleV, angleH, 0.0F);
        Quaternion rotationH = Quaternion.Euler(0, angleH, 0.0F);

        // 相机初始位置和朝向和Player相同
        cam.rotation = player.rotation;
        // The pivot offset is rotated by yaw only, so the camera keeps the same side offset at
        // every pitch. With the default (1.3, 0.4, 0), that is 1.3 to the player's right and 0.4
        // up.
        Vector3 position = player.position + rotationH * pivotOffset;
        cam.position = position;

        // 初始化玩家的朝向
        Quaternion playerRotation = Quaternion.Euler(0, angleH + playerRotationOffset, 0);
        player.rotation = playerRotation;
    }

    void Update()
    {
        // Win and loss orbits replace all normal control until RotateComplete clears inWinMode.
        if (inWinMode)
        {
            CameraInWinMode();
            return;
        }
        if (Time.timeScale == 0 || player == null)
            return;
       
		//update zoom
        if (ptrPlayer.GetCurrentWeaponName() == "AWP(Clone)")
        {
            if (ptrPlayer.changeBullet)
            {
                GameInput.Instance().ClearZoom();
            }

            if (GameInput.Instance().Zoom())
            {
                isZooming = true;
                AWPAim.enabled = true;
            }
            else
            {
                isZooming = false;
                AWPAim.enabled = false;
            }
        }
        else
        {
            GameInput.Instance().ClearZoom();
            isZooming = false;
            AWPAim.enabled = false;
        }

        //update fire
        if (GameInput.Instance().Fire())
        {
            isFireing = true;
            fireResetTime = 0;
        }
        else
        {
            fireResetTime += Time.deltaTime;
            if (fireResetTime > 3.0f)
                isFireing = false;
        }

        //update FOV
        if (isZooming)
        {
            // Both factors move by smoothingTime per second and are clamped to 0..1 below; at the
            // default of 5, a full swing takes 0.2 seconds.
            fovFactorZoom -= Time.deltaTime * smoothingTime;
        }
        else
        {
            fovFactorZoom += Time.deltaTime * smoothingTime;
        }
        if (isFireing)
        {
            fovFactor -= Time.deltaTime * smoothingTime;
        }
        else
        {
            fovFactor += Time.deltaTime * smoothingTime;
        }

        fovFactor = Mathf.Clamp01(fovFactor);
        fovFactorZoom = Mathf.Clamp01(fovFactorZoom);
        // While zoomed, the FOV is 18 at factor 0 and blends up to 50 while firing or to 70
        // otherwise.
        if (isZooming)
        {
            if (isFireing)
            {
                ptrCamera.fieldOfView = Mathf.Lerp(FOV_MIN_ZOOM, FOV_MIN, fovFactorZoom);
            }
            else
            {
                ptrCamera.fieldOfView = Mathf.Lerp(FOV_MIN_ZOOM, FOV_MAX, fovFactorZoom);
            }
        }
        else
        {
            // After zoom is released, the FOV first widens back along the zoom blend while it is
            // still under 50. It uses the 18 to 70 blend only once fovFactor has reached 1 (not
            // recently firing). From 50 upward it follows fovFactor between 50 and 70.
            if (ptrCamera.fieldOfView < FOV_MIN)
            {
                //zoom in
                if (fovFactor == 1.0f)
                {
                    ptrCamera.fieldOfView = Mathf.Lerp(FOV_MIN_ZOOM, FOV_MAX, fovFactorZoom);
                }
                else
                {
                    ptrCamera.fieldOfView = Mathf.Lerp(FOV_MIN_ZOOM, FOV_MIN, fovFactorZoom);
                }
            }
            else//zoom out
            {
                ptrCamera.fieldOfView = Mathf.Lerp(FOV_MIN, FOV_MAX, fovFactor);
            }
        }    

        // Aiming, player turning, aim-target placement and the boss health report only run after
        // ShowAimCircle has enabled them.
        if (!showAimCircle)
            return;

        //horizontal camera control
        angleH += Mathf.Clamp(Input.GetAxis("Mouse X"), -1, 1) * horizontalAimingSpeed * Time.deltaTime;

        //vertical camera control
        angleV += Mathf.Clamp(Input.GetAxis("Mouse Y"), -1, 1) * verticalAimingSpeed * Time.deltaTime;
        angleV = Mathf.Clamp(angleV, minVerticalAngle, maxVerticalAngle);
        float targetDistance = (aimTarget.position - cam.position).magnitude;

        Quaternion rotation = Quaternion.Euler(-angleV + camForwardOffset, angleH, 0.0F);
        Quaternion rotationH = Quaternion.Euler(0, angleH, 0.0F);

        cam.rotation = rotation;
        Quaternion playerRotation = Quaternion.Euler(0, angleH + playerRotationOffset, 0);
        player.rotation = playerRotation;

        // 设置相机位置偏离Player位置
        Vector3 position = player.position + rotationH * pivotOffset;

        camForwardFactor = Mathf.Clamp01(camForwardFactor);
        // Computed after cam.rotation was set, so it affects the next frame. With camForwardFactor
        // at 1 the offset is 0, and at 0 it shifts the pitch by -3 degrees.
        camForwardOffset = Mathf.Lerp(-3f, 0f, camForwardFactor);


        cam.position = position;

        //smooth lock aiming
        aimTargetFactor = Mathf.Clamp01(aimTargetFactor);
        // The aim point is shifted down by up to 20 pixels. OnGUI moves the reticle down by the
        // same aimTargetOffset, so the drawn cursor matches the ray.
        aimTargetOffset = Mathf.Lerp(0.0f, 20.0f, aimTargetFactor);

        //from screen point, due to screen has a offset, so player need more left-up vector3
        Vector3 point = ptrCamera.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 2 - aimTargetOffset, 100.0f));
        Vector3 direction = point - transform.position;

        direction = direction.normalized;

        Transform birth = ptrPlayer.GetBulletSpawn();
        if (birth == null)
            return;
        float shortestDistance = float.PositiveInfinity;

        //hit physicsworld from screen forward ray
        RaycastHit[] hits;
        hits = Physics.RaycastAll(cam.position, direction, 10000f, mask);

        //determin aim target
        Vector3 playerForward = cam.position - birth.position;
        // playerForward points horizontally from the muzzle back toward the camera. A hit counts
        // only if its horizontal direction from the muzzle is more than 90 - playerRotationOffset
        // degrees (80 by default) away from that, which rejects hits between muzzle and camera.
        // The nearest qualifying hit wins.
        playerForward.y = 0;
        bool isAim = false;
        hitFlag = false;
        RaycastHit nearestHit = new RaycastHit();
        foreach (RaycastHit hit in hits)
        {
            Vector3 birthToTarget = hit.point - birth.position;
            birthToTarget.y = 0;

            float angle = Vector3.Angle(playerForward, birthToTarget);
            if (angle > 90 - playerRotationOffset && hit.distance < shortestDistance)
            {
                shortestDistance = hit.distance;
                isAim = true;
                nearestHit = hit;
            }
        }

        //for rotation vector3
        if (!isAim)
        {
            // With no usable hit, the target keeps its previous distance but never comes nearer
            // than 5 units. hitFlag is set only when the chosen hit is on the Enemy layer; it
            // selects the locked reticle and Bullet.Init's Enemy-only mask.
            shortestDistance = Mathf.Max(5.0f, targetDistance);
        }
        else if (LayerMask.LayerToName(nearestHit.transform.gameObject.layer) == "Enemy")
        {
            hitFlag = true;
        }
        
        aimTarget.position = cam.position + direction * shortestDistance;

        //boss blood
        RaycastHit hitObj;
        // The boss ray uses the unshifted screen centre. The offset sent is the point hpUIHeight
        // above the boss root, in pixels from screen centre. With no boss, ratio 0 and a zero
        // offset are still sent every frame.
        Ray ray = camera.ScreenPointToRay( new Vector3(camera.pixelWidth * 0.5f, camera.pixelHeight * 0.5f, 0) );

        float ratio = 0;
        Vector3 offsetPos = Vector3.zero;
        if (Physics.Raycast(ray, out hitObj, float.PositiveInfinity, mask))
        {
            if (hitObj.transform.root.tag == "Boss")
            {
                Character c = hitObj.transform.root.GetComponent<Character>();
                if (c != null)
                {
                    ratio = c.GetCurHpRatio();
                    offsetPos = camera.WorldToScreenPoint(new Vector3(hitObj.transform.root.position.x, hitObj.transform.root.position.y + c.hpUIHeight, hitObj.transform.root.position.z));
                    offsetPos = new Vector3(offsetPos.x - camera.pixelWidth / 2, offsetPos.y - camera.pixelHeight / 2, -10);
                }
            }
        }

        MessageCenter.Instance().UpdateEnemyHPProgress(ratio, offsetPos);
    }

    void HideAimCircle()
    {
        showAimCircle = false;
    }

    void ShowAimCircle()
    {
        showAimCircle = true;
    }
    void OnGUI()
    {
        if (Time.time != 0 && Time.timeScale!=0)
        {
            // draw the cursor
            if (showAimCircle)
            {
                // The reticle is hidden while zoomed. The locked variant is drawn 1.2 times
                // larger, centred on the same point.
                if (!isZooming)
                {
                    if (hitFlag)
                    {
                        GUI.DrawTexture(new Rect(Screen.width / 2 - reticleAim.width * 0.6f, Screen.height / 2 - reticleAim.height * 0.6f + aimTargetOffset, reticleAim.width*1.2f, reticleAim.height*1.2f), reticleAim);
                    }
                    else
                    {
                        GUI.DrawTexture(new Rect(Screen.width / 2 - reticle.width * 0.5f, Screen.height / 2 - reticle.height * 0.5f + aimTargetOffset, reticle.width, reticle.height), reticle);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Both orbits turn 120 degrees per second, so the 2 seconds before RotateComplete sweep about
    /// 240 degrees. The win orbit looks at a point 6 above the player, level with the camera; the
    /// loss orbit looks down from 6 above the spine position to it.
    /// </summary>
    void CameraInWinMode()
    {
        if (inWinModeRotate)
        {
            transform.position = new Vector3(transform.position.x, player.position.y+6, transform.position.z);
            transform.RotateAround(player.position, Vector3.up, Time.deltaTime * 120f);
            Vector3 target = new Vector3(player.position.x, player.position.y+6, player.position.z);
            transform.LookAt(target);
        }
        if (inLossModeRotate)
        {
            Vector3 spinePos = MessageCenter.Instance().GetPlayerSpinePos();
            transform.position = new Vector3(transform.position.x, spinePos.y + 6, transform.position.z);
            transform.RotateAround(spinePos, Vector3.up, Time.deltaTime * 120f);
            Vector3 target = new Vector3(spinePos.x, spinePos.y, spinePos.z);
            transform.LookAt(target);
        }
    }

    public void StartWinModeCamera()
    {
        // inWinMode is checked before anything else in Update, and RotateComplete clears all three
        // flags after 2 seconds.
        inWinMode = true;
        inWinModeRotate = true;
        StartCoroutine(RotateComplete());

        GameInput.Instance().Enable = false;
        MessageCenter.Instance().GameShowTime();
    }

    public void StartLossModeCamera()
    {
        inWinMode = true;
        inLossModeRotate = true;
        StartCoroutine(RotateComplete());

        GameInput.Instance().Enable = false;
        MessageCenter.Instance().GameShowTime();
    }

    IEnumerator RotateComplete()
    {
        yield return new WaitForSeconds(2f);
        inWinMode = false;
        inWinModeRotate = false;
        inLossModeRotate = false;
    }

    public float GetAngleV()
    {
        return angleV;
    }

    public bool IsLockTarget()
    {
        return hitFlag;
    }

    public float GetFOV()
    {
        return ptrCamera.fieldOfView;
    }

    public void SetSensitivityRatio(float ratio)
    {
        // A linear map used for both axes: ratio 0 gives 80, 0.5 gives 160 and 1 gives 240 degrees
        // per second.
        float speed = minAnimingSpeed + (maxAnimingSpeed - minAnimingSpeed) * ratio;
        horizontalAimingSpeed = speed;
        verticalAimingSpeed = speed;
    }
}
