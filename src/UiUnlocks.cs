/*
 * Self builds the panel once from its prefab: ten rows (the prefab's row plus nine clones), scaled
 * by GameManager's coefficients and left hidden. SetShow fills row i from
 * UiFollowPanel.Self.BuildIndex[i] and shows the panel; Show and Hide play the open and close
 * sounds and clear or set GameManager.candrag, so drags are blocked while it is open. A row click
 * hands its stored building index to UiUnlocksInfo.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Lists the ten buildings of the current land; a row opens that building's level bonuses in
/// UiUnlocksInfo.
/// </summary>
public class UiUnlocks : ItemBase
{
    public static string UiName = "UiManager/UiUnlocks";
    private static UiUnlocks self;
    GameObject Bt_Close;
    GameObject bgblack;
    public List<UnlocksItem> list = new List<UnlocksItem>();

    private UiUnlocks() { }
    public UiUnlocks(Transform transform)
    {
        InitTrans(transform);
        Bt_Close = transform.Find("Bt_Close").gameObject;
        bgblack = transform.Find("Bg/Bg_Black").gameObject;
        UIEventListener.Get(Bt_Close).onClick += ClickHide;
        // Row 0 is placed in the prefab; the other nine are clones of it named by their index.
        GameObject cloneItem = transform.Find("ScrollView/Grid/0").gameObject;
        list.Add(new UnlocksItem(cloneItem.transform));
        for (int i = 1; i < 10; i++)
        {
            GameObject clone = ToolManager.Self.CloneObj(cloneItem, cloneItem.transform.parent);
            clone.name = i.ToString();
            list.Add(new UnlocksItem(clone.transform));
        }
        Father.transform.localScale = new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient);
        // Base Hide, not the override: building the panel plays no close sound and leaves candrag
        // alone.
        base.Hide();
    }
    [HideInInspector]
    public static UiUnlocks Self
    {
        get
        {
            if (self == null)
            {
                self = new UiUnlocks(ToolManager.Self.LoadUi(UiName).transform);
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

    public override void Show()
    {
        SoundHelper.Self.PlaySound("panelopen", 2, 1);
        GameManager.Self.candrag = false;
        base.Show();
        bgblack.SetActive(true);
    }

    void ClickHide(GameObject go)
    {
        Hide();
    }

    public void SetShow()
    {
        for (int i = 0; i < list.Count; i++)
        {
            // BuildIndex needs at least ten entries, one per row, in the order the rows show.
            list[i].Set(UiFollowPanel.Self.BuildIndex[i]);
        }
        Show();
    }

    /// <summary>
    /// One building's row; clicking it opens the building's level bonuses.
    /// </summary>
    public class UnlocksItem : ItemBase
    {
        UISprite Icon;
        UILabel LbName;
        public int BuildIndex;

        public UnlocksItem(Transform ts)
        {
            InitTrans(ts);
            Icon = ts.Find("Icon").GetComponent<UISprite>();
            LbName = ts.Find("LbName").GetComponent<UILabel>();
            UIEventListener.Get(ts.gameObject).onClick += ClickItem;
        }

        void ClickItem(GameObject go)
        {
            // Uses the index last given by Set; a row that was never set passes 0.
            UiUnlocksInfo.Self.SetShow(BuildIndex);
        }

        public void Set(int buildindex)
        {
            BuildIndex = buildindex;
            Icon.spriteName = ConfigManager.BuildCostConfig[buildindex].icon;
            // The name text comes from language entry 2000 plus the index, e.g. building 3 reads
            // entry 2003; the icon comes from the same index in BuildCostConfig.
            LbName.text = ConfigManager.ClinetLanguageConfig[2000 + buildindex].describe;
        }
    }
}
