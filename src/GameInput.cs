/*
 * A lazily created shared reader that turns keyboard and mouse state into game actions. Update
 * must run every frame. It locks the cursor, dismisses hints and resumes from pause even while
 * time is stopped, and otherwise sends key releases to MessageCenter, throws grenades and toggles
 * zoom. Fire and Zoom return false while paused or while Enable is off. Short 0.3 second timers
 * let a caller suppress firing or grenades.
 */
using UnityEngine;

public class GameInput
{
    const float deferTime = 0.3f;
    
    bool isZooming;
    bool disableGrenade;
    float time;
    bool ingoreFireDown;
    float timer;
    bool enableMouse;

    bool enableKB = true;

    static private GameInput m_instance = null;
    static public GameInput Instance()
    {
        if (m_instance == null)
        {
            m_instance = new GameInput();
        }
        return m_instance;
    }

    protected GameInput()
    {
    }

    public bool Enable
    {
        get
        {
            return enableKB;
        }

        set
        {
            enableKB = value;
        }
    }

    public  bool EnableMouse
    {
		get
        {
            return enableMouse;
        }

		set
        {
            enableMouse = value;
        }
    }

    public  Vector2 GetAxis()
    {
        if(!enableKB)   
        {
            return Vector2.zero;
        }

        Vector2 axis = Vector2.zero;
        // The axes are stored swapped, with x holding the vertical input and y the horizontal one.
        axis.x = Input.GetAxisRaw("Vertical");
        axis.y = Input.GetAxisRaw("Horizontal");

        return axis;
    }

    public  bool Fire()
    {
        if (Time.timeScale == 0 || !enableKB)
            return false ;
        bool ret = false;
        // After IngoreFireDown, firing stays off until more than 0.3 seconds of Fire calls have
        // built up. The timer only advances while Fire is being called.
        if(ingoreFireDown)
        {
            timer += Time.deltaTime;
            if(timer > deferTime)
            {
                ingoreFireDown = false;
                timer = 0;
            }
        }
        else
        {
            ret = Input.GetButton("Fire1");
        }
        return ret;
    }

    public bool Zoom()
    {
        if (Time.timeScale == 0 || !enableKB)
            return false;

        return isZooming;
    }

    public void ClearZoom()
    {
        isZooming = false;
    }

    public void Update()
    {
        Screen.lockCursor = !enableMouse;

        if(Time.timeScale == 0 && Input.GetKey(KeyCode.Space) && MessageCenter.Instance().GetUIStatus() == InGameUIMain.UI_STATUS.UI_INGAME)
        {
            MessageCenter.Instance().HideHint();
            return;
        }

        // Returning here stops the same Tab release from reaching the pause check below, which
        // would pause again in this frame.
        if (MessageCenter.Instance().GetUIStatus() == InGameUIMain.UI_STATUS.UI_PAUSE && Input.GetKeyUp(KeyCode.Tab))
        {
            MessageCenter.Instance().Resume();
            return;
        }

        if(Time.timeScale == 0 || !enableKB)
            return;
        if(disableGrenade)
        {
            time += Time.deltaTime;
            if(time > deferTime)
            {
                EnableGrenade();
            }
        }

        if(Input.GetKeyUp(KeyCode.Q))
        {
            ClearZoom();
            MessageCenter.Instance().SwitchWeapon();
        }

        if(Input.GetKeyUp(KeyCode.E))
        {
            MessageCenter.Instance().TriggerBulletTime();
        }

        if(Input.GetKeyUp(KeyCode.R))
        {
            MessageCenter.Instance().ChangeBullet();
        }

        if(Input.GetKeyUp(KeyCode.Tab))
        {
            MessageCenter.Instance().Pause();
        }

        // GetKey is true on every frame the key is held, so only disableGrenade or zooming keeps a
        // throw from repeating.
        if(Input.GetKey(KeyCode.Space) && !isZooming && !disableGrenade)
        {
            MessageCenter.Instance().ThrowGrenade();
        }

        if(Input.GetButtonDown("Fire2"))
        {
            isZooming = !isZooming;
        }
    }

    public void DisableGrenade()
    {
        disableGrenade = true;
        time = 0.0f;
    }

    void EnableGrenade()
    {
        disableGrenade = false;
    }

    public void IngoreFireDown()
    {
        ingoreFireDown = true;
    }
}
