/*
 * Shows the manager shop for the current land. Up to ten slots list managers not yet bought, each
 * priced in build coins or angel coins. Buying one, singly or with auto-buy, charges the matching
 * currency, sets the building's automatic state and appends the manager's ID to a '#'-separated
 * list in PlayerPrefs under 'ManagerPar_' plus the land index. Set rebuilds the slots from that
 * list and refills canbuyid through each slot's SetShow, and runs again after purchases.
 * GetCurCanBuyItemNub repeats Set's selection only to count affordable managers into
 * UiRolePanel.Self.NeedManagerIndex. The panel is a lazily created singleton reached through Self.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
public class UiManager : ItemBase
{
    public static string UiName = "UiManager/UiManager";
    private static UiManager self;
    private UiManager()
    {

    }

    private GameObject Bt_Close;//关闭
    private GameObject bgblack;//全黑
    private GameObject Bt_AutoBuy;//一键购买经理人
    public List<ManagerUiItem> ManagerList = new List<ManagerUiItem>();//经理人列表
    private UILabel LbTip;//经理人无可购买
    private UIScrollView scrollview;
    /// <summary>
    /// Managers shown in a slot that are affordable and whose building switch is on;
    /// ManagerUiItem.SetShow adds to it and Set clears it first, so it only reflects the most
    /// recent Set.
    /// </summary>
    private List<ManagerItem> canbuyid = new List<ManagerItem>();
    /// <summary>
    /// Fixed labels indexed 0 to 2 (head, auto-buy tip, auto-buy button text), filled from the
    /// language table in SetShow.
    /// </summary>
    private List<UILabel> LbList = new List<UILabel>();
    public UiManager(Transform transform)
    {
        InitTrans(transform);
        Bt_Close = transform.Find("Bt_Close").gameObject;
        bgblack = transform.Find("Bg/Bg_Black").gameObject;

        // Exactly ten slots are created from Grid children 0 to 9, so ManagerList.Count is 10 and
        // caps how many managers are on screen at once.
        for (int i = 0; i < 10; i++)
        {
            ManagerList.Add(new ManagerUiItem(transform.Find("ScrollView/Grid/" + i)));
        }

        LbTip = transform.Find("TipLb").GetComponent<UILabel>();

        UIEventListener.Get(Bt_Close).onClick += ClickHide;
        LbList.Add(transform.Find("Head").GetComponent<UILabel>());
        LbList.Add(transform.Find("AutoRoot/Tip").GetComponent<UILabel>());
        LbList.Add(transform.Find("AutoRoot/Bt_Buy/Label").GetComponent<UILabel>());

        scrollview = transform.Find("ScrollView").GetComponent<UIScrollView>();
        Bt_AutoBuy = transform.Find("AutoRoot/Bt_Buy").gameObject;
        UIEventListener.Get(Bt_AutoBuy).onClick += ClickAutoBuy;
        // The panel starts at the screen scale coefficients; Show later animates back to these
        // same values.
        Father.transform.localScale = new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient);
    }

    [HideInInspector]
    public static UiManager Self
    {
        get
        {
            // Loads the prefab and builds the panel on first access; later calls reuse the same
            // instance.
            if (self == null)
            {
                self = new UiManager(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }

    /// <summary>
    /// 一键购买所有经理人
    /// </summary>
    /// <param name="go"></param>
    private void ClickAutoBuy(GameObject go)
    {
        // Walks the affordable list built by the last Set and stops at the first manager whose
        // price is not below the balance, so entries after it stay unbought even if they are
        // cheaper.
        for (int i = 0; i < canbuyid.Count; i++)
        {
            // The balance is read from the config on every pass rather than cached, so each
            // comparison sees whatever the previous purchase's update left there.
            BigInt CurCoin;
            BigInt Consume;
            if (canbuyid[i].type == 1)
            {
                CurCoin = new BigInt(ConfigManager.CurUseConfig.LandCoinList[ConfigManager.CurUseConfig.CurLandIndex].Landmoney.BuildCoin);
                Consume = new BigInt(canbuyid[i].managerconsume);
            }
            else
            {
                CurCoin = new BigInt(ConfigManager.CurUseConfig.LandCoinList[ConfigManager.CurUseConfig.CurLandIndex].Landmoney.AngelCoin);
                Consume = new BigInt(canbuyid[i].managerconsume);
            }
            // Strict comparison: a balance exactly equal to the price does not buy.
            if (CurCoin > Consume)//可以
            {
                if (canbuyid[i].type == 1)
                {
                    ConfigManager.UpdateCurLandBuildCoin(Consume, false);
                    if (canbuyid[i].additiontype == 1)
                    {
                        //更新建筑的自动状态
                        ConfigManager.UpdateBuildAuto(canbuyid[i].build, true, 0);
                    }
                    else
                    {
                        ConfigManager.UpdateBuildAuto(canbuyid[i].build, false, canbuyid[i].number);
                    }

                    // Only build-coin managers store the 'BuildAuto_' flag for their building and
                    // refresh the follow panel; angel-coin managers skip both.
                    PlayerPrefs.SetInt("BuildAuto_" + canbuyid[i].build, 0);
                    UiFollowPanel.Self.SetItenManager(canbuyid[i].build);
                }
                else
                {
                    ConfigManager.UpdateAngle(Consume, false);
                    if (canbuyid[i].additiontype == 1)
                    {
                        //更新建筑的自动状态
                        ConfigManager.UpdateBuildAuto(canbuyid[i].build, true, 0);
                    }
                    else
                    {
                        ConfigManager.UpdateBuildAuto(canbuyid[i].build, false, canbuyid[i].number);
                    }
                }
                //存储经理人
                if (PlayerPrefs.HasKey("ManagerPar_" + ConfigManager.CurUseConfig.CurLandIndex))
                {
                    string Str = PlayerPrefs.GetString("ManagerPar_" + ConfigManager.CurUseConfig.CurLandIndex);
                    Str += "#" + canbuyid[i].ID;
                    PlayerPrefs.SetString("ManagerPar_" + ConfigManager.CurUseConfig.CurLandIndex, Str);
                }
                else
                {
                    // The first purchase on a land writes '-1#' plus the ID; the leading -1 is not
                    // a purchase, so readers count bought managers as split length minus one, e.g.
                    // '-1#3#5' has three parts and two bought.
                    PlayerPrefs.SetString("ManagerPar_" + ConfigManager.CurUseConfig.CurLandIndex, "-1" + "#" + canbuyid[i].ID);
                }

                // Each purchase lowers UiRolePanel.Self.CurManagerIndex by one, the same as a
                // single buy in ManagerUiItem.ClickBuy.
                UiRolePanel.Self.CurManagerIndex--;
            }
            else
            {
                break;
            }
        }
        // Earnings are recalculated once after the whole batch rather than per manager.
        GameManager.Self.UpdateEarns(-1);
        GameManager.Self.UpdateAllBuildEarn();
        // Set clears and refills canbuyid, so it has to run after the loop that indexes into that
        // list, never inside it.
        if (canbuyid.Count != 0)
            self.Set();
    }
    public override void Hide()
    {
        // Re-enables the dragging that Show turned off.
        SoundHelper.Self.PlaySound("panelclose", 2, 1);
        GameManager.Self.candrag = true;
        base.Hide();
    }
    public void AniHide()
    {
        // Shows an interstitial ad when the counter has passed the server interval, then restarts
        // the counter from 0.
        if (GameIe.Self.costbadmvtime > ServerConfig.InterAdsInteral)
        {
            GA_Ctrl.GA_EVENT("Interloadingtime", true);
            AdMgr.Instance.ShowInterAd(5);
            GameIe.Self.costbadmvtime = 0;
        }
        bgblack.SetActive(false);
        // Pops the panel 0.1 larger over 0.05 s, then shrinks it to 0.01 over 0.15 s, and only
        // then calls Hide, so the panel stays active for the whole animation.
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient + 0.1f, GameManager.Self.YBigCoefficient + 0.1f, GameManager.Self.ZBigCoefficient + 0.1f), 0.05f).SetEase(Ease.Linear).OnComplete(
            () =>
            {
                Father.transform.DOScale(new Vector3(0.01f, 0.01f, 0.01f), 0.15f).SetEase(Ease.Linear).OnComplete(
                () =>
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
        // Starting at 0.1 and easing with OutBack makes the panel overshoot slightly before
        // settling at the coefficients.
        Father.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient), 0.3f).SetEase(Ease.OutBack).OnComplete(
                () =>{ GameIe.Self.StartCoroutine(MoveRest());});
    }
    private IEnumerator MoveRest()
    {
        // A yield of 1 just waits one frame; nudging the panel 5 units and back over two frames,
        // then calling UpdatePosition, makes the scroll view recompute its layout after the scale
        // tween.
        yield return 1;
        Father.transform.localPosition = new Vector3(5, 0, 0);
        yield return 1;
        Father.transform.localPosition = new Vector3(0, 0, 0);
        scrollview.UpdatePosition();
    }
    private void ClickHide(GameObject go)
    {
        AniHide();
    }

    public void SetShow()
    {
        LbTip.text = ConfigManager.ClinetLanguageConfig[185].describe;

        Show();
        Set();

        LbList[0].text = ConfigManager.ClinetLanguageConfig[74].describe;
        LbList[1].text = ConfigManager.ClinetLanguageConfig[131].describe;
        LbList[2].text = ConfigManager.ClinetLanguageConfig[132].describe;
        // Invalidate(true) makes the scroll view's panel rebuild its widgets after the slot and
        // label changes above.
        scrollview.GetComponent<UIPanel>().Invalidate(true);
    }
    public void  GetCurCanBuyItemNub()
    {
        // Counts how many of the managers Set would display are affordable with their building
        // switch on, without touching the slots; the counter is reset first so repeated calls do
        // not accumulate.
        UiRolePanel.Self.NeedManagerIndex = 0;
        //判断是否有经理人存储
        if (PlayerPrefs.HasKey("ManagerPar_" + ConfigManager.CurUseConfig.CurLandIndex))
        {
            //这表示该管理的人已经购买
            string Str = PlayerPrefs.GetString("ManagerPar_" + ConfigManager.CurUseConfig.CurLandIndex);
            string[] CharArr = Str.Split('#');
            //取出前ManagerList.Count个
            int Cout = 0;
            // Cout is how many slots to fill, unbought managers capped at the slot count; e.g. 12
            // configured with '-1#3#5' (2 bought) gives 12 - 2 = 10, so all ten slots, while 11
            // configured gives 9.
            if (ConfigManager.ManagerItemTextConfig.Count - (CharArr.Length - 1) >= ManagerList.Count)
            {
                Cout = ManagerList.Count;
            }
            else
            {
                Cout = ConfigManager.ManagerItemTextConfig.Count - (CharArr.Length - 1);
            }
            int L = 0;
            // Entries are taken in the config's enumeration order and bought IDs are skipped, so
            // only the first Cout unbought managers are considered.
            foreach (KeyValuePair<int, ManagerItem> kvp in ConfigManager.ManagerItemTextConfig)
            {
                if (L < Cout)
                {
                    //这个可以买
                    bool ishave = false;

                    for (int i = 0; i < CharArr.Length; i++)
                    {
                        if (kvp.Key == int.Parse(CharArr[i]))
                        {
                            ishave = true;
                            break;
                        }
                    }
                    if (!ishave)
                    {
                        BigInt CurCoin;
                        BigInt Consume;

                        if (kvp.Value.type == 1)
                        {
                            CurCoin = new BigInt(ConfigManager.CurUseConfig.LandCoinList[ConfigManager.CurUseConfig.CurLandIndex].Landmoney.BuildCoin);
                            Consume = new BigInt(kvp.Value.managerconsume);
                        }
                        else
                        {
                            CurCoin = new BigInt(ConfigManager.CurUseConfig.LandCoinList[ConfigManager.CurUseConfig.CurLandIndex].Landmoney.AngelCoin);
                            Consume = new BigInt(kvp.Value.managerconsume);
                        }
                        if (CurCoin > Consume && ConfigManager.GetCurUseBuildConfigSwitch(kvp.Value.build))
                        {
                            UiRolePanel.Self.NeedManagerIndex += 1;
                        }
                        // L counts every unbought manager considered, affordable or not, so
                        // counting stops at the same entries Set shows.
                        L++;
                    }
                }
                else
                {
                    break;
                }

            }
        }
        else
        {
            //该管理人没有被购买 
            for (int i = 0; i < ManagerList.Count; i++)//有这么多个经理人
            {
                // With nothing stored for this land, keys 1 through ManagerList.Count are read
                // straight from the config.
                int id = i + 1;
                ManagerItem item = ConfigManager.ManagerItemTextConfig[id];
                BigInt CurCoin;
                BigInt Consume;

                if (item.type == 1)
                {
                    CurCoin = new BigInt(ConfigManager.CurUseConfig.LandCoinList[ConfigManager.CurUseConfig.CurLandIndex].Landmoney.BuildCoin);
                    Consume = new BigInt(item.managerconsume);
                }
                else
                {
                    CurCoin = new BigInt(ConfigManager.CurUseConfig.LandCoinList[ConfigManager.CurUseConfig.CurLandIndex].Landmoney.AngelCoin);
                    Consume = new BigInt(item.managerconsume);
                }
                if (CurCoin > Consume && ConfigManager.GetCurUseBuildConfigSwitch(item.build))
                {
                    UiRolePanel.Self.NeedManagerIndex += 1;
                }
            }
        }
    }
    /// <summary>
    /// Fills the slots with the first unbought managers for the current land and hides the rest;
    /// each slot's SetShow adds affordable ones to canbuyid, which then decides the auto-buy button
    /// sprite.
    /// </summary>
    public void Set()
    {
        //设置显示的内容
        //如果条目经理人没购买，则要除去购买的。然后取前面一部分 
        //剩下的经理就先不显示，等待后面的经理人出现时；判断是否够钱 是否购买 在显示
        canbuyid.Clear();
        if(PlayerPrefs.HasKey("ManagerPar_" + ConfigManager.CurUseConfig.CurLandIndex))
        {
            //这表示该管理的人已经购买
            string Str = PlayerPrefs.GetString("ManagerPar_" + ConfigManager.CurUseConfig.CurLandIndex);
            string[] CharArr = Str.Split('#');
            
            //取出前ManagerList.Count个
            int Cout = 0;
            if (ConfigManager.ManagerItemTextConfig.Count - (CharArr.Length - 1) >= ManagerList.Count)
            {
                Cout = ManagerList.Count;
            }
            else
            {
                Cout = ConfigManager.ManagerItemTextConfig.Count - (CharArr.Length - 1);
            }
            int L = 0;
            foreach (KeyValuePair<int, ManagerItem> kvp in ConfigManager.ManagerItemTextConfig)
            {
                if (L < Cout)
                {
                    //这个可以买
                    bool ishave = false;
                    
                    for (int i = 0; i < CharArr.Length; i++)
                    {
                        if (kvp.Key == int.Parse(CharArr[i]))
                        {
                            ishave = true;
                            break;
                        }
                    }
                    if (!ishave)
                    {
                        // Slot L gets the next unbought manager, so filled slots stay packed from
                        // 0 without gaps.
                        ManagerList[L].SetShow(kvp.Value);
                        L++;
                    }
                }
                else
                {
                    break;
                }

            }
            for (int i = 0; i < ManagerList.Count; i++)
            {
                if (i >= L)
                {
                    // Slots past the last filled one are hidden, e.g. with L = 7 slots 7 to 9
                    // disappear.
                    ManagerList[i].Hide();
                }
            }
            // L stays 0 when no unbought manager was found, and the empty tip is shown instead of
            // the list.
            if (L == 0)
            {
                LbTip.gameObject.SetActive(true);
                Debug.Log("无经理人");
            }
            else
            {
                LbTip.gameObject.SetActive(false);
            }
        }
        else
        {
            //该管理人没有被购买 
            for (int i = 0; i < ManagerList.Count; i++)//有这么多个经理人
            {
                int id = i + 1;
                ManagerList[i].SetShow(ConfigManager.ManagerItemTextConfig[id]);
            }
            LbTip.gameObject.SetActive(false);
        }
        if (self.canbuyid.Count > 0)
        {
            // Yellow when at least one shown manager is affordable, gray otherwise; the click
            // handler stays attached either way, and with an empty list ClickAutoBuy buys nothing.
            Bt_AutoBuy.GetComponent<UISprite>().spriteName = "button_menu_huang";
        }
        else
        {
            Bt_AutoBuy.GetComponent<UISprite>().spriteName = "button_gray";
        }
    }



    /// <summary>
    /// 经理人item
    /// </summary>
    public class ManagerUiItem:ItemBase
    {
        private UISprite Icon_rocket;
        private UILabel Lb_text;
        private UILabel Lb_I;
        private UILabel Lb_Need;
        private GameObject Bt_Buy;
        private GameObject Bt_No;

        private UISlider slider;
        //条目
        private ManagerItem curitem;
        private UISprite iconMoney;//星星图标

        private UISprite BorderIcon;
        private UILabel LbBuyTip;
        private UILabel LbCantBuyTip;
        /// <summary>
        /// Looks up the slot's child widgets by path; only the yellow button gets a click handler,
        /// so pressing the gray one does nothing.
        /// </summary>
        public ManagerUiItem(Transform ts)
        {
            InitTrans(ts);
            Icon_rocket = ts.Find("Manager_frame").GetComponent<UISprite>();
            Lb_text = ts.Find("Label_miaoshu").GetComponent<UILabel>();
            Lb_I = ts.Find("Label_zuo").GetComponent<UILabel>();
            Lb_Need = ts.Find("Label_you").GetComponent<UILabel>();

            Bt_Buy = ts.Find("button_yellow").gameObject;
            Bt_No = ts.Find("button_gray").gameObject;

            iconMoney = ts.Find("BgUpBlack/Sprite").GetComponent<UISprite>();
            BorderIcon = ts.Find("Border/Icon").GetComponent<UISprite>();

            LbBuyTip = ts.Find("button_yellow/Label").GetComponent<UILabel>();
            LbCantBuyTip = ts.Find("button_gray/Label").GetComponent<UILabel>();

            UIEventListener.Get(Bt_Buy).onClick += ClickBuy;
        }
        /// <summary>
        /// Charges the item's currency without re-checking the balance; it is reached only through
        /// the yellow button, which SetShow activates only for affordable items.
        /// </summary>
        private void ClickBuy(GameObject go)
        {
            GA_Ctrl.GA_EVENT("UiManager", "button_yellow", true);
            if (curitem.type == 1)
            {
                BigInt Consume = new BigInt(curitem.managerconsume);
                ConfigManager.UpdateCurLandBuildCoin(Consume, false);
                if (curitem.additiontype == 1)
                {
                    //更新建筑的自动状态
                    ConfigManager.UpdateBuildAuto(curitem.build, true, 0);
                }
                else
                {
                    ConfigManager.UpdateBuildAuto(curitem.build, false, curitem.number);
                }
                // UpdateEarns is called with -1 before the purchase is stored and with the
                // building index after it, in both currency branches.
                GameManager.Self.UpdateEarns(-1);
                PlayerPrefs.SetInt("BuildAuto_" + curitem.build, 0);
                UiFollowPanel.Self.SetItenManager(curitem.build);
            }
            else
            {
                GameManager.Self.UpdateEarns(-1);
                BigInt Consume = new BigInt(curitem.managerconsume);
                ConfigManager.UpdateAngle(Consume, false);
                if (curitem.additiontype == 1)
                {
                        //更新建筑的自动状态
                        ConfigManager.UpdateBuildAuto(curitem.build, true, 0);
                }
                else
                {
                    ConfigManager.UpdateBuildAuto(curitem.build, false, curitem.number);
                }
            }
            //存储经理人
            if (PlayerPrefs.HasKey("ManagerPar_" + ConfigManager.CurUseConfig.CurLandIndex))
            {
                string Str = PlayerPrefs.GetString("ManagerPar_" + ConfigManager.CurUseConfig.CurLandIndex);
                Str += "#" + curitem.ID;
                PlayerPrefs.SetString("ManagerPar_" + ConfigManager.CurUseConfig.CurLandIndex, Str);
            }
            else
            {
                // Same '-1#'-prefixed storage format as ClickAutoBuy, so both paths share one list
                // per land.
                PlayerPrefs.SetString("ManagerPar_" + ConfigManager.CurUseConfig.CurLandIndex, "-1" + "#" + curitem.ID);
            }
            GameManager.Self.UpdateEarns(curitem.build);
            SoundHelper.Self.PlaySound("managerbuy_1", 2, 1);
            UiRolePanel.Self.CurManagerIndex--;
            // Rebuilds the whole list through the singleton, which also refreshes canbuyid and the
            // auto-buy sprite.
            UiManager.Self.Set();
        }

        /// <summary>
        /// Shows the item's picture, its building icon, the current balance and the price in the
        /// item's currency, and records the item for auto-buy when it is affordable.
        /// </summary>
        public void SetShow(ManagerItem item)
        {
            curitem = item;
            Icon_rocket.spriteName = item.picname;
            BorderIcon.spriteName = ConfigManager.BuildCostConfig[item.build].icon;

            LbBuyTip.text = ConfigManager.ClinetLanguageConfig[133].describe;
            LbCantBuyTip.text = ConfigManager.ClinetLanguageConfig[133].describe;

            BigInt CurCoin;
            BigInt Consume;
            if (item.type == 1)
            {
                // Build-coin managers use the current land's coin icon, whose sprite name is built
                // from the land index.
                iconMoney.spriteName = "icon_mainland_" + ConfigManager.CurUseConfig.CurLandIndex;
                CurCoin = new BigInt(ConfigManager.CurUseConfig.LandCoinList[ConfigManager.CurUseConfig.CurLandIndex].Landmoney.BuildCoin);
                Lb_I.text =ConfigManager.ChangeUnit(CurCoin);
                Consume = new BigInt(item.managerconsume);
                Lb_Need.text = ConfigManager.ChangeUnit( Consume);
                Lb_text.text = item.managerdescribe;
            }
            else
            {
                iconMoney.spriteName = "icon_angel";
                CurCoin = new BigInt(ConfigManager.CurUseConfig.LandCoinList[ConfigManager.CurUseConfig.CurLandIndex].Landmoney.AngelCoin);
                Lb_I.text = ConfigManager.ChangeUnit(CurCoin);
                Consume = new BigInt(item.managerconsume);
                Lb_Need.text = ConfigManager.ChangeUnit(Consume);
                Lb_text.text = item.managerdescribe;
            }
            // An item counts as buyable only if the balance is strictly greater than the price and
            // the building switch is on.
            if (CurCoin > Consume && ConfigManager.GetCurUseBuildConfigSwitch(item.build))
            {
                // Writes into the static instance's list; Set clears it before calling this for
                // each slot.
                UiManager.self.canbuyid.Add(item);
                Bt_Buy.SetActive(false);
                // Toggled off then on so the button is re-enabled even when it was already active.
                Bt_Buy.SetActive(true);
                Bt_No.SetActive(false);
            }
            else
            {
                Bt_Buy.SetActive(false);
                Bt_No.SetActive(false);
                Bt_No.SetActive(true);
            }
            // Hide then Show re-enables the whole slot, which also undoes a Hide that Set applied
            // on an earlier pass.
            Hide();
            Show();
        }
    }
}
