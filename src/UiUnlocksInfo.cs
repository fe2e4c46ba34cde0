/*
 * Lists the level-up effects of one building as a grid of slots, each marked unlocked or locked.
 * SetShow fills the slots from that building's config entries, comparing each entry id against a
 * threshold taken from a saved PlayerPrefs value or a default. It then hides the unused slots and
 * opens the panel. Clicking a slot goes back through Self to SetLb, which writes that entry's info
 * text to the yellow label. Show and AniHide play scale tweens and switch GameManager's drag flag
 * off and on.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using DG.Tweening.Core;

public class UiUnlocksInfo : ItemBase
{
    private static UiUnlocksInfo self;
    public UILabel LbVal;
    public static string UiName = "UiManager/UiUnlocksInfo";
    GameObject Bt_Close;
    GameObject bgblack;
    private List<UILabel> LbList = new List<UILabel>();

    public List<InfoItem> list = new List<InfoItem>();

    UIScrollView scroll;

    private UiUnlocksInfo() { }
    public UiUnlocksInfo(Transform transform)
    {
        InitTrans(transform);
        scroll = transform.Find("ScrollView").GetComponent<UIScrollView>();
        LbVal = transform.Find("Yellow_bg/Text").GetComponent<UILabel>();
        // Wraps the grid children named 0 to 149 in order; SetShow fills slots by position, so it
        // expects a building to have at most this many entries.
        for (int i = 0; i < 150; i++)
        {
            list.Add(new InfoItem(transform.Find("ScrollView/Grid/" + i)));
        }
        Bt_Close = transform.Find("Bt_Close").gameObject;
        bgblack = transform.Find("Bg/Bg_Black").gameObject;
        LbList.Add(transform.Find("Label_unlocks").GetComponent<UILabel>());
        LbList.Add(transform.Find("Yellow_bg/Text").GetComponent<UILabel>());
        UIEventListener.Get(Bt_Close).onClick += ClickHide;
        // This full-size scale is the target that Show tweens back to after starting the panel
        // small.
        Father.transform.localScale = new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient);
    }
    [HideInInspector]
    public static UiUnlocksInfo Self
    {
        get
        {
            // The first access loads the prefab through ToolManager and runs the constructor;
            // every later access returns that same instance.
            if (self == null)
            {
                self = new UiUnlocksInfo(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }

    public override void Hide()
    {
        SoundHelper.Self.PlaySound("panelclose", 2, 1);
        // Gives back the dragging that Show turned off while the panel was open.
        GameManager.Self.candrag = true;
        base.Hide();
    }

    public void AniHide()
    {
        bgblack.SetActive(false);
        // The backdrop goes at once, the panel swells 0.1 past full scale for 0.05 s, then shrinks
        // to 0.01 over 0.15 s, and Hide runs only when both tweens finish.
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient+0.1f, GameManager.Self.YBigCoefficient+0.1f, GameManager.Self.ZBigCoefficient+0.1f), 0.05f).SetEase(Ease.Linear).OnComplete(() =>
         {
             Father.transform.DOScale(new Vector3(0.01f, 0.01f, 0.01f), 0.15f).SetEase(Ease.Linear).OnComplete(() =>
               {
                   Hide();
               });
         });
    }
    public override void Show()
    {
        SoundHelper.Self.PlaySound("panelopen", 2, 1);
        GameManager.Self.candrag = false;
        base.Show();
        bgblack.SetActive(true);
        // Starts at 0.1 scale and grows to full size over 0.3 s, with OutBack giving a slight
        // overshoot before it settles.
        Father.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient), 0.3f).SetEase(Ease.OutBack)
           .OnComplete(() =>
           {
           });
    }
    void ClickHide(GameObject go)
    {
        AniHide();
    }

    static TweenCallback hl;
    public void SetShow(int BuildIndex)
    {

        int i = 0;
        LbList[0].text = ConfigManager.ClinetLanguageConfig[87].describe;
        LbList[1].text = ConfigManager.ClinetLanguageConfig[136].describe;
        // Default threshold: for BuildIndex 2 this is (2-1)*200+1 = 201. A saved value for this
        // building and current land replaces it; for example, a saved 205 gives 206, so ids up to
        // 205 count as unlocked.
        int index = (BuildIndex - 1) * 200 + 1;
        if (PlayerPrefs.HasKey("Build_Effect_" + BuildIndex + "Landid_" + ConfigManager.CurUseConfig.CurLandIndex))
            index = PlayerPrefs.GetInt("Build_Effect_" + BuildIndex + "Landid_" + ConfigManager.CurUseConfig.CurLandIndex)+1;
        // Entries take slots in the dictionary's enumeration order, and i ends as the number of
        // filled slots.
        foreach (KeyValuePair<int, LvUpEffectItem> item in ConfigManager.LvUpEffectClinetConfig[BuildIndex])
        {
            // An id strictly below the threshold is shown as unlocked.
            if (item.Value.id < index)
                list[i].Set(item.Value, true);
            else
                list[i].Set(item.Value, false);
            i++;
        }
        // Slots at position i and beyond are hidden, so leftovers from a building with more
        // entries don't stay visible.
        for (int j = 0; j < list.Count; j++)
        {
            if (j >= i)
                list[j].Hide();
        }
        Show();
        // Resetting after Show makes the scroll view start from the top for the new content.
        scroll.ResetPosition();
    }
    public void SetLb(LvUpEffectItem item)
    {
        LbVal.text = item.info;
    }


    /// <summary>
    /// One grid slot; its background sprite is the click target, and it keeps the entry it last
    /// displayed.
    /// </summary>
    public class InfoItem : ItemBase
    {
        UISprite Bg;
        UISprite icon;
        UISprite corner;
        UILabel LbLv;
        LvUpEffectItem curitem;

        public InfoItem(Transform ts)
        {
            InitTrans(ts);
            Bg = ts.Find("Sp").GetComponent<UISprite>();
            icon = ts.Find("Icon").GetComponent<UISprite>();
            corner = ts.Find("Sp/Gou").GetComponent<UISprite>();
            LbLv = ts.Find("Sp/Lv1").GetComponent<UILabel>();
            UIEventListener.Get(Bg.gameObject).onClick += ClickItem;

        }

        void ClickItem(GameObject go)
        {
            // Goes through the singleton because the slot holds no reference to its panel.
            UiUnlocksInfo.Self.SetLb(curitem);
        }

        public void Set(LvUpEffectItem item, bool isuse)
        {
            Show();
            curitem = item;
            icon.spriteName = item.icon;
            // Resizes the icon to the chosen sprite's own size, since the icons can differ from
            // one entry to the next.
            icon.MakePixelPerfect();
            LbLv.text = item.unlockinglv.ToString();
            if (isuse)
            {
                Bg.spriteName = "shop_button_green_small";
                corner.spriteName = "unlocks_decorate_gou";
            }
            else
            {
                Bg.spriteName = "unlock_gray_bg";
                corner.spriteName = "unlock_lock";
            }
        }
    }
}
