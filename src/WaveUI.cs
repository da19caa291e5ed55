using System.Collections;
using UnityEngine;

/// <summary>
/// The banner after a wave is cleared ("Wave 1 cleared"). After lifeTime seconds of scaled time it
/// asks MessageCenter to start the next wave.
/// </summary>
public class WaveUI : MonoBehaviour
{
    public float lifeTime;
    public UILabel title;
    UILocalize uiLoaclize;

    void Start()
    {
        uiLoaclize = gameObject.GetComponentInChildren<UILocalize>();
        Debug.Log("~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~~" + uiLoaclize);
    }

    void Update()
    {

    }

    public void Init(int waveIndex)
    {
        // Init can be called before Start has run, so the lookup is repeated here.
        if (uiLoaclize == null)
        {
            uiLoaclize = gameObject.GetComponentInChildren<UILocalize>();
        }
        string second = uiLoaclize.getValue("177");
        string message = uiLoaclize.getValue("62");
        // waveIndex starts at zero, so an index of 0 is shown to the player as wave 1.
        title.text = message + " " + (waveIndex + 1) + " " + second;
        StartCoroutine(Show());
    }

    private IEnumerator Show()
    {
        yield return new WaitForSeconds(this.lifeTime);
        MessageCenter.Instance().NextWave();
    }
}
