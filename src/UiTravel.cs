/*
 * Runs the land-travel popup: three map items for lands 1 to 3, a progress bar with three markers,
 * and a Go button that moves the player to the picked land. The outer class is a singleton created
 * on first use. SetShow fills texts from the client language table, marks the current land through
 * MapItem.Set and works out the progress level. Map item clicks change the shared centerindex
 * through the static self field and switch which tip root is shown and whether Go or NotGo is
 * shown. ClickGoLand then swaps the land managers, switches config to centerindex and closes the
 * popup.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class UiTravel : ItemBase
{
    static UiTravel self;
    [HideInInspector]
    static public UiTravel Self {
        get {
            if (self == null) {                
                self = new UiTravel(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }   
    }
    GameObject Bt_Close;
    public GameObject Bt_Go;
    GameObject Bt_NotGo;
    public List<MapItem> mapitemlist = new List<MapItem>();
    /// <summary>
    /// Index k holds the item for land k+1; the constructor fills it with Item0, Item1 and Item2 in
    /// that order.
    /// </summary>
    public List<MapItem> MapList = new List<MapItem>();
    UISprite CurLine;
    /// <summary>
    /// One marker per progress level; SetShow leaves exactly one of them active.
    /// </summary>
    List<GameObject> pointlist = new List<GameObject>();
    /// <summary>
    /// Tip roots: Root1 goes with a selected unlocked land, Root0 with a click on locked land 2,
    /// Root2 with a click on locked land 3. SetShow and each handled click leave only one of them
    /// active.
    /// </summary>
    GameObject Root0;
    UILabel Root0MainTipLb;
    UILabel Root0dimtipLb;
    GameObject Root1;
    UILabel Root1MainTipLb;
    GameObject Root2;
    UILabel Root2TipDim;
    /// <summary>
    /// Ordered as Go label, NotGo label, Root2 icon label; SetShow fills them by position.
    /// </summary>
    List<UILabel> LbList =new List<UILabel>();
    /// <summary>
    /// Land picked in the popup. SetShow starts it at the current land, map clicks change it to 1,
    /// 2 or 3, and ClickGoLand travels to it.
    /// </summary>
    int centerindex;
    GameObject bgblack;
    UiTravel()
    { 
    }
    public static string UiName = "UiManager/UiTravel";
    public UiTravel(Transform transform)
    {             
        InitTrans(transform);
        bgblack = transform.Find("Bg_Black").gameObject;
        Bt_Close = transform.Find("TopAnc/Bt_Close").gameObject;
        UIEventListener.Get(Bt_Close).onClick += ClickHide;
        // Scales the popup root by GameManager's device coefficients, set once here.
        Father.transform.localScale = new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient);
        Bt_Go = transform.Find("Bt_Go").gameObject;
        Bt_NotGo = transform.Find("Bt_NotGo").gameObject;
        MapList.Add(new MapItem(transform.Find("Item0")));
        MapList.Add(new MapItem(transform.Find("Item1")));
        MapList.Add(new MapItem(transform.Find("Item2")));
        CurLine = transform.Find("Bg_Bar/Val").GetComponent<UISprite>();
        pointlist.Add(transform.Find("PointRoot/Point0").gameObject);
        pointlist.Add(transform.Find("PointRoot/Point1").gameObject);
        pointlist.Add(transform.Find("PointRoot/Point2").gameObject);
        Root0 = transform.Find("Root0").gameObject;
        Root0MainTipLb = transform.Find("Root0/MainTipLb").GetComponent<UILabel>();
        Root0dimtipLb = transform.Find("Root0/TipDim").GetComponent<UILabel>();
        Root1 = transform.Find("Root1").gameObject;
        Root1MainTipLb = transform.Find("Root1/MainTipLb").GetComponent<UILabel>();
        Root2 = transform.Find("Root2").gameObject;
        Root2TipDim = transform.Find("Root2/TipDim").GetComponent<UILabel>();
        // Only Bt_Go gets a click handler here; Bt_NotGo has none.
        UIEventListener.Get(Bt_Go).onClick += ClickGoLand;
        LbList.Add(transform.Find("Bt_Go/Label").GetComponent<UILabel>());
        LbList.Add(transform.Find("Bt_NotGo/Label").GetComponent<UILabel>());
        LbList.Add(transform.Find("Root2/Icon/Label").GetComponent<UILabel>());
    }
    //设置跳转的图标最上层  避免被遮挡
    public void SetLandOneBt(int depth)
    {
        if (MapList[1].Father.GetComponent<UIPanel>() == null)
        {
            MapList[1].Father.AddComponent< UIPanel >().depth = depth;
        }
        else
        {
            MapList[1].Father.GetComponent<UIPanel>().depth = depth;
        }
        MapList[1].Father.SetActive(false);
        MapList[1].Father.SetActive(true);
    }
    public void DeleteLandOneBt()
    {
        // Does nothing when no panel exists. Unity's Destroy removes the component at the end of
        // the frame.
        if (MapList[1].Father.GetComponent<UIPanel>() != null)
        {
            Object.Destroy(MapList[1].Father.GetComponent<UIPanel>());
        }
    }
    public void SetBtGo(int depth)
    {
        if (Bt_Go.gameObject.GetComponent<UIPanel>() == null)
        {
            Bt_Go.gameObject.AddComponent<UIPanel>().depth = depth;
        }
        else
        {
            Bt_Go.gameObject.GetComponent<UIPanel>().depth = depth;
        }
        Bt_Go.gameObject.SetActive(false);
        Bt_Go.gameObject.SetActive(true);
    }
    public void DeleteBt_Go()
    {
        if (Bt_Go.gameObject.GetComponent<UIPanel>() != null)
        {
            Object.Destroy(Bt_Go.gameObject.GetComponent<UIPanel>());
        }
    }
    void ClickGoLand(GameObject go)
    {
        // Picking the land the player is already on only shows the message from language entry 119
        // and leaves the popup open.
        if(ConfigManager.CurUseConfig.CurLandIndex == centerindex)
        {
            UiTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[119].describe);
            return;
        }
        // Hides the manager of the land being left before the new one is shown; an index outside 1
        // to 4 hides nothing.
        if (ConfigManager.CurUseConfig.CurLandIndex == 1)
        {
            DBuildManagerOne.Self.Hide();
        }
        else if (ConfigManager.CurUseConfig.CurLandIndex == 2)
        {
            DBuildManagerTwo.Self.Hide();
        }
        else if (ConfigManager.CurUseConfig.CurLandIndex == 3)
        {
            DBuildManagerThree.Self.Hide();
        }
        else if (ConfigManager.CurUseConfig.CurLandIndex == 4)
        {
            DBuildManagerFour.Self.Hide();
        }
        
        // For example, with current land 1 and centerindex 3, DBuildManagerOne hides and
        // DBuildManagerThree shows.
        if (centerindex == 1)
        {
            DBuildManagerOne.Self.SetShow();
        }
        else if (centerindex == 2)
        {
            DBuildManagerTwo.Self.SetShow();
        }
        else if (centerindex == 3)
        {
            DBuildManagerThree.Self.SetShow();
        }
        else if (centerindex == 4)
        {
            DBuildManagerFour.Self.SetShow();
        }
        // Config is switched only after the managers are swapped: first the picked land's config
        // is loaded, then the land change is recorded, and AniHide closes the popup last.
        ConfigManager.InitConfig(centerindex);
        ConfigManager.AddOrChangeLand(centerindex);
        AniHide();
    }
    public void SetShow()
    {
        Show();
        // Dashes in entry 115 become line breaks.
        Root1MainTipLb.text = ConfigManager.ClinetLanguageConfig[115].describe.Replace("-","\n");
        Root2TipDim.text = ConfigManager.ClinetLanguageConfig[118].describe;
        Root0MainTipLb.text = ConfigManager.ClinetLanguageConfig[117].describe;
        Root0dimtipLb.text = ConfigManager.ClinetLanguageConfig[116].describe;
        LbList[0].text = ConfigManager.ClinetLanguageConfig[230].describe;
        LbList[1].text = ConfigManager.ClinetLanguageConfig[231].describe;
        LbList[2].text = ConfigManager.ClinetLanguageConfig[232].describe;

        // Go starts visible because the current land starts selected.
        self.Bt_Go.SetActive(true);
        self.Bt_NotGo.SetActive(false);
        int real = ConfigManager.CurUseConfig.CurLandIndex;
        centerindex = real;
        // Each map item gets its fixed land number, and only the one matching the current land is
        // marked as the centre.
        if (real == 1)
        {
            MapList[0].Set(1, true);
        }
        else
        {
            MapList[0].Set(1, false);
        }

        if (real == 2)
        {
            MapList[1].Set(2, true);
        }
        else
        {
            MapList[1].Set(2, false);
        }

        if (real == 3)
        {
            MapList[2].Set(3, true);
        }
        else
        {
            MapList[2].Set(3, false);
        }

        Root0.SetActive(false);
        Root1.SetActive(true);
        Root2.SetActive(false);
        // Level starts at 1. It gains one when land 2 has a coin entry or land 1's BuildCoin is
        // above the first threshold, and another when land 2's BuildCoin is above the second. Land
        // 1's entry is read only when land 2 has none.
        int lv = 1;
        if (ConfigManager.CurUseConfig.LandCoinList.ContainsKey(2))
        {
            lv++;
        }
        else
        {
            BigInt modle = new BigInt(ConfigManager.CurUseConfig.LandCoinList[1].Landmoney.BuildCoin);
            if (modle > new BigInt("10000000#9"))
            {
                lv++;
            }
        }

        if (ConfigManager.CurUseConfig.LandCoinList.ContainsKey(2))
        {
            BigInt modle = new BigInt(ConfigManager.CurUseConfig.LandCoinList[2].Landmoney.BuildCoin);
            if (modle > new BigInt("10000000#34"))
            {
                lv++;
            }
        }

        // Level picks the active marker and the bar fill of 0.18, 0.5 or 1. For example, no land 2
        // entry and land 1 coin above the threshold gives level 2: marker 1 on and the bar half
        // full.
        if (lv == 1)
        {
            pointlist[0].SetActive(true);
            pointlist[1].SetActive(false);
            pointlist[2].SetActive(false);
            CurLine.fillAmount = 0.18f;
        }
        else if (lv == 2)
        {
            pointlist[0].SetActive(false);
            pointlist[1].SetActive(true);
            pointlist[2].SetActive(false);
            CurLine.fillAmount = 0.5f;
        }
        else if (lv == 3)
        {
            pointlist[0].SetActive(false);
            pointlist[1].SetActive(false);
            pointlist[2].SetActive(true);
            CurLine.fillAmount = 1f;
        }
    }
    override public void Hide()
    {
        SoundHelper.Self.PlaySound("panelclose", 2);
        GameManager.Self.candrag = true;
        base.Hide();
    }
    public void AniHide()
    {
        if (GameIe.Self.costbadmvtime > ServerConfig.InterAdsInteral)
        {
            GA_Ctrl.GA_EVENT("Interloadingtime");
            AdMgr.Instance.ShowInterAd(13);
            GameIe.Self.costbadmvtime = 0;
        }
        Hide(); 
    }
    public override void Show()
    {
        SoundHelper.Self.PlaySound("panelopen", 2);
        GameManager.Self.candrag = false;
        base.Show();
    }
    void ClickHide(GameObject go)
    {
        AniHide();
    }    
    /// <summary>
    /// One selectable land with three icons, one active at a time: default for unlocked, "not" for
    /// locked, "choose" for selected.
    /// </summary>
    public class MapItem : ItemBase
    {
        public UISprite DefultIcon;
        public UISprite NotIcon;
        public UISprite ChooseIcon;
        UILabel LbName;
        UILabel LbHearTip;
        GameObject HearTipRoot;
        /// <summary>
        /// Land number from Set; both click handlers read it.
        /// </summary>
        int curindex;
        public MapItem(Transform ts)
        {
            InitTrans(ts);
            DefultIcon = ts.Find("0").GetComponent<UISprite>();
            NotIcon = ts.Find("1").GetComponent<UISprite>();
            ChooseIcon = ts.Find("2").GetComponent<UISprite>();
            LbName = ts.Find("LbName").GetComponent<UILabel>();
            LbHearTip = ts.Find("Border/Label").GetComponent<UILabel>();
            HearTipRoot = ts.Find("Border").gameObject;
            // Only the default and locked icons take clicks; the chosen icon has no handler here.
            UIEventListener.Get(DefultIcon.gameObject).onClick += ClickDefultIcon;
            UIEventListener.Get(NotIcon.gameObject).onClick += ClickNotIcon;
        }

        private void ClickNotIcon(GameObject go)
        {
            if (curindex == 1)
            {
                return;
            }
            if (curindex == 2)
            {
                UiTravel.self.Root0.SetActive(true);
                UiTravel.self.Root1.SetActive(false);
                UiTravel.self.Root2.SetActive(false);
                // When the stored TravelGuide value is 2, UiGuide.SetTravelGuide is called.
                if (PlayerPrefs.HasKey("TravelGuide") && PlayerPrefs.GetInt("TravelGuide") == 2)
                {
                    UiGuide.Self.SetTravelGuide();
                }
            }
            else if (curindex == 3)
            {
                UiTravel.self.Root0.SetActive(false);
                UiTravel.self.Root1.SetActive(false);
                UiTravel.self.Root2.SetActive(true);
            }
            UiTravel.self.Bt_Go.SetActive(false);
            UiTravel.self.Bt_NotGo.SetActive(true);
            // Returns the previous selection to its default icon unless its locked icon is
            // showing, then makes this land the selection. Example: centerindex 1 and a click on
            // locked land 2 resets MapList[0] to default and sets centerindex to 2, with Go
            // hidden.
            if (UiTravel.self.centerindex == 1)
            {
                if (!UiTravel.self.MapList[0].NotIcon.gameObject.activeSelf)
                {
                    UiTravel.self.MapList[0].ChooseIcon.gameObject.SetActive(false);
                    UiTravel.self.MapList[0].DefultIcon.gameObject.SetActive(true);
                }
            }
            else if (UiTravel.self.centerindex == 2)
            {
                if (!UiTravel.self.MapList[1].NotIcon.gameObject.activeSelf)
                {
                    UiTravel.self.MapList[1].ChooseIcon.gameObject.SetActive(false);
                    UiTravel.self.MapList[1].DefultIcon.gameObject.SetActive(true);
                }
            }
            else if (UiTravel.self.centerindex == 3)
            {
                if (!UiTravel.self.MapList[2].NotIcon.gameObject.activeSelf)
                {
                    UiTravel.self.MapList[2].ChooseIcon.gameObject.SetActive(false);
                    UiTravel.self.MapList[2].DefultIcon.gameObject.SetActive(true);
                }
            }
            UiTravel.self.centerindex = curindex;
        }

        private void ClickDefultIcon(GameObject go)
        {
            ChooseIcon.gameObject.SetActive(true);
            DefultIcon.gameObject.SetActive(false);
            NotIcon.gameObject.SetActive(false);
            UiTravel.self.Bt_Go.SetActive(true);
            UiTravel.self.Bt_NotGo.SetActive(false);
            if (PlayerPrefs.HasKey("TravelGuide") && PlayerPrefs.GetInt("TravelGuide") == 2)
            {
                UiGuide.Self.SetTravelGuide();
            }

            UiTravel.self.Root0.SetActive(false);
            UiTravel.self.Root1.SetActive(true);
            UiTravel.self.Root2.SetActive(false);

            if (UiTravel.self.centerindex == 1)
            {
                if (!UiTravel.self.MapList[0].NotIcon.gameObject.activeSelf)
                {
                    UiTravel.self.MapList[0].ChooseIcon.gameObject.SetActive(false);
                    UiTravel.self.MapList[0].DefultIcon.gameObject.SetActive(true);
                }
            }
            else if (UiTravel.self.centerindex == 2)
            {
                if (!UiTravel.self.MapList[1].NotIcon.gameObject.activeSelf)
                {
                    UiTravel.self.MapList[1].ChooseIcon.gameObject.SetActive(false);
                    UiTravel.self.MapList[1].DefultIcon.gameObject.SetActive(true);
                }
            }
            else if (UiTravel.self.centerindex == 3)
            {
                if (!UiTravel.self.MapList[2].NotIcon.gameObject.activeSelf)
                {
                    UiTravel.self.MapList[2].ChooseIcon.gameObject.SetActive(false);
                    UiTravel.self.MapList[2].DefultIcon.gameObject.SetActive(true);
                }
            }
            UiTravel.self.centerindex = curindex;
        }

        public void Set(int mapindex, bool center)
        {
            curindex = mapindex;
            if (curindex == 1)
            {
                LbName.text = ConfigManager.ClinetLanguageConfig[109].describe;
                LbHearTip.text = ConfigManager.ClinetLanguageConfig[112].describe;
            }
            else if (curindex == 2)
            {
                LbName.text = ConfigManager.ClinetLanguageConfig[110].describe;
                LbHearTip.text = ConfigManager.ClinetLanguageConfig[113].describe;
            }
            else if (curindex == 3)
            {
                LbName.text = ConfigManager.ClinetLanguageConfig[111].describe;
                LbHearTip.text = ConfigManager.ClinetLanguageConfig[114].describe;
            }
            // The centre item shows its tip border and chosen icon without any unlock check.
            if (center)
            {
                HearTipRoot.SetActive(true);
                ChooseIcon.gameObject.SetActive(true);
                DefultIcon.gameObject.SetActive(false);
                NotIcon.gameObject.SetActive(false);
            }
            else
            {
                HearTipRoot.SetActive(false);
                // Land 1 is always shown unlocked.
                if (mapindex == 1)
                {
                    ChooseIcon.gameObject.SetActive(false);
                    DefultIcon.gameObject.SetActive(true);
                    NotIcon.gameObject.SetActive(false);
                }
                else if (mapindex == 2)
                {
                    // Land 2 counts as unlocked when LandList has key 2 or land 1's BuildCoin is
                    // above the threshold. This reads LandCoinList[1], so land 1 must have an
                    // entry whenever land 2 is not in LandList.
                    bool state = false;
                    if (ConfigManager.CurUseConfig.LandList.ContainsKey(2))
                    {
                        state = true;
                    }
                    else
                    {
                        BigInt modle = new BigInt(ConfigManager.CurUseConfig.LandCoinList[1].Landmoney.BuildCoin);
                        if (modle > new BigInt("10000000#9"))
                        {
                            state = true;
                        }
                    }
                    if (state)
                    {
                        ChooseIcon.gameObject.SetActive(false);
                        DefultIcon.gameObject.SetActive(true);
                        NotIcon.gameObject.SetActive(false);
                    }
                    else
                    {
                        ChooseIcon.gameObject.SetActive(false);
                        DefultIcon.gameObject.SetActive(false);
                        NotIcon.gameObject.SetActive(true);
                    }
                }
                else if (mapindex == 3)
                {
                    // Land 3 counts as unlocked when land 2's BuildCoin is above its threshold. An
                    // existing LandCoinList key 3 also unlocks it, overriding the coin check.
                    bool state = false;
                    if (ConfigManager.CurUseConfig.LandCoinList.ContainsKey(2))
                    {
                        BigInt modle = new BigInt(ConfigManager.CurUseConfig.LandCoinList[2].Landmoney.BuildCoin);
                        if (modle > new BigInt("10000000#34"))
                        {
                            state = true;
                        }
                        else
                        {
                            state = false;
                        }
                    }
                    else
                    {
                        state = false;
                    }

                    if (ConfigManager.CurUseConfig.LandCoinList.ContainsKey(3))
                    {
                        state = true;
                    }
                    if (state)
                    {
                        ChooseIcon.gameObject.SetActive(false);
                        DefultIcon.gameObject.SetActive(true);
                        NotIcon.gameObject.SetActive(false);
                    }
                    else
                    {
                        ChooseIcon.gameObject.SetActive(false);
                        DefultIcon.gameObject.SetActive(false);
                        NotIcon.gameObject.SetActive(true);
                    }
                }
            }
        }
    }
}
