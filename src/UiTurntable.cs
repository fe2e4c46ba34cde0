/*
 * Self builds the panel on first use from its prefab under ToolManager's UI root, hidden. SetShow
 * plays the open sound and clears GameManager.candrag; Hide, also reached from the close button,
 * plays the close sound and sets it again, so dragging is blocked while the panel is open.
 */
using UnityEngine;

/// <summary>
/// The turntable panel opened from the role panel's table button; it shows and closes.
/// </summary>
public class UiTurntable : ItemBase
{
    public static string UiName = "UiManager/UiTurntable";
    private static UiTurntable self;
    GameObject Bt_Close;

    private UiTurntable() { }
    public UiTurntable(Transform transform)
    {
        InitTrans(transform);
        Bt_Close = transform.Find("Bt_Close").gameObject;
        UIEventListener.Get(Bt_Close).onClick += ClickHide;
        // Calls the base Hide, not the override, so building the panel plays no close sound and
        // leaves candrag alone.
        base.Hide();
    }
    [HideInInspector]
    public static UiTurntable Self
    {
        get
        {
            if (self == null)
            {
                self = new UiTurntable(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }

    public override void Hide()
    {
        SoundHelper.Self.PlaySound("panelclose", 2, 1);
        GameManager.Self.candrag = true;
        base.Hide();
    }

    void ClickHide(GameObject go)
    {
        Hide();
    }

    public void SetShow()
    {
        SoundHelper.Self.PlaySound("panelopen", 2, 1);
        GameManager.Self.candrag = false;
        Show();
    }
}
