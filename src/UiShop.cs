/*
 * Builds and runs the shop panel. The constructor wires twelve item slots, the tab buttons and the
 * localized labels, and the panel is created lazily as a singleton and opened through SetShow.
 * SetShow fills the slots from ConfigManager.ShopTextConfig through SetItem. Each PayItem either
 * spends diamonds or calls IAPCtrl when its buy button is clicked. The nested UpPayItem shows a
 * timed offer that switches between two variants once 24 hours have passed, and keeps that state
 * in PlayerPrefs. Show and AniHide scale the panel in and out with DOTween and switch
 * GameManager.Self.candrag, and closing can open the UiShopZheKouPrize discount panel one time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;
public class UiShop : ItemBase
{
    /// <summary>
    /// Single instance, created on first access to Self and reused after that.
    /// </summary>
    private static UiShop self = null;
    public static string UiName = "UiManager/UiShop";
    GameObject Bt_UnDiamond;
    GameObject Bt_Diamond;
    GameObject Bt_Props;
    GameObject Bt_UnProps;
    GameObject Bt_Close;
    UISlider ScorllBar;
    UIScrollView scrollview;
    /// <summary>
    /// Holds twelve slots after construction: index 0 is the template object from the prefab and
    /// the other eleven are its clones.
    /// </summary>
    public List<PayItem> PayUiList = new List<PayItem>();
    UpPayItem upitem;
    GameObject bgblack;
    UILabel LbAddNub;
    UIGrid grid;
    GameObject CloneIten;
    /// <summary>
    /// Order matters: SetShow writes localized text by index 0 to 9, in the order the constructor
    /// adds the labels.
    /// </summary>
    List<UILabel> LbList = new List<UILabel>();
    UiShop()
    {

    }
    /// <summary>
    /// Looks up every child by a fixed path in the loaded prefab. Transform.Find returns null for a
    /// missing path, so a renamed child fails here as soon as .gameObject or GetComponent is used.
    /// </summary>
    public UiShop(Transform transform)
    {
        InitTrans(transform);
        //初始化组件
        Bt_UnDiamond = transform.Find("TogBtRoot/Bt_Diamond/1").gameObject;
        Bt_Diamond = transform.Find("TogBtRoot/Bt_Diamond/0").gameObject;
        Bt_UnProps = transform.Find("TogBtRoot/Bt_Props/1").gameObject;
        Bt_Props = transform.Find("TogBtRoot/Bt_Props/0").gameObject;
        LbAddNub = transform.Find("Tip3").GetComponent<UILabel>();
        bgblack = transform.Find("Bg/Bg_Black").gameObject;
        CloneIten = transform.Find("ScrollView/Grid/0").gameObject;
        Bt_Close = transform.Find("Bt_Close").gameObject;
        ScorllBar = transform.Find("ScrollView/Bar").GetComponent<UISlider>();
        PayUiList.Add(new PayItem(CloneIten.transform));
        // Clones the template eleven times under the same grid parent, which gives twelve slots in
        // total. SetItem can never show more config entries than this.
        for (int i = 1; i < 12; i++)
        {
            PayUiList.Add(new PayItem(ToolManager.Self.CloneObj(CloneIten, CloneIten.transform.parent).transform));
        }
        grid = transform.Find("ScrollView/Grid").GetComponent<UIGrid>();
        grid.Reposition();
        scrollview = transform.Find("ScrollView").GetComponent<UIScrollView>();
        upitem = new UpPayItem(transform.Find("UpRoot"));
        // The loop never exits on its own. It refreshes the timed offer's countdown once a second,
        // even while the panel is hidden.
        GameIe.Self.StartCoroutine(TimeOut());
        UIEventListener.Get(Bt_Close).onClick += ClickHide;
        UIEventListener.Get(Bt_UnDiamond).onClick += ClickDimond;
        UIEventListener.Get(Bt_UnProps).onClick += ClickProp;

        LbList.Add(transform.Find("Tip1").GetComponent<UILabel>());
        LbList.Add(transform.Find("Tip2").GetComponent<UILabel>());

        //钻石的
        LbList.Add(transform.Find("TogBtRoot/Bt_Diamond/text").GetComponent<UILabel>());
        //道具
        LbList.Add(transform.Find("TogBtRoot/Bt_Props/text").GetComponent<UILabel>());

        LbList.Add(transform.Find("UpRoot/Lb0").GetComponent<UILabel>());
        LbList.Add(transform.Find("UpRoot/Root0/Icon1/Lb0").GetComponent<UILabel>());
        LbList.Add(transform.Find("UpRoot/Root0/Icon1/Lb1").GetComponent<UILabel>());
        LbList.Add(transform.Find("UpRoot/Root1/Icon1/Lb0").GetComponent<UILabel>());

        LbList.Add(transform.Find("UpRoot/Root1/Icon1/Lb1").GetComponent<UILabel>());
        LbList.Add(transform.Find("UpRoot/Lb3").GetComponent<UILabel>());

        // Uses the same scale that Show tweens to, so the panel starts at its full size.
        Father.transform.localScale = new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient);

    }
    //注意:这边就是静态的方法了，他通过判断self是否为null来确定是否需要构造新的对象
    [HideInInspector]
    public static UiShop Self
    {
        get
        {
            if (self == null)
            {
                // ToolManager loads the prefab at UiName, and the constructor then wraps its
                // transform.
                self = new UiShop(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }
    IEnumerator TimeOut()
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            upitem.SetShow();
        }
    }
    //设置商店界面按钮
    public void SetPayUiListPanel(int depth)
    {
        // Gives the first slot its own UIPanel at the requested depth, reusing a panel that is
        // already there so that repeated calls never stack components.
        if (PayUiList[0].Father.GetComponent<UIPanel>() == null)
        {
            PayUiList[0].Father.AddComponent<UIPanel>().depth = depth;
        }
        else
        {
            PayUiList[0].Father.GetComponent<UIPanel>().depth = depth;
        }
        // Turning the slot off and back on makes its widgets go through enable again after the
        // panel change.
        PayUiList[0].Father.SetActive(false);
        PayUiList[0].Father.SetActive(true);
    }
    //面板重新遮挡之后还原，销毁原来组建
    public void DeletePayUiListPanell()
    {
        // Undoes SetPayUiListPanel by removing the extra UIPanel, so the slot goes back to being
        // drawn with the others.
        if (PayUiList[0].Father.GetComponent<UIPanel>() != null)
        {
            GameObject.Destroy(PayUiList[0].Father.GetComponent<UIPanel>());
        }

    }
    //隐藏面板
    public override void Hide()
    {
        SoundHelper.Self.PlaySound("panelclose", 2, 1);
        // The discount pack opened on close stays open after this, and keeps dragging off.
        GameManager.Self.candrag = !UiShopZheKouPrize.Self.Father.activeSelf;
        base.Hide();
    }
    //动画隐藏，加判断已经完成
    public void AniHide()
    {

        // Shows an interstitial ad once the accumulated costbadmvtime passes the server interval,
        // then resets the counter so the interval starts over.
        if (GameIe.Self.costbadmvtime > ServerConfig.InterAdsInteral)
        {
            GA_Ctrl.GA_EVENT("Interloadingtime",true);
            AdMgr.Instance.ShowInterAd(11);
            GameIe.Self.costbadmvtime = 0;
        }
        bgblack.SetActive(false);
        // Pops the panel slightly above the normal coefficient for 0.05 s, then shrinks it to 0.01
        // over 0.15 s. Hide runs only when the shrink completes, about 0.2 s after the call.
        Father.transform.DOScale(
           new Vector3(GameManager.Self.XCoefficient + 0.1f, GameManager.Self.YCoefficient + 0.1f, GameManager.Self.ZCoefficient + 0.1f), 0.05f).SetEase(Ease.Linear).OnComplete(() =>
           {
               Father.transform.DOScale(new Vector3(.01f, .01f, 0.01f), 0.15f).SetEase(Ease.Linear).OnComplete(() =>
               { Hide(); });
           });
    }
    //显示面板
    public override void Show()
    {
        SoundHelper.Self.PlaySound("panelopen", 2, 1);
        // Turns dragging off while the shop is open. Hide turns it back on unless the discount
        // panel is showing.
        GameManager.Self.candrag = false;
        base.Show();
        bgblack.SetActive(true);

        // Starts from a tenth of the size and overshoots with OutBack on its way to the full
        // scale.
        Father.transform.localScale = new Vector3(.1f, .1f, 0.1f);
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient),
           0.3f).SetEase(Ease.OutBack).OnComplete(() =>
           {


           });
    }
    //点击隐藏按钮
    void ClickHide(GameObject go)
    {
        // Every buy click in PayItem or UpPayItem clears canshowshopzhekou, and every close sets
        // it again. So the discount panel opens only if no buy was pressed since it was last set,
        // and haveshowshopzhekou limits it to one time.
        if (GameManager.Self.canshowshopzhekou && !GameManager.Self.haveshowshopzhekou)
        {
            GameManager.Self.haveshowshopzhekou = true;
            UiShopZheKouPrize.Self.SetShow(2);
        }
        GameManager.Self.canshowshopzhekou = true;
        AniHide();
    }
    //点击按钮显示相应钻石
    void ClickDimond(GameObject go)
    {
        // Type 3 is the diamond-priced list.
        SetItem(3);
        Bt_Diamond.SetActive(true);
        Bt_UnDiamond.SetActive(false);
        Bt_Props.SetActive(false);
        Bt_UnProps.SetActive(true);
    }
    //点击道具
    void ClickProp(GameObject go)
    {
        // Type 5 is the money-priced list.
        SetItem(5);
        Bt_Diamond.SetActive(false);
        Bt_UnDiamond.SetActive(true);
        Bt_Props.SetActive(true);
        Bt_UnProps.SetActive(false);
    }
    //设置按钮
    public void SetItem(int type)
    {
        // Walks all twelve slots. Slot i shows config entry i when that entry exists and is
        // allowed, and is hidden otherwise. For example, 7 entries leave slots 7 to 11 hidden.
        for (int i = 0; i < PayUiList.Count; i++)
        {

            if (i < ConfigManager.ShopTextConfig[type].Count)
            {
                // Until the free item has been claimed (no "ShopPirze" key), and while
                // canshowadvmv is true, every entry shows, including those priced "0". After that,
                // entries priced "0" are hidden.
                if (GameManager.Self.canshowadvmv == true && !PlayerPrefs.HasKey("ShopPirze"))
                {
                    PayUiList[i].SetShow(ConfigManager.ShopTextConfig[type][i]);
                }
                else
                {
                    if (ConfigManager.ShopTextConfig[type][i].number != "0")
                    {
                        PayUiList[i].SetShow(ConfigManager.ShopTextConfig[type][i]);
                    }
                    else
                    {
                        PayUiList[i].Hide();
                    }
                }
            }
            else
            {
                PayUiList[i].Hide();
            }
        }
        // Resets the scroll to the top and lays the grid out again, because the set of visible
        // slots may have changed.
        ScorllBar.value = 0;
        scrollview.UpdatePosition();
        grid.Reposition();
    }
    public void SetShow(int type)
    {
        // Only types 3 and 5 open the shop. Any other value returns without showing anything.
        if (type != 3 && type != 5)
        {
            return;
        }
        if (type == 3)
        {
            Bt_Diamond.SetActive(true);
            Bt_UnDiamond.SetActive(false);
            Bt_Props.SetActive(false);
            Bt_UnProps.SetActive(true);
        }
        else
        {
            Bt_Diamond.SetActive(false);
            Bt_UnDiamond.SetActive(true);
            Bt_Props.SetActive(true);
            Bt_UnProps.SetActive(false);
        }
        int AddNub = 0;
        // This counter is stored per land index and is increased by upgrade-discount purchases in
        // PayItem.ClickBuy. A missing key shows 0.
        string key = "LandUnLockPriceForShow" + "_" + ConfigManager.CurUseConfig.CurLandIndex;
        if (PlayerPrefs.HasKey(key))
        {
            AddNub = PlayerPrefs.GetInt(key);
        }
        self.LbAddNub.text = AddNub.ToString();

        // Shows the panel before the slots are filled, so the open tween and the list refresh
        // start in the same call.
        Show();
        // Whatever type was asked for, the list is then forced to diamonds, the diamond tab shows
        // selected and both props tab buttons are hidden, so the tab state set above is overridden.
        type = 3;
        Bt_Diamond.SetActive(true);
        Bt_UnDiamond.SetActive(false);
        Bt_Props.SetActive(false);
        Bt_UnProps.SetActive(false);
        SetItem(type);
        //更新上面的UI
        upitem.SetShow();
        //更新本地文本
        LbList[3].gameObject.SetActive(false);
        // Sets the labels from fixed ids in the language config. Labels 5 to 7 turn each "-" into
        // a line break so the text wraps on two lines.
        LbList[0].text = ConfigManager.ClinetLanguageConfig[77].describe;
        LbList[1].text = ConfigManager.ClinetLanguageConfig[129].describe;
        LbList[2].text = ConfigManager.ClinetLanguageConfig[97].describe;
        LbList[3].text = ConfigManager.ClinetLanguageConfig[98].describe;
        LbList[4].text = ConfigManager.ClinetLanguageConfig[99].describe;
        LbList[5].text = ConfigManager.ClinetLanguageConfig[126].describe.Replace("-", "\n");
        LbList[6].text = ConfigManager.ClinetLanguageConfig[127].describe.Replace("-", "\n");
        LbList[7].text = ConfigManager.ClinetLanguageConfig[126].describe.Replace("-", "\n");
        LbList[8].text = ConfigManager.ClinetLanguageConfig[128].describe;
        LbList[9].text = ConfigManager.ClinetLanguageConfig[130].describe;
        // Refreshes the upper offer first and then hides it. The TimeOut coroutine keeps calling
        // its SetShow, but that does not make it visible again.
        upitem.Hide();
        // Runs on GameIe so that the frame-by-frame toggle still happens.
        GameIe.Self.StartCoroutine(RestShow());
    }
    /// <summary>
    /// Any yield value that Unity does not treat specially waits one frame. So the scroll view is
    /// off for one frame and back on the next, which makes it enable again with the refreshed
    /// slots.
    /// </summary>
    IEnumerator RestShow()
    {
        yield return 1;
        scrollview.gameObject.SetActive(false);
        yield return 1;
        scrollview.gameObject.SetActive(true);
    }

    /// <summary>
    /// One shop slot. It displays a ShopItem config and handles the purchase when its buy button is
    /// clicked.
    /// </summary>
    public class PayItem : ItemBase
    {
        UISprite Icon;
        UILabel LbText;
        UILabel LbMoney;
        UILabel LbHead;
        UISprite MoneyIcon;
        /// <summary>
        /// Set by SetShow and read by ClickBuy, so a slot must be shown with a config before its
        /// button can work.
        /// </summary>
        ShopItem Curconfig;
        public GameObject Bt_Buy;
        public PayItem(Transform ts)
        {
            InitTrans(ts);
            Icon = ts.Find("Icon").GetComponent<UISprite>();
            LbText = ts.Find("LbTip").GetComponent<UILabel>();
            LbHead = ts.Find("LbHead").GetComponent<UILabel>();
            LbMoney = ts.Find("Bt_Buy/Label").GetComponent<UILabel>();
            MoneyIcon = ts.Find("Bt_Buy/MoneyIcon").GetComponent<UISprite>();
            Bt_Buy = ts.Find("Bt_Buy").gameObject;
            UIEventListener.Get(Bt_Buy).onClick += ClickBuy;
        }
        void ClickBuy(GameObject go)
        {

            // Any buy click stops UiShop.ClickHide from opening the discount panel on the next
            // close.
            GameManager.Self.canshowshopzhekou = false;
            SoundHelper.Self.PlaySound("level", 2, 1);
            if (Curconfig.type == 3)
            {

                // A diamond item priced "0" is the free reward. It grants coins without spending
                // diamonds.
                if (Curconfig.number == "0")
                {
                    if (PlayerPrefs.HasKey("ShopMvGuide") && PlayerPrefs.GetInt("ShopMvGuide") == 2)
                    {
                        UiGuide.Self.SetShopGuide();
                    }
                    // Once this key exists, SetItem hides entries priced "0", so the free reward
                    // can be claimed only one time.
                    PlayerPrefs.SetInt("ShopPirze", 1);

                    BigInt num = ConfigManager.GetOfflineEarningsMath(Curconfig.costnumber, false);
                    ConfigManager.UpdateCurLandBuildCoin(num, true);
                    UiBuildMoneyAni.Self.SetShow(num);
                    // Rebuilds the diamond list straight away so that the claimed slot disappears.
                    self.SetItem(3);
                    return;
                }
                // Precondition: number must parse as an int. When the balance is lower than the
                // price, only a tip and a failure event are produced.
                if (ConfigManager.CurUseConfig.Diamond < int.Parse(Curconfig.number))
                {
                    GA_Ctrl.GA_EVENT("UiShop", Curconfig.productId.ToString(), false);
                    UiTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[229].describe);
                    return;
                }
                GA_Ctrl.GA_EVENT("UiShop", Curconfig.productId.ToString(), true);
                // Spends the price. The same call with true is used elsewhere where diamonds are
                // granted.
                ConfigManager.UpdateDiamond(int.Parse(Curconfig.number), false);
                // Upgrade discount: adds costnumber to the stored per-land counter and to the
                // current land's UnlockingPrice, then recomputes earnings.
                if (Curconfig.additiontype == 9)//升级折扣
                {
                    int AddNub = 0;
                    string KEY = "LandUnLockPriceForShow" + "_" + ConfigManager.CurUseConfig.CurLandIndex;
                    if (PlayerPrefs.HasKey(KEY))
                    {
                        AddNub = PlayerPrefs.GetInt(KEY);
                    }
                    AddNub = AddNub + Curconfig.costnumber;
                    Debug.Log(AddNub);
                    PlayerPrefs.SetInt(KEY, AddNub);

                    self.LbAddNub.text = AddNub.ToString();

                    // The animation goes from the old value to the new one, each taken as
                    // (UnlockingPrice - 1) * 100. For example, a price of 3 plus costnumber 2
                    // animates from 200 to 400.
                    BigInt olprice = new BigInt(ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.UnlockingPrice - 1);


                    ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.UnlockingPrice +=
                    Curconfig.costnumber;
                    // Records the same increase through HwSaveRestoreData, keyed by land index.
                    HwSaveRestoreData.saveData(ConfigManager.CurUseConfig.CurLandIndex, Curconfig.costnumber);
                    BigInt newprice = new BigInt(ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.UnlockingPrice - 1);
                    UiUpAni.Self.SetShow(olprice * 100, newprice * 100, 2);
                    GameManager.Self.UpdateAllBuildEarn();
                    GameManager.Self.UpdateEarns(-1);
                }
                else if (Curconfig.additiontype == 5)//天使
                {

                    // Adds costnumber to the land's Angelmod, then recomputes all building
                    // earnings.
                    ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Angelmod +=
                    Curconfig.costnumber;
                    GameManager.Self.UpdateAllBuildEarn();
                    GameManager.Self.UpdateEarns(-1);

                }
                else if (Curconfig.additiontype == 7)//货币
                {
                    // Converts costnumber into a coin amount through GetOfflineEarningsMath,
                    // credits it, and plays a coin flight toward moveroot[0].
                    BigInt num = ConfigManager.GetOfflineEarningsMath(Curconfig.costnumber, false);
                    ConfigManager.UpdateCurLandBuildCoin(num, true);
                    UiCoinParAni.Self.SetShow(Father.transform.position, UiRolePanel.Self.moveroot[0].position, num, 1);
                }
            }
            else if (Curconfig.type == 5)
            {
                // Money items go through IAPCtrl. Diamonds equal to costnumber are granted only
                // when the callback reports success.
                IAPCtrl.BuyProduct(Curconfig.productId, state =>
                 {
                     if (state == true)
                     {
                         GA_Ctrl.GA_EVENT("UiShop", Curconfig.productId.ToString(), true);
                         UiCoinParAni.Self.SetShow(Father.transform.position, UiRolePanel.Self.moveroot[3].position, new BigInt(Curconfig.costnumber), 2);
                         ConfigManager.UpdateDiamond(Curconfig.costnumber, true);
                         string str = String.Format(ConfigManager.ClinetLanguageConfig[33].describe, Curconfig.costnumber);

                         UiTip.Self.SetShow(str);
                     }
                     else
                     {
                         GA_Ctrl.GA_EVENT("UiShop", Curconfig.productId.ToString(), false);
                         UiAdvancedTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[10].describe, "Ok", "Ok", null, null, true, string.Empty);
                     }

                 }
               );
            }
        }
        /// <summary>
        /// Copies the config into the slot's labels and icons, then shows the slot.
        /// </summary>
        public void SetShow(ShopItem config)
        {
            Curconfig = config;
            //初始化
            LbHead.text = config.shop_name;
            Icon.spriteName = config.picture;
            if (config.type == 3)//钻石
            {
                if (config.number == "0")
                {
                    // A free diamond item shows one of two label texts, depending on whether
                    // NativeConnect reports that a movie can be shown.
                    if (!NativeConnect.Connect.CanShowMovie)
                    {
                        LbMoney.text = ConfigManager.ClinetLanguageConfig[238].describe;
                    }
                    else
                    {
                        LbMoney.text = ConfigManager.ClinetLanguageConfig[202].describe;
                    }
                    MoneyIcon.spriteName = "icon_diamond";
                }
                else
                {
                    LbMoney.text = config.number.ToString();
                    MoneyIcon.spriteName = "icon_diamond";
                }

            }
            else if (config.type == 5)//钱
            {
                LbMoney.text = config.number.ToString();
                MoneyIcon.spriteName = "icon_rmb";
            }
            // Resizes the money icon to its new sprite, since the sprite name may have changed
            // between diamond and money.
            MoneyIcon.MakePixelPerfect();

            // For coin items, "{0}" in the description becomes the formatted coin amount that
            // ClickBuy would grant for the same costnumber.
            if (config.additiontype == 7)
            {
                LbText.text = config.shop_describe.Replace("{0}", ConfigManager.ChangeUnit(ConfigManager.GetOfflineEarningsMath(config.costnumber, false)));
            }
            else
            {
                LbText.text = config.shop_describe;
            }

            Show();
        }
    }
    /// <summary>
    /// The timed offer at the top of the shop. It holds variant 1 or 2, shown by root[0] or
    /// root[1], and each variant lasts 24 hours.
    /// </summary>
    public class UpPayItem : ItemBase
    {
        GameObject Bt_Buy;
        UISprite Slider;
        UILabel LbTime;
        /// <summary>
        /// The variant last chosen by SetShow. ClickBuy uses it to decide which rewards to grant.
        /// </summary>
        int curtype = 1;
        GameObject[] root = new GameObject[2];
        public UpPayItem(Transform ts)
        {
            InitTrans(ts);
            Bt_Buy = ts.Find("Bt_Buy").gameObject;
            Slider = ts.Find("Slider/Foreground").GetComponent<UISprite>();
            LbTime = ts.Find("Slider/Time").GetComponent<UILabel>();
            root[0] = ts.Find("Root0").gameObject;
            root[1] = ts.Find("Root1").gameObject;

            // Swaps the slider sprite between "line0" and "line1" every 0.1 s, with no end.
            GameIeAuto.Self.StartCoroutine(LineAni());
            UIEventListener.Get(Bt_Buy).onClick += ClickBuy;
        }
        IEnumerator LineAni()
        {
            while (true)
            {
                for (int i = 0; i < 2; i++)
                {
                    Slider.spriteName = "line" + i;
                    yield return new WaitForSeconds(0.1f);
                }
            }

        }
        /// <summary>
        /// Both variants buy the product id from language config entry 40. The variant only changes
        /// which rewards follow a successful purchase.
        /// </summary>
        void ClickBuy(GameObject go)
        {
            GameManager.Self.canshowshopzhekou = false;
            string productId = "com.example.product16";
            if (curtype == 1)
            {
                productId = ConfigManager.ClinetLanguageConfig[40].describe;
            }
            else
            {
                productId = ConfigManager.ClinetLanguageConfig[40].describe;
            }
            GA_Ctrl.GA_EVENT("UiShop", "Shop", productId);
            IAPCtrl.BuyProduct(productId, state =>
            {
                if (state == true)
                {
                    GA_Ctrl.GA_EVENT("UiShop", productId.ToString(), true);
                    // Both variants grant 1000 diamonds plus a coin amount from
                    // GetOfflineEarningsMath.
                    UiCoinParAni.Self.SetShow(go.transform.position, UiRolePanel.Self.moveroot[3].position, new BigInt(1000), 2);
                    if (curtype == 1)
                    {
                        ConfigManager.UpdateDiamond(1000, true);
                        ConfigManager.UpdateCurLandBuildCoin(ConfigManager.GetOfflineEarningsMath(84600, false), true);
                        // Variant 1 also raises the current land's UnlockingPrice by 3 and records
                        // that through HwSaveRestoreData.
                        ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.UnlockingPrice +=
                      3;
                        HwSaveRestoreData.saveData(ConfigManager.CurUseConfig.CurLandIndex, 3);
                        GameManager.Self.UpdateAllBuildEarn();
                    }
                    else
                    {
                        ConfigManager.UpdateDiamond(1000, true);
                        ConfigManager.UpdateCurLandBuildCoin(ConfigManager.GetOfflineEarningsMath(84600, false), true);
                        // Variant 2 also adds 2 gold.
                        ConfigManager.UpdateGold(2, true);
                    }
                }
                else
                {
                    GA_Ctrl.GA_EVENT("UiShop", productId.ToString(), false);
                    UiAdvancedTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[10].describe, "Ok", "Ok", null, null, true, string.Empty);
                }

            }
            );

        }
        /// <summary>
        /// Reads the current variant and its start time from PlayerPrefs, and creates both keys
        /// with the current time if they are missing. It then updates the progress bar and
        /// countdown, or switches variant once 24 hours have passed.
        /// </summary>
        public void SetShow()
        {
            int index = 1;
            if (PlayerPrefs.HasKey("shopactindex"))
            {
                index = PlayerPrefs.GetInt("shopactindex");
            }
            else
            {
                PlayerPrefs.SetInt("shopactindex", index);
            }
            string nowtime = string.Empty;
            if (PlayerPrefs.HasKey("shopact" + index))
            {
                nowtime = PlayerPrefs.GetString("shopact" + index);
            }
            else
            {
                nowtime = ConfigManager.GetCurrentTimeUnix().ToString();
                PlayerPrefs.SetString("shopact" + index, nowtime);
            }
            // The stored start time must parse as a long. The elapsed time in seconds is narrowed
            // to int.
            long lastTime = long.Parse(nowtime);
            long currentTime = ConfigManager.GetCurrentTimeUnix();
            int ContinuTime = (int)(currentTime - lastTime);
            float xiaoshi = ContinuTime * 1.0f / (3600 * 24);
            int sheng = (3600 * 24) - ContinuTime;
            // Once a full day has passed, for example 90000 s elapsed, the variant flips between 1
            // and 2 and its start time is reset to now. The countdown label is left unchanged on
            // this tick.
            if (xiaoshi >= 1)
            {
                if (index == 1)
                {
                    PlayerPrefs.SetInt("shopactindex", 2);
                    index = 2;
                }
                else
                {
                    PlayerPrefs.SetInt("shopactindex", 1);
                    index = 1;
                }
                PlayerPrefs.SetString("shopact" + index, ConfigManager.GetCurrentTimeUnix().ToString());
                Slider.fillAmount = 0;
            }
            else
            {
                // The fill is the fraction of the day that has passed. For example, 21600 s
                // elapsed gives 0.25.
                Slider.fillAmount = xiaoshi;
                string shengstr = string.Empty;
                // Builds the remaining time as H:MM:SS, leaving out the hours when they are zero.
                // For example, 3725 s left gives "1:02:05", and 125 s gives "02:05".
                int shi = sheng / 3600;
                if (shi > 0)
                {
                    shengstr = shengstr + shi + ":";
                }
                shi = sheng % 3600 / 60;

                if (shi > 0)
                {
                    if (shi.ToString().Length < 2)
                    {
                        shengstr = shengstr + "0";
                    }
                    shengstr = shengstr + shi + ":";
                }
                else
                {
                    shengstr += "00" + ":";
                }

                shi = sheng % 60;

                if (shi.ToString().Length < 2)
                {
                    shengstr = shengstr + "0";
                }


                shengstr = shengstr + shi + string.Empty;
                LbTime.text = shengstr;
            }
            // ClickBuy reads this to choose which rewards to grant.
            curtype = index;

            if (index == 1)
            {
                root[0].SetActive(true);
                root[1].SetActive(false);
            }
            else if (index == 2)
            {
                root[0].SetActive(false);
                root[1].SetActive(true);
            }
        }
    }
}
