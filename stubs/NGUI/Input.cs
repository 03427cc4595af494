// Stand-in for NGUI: the touch dispatcher (the host's click, hold, swipe and type entries), buttons, toggles, inputs, sliders and scroll views.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>NGUI's event dispatcher; the host's input goes through its static entries.</summary>
public class UICamera : MonoBehaviour
{
    /// <summary>A tap, as NGUI notifies it: OnPress(true), OnPress(false), OnClick.</summary>
    public static void Click(GameObject go)
    {
        if (!Touchable(go)) return;
        Notify(go, "OnPress", true);
        Notify(go, "OnPress", false);
        Notify(go, "OnClick", null);
    }

    /// <summary>A finger going down (true) or up (false) on the object, without the click.</summary>
    public static void Press(GameObject go, bool pressed)
    {
        if (Touchable(go)) Notify(go, "OnPress", pressed);
    }

    /// <summary>A quick drag to the left over the object, as NGUI notifies it: OnPress(true), OnDragStart, OnDrag, OnDragEnd, OnPress(false).</summary>
    public static void Swipe(GameObject go)
    {
        if (!Touchable(go)) return;
        Notify(go, "OnPress", true);
        Notify(go, "OnDragStart", null);
        Notify(go, "OnDrag", new Vector2(-200f, 0f));
        Notify(go, "OnDragEnd", null);
        Notify(go, "OnPress", false);
    }

    /// <summary>Types <c>text</c> into the object's UIInput and submits it, as the keyboard does; on a slider, drags it to that value.</summary>
    public static void Type(GameObject go, string text)
    {
        UISlider slider = go.GetComponentsInChildren<UISlider>().FirstOrDefault();
        if (slider != null && go.GetComponentsInChildren<UIInput>().Length == 0)
        {
            slider.value = float.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
            return;
        }
        UIInput input = go.GetComponentInChildren<UIInput>();
        if (input == null) { Debug.LogWarning("no UIInput on " + go.name); return; }
        Notify(input.gameObject, "OnSelect", true);
        input.Submit(text);
        Notify(input.gameObject, "OnSelect", false);
    }

    /// <summary>NGUI hits only objects whose collider and button are enabled.</summary>
    static bool Touchable(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return false;
        Collider c = go.GetComponent<Collider>();
        Collider2D c2 = go.GetComponent<Collider2D>();
        UIButton b = go.GetComponent<UIButton>();
        return (c == null || c.enabled) && (c2 == null || c2.enabled) && (b == null || b.touchable);
    }

    static void Notify(GameObject go, string message, object value)
    {
        go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
    }
}

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }

    public Color defaultColor = Color.white;
    public Color hover = Color.white;
    public Color pressed = Color.white;

    public State state { get; protected set; }

    public virtual void SetState(State state, bool instant) { this.state = state; }
}

public class UIButton : UIButtonColor
{
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();
    public string hoverSprite;
    public string pressedSprite;
    string normal;
    internal bool touchable = true;

    /// <summary>As in NGUI, a disabled button takes no touches (its collider is switched off with it).</summary>
    public bool isEnabled
    {
        get { return enabled && touchable; }
        set
        {
            touchable = value;
            Collider c = GetComponent<Collider>();
            Collider2D c2 = GetComponent<Collider2D>();
            if (c != null) c.enabled = value;
            if (c2 != null) c2.enabled = value;
            SetState(value ? State.Normal : State.Disabled, true);
        }
    }

    /// <summary>The sprite shown in the normal state; NGUI sets it on the button's UISprite.</summary>
    public string normalSprite
    {
        get { return normal; }
        set
        {
            normal = value;
            UISprite sprite = GetComponent<UISprite>();
            if (sprite != null && state == State.Normal) sprite.spriteName = value;
        }
    }

    void OnClick()
    {
        if (current != null || !isEnabled) return;
        current = this;
        EventDelegate.Execute(onClick);
        current = null;
    }
}

public class UIButtonScale : MonoBehaviour
{
}

public class UIToggle : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    bool toggled;

    public bool value
    {
        get { return toggled; }
        set
        {
            if (toggled == value) return;
            toggled = value;
            EventDelegate.Execute(onChange);
        }
    }

    void OnClick()
    {
        if (enabled) value = !value;
    }
}

public class UIInput : MonoBehaviour
{
    public enum KeyboardType { Default, ASCIICapable, NumbersAndPunctuation, URL, NumberPad, PhonePad, NamePhonePad, EmailAddress }

    public enum Validation { None, Integer, Float, Alphanumeric, Username, Name }

    public static UIInput current;

    public KeyboardType keyboardType;
    public Validation validation;
    public int characterLimit;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    /// <summary>The label that shows the text, as NGUI keeps it.</summary>
    public UILabel label;
    string text = "";

    public string value
    {
        get { return text; }
        set
        {
            if (text == (value ?? "")) return;
            text = value ?? "";
            if (label != null) label.text = text;
            current = this;
            EventDelegate.Execute(onChange);
            current = null;
        }
    }

    /// <summary>Text typed on the keyboard: validated, cut to the limit, then submitted.</summary>
    internal void Submit(string typed)
    {
        if (validation == Validation.Integer) typed = new string(typed.Where((ch, i) => char.IsDigit(ch) || ch == '-' && i == 0).ToArray());
        if (characterLimit > 0 && typed.Length > characterLimit) typed = typed.Substring(0, characterLimit);
        value = typed;
        current = this;
        EventDelegate.Execute(onSubmit);
        current = null;
    }
}

public class UIProgressBar : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    public float alpha = 1f;
    UIWidget foreground;
    float amount = 1f;

    public float value
    {
        get { return amount; }
        set
        {
            if (amount == Mathf.Clamp01(value)) return;
            amount = Mathf.Clamp01(value);
            EventDelegate.Execute(onChange);
        }
    }

    /// <summary>The bar's filled part: a child sprite (the scene's is missing).</summary>
    public UIWidget foregroundWidget
    {
        get
        {
            if (foreground == null)
            {
                GameObject go = new GameObject("Foreground");
                go.transform.SetParent(transform, false);
                foreground = go.AddComponent<UISprite>();
            }
            return foreground;
        }
        set { foreground = value; }
    }
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UISlider
{
    public float barSize = 1f;
}

public class UIScrollView : MonoBehaviour
{
    public enum Movement { Horizontal, Vertical, Unrestricted, Custom }

    public Movement movement = Movement.Horizontal;
    public bool disableDragIfFits;

    public UIPanel panel { get { return GetComponent<UIPanel>() ?? gameObject.AddComponent<UIPanel>(); } }

    public bool canMoveHorizontally { get { return movement == Movement.Horizontal || movement == Movement.Unrestricted; } }

    public bool canMoveVertically { get { return movement == Movement.Vertical || movement == Movement.Unrestricted; } }

    public void ResetPosition() { }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}
