/*
 * Shows and toggles the sound-effect on/off setting, in the same way as the music toggle. Start
 * caches the child sprite, reads the stored status from UIDatabaseScript and draws it. Each click
 * flips the status, redraws it, stores it and passes it to MusicAndSoundManagerScript. In the
 * StartMenu scene the UIImageButton sprites are also rewritten so that hover and press show the
 * same image.
 */
using UnityEngine;

public class SelectSoundScript : MonoBehaviour {
    private int currentSelectSoundLevel;
    private UISprite uiSprite;
    public Transform uiSprite_GameObject;
    private float move_x = -3.5f;
    private Vector3 startPoint;
    private Vector3 endPoint;
    public Transform button_Background;
    private MusicAndSoundManagerScript musicAndSoundManagerScript;

    void Start() {
        // The sprite is cached here for both scenes, so OnClick can use it before any draw call.
        uiSprite = uiSprite_GameObject.GetComponentInChildren<UISprite>();
        currentSelectSoundLevel = UIDatabaseScript.getSoundStatus();
        startPoint = uiSprite_GameObject.localPosition;
        // Subtracting Vector3.left times -3.5 subtracts (3.5, 0, 0), so the off position lies 3.5
        // units left of the start.
        endPoint = uiSprite_GameObject.localPosition - Vector3.left*move_x;
        if (Application.loadedLevelName == "StartMenu") {
            setSoundLevel_StartMenu(currentSelectSoundLevel);
        } else {
            setSoundLevel(currentSelectSoundLevel);
        }
        if (button_Background != null) {
            button_Background.gameObject.active = false;    
        }
        musicAndSoundManagerScript = GameObject.Find("MusicAndSoundManagerScript").GetComponent<MusicAndSoundManagerScript>();   
    }

    void setSoundLevel_StartMenu(int n) {
        currentSelectSoundLevel = n;
        UIDatabaseScript.setSoundStatus(currentSelectSoundLevel);
        // Only 1 counts as on; other values draw "sound_off" at endPoint.
        if (currentSelectSoundLevel == 1){
            uiSprite_GameObject.GetComponent<UIImageButton>().normalSprite = "sound_on";
            uiSprite_GameObject.GetComponent<UIImageButton>().hoverSprite = "sound_on";
            uiSprite_GameObject.GetComponent<UIImageButton>().pressedSprite = "sound_on";
            uiSprite.spriteName = "sound_on";
            uiSprite_GameObject.localPosition = startPoint;
        } else {
            uiSprite_GameObject.GetComponent<UIImageButton>().normalSprite = "sound_off";
            uiSprite_GameObject.GetComponent<UIImageButton>().hoverSprite = "sound_off";
            uiSprite_GameObject.GetComponent<UIImageButton>().pressedSprite = "sound_off";
            uiSprite.spriteName = "sound_off";
            uiSprite_GameObject.localPosition = endPoint;
        }
        uiSprite.MakePixelPerfect();
    }

    void setSoundLevel(int n) {
        currentSelectSoundLevel = n;
        // The status is written to UIDatabaseScript on every draw, including the one in Start.
        UIDatabaseScript.setSoundStatus(currentSelectSoundLevel);
        if (currentSelectSoundLevel == 1){
            uiSprite.spriteName = "sound_on";
            uiSprite_GameObject.localPosition = startPoint;
        } else {
            uiSprite.spriteName = "sound_off";
            uiSprite_GameObject.localPosition = endPoint;
        }
        uiSprite.MakePixelPerfect();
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
        // Toggle: 1 becomes 0 and anything else becomes 1; the draw call then stores the new
        // value.
        if (currentSelectSoundLevel == 1) {
            currentSelectSoundLevel = 0;
        } else {
            currentSelectSoundLevel = 1;
        }
        uiSprite.MakePixelPerfect();
        if (Application.loadedLevelName == "StartMenu") {
            setSoundLevel_StartMenu(currentSelectSoundLevel);
        } else {
            setSoundLevel(currentSelectSoundLevel);
        }
        // The manager receives the new value after the sprite and the stored status are updated.
        musicAndSoundManagerScript.turnOffOrTurnOnPerSound(currentSelectSoundLevel);
    }
}
