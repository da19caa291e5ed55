// Stand-in for the bought assets src uses (typewriter effect, decal projection, bullet marks, antialiasing): plain behaviour, nothing drawn.
using System.Collections.Generic;
using UnityEngine;

// Types the text of the UILabel beside it out over time; a text put on the label from outside is typed anew.
public class TypewriterEffectPro : MonoBehaviour
{
    public int charsPerSecond = 40;
    UILabel mLabel;
    string mText;
    string mShown;
    float mElapsed;
    bool mDone;

    public bool getTurnOffSound()
    {
        return mDone;
    }

    void OnEnable()
    {
        if (mLabel != null && mText != null && mLabel.text == mShown) mLabel.text = mText;
        mShown = null;
    }

    void Update()
    {
        if (mLabel == null) mLabel = GetComponent<UILabel>();
        if (mLabel == null) return;
        if (mLabel.text != mShown)
        {
            mText = mLabel.text;
            mElapsed = 0f;
        }
        mElapsed += Time.deltaTime;
        int count = Mathf.Min(mText.Length, (int)(mElapsed * charsPerSecond));
        mShown = mText.Substring(0, count);
        mLabel.text = mShown;
        mDone = count == mText.Length;
    }
}

// The project's variant (the achievement name and details): it types out the same way.
public class TypewriterEffectPro_landelia : TypewriterEffectPro
{
}

public enum DecalMode
{
    Backface,
}

// Holds the projection settings; CalculateDecal builds no mesh here.
public class Decal : MonoBehaviour
{
    public static int dCount;
    public DecalMode decalMode;
    public float pushDistance;
    public GameObject[] affectedObjects;
    public Material decalMaterial;

    public void CalculateDecal()
    {
    }
}

public static class BulletMarkManager
{
    const float Near = 0.2f;
    const float Step = 0.005f;
    static List<GameObject> mMarks = new List<GameObject>();

    // Registers the mark; each live mark already near the same spot pushes the new one a step further out.
    public static float Add(GameObject go)
    {
        mMarks.RemoveAll(m => m == null);
        int near = 0;
        foreach (GameObject mark in mMarks)
            if (Vector3.Distance(mark.transform.position, go.transform.position) < Near) near++;
        mMarks.Add(go);
        return near * Step;
    }

    public static void ClearMarks()
    {
        foreach (GameObject mark in mMarks)
            if (mark != null) Object.Destroy(mark);
        mMarks.Clear();
    }
}

public class AntialiasingAsPostEffect : MonoBehaviour
{
}
