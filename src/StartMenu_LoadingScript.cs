/*
 * Drives the start menu's exit to another scene. StartSceneLoading swaps in a new MusicSource,
 * stores the scene name and sets judge. Update then calls StartLoading, which slides the menu
 * pieces sideways for about one second, then shows the running icon and progress label and starts
 * run. The coroutine cycles the icon frames, checks streaming progress on each frame, and loads
 * the scene once progress reaches 1.
 */
using UnityEngine;
using System.Collections;

public class StartMenu_LoadingScript : MonoBehaviour
{
    public UISprite runIcon;
    public Transform title;
    public Transform icon;
    public Transform button;
    public Transform wantToRestart;
    public Transform text_Continue;
    public Transform text_New;
    public Transform text_More;
    public Transform icon_Continue;
    public Transform icon_New;
    public Transform icon_More;
    public UILabel loadingNum;
    private string sceneName;
    bool judge;
    string loading_font;
    public GameObject  musicSource;
    int runIcon_num = 1;
    int runIcon_MaxNum = 9;
    float waitTime = 0.05f;
    float move_Time = 0f;

    /// <summary>
    /// Each pass shows run_1 to run_9 with 0.05 s between them, about 0.45 s per pass, then resets
    /// the counter and restarts itself by name.
    /// </summary>
    IEnumerator run()
    {
        while (runIcon_num <= runIcon_MaxNum)
        {
            runIcon.spriteName = "run_" + runIcon_num.ToString();
            runIcon.MakePixelPerfect();
            runIcon_num++;
            loadProgress();
            yield return new WaitForSeconds(waitTime);
        }
        runIcon_num = 1;
        loadProgress();
        StartCoroutine("run");
        yield return 0;
    }
    void loadProgress()
    {
        float progress = Application.GetStreamProgressForLevel(sceneName);
        loading_font = loadingNum.gameObject.GetComponent<UILocalize>().getValue("176");
        // Progress is truncated to a whole percent. Example: 0.734 gives the localized text
        // followed by "   73 %".
        loadingNum.text = loading_font + "   " + ((int)(progress * 100)).ToString() + " %";
        // Asset bundles are unloaded and main-menu data saved before the scene is loaded.
        if (progress >= 1)
        {
            Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~~lai");
			AssetBundleManager.Instance().UnLoadAll();
			UIDatabaseScript.SaveMainMenuData();
            Application.LoadLevel(sceneName);
        }
    }
    void Awake()
    {
        runIcon.gameObject.active = false;
        loadingNum.gameObject.active = false;
        judge = false;
    }
    void StartLoading()
    {
        move_Time += Time.deltaTime;
        // The pieces move 50 units per frame, not per second, so the distance depends on frame
        // rate: at 60 fps about 60 frames move them roughly 3000 units.
        if (move_Time <= 1)
        {
            wantToRestart.gameObject.SetActiveRecursively(false);
            title.localPosition += Vector3.left * 50f;
            icon.localPosition += Vector3.right * 50f;
            button.localPosition += Vector3.right * 50f;
            text_New.localPosition += Vector3.right * 50f;
            text_Continue.localPosition += Vector3.right * 50f;
            text_More.localPosition += Vector3.right * 50f;
            icon_New.localPosition += Vector3.right * 50f;
            icon_Continue.localPosition += Vector3.right * 50f;
            icon_More.localPosition += Vector3.right * 50f;
        }
        else
        {
            runIcon.gameObject.active = true;
            loadingNum.gameObject.active = true;
            StartCoroutine("run");
            // Clearing judge stops StartLoading, so run is started only once.
            judge = false;
        }
    }
    public void StartSceneLoading(string name)
    {
        // Destroy takes effect at the end of the frame, so the old and new MusicSource briefly
        // coexist.
        Destroy(musicSource.GetComponent<MusicSource>());
        musicSource.AddComponent<MusicSource>().name = "miniattack story";

        sceneName = name;
        judge = true;
    }
    void Update()
    {
        if (judge) StartLoading();

    }
}
