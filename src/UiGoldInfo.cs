/*
 * Lists ten buildings of the current land and lets the player spend gold on each through its row.
 * A lazily built singleton clones one template row into ten GoldInfoItem rows. SetShow opens the
 * panel, and Set maps the land index to a block of ten building ids and asks each row to show its
 * building. Each row picks a bought, buyable or not-buyable state from the building's config and
 * the gold balance. Buying re-runs Set for all rows, and the not-buyable and bottom buttons lead
 * to UiGold.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class UiGoldInfo : ItemBase
{
    public static string UiName = "UiManager/UiGoldInfo";
    private static UiGoldInfo self = null;

    UILabel LbHaveCoin;
    GameObject Bg_Black;
    GameObject Bt_Close;
    UILabel LbHaveMoney;
    public List<GoldInfoItem> ListGoldInfo;
    public GameObject Bt_Buy;
    UIScrollView scrollview;
    GameObject CloneObj;
    GameObject ObjScorll;


    List<UILabel> LbList = new List<UILabel>();
    [HideInInspector]
    public static UiGoldInfo Self
    {
        get
        {
            if (self == null)
            {
                self = new UiGoldInfo(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }

    }
    private UiGoldInfo()
    {

    }
    public UiGoldInfo(Transform transform)
    {
        InitTrans(transform);
        Bg_Black = transform.Find("Bg_Black").gameObject;
        Bt_Close = transform.Find("Bt_Close").gameObject;
        UIEventListener.Get(Bt_Close).onClick += new UIEventListener.VoidDelegate(ClickHide);
        LbHaveMoney = transform.Find("LbHaveMoney").GetComponent<UILabel>();
        ListGoldInfo = new List<GoldInfoItem>();
        CloneObj = transform.Find("ScrollView/Grid/0").gameObject;
        ListGoldInfo.Add(new GoldInfoItem(CloneObj.transform));
        // The template row plus nine clones gives ten rows, matching the ten ids that Set hands
        // out; with more rows, Set would index past its id array.
        for (int i = 1; i < 10; i++)
        {
            ListGoldInfo.Add(new GoldInfoItem(ToolManager.Self.CloneObj(CloneObj,CloneObj.transform.parent).transform));
        }
        ObjScorll = transform.Find("ScrollView").gameObject;


        LbList.Add(transform.Find("Head").GetComponent<UILabel>());
        LbList.Add(transform.Find("Tip1").GetComponent<UILabel>());
        LbList.Add(transform.Find("Bt_Use/Label").GetComponent<UILabel>());


        Bt_Buy = transform.Find("Bt_Use").gameObject;
        UIEventListener.Get(Bt_Buy).onClick += new UIEventListener.VoidDelegate(ClickBuy);
        scrollview = transform.Find("ScrollView").GetComponent<UIScrollView>();
        base.Hide();
    }
    void ClickBuy(GameObject go)
    {
        // UiGold opens before this panel closes, and base.Hide skips the override, so the drag
        // flag that UiGold's Show turned off stays off. Here the guide advances only when
        // CoinGuide is 3; a row purchase handles step 2.
        UiGold.Self.SetShow();
        GA_Ctrl.GA_EVENT("UiGold", "buy_goldinfo", "Button_Re");
       if( PlayerPrefs.HasKey("CoinGuide"))
        {
            if (PlayerPrefs.GetInt("CoinGuide") == 3)
            {
                UiGuide.Self.SetCoinGuide();
            }
        }
        base.Hide();
    }
    public override void Hide()
    {
        SoundHelper.Self.PlaySound("panelclose", 2);
        GameManager.Self.candrag = true;
        base.Hide();
    }
    public void SetBt_GoPanel(int depth)
    {
        // Gives the first row's buy button its own UIPanel at the given depth, reusing one if
        // present; the off and on toggle re-runs the button's enable callbacks under it.
        if (ListGoldInfo[0].Bt_Buy.GetComponent<UIPanel>() == null)
        {
            ListGoldInfo[0].Bt_Buy.AddComponent<UIPanel>().depth = depth;
        }
        else
        {
            ListGoldInfo[0].Bt_Buy.GetComponent<UIPanel>().depth = depth;
        }
        ListGoldInfo[0].Bt_Buy.SetActive(false);
        ListGoldInfo[0].Bt_Buy.SetActive(true);
    }

    public void SetBt_GoToGoldPanel(int depth)
    {
        // Same pattern as SetBt_GoPanel, but for the bottom button that opens UiGold.
        if (Bt_Buy.GetComponent<UIPanel>() == null)
        {
            Bt_Buy.AddComponent<UIPanel>().depth = depth;
        }
        else
        {
            Bt_Buy.GetComponent<UIPanel>().depth = depth;
        }
        Bt_Buy.SetActive(false);
        Bt_Buy.SetActive(true);
    }
    public void DeleteBt_GoToGold()
    {
        if (Bt_Buy.GetComponent<UIPanel>() != null)
        {
            UnityEngine.Object.Destroy(Bt_Buy.GetComponent<UIPanel>());
        }
    }
    public void DeleteBt_Go()
    {
        if (ListGoldInfo[0].Bt_Buy.GetComponent<UIPanel>() != null)
        {
            UnityEngine.Object.Destroy(ListGoldInfo[0].Bt_Buy.GetComponent<UIPanel>());
        }
    }
    public void AniHide()
    {

        Bg_Black.SetActive(false);
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient + 0.1f, GameManager.Self.YBigCoefficient + 0.1f, GameManager.Self.ZBigCoefficient + 0.1f), 0.05f).SetEase(Ease.Linear).OnComplete(() =>
        {
            Father.transform.DOScale(new Vector3(0.01f, 0.01f, 0.01f), 0.15f).SetEase(Ease.Linear).OnComplete(() =>
            {
                Hide();
            });
        });


    }
    public override void Show()
    {
        SoundHelper.Self.PlaySound("panelopen", 2);
        GameManager.Self.candrag = false;
        base.Show();
        Bg_Black.SetActive(true);
        Father.transform.localScale = Vector3.one;
        Father.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient), 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
        {

        });
        GameIe.Self.StartCoroutine(RestShow());
    }
    IEnumerator RestShow()
    {
        // In a Unity coroutine, yielding 1 waits one frame like yielding null. The scroll view is
        // turned off a frame after Show and back on a frame later, so its enable callbacks run
        // again on the visible panel.
        yield return 1;
        ObjScorll.SetActive(false);
        yield return 1;
        ObjScorll.SetActive(true);
    }

    void ClickHide(GameObject go)
    {
        AniHide();
    }
    public void SetShow()
    {
        // Show runs before Set here, so rows fill in on a panel that is already visible.
        // Invalidate then asks the scroll view's panel to rebuild with the new content.
        Show();
        Set(ConfigManager.CurUseConfig.CurLandIndex);


        LbList[0].text = ConfigManager.ClinetLanguageConfig[218].describe;
        LbList[1].text = ConfigManager.ClinetLanguageConfig[210].describe;
        LbList[2].text = ConfigManager.ClinetLanguageConfig[133].describe;

        scrollview.GetComponent<UIPanel>().Invalidate(true);
    }
    public void Set(int curindex)
    {
        LbHaveMoney.text = ConfigManager.CurUseConfig.Gold.ToString();
        // Land indexes 1, 2, 3 and 4 map to ids 1–10, 11–20, 21–30 and 41–50. For example, land 3
        // puts building 25 in the fifth row. Any other index leaves ten zeros, so every row shows
        // building 0.
        int[] curbuildList = new int[10];
        if (curindex == 2)
        {
            curbuildList = new int[] { 11, 12, 13, 14, 15, 16, 17, 18, 19, 20 };
        }
        else if (curindex == 3)
        {
            curbuildList = new int[] { 21, 22, 23, 24, 25, 26, 27, 28, 29, 30 };
        }
        else if (curindex == 1)
        {
            curbuildList = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
        }
        else if (curindex == 4)
        {
            curbuildList = new int[] { 41, 42, 43, 44, 45, 46, 47, 48, 49, 50 };
        }

        for (int i = 0; i < ListGoldInfo.Count; i++)
        {
            ListGoldInfo[i].SetShow(curbuildList[i]);
        }
    }
    public class GoldInfoItem : ItemBase
    {
        UISprite Icon;
        UILabel Buildingname;
        UILabel LbTip;
        public GameObject Bt_Buy;
        GameObject Bt_CantBuy;
        GameObject Bt_HasBuy;
        /// <summary>
        /// Building id this row shows; SetShow sets it and the purchase sends it.
        /// </summary>
        public int curbuildindex;

        UILabel LbNotBuy;
        public GoldInfoItem(Transform ts)
        {
            InitTrans(ts);
            Icon = ts.Find("Icon").GetComponent<UISprite>();
            Buildingname = ts.Find("LbBuildingName").GetComponent<UILabel>();
            LbTip = ts.Find("LbTip").GetComponent<UILabel>();
            Bt_Buy = ts.Find("Bt_Buy").gameObject;
            Bt_CantBuy = ts.Find("Bt_NotBuy").gameObject;
            Bt_HasBuy = ts.Find("Bt_HasUse").gameObject;
            UIEventListener.Get(Bt_Buy).onClick += new UIEventListener.VoidDelegate(ClickBuy);
            LbNotBuy = ts.Find("Bt_HasUse/LbNub").GetComponent<UILabel>();
            UIEventListener.Get(Bt_CantBuy).onClick += new UIEventListener.VoidDelegate(ClickNotBuy);
        }
        void ClickNotBuy(GameObject go)
        {
            // Hidden first, so the gold panel's Show keeps dragging off.
            UiGoldInfo.Self.Hide();
            UiGold.Self.SetShow();
        }
        void ClickBuy(GameObject go)
        {
            // The purchase is handed to UiFollowPanel with this id. The row then shows the bought
            // state at once and the gold label is refreshed. Set then re-runs every row, including
            // this one from its config, so rows that the new balance can no longer cover switch to
            // the not-buyable button.
            GA_Ctrl.GA_EVENT("UiGold", curbuildindex, true);
            UiFollowPanel.Self.SetCoinUpAdd(curbuildindex);

            Bt_HasBuy.SetActive(true);
            Bt_Buy.SetActive(false);
            Bt_CantBuy.SetActive(false);
            UiGoldInfo.Self.LbHaveMoney.text = ConfigManager.CurUseConfig.Gold.ToString();
            LbTip.text = ConfigManager.ClinetLanguageConfig[211].describe;
            UiGoldInfo.Self.Set(ConfigManager.CurUseConfig.CurLandIndex);
            // A guide step follows a row purchase only when CoinGuide is 2.
            if (PlayerPrefs.HasKey("CoinGuide") && PlayerPrefs.GetInt("CoinGuide") == 2)
            {
                UiGuide.Self.SetCoinGuide();
            }
        }
        public void SetShow(int buildindex)
        {
            LbNotBuy.text = ConfigManager.ClinetLanguageConfig[219].describe;
            curbuildindex = buildindex;
            BuildConfig buildcofig = ConfigManager.GetCurUseBuildConfig(buildindex);
            Icon.spriteName = ConfigManager.BuildCostConfig[buildindex].icon;
            // Names are read at 2000 plus the id, so building 12 reads entry 2012.
            Buildingname.text = ConfigManager.ClinetLanguageConfig[2000 + buildindex].describe;
            if (buildcofig != null)
            {
                // A GoldMod of 77 selects the bought state. Otherwise the row is buyable when the
                // balance is at least 10 gold, so exactly 10 is enough, and not buyable below
                // that.
                if (buildcofig.GoldMod == 77)
                {
                    Bt_HasBuy.SetActive(true);
                    Bt_Buy.SetActive(false);
                    Bt_CantBuy.SetActive(false);
                    LbTip.text = ConfigManager.ClinetLanguageConfig[211].describe;
                }
                else if (ConfigManager.CurUseConfig.Gold >= 10)
                {
                    Bt_HasBuy.SetActive(false);
                    Bt_Buy.SetActive(true);
                    Bt_CantBuy.SetActive(false);
                    LbTip.text = ConfigManager.ClinetLanguageConfig[212].describe;
                }
                else
                {
                    Bt_HasBuy.SetActive(false);
                    Bt_Buy.SetActive(false);
                    Bt_CantBuy.SetActive(true);
                    LbTip.text = ConfigManager.ClinetLanguageConfig[212].describe;
                }
            }
            else
            {
                // Without a config for the building, the row is shown as not buyable.
                LbTip.text = ConfigManager.ClinetLanguageConfig[212].describe;
                Bt_HasBuy.SetActive(false);
                Bt_Buy.SetActive(false);
                Bt_CantBuy.SetActive(true);
            }

        }
    }
}
