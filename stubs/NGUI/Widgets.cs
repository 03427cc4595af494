// Stand-in for NGUI: widgets and panels that keep their values (text, sprite, texture, color, alpha, size) and draw nothing.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public class AnchorPoint
    {
        public Transform target;
        public float relative;
        public int absolute;
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint();
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint();

    public abstract float alpha { get; set; }

    public GameObject cachedGameObject { get { return gameObject; } }

    public Transform cachedTransform { get { return transform; } }

    public virtual void SetRect(float x, float y, float width, float height)
    {
        transform.localPosition = new Vector3(x + width * 0.5f, y + height * 0.5f);
    }
}

public class UIWidget : UIRect
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

    public Color color = Color.white;
    public Pivot pivot = Pivot.Center;
    public int width = 100;
    public int height = 100;
    public int depth;

    public override float alpha { get { return color.a; } set { color.a = value; } }

    public Vector2 localSize { get { return new Vector2(width, height); } }

    /// <summary>Null: nothing is drawn.</summary>
    public UIDrawCall drawCall { get { return null; } }

    public override void SetRect(float x, float y, float width, float height)
    {
        // The base method places the centre at (x + width/2, y + height/2) whatever the pivot.
        // NGUI's UIWidget puts the pivot point there instead, for example TopLeft at (x, y +
        // height).
        base.SetRect(x, y, width, height);
        this.width = Mathf.RoundToInt(width);
        this.height = Mathf.RoundToInt(height);
    }

    public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
    {
        Transform t = go == null ? null : go.transform;
        leftAnchor = new AnchorPoint { target = t, absolute = left };
        bottomAnchor = new AnchorPoint { target = t, absolute = bottom };
        rightAnchor = new AnchorPoint { target = t, relative = 1f, absolute = right };
        topAnchor = new AnchorPoint { target = t, relative = 1f, absolute = top };
    }

    /// <summary>
    /// This is empty, so anchors set by SetAnchor never move or resize the widget. In NGUI this
    /// call recomputes the rect from the anchors.
    /// </summary>
    public void ResetAndUpdateAnchors() { }

    /// <summary>
    /// This is empty here, while NGUI snaps the widget's position and size to whole pixels.
    /// </summary>
    public virtual void MakePixelPerfect() { }
}

public class UIDrawCall
{
    public int renderQueue;
}

public class UILabel : UIWidget
{
    public string text = "";
    public int fontSize = 16;
    public NGUIText.Alignment alignment;
    public Color effectColor = Color.black;
    public UIFont bitmapFont;
    public bool supportEncoding = true;
}

public class UISprite : UIWidget
{
    public string spriteName;
    public float fillAmount = 1f;
}

public class UITexture : UIWidget
{
    public Texture mainTexture;
}

public class UIFont : MonoBehaviour
{
}

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }
}

public class UIPanel : UIRect
{
    float panelAlpha = 1f;

    public Vector2 clipSoftness;

    public override float alpha { get { return panelAlpha; } set { panelAlpha = Mathf.Clamp01(value); } }

    /// <summary>The screen in NGUI's virtual pixels (the UIRoot's manual height).</summary>
    public Vector2 GetViewSize()
    {
        UIRoot root = GetComponentInParent<UIRoot>();
        float h = root != null ? root.manualHeight : Screen.height;
        return new Vector2(h * Screen.width / Screen.height, h);
    }

    public float width { get { return GetViewSize().x; } }

    public float height { get { return GetViewSize().y; } }

    public Vector3[] worldCorners
    {
        get
        {
            Vector2 half = GetViewSize() * 0.5f;
            Vector3 p = transform.position;
            return new[]
            {
                p + new Vector3(-half.x, -half.y), p + new Vector3(-half.x, half.y),
                p + new Vector3(half.x, half.y), p + new Vector3(half.x, -half.y),
            };
        }
    }
}

public class UIRoot : MonoBehaviour
{
    public int manualWidth = 640;
    public int manualHeight = 1136;
}
