// Stand-in for the NGUI library (outside code, not to be had here): widgets that keep what the
// game sets on them (text, sprite, size, alpha, depth, slider value), the event listener that
// taps and presses reach, the popup list, the follow component and a stand-in renderer that lists
// the visible labels. Nothing is drawn. Called members only.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
    public int width = 100;
    public int height = 100;
    public int depth;
    public float alpha = 1f;
    public Pivot pivot = Pivot.Center;
    public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UIAtlas : MonoBehaviour { }

public class UISprite : UIWidget
{
    public string spriteName = "";
    public UIAtlas atlas;
    public float fillAmount = 1f;
}

public class UIPanel : MonoBehaviour
{
    public int depth;
    public float alpha = 1f;
    public int startingRenderQueue = 3000;
    public void Invalidate(bool alignToPixels) { }
}

public class UIScrollView : MonoBehaviour
{
    public void ResetPosition() { }
    public void UpdatePosition() { }
}

public class UISlider : MonoBehaviour
{
    public float value;
}

public class UIGrid : MonoBehaviour
{
    public float cellHeight = 100f;
    /// <summary>Lays the active children out in a column, in their order.</summary>
    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
            if (child.gameObject.activeSelf) child.localPosition = new Vector3(0, -cellHeight * i++, 0);
    }
}

public class EventDelegate
{
    public delegate void Callback();
    private readonly Callback callback;
    public EventDelegate(Callback callback) { this.callback = callback; }
    public static void Add(List<EventDelegate> list, Callback callback) { list.Add(new EventDelegate(callback)); }
    public static void Execute(List<EventDelegate> list) { foreach (var d in list.ToArray()) d.callback(); }
}

public class UIPopupList : UIWidget
{
    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    private string selection;

    /// <summary>A tap opens the list; the stand-in then chooses the item after the current one.</summary>
    void OnClick()
    {
        if (items.Count > 0) value = items[(items.IndexOf(value) + 1) % items.Count];
    }
    /// <summary>The chosen item; a new one calls onChange.</summary>
    public string value
    {
        get { return selection; }
        set
        {
            if (selection == value) return;
            selection = value;
            EventDelegate.Execute(onChange);
        }
    }
}

/// <summary>Receives the touch screen's messages for its object: a tap (OnClick) and a press (OnPress).</summary>
public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public VoidDelegate onClick;
    public BoolDelegate onPress;

    public static UIEventListener Get(GameObject go)
    {
        var l = go.GetComponent<UIEventListener>();
        return l != null ? l : go.AddComponent<UIEventListener>();
    }

    public void OnClick() { if (onClick != null) onClick(gameObject); }
    public void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }
}

/// <summary>Keeps a HUD element on a 3D target and tells when the target comes into or goes out of view.</summary>
public class UIFollowTarget : MonoBehaviour
{
    public Transform target;
    public Camera gameCamera;
    public event Action<bool> ActiveOnUpdate;
    private bool? visible;

    void Update()
    {
        bool now = target != null && target.gameObject.activeInHierarchy && (gameCamera == null || gameCamera.gameObject.activeInHierarchy);
        if (visible == now) return;
        visible = now;
        if (ActiveOnUpdate != null) ActiveOnUpdate(now);
    }
}

public class HUDText : MonoBehaviour { }

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = UnityEngine.Object.Instantiate(prefab, parent.transform);
        go.name = prefab.name;
        return go;
    }
}

/// <summary>The stand-in renderer: what a screen would show of the labels. Nothing is drawn.</summary>
public static class UIRenderer
{
    /// <summary>Path and text of each label that is active in the hierarchy, enabled, not transparent and not empty, in hierarchy order.</summary>
    public static List<KeyValuePair<string, string>> VisibleLabels()
    {
        var list = new List<KeyValuePair<string, string>>();
        foreach (var go in GameObject.SceneObjects())
        {
            if (!go.activeInHierarchy) continue;
            foreach (var c in go.components)
                if (c is UILabel l && l.enabled && l.alpha > 0 && !string.IsNullOrEmpty(l.text)) list.Add(new KeyValuePair<string, string>(go.Path, l.text));
        }
        return list;
    }
}
