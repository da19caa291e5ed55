/*
 * Shows and toggles the music on/off setting. Start reads the stored status from UIDatabaseScript
 * and draws it. A click flips the status, redraws it, stores it and passes it to
 * MusicAndSoundManagerScript. The StartMenu scene draws through a child sprite and also rewrites
 * the UIImageButton sprites, while other scenes use the sprite on uiSprite_GameObject itself.
 */
using UnityEngine;

public class SelectMusicScript : MonoBehaviour {
    private int currentSelectMusicLevel;
    private UISprite uiSprite;
    public Transform uiSprite_GameObject;
    private float move_x = -0.6f;
    private float move_y = 0.5f;
    private Vector3 startPoint;
    private Vector3 endPoint;
    public Transform button_Background;
    private MusicAndSoundManagerScript musicAndSoundManagerScript;
    
    void Start() {
        currentSelectMusicLevel = UIDatabaseScript.getMusicStatus();
        startPoint = uiSprite_GameObject.localPosition;
        // Vector3.left is (-1,0,0), so a move_x of -0.6 shifts right by 0.6 and move_y raises by
        // 0.5: the off position is the start plus (0.6, 0.5, 0).
        endPoint = uiSprite_GameObject.localPosition + Vector3.left*move_x + Vector3.up*move_y;
        if (Application.loadedLevelName == "StartMenu") {
            setMusicLevel_StartMenu(currentSelectMusicLevel);
        } else {
            setMusicLevel(currentSelectMusicLevel); 
        }
        if (button_Background != null) {
            // The hover background starts hidden and is shown only while the pointer is over the
            // button.
            button_Background.gameObject.active = false;
        }
        musicAndSoundManagerScript = GameObject.Find("MusicAndSoundManagerScript").GetComponent<MusicAndSoundManagerScript>();   
    }

    void setMusicLevel_StartMenu(int n) {
        uiSprite = uiSprite_GameObject.GetComponentInChildren<UISprite>();
        currentSelectMusicLevel = n;
        UIDatabaseScript.setMusicStatus(currentSelectMusicLevel);
        // Only 1 counts as on; any other stored value draws the off sprite at endPoint.
        if (currentSelectMusicLevel == 1){
            // The button's own sprites are set too, so hovering or pressing keeps the on or off
            // image.
            uiSprite_GameObject.GetComponent<UIImageButton>().normalSprite = "Music_on";
            uiSprite_GameObject.GetComponent<UIImageButton>().hoverSprite = "Music_on";
            uiSprite_GameObject.GetComponent<UIImageButton>().pressedSprite = "Music_on";
            uiSprite.spriteName = "Music_on";
            uiSprite_GameObject.localPosition = startPoint;
        } else {
            uiSprite_GameObject.GetComponent<UIImageButton>().normalSprite = "Music_off";
            uiSprite_GameObject.GetComponent<UIImageButton>().hoverSprite = "Music_off";
            uiSprite_GameObject.GetComponent<UIImageButton>().pressedSprite = "Music_off";
            uiSprite.spriteName = "Music_off";
            uiSprite_GameObject.localPosition = endPoint;
        }
        uiSprite.MakePixelPerfect();
    }

    void setMusicLevel(int n) {
        uiSprite = uiSprite_GameObject.GetComponent<UISprite>();
        currentSelectMusicLevel = n;
        UIDatabaseScript.setMusicStatus(currentSelectMusicLevel);
        if (currentSelectMusicLevel == 1){
            uiSprite.spriteName = "Music_on";
            uiSprite_GameObject.localPosition = startPoint;
        } else {
            uiSprite.spriteName = "Music_off";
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
        // Toggle: 1 becomes 0, and anything else becomes 1.
        if (currentSelectMusicLevel == 1) {
            currentSelectMusicLevel = 0;
        } else {
            currentSelectMusicLevel = 1;
        }
        // uiSprite was set by the draw call in Start, which must have run before a click.
        uiSprite.MakePixelPerfect();
        if (Application.loadedLevelName == "StartMenu") {
            setMusicLevel_StartMenu(currentSelectMusicLevel);
        } else {
            setMusicLevel(currentSelectMusicLevel);
        }
        musicAndSoundManagerScript.turnOffOrTurnOnPerMusic(currentSelectMusicLevel);
    }
}
