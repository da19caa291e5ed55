/*
 * Shows and cycles the graphics quality level through 0, 1 and 2. Awake applies the stored level
 * through GameQualityManager and draws the icon named "quality_" plus the level; when no level is
 * stored, it lets GameQualityManager initialise instead. Each click advances the level and stores
 * it.
 */
using UnityEngine;

public class SelectQualityScript : MonoBehaviour {
    private int currentQuality;
    public Transform qualityIcon_GameObject;
    private UISprite qualityIcon;
    public Transform button_Background;

    void selectQuality_StartMenu(int n) {
        qualityIcon = qualityIcon_GameObject.GetComponentInChildren<UISprite>();
        GameQualityManager.Instance().SwitchQualityLevel(n);
        // In StartMenu the button's own sprites follow the level, for example "quality_2", so
        // hover and press keep the same icon.
        qualityIcon_GameObject.GetComponent<UIImageButton>().normalSprite = "quality_" + n.ToString();
        qualityIcon_GameObject.GetComponent<UIImageButton>().hoverSprite = "quality_" + n.ToString();
        qualityIcon_GameObject.GetComponent<UIImageButton>().pressedSprite = "quality_" + n.ToString();
        qualityIcon.spriteName = "quality_" + n.ToString();
        qualityIcon.MakePixelPerfect();
        currentQuality = n;
        UIDatabaseScript.setQuality(currentQuality);
    }

    void selectQuality(int n) {
        // Outside StartMenu the sprite is on the icon object itself rather than on a child.
        qualityIcon = qualityIcon_GameObject.GetComponent<UISprite>();
        GameQualityManager.Instance().SwitchQualityLevel(n);
        qualityIcon.spriteName = "quality_" + n.ToString();
        currentQuality = n;
        UIDatabaseScript.setQuality(currentQuality);
        qualityIcon.MakePixelPerfect();
    }

    void Awake() {
        // A value of -1 means no level is stored; currentQuality then stays 0, so the first click
        // selects 1.
        if (UIDatabaseScript.getQuality() == -1) {
            GameQualityManager.Instance().Init();    
        } else if (Application.loadedLevelName == "StartMenu") {
            selectQuality_StartMenu(UIDatabaseScript.getQuality());    
        } else {
            selectQuality(UIDatabaseScript.getQuality());    
        }
        if (button_Background != null) {
            button_Background.gameObject.active = false;     
        }        
    }

    void OnHover(bool isOver) {
        if (button_Background == null) {
            return;     
        } 
        if (isOver) {
            button_Background.gameObject.active = true;    
        } else {
            button_Background.gameObject.active = false;
        }
    }

    void OnClick() {
        // Wraps past 2: 0 goes to 1, 1 goes to 2, and 2 goes back to 0.
        currentQuality++;
        if (currentQuality > 2) {
            currentQuality = 0;    
        }
        if (Application.loadedLevelName == "StartMenu") {
            selectQuality_StartMenu(currentQuality);    
        } else {
            selectQuality(currentQuality);    
        }
    }
}
