// Stand-in for NGUI 2.x widgets, event camera, atlas and helpers (NGUI not available here): plain values, nothing drawn.
using UnityEngine;

public class BetterList<T>
{
    public T[] buffer = new T[0];
    public int size;

    public T this[int i]
    {
        get { return buffer[i]; }
        set { buffer[i] = value; }
    }

    public void Add(T item)
    {
        if (size == buffer.Length) System.Array.Resize(ref buffer, size == 0 ? 32 : size * 2);
        buffer[size++] = item;
    }

    public void Clear()
    {
        size = 0;
    }
}

public static class NGUITools
{
    public static int RandomRange(int min, int max)
    {
        if (min == max) return min;
        return Random.Range(min, max + 1);
    }

    public static string GetHierarchy(GameObject obj)
    {
        string path = obj.name;
        for (Transform t = obj.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
        return "\"" + path + "\"";
    }
}

public static class NGUIMath
{
    public static Rect ConvertToPixels(Rect rect, int width, int height, bool round)
    {
        float xMin = rect.xMin * width;
        float xMax = rect.xMax * width;
        float yMin = (1f - rect.yMax) * height;
        float yMax = (1f - rect.yMin) * height;
        if (round)
        {
            xMin = Mathf.RoundToInt(xMin);
            xMax = Mathf.RoundToInt(xMax);
            yMin = Mathf.RoundToInt(yMin);
            yMax = Mathf.RoundToInt(yMax);
        }
        return new Rect(xMin, yMin, xMax - xMin, yMax - yMin);
    }
}

public class UIAtlas : MonoBehaviour
{
    public enum Coordinates
    {
        Pixels,
        TexCoords,
    }

    public Coordinates coordinates { get; set; }
}

public class UIWidget : MonoBehaviour
{
    public Color color { get; set; } = Color.white;
    public Material material { get; set; }

    public Texture mainTexture
    {
        get { return material != null ? material.mainTexture : null; }
    }

    public Transform cachedTransform
    {
        get { return transform; }
    }

    public virtual void MakePixelPerfect()
    {
        Transform t = cachedTransform;
        Vector3 scale = t.localScale;
        scale.x = Mathf.RoundToInt(scale.x);
        scale.y = Mathf.RoundToInt(scale.y);
        scale.z = 1f;
        t.localScale = scale;
        Vector3 pos = t.localPosition;
        pos.x = Mathf.RoundToInt(pos.x);
        pos.y = Mathf.RoundToInt(pos.y);
        pos.z = Mathf.RoundToInt(pos.z);
        t.localPosition = pos;
    }

    public virtual void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color> cols)
    {
    }
}

public class UILabel : UIWidget
{
    string mText = "";

    public string text
    {
        get { return mText; }
        set { if (value != null) mText = value; }
    }
}

public class UISprite : UIWidget
{
    protected Rect mInner;
    string mSpriteName = "";

    public UIAtlas atlas { get; set; }

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value ?? ""; }
    }
}

public class UISlicedSprite : UISprite
{
}

public class UISlider : MonoBehaviour
{
    public Transform foreground;
    public Vector2 fullSize;
    public GameObject eventReceiver;
    public string functionName = "OnSliderChange";
    float mValue = 1f;
    bool mDrag;

    public float sliderValue
    {
        get { return mValue; }
        set { Set(value); }
    }

    public float rawValue
    {
        get { return mValue; }
        set { Set(value); }
    }

    // As NGUI 2.x's: a changed value is sent to the receiver's functionName.
    void Set(float value)
    {
        // Only the value changes here: the foreground is neither moved nor resized, whereas NGUI's
        // slider scales its foreground to show the value.
        float old = mValue;
        mValue = Mathf.Clamp01(value);
        if (mValue != old && eventReceiver != null && !string.IsNullOrEmpty(functionName))
            eventReceiver.SendMessage(functionName, mValue, SendMessageOptions.DontRequireReceiver);
    }

    // Where the foreground lies on screen (pixels from the bottom left): the UI camera puts the UI root at the
    // screen's centre, a unit to a pixel; the foreground runs fullSize.x to the right of its position.
    public Rect screenRect
    {
        get
        {
            Vector3 at = foreground.position - foreground.root.position;
            return new Rect(Screen.width / 2f + at.x, Screen.height / 2f + at.y - fullSize.y / 2f, fullSize.x, fullSize.y);
        }
    }

    // The event camera's press and drag on a slider with a collider: the pointer's place along it sets the value.
    void Update()
    {
        Vector3 p = Input.mousePosition;
        if (Input.GetMouseButtonDown(0) && collider != null && foreground != null && fullSize.x > 0)
        {
            Rect r = screenRect;
            mDrag = p.x >= r.xMin && p.x <= r.xMax && p.y >= r.yMin && p.y <= r.yMax;
        }
        // Only the horizontal position counts; NGUI's slider can also run vertically.
        if (mDrag && Input.GetKey(KeyCode.Mouse0)) sliderValue = (p.x - screenRect.xMin) / fullSize.x;
        else mDrag = false;
    }
}

public class UIImageButton : MonoBehaviour
{
    public UISprite target;
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;

    void Start()
    {
        if (target == null) target = GetComponentInChildren<UISprite>();
        Show(normalSprite);
    }

    void OnHover(bool isOver)
    {
        Show(isOver ? hoverSprite : normalSprite);
    }

    void OnPress(bool pressed)
    {
        Show(pressed ? pressedSprite : normalSprite);
    }

    void Show(string sprite)
    {
        if (!enabled || target == null) return;
        target.spriteName = sprite;
        target.MakePixelPerfect();
    }
}

// The event camera's part: the host and tests name the object under the pointer and these send NGUI's messages.
public static class UICamera
{
    static GameObject hovered;

    public static void Hover(GameObject go, bool state)
    {
        if (state)
        {
            if (hovered == go) return;
            if (hovered != null) Send(hovered, "OnHover", false);
            hovered = go;
        }
        else if (hovered == go)
        {
            hovered = null;
        }
        Send(go, "OnHover", state);
    }

    public static void Press(GameObject go, bool state)
    {
        Send(go, "OnPress", state);
    }

    public static void Click(GameObject go)
    {
        Hover(go, true);
        Press(go, true);
        Release(go);
    }

    // The button let go over the object that it pressed: OnPress(false), then OnClick.
    public static void Release(GameObject go)
    {
        Press(go, false);
        if (go != null) go.transform.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
    }

    static void Send(GameObject go, string message, bool state)
    {
        if (go != null) go.transform.SendMessage(message, state, SendMessageOptions.DontRequireReceiver);
    }
}
