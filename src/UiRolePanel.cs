/*
 * Drives the main game screen's HUD as a lazily built singleton. The constructor finds its
 * buttons, labels and sprites under the loaded prefab, attaches click handlers, and subscribes to
 * GameManager events. Those events refresh the money, diamond, gold and earnings labels and the
 * red badges from ConfigManager.CurUseConfig. SetShow resets and rebuilds the whole screen each
 * time the panel opens, choosing which side buttons appear from the current land index, its build
 * list and buffs, and PlayerPrefs keys. Buff countdowns arrive through updatesilder and turn
 * several buttons into timers. Looping coroutines pulse icons and badges, and the nested
 * RanAniRoot flies a tappable sprite across the screen that grants or offers a coin or diamond
 * prize.
 */
using DG;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UiRolePanel : ItemBase
{
    /// <summary>
    /// Backing field for Self; null until the first read of Self builds the panel.
    /// </summary>
    private static UiRolePanel self;
    /// <summary>
    /// Resource path handed to ToolManager.LoadUi when Self is first read.
    /// </summary>
    public static string UiName = "UiManager/UiRolePanel";
    public UILabel LbBuildMoney;
    public UILabel LbDimMoney;
    public UILabel LbCoinMoney;
    public GameObject Bt_Reincarnation;
    public GameObject Bt_NotReincarnation;
    private GameObject Bt_DimAddShop;
    private GameObject Bt_CoinAddShop;
    public GameObject Bt_Shop;
    public UISprite Bt_UpGrade;
    private UISprite Bt_Manager;
    private UISprite Bt_Unlock;
    /// <summary>
    /// Red badges on the angel, manager, upgrade and travel buttons; CoinandDimosAni pulses all
    /// four in a staggered loop, and Init hides them.
    /// </summary>
    public GameObject redAngel;
    public GameObject redManager;
    public GameObject redUpgrade;
    public GameObject redTravel;
    private UILabel Lb_Earn;
    private bool isani;
    private bool anibegin;
    private GameObject DimLandIcon;
    private GameObject Bt_Return;
    /// <summary>
    /// CurManagerIndex, CurUpGradeIndex and CurAngelIndex hold the count the player has already
    /// seen, and the Need* fields hold the current target. SetRedsActive lights a badge whenever a
    /// Cur value is below its Need value, and Init sets all six to zero.
    /// </summary>
    public int CurManagerIndex;
    public int NeedManagerIndex;
    public int NeedUpGradeIndex;
    public int NeedAngelIndex;
    public int CurUpGradeIndex;
    public int CurAngelIndex;
    public UISprite Bt_Adv;
    private UILabel Lb_Adv;
    /// <summary>
    /// Set true by PlayAngelRootAni as it starts, so UpdateBuildCoin does not start a second copy;
    /// UpdateBuildCoin sets it false to end that loop.
    /// </summary>
    private bool CanPlayAngelMv;
    private UISprite Bt_Advspeed;
    private UILabel Lb_Advspeed;
    public GameObject Bt_travel;
    public GameObject Bt_Table;
    private UILabel Bt_TableTimeLb;
    private GameObject Bt_Setting;
    public RanAniRoot rananiroot;
    /// <summary>
    /// Filled in the constructor: 0 is MoneyBg, 1 Moneys, 2 CoinBg, 3 DiamBg. ClickGetMoney aims
    /// UiCoinParAni at 0 or 3, and SetCoinPanel and SetShow work on 2.
    /// </summary>
    public Transform[] moveroot = new Transform[4];
    private UISprite Coin;
    public UISprite Diamos;
    private UISprite adcsp1;
    private UISprite adcsp2;
    private GameObject RuleRedDot;
    private UISprite tableicon;
    private UISprite buildforcoinicon;
    private UISprite Advspeedsp1;
    private UISprite Advspeedsp2;
    public GameObject Bt_Cash;
    private UILabel Bt_CashLb;
    private GameObject AngelRoot;
    private UILabel LbAngelTip;
    public GameObject NewLandRoot;
    private UILabel LbNewLandTip;
    private UILabel UpBuildIcoinSp;
    /// <summary>
    /// Parent of the whole top HUD group; full-screen mode moves it down to y -1044.
    /// </summary>
    private Transform needmoveroot;
    /// <summary>
    /// Particle effect taken from GameManager, shown only while the BufIndex 1 countdown in
    /// updatesilder is running.
    /// </summary>
    public ParticleSystem parcaidai;
    public UISprite Bt_Rule;
    public UIGrid UiLeftTable;
    public UILabel LbAdvBtNubLb1;
    public UILabel LbAdvBtNubLb2;
    public GameObject Bt_TimeBag1;
    public GameObject Bt_TimeBag2;
    public GameObject Bt_ShopBag;
    private UILabel Bt_TimeBagTimeLB1;
    private UILabel Bt_TimeBagTimeLB2;
    public GameObject Bt_NewLand;
    public UILabel Bt_NewLandLb;
    private Vector3[] BtManagerPath = new Vector3[]
    {
        new Vector3(-3, 103f,0),
        new Vector3(68,127f,0),
        new Vector3(220,142f,0),
    };
    private Vector3[] Bt_UnlockPath = new Vector3[]
    {
        new Vector3(-62, 43f,0),
        new Vector3(68,127f,0),
        new Vector3(220,142f,0),
    };

    private List<UILabel> LbList = new List<UILabel>();
    /// <summary>
    /// isplaynewland is set by PlayNewLandRootAni and read by SetShow, so the new-land badge is not
    /// simply hidden while its loop is running.
    /// </summary>
    public bool isupswtich = false, isplaynewland = false;

    [HideInInspector]
    public static UiRolePanel Self
    {
        // Builds the panel on the first read by loading the prefab at UiName and running the
        // Transform constructor. Later reads return the same instance.
        get
        {
            if (self == null)
            {
                self = new UiRolePanel(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }

    /// <summary>
    /// Private parameterless constructor; instances here come only from the Transform overload,
    /// reached through Self.
    /// </summary>
    private UiRolePanel()
    {

    }

    /// <summary>
    /// Every child is found by a fixed path under the prefab root. A path that no longer matches
    /// makes Find return null, and the .gameObject, .transform or GetComponent call chained after
    /// it then throws. Renaming or moving a child in the prefab therefore needs a matching change
    /// here.
    /// </summary>
    public UiRolePanel(Transform transform)
    {
        this.InitTrans(transform);
        this.needmoveroot = transform.Find("TopAnc/NeedMoveRoot");
        this.moveroot[0] = transform.Find("TopAnc/NeedMoveRoot/MoneyBg").transform;
        this.moveroot[1] = transform.Find("TopAnc/NeedMoveRoot/Moneys").transform;
        this.moveroot[2] = transform.Find("TopAnc/NeedMoveRoot/CoinBg").transform;
        this.moveroot[3] = transform.Find("TopAnc/NeedMoveRoot/DiamBg").transform;
        Bt_TimeBag1 = transform.Find("TopAnc/NeedMoveRoot/Table/Bt_TimeBag0").gameObject;
        Bt_TimeBag2 = transform.Find("TopAnc/NeedMoveRoot/Table/Bt_TimeBag1").gameObject;
        Bt_TimeBagTimeLB1 = transform.Find("TopAnc/NeedMoveRoot/Table/Bt_TimeBag0/Label").GetComponent<UILabel>();
        Bt_TimeBagTimeLB2 = transform.Find("TopAnc/NeedMoveRoot/Table/Bt_TimeBag1/Label").GetComponent<UILabel>();
        AngelRoot = transform.Find("ButtonAnc/Bt_angel/Border").gameObject;
        NewLandRoot = transform.Find("TopAnc/NeedMoveRoot/Table/Bt_Newland/Border").gameObject;
        LbNewLandTip = transform.Find("TopAnc/NeedMoveRoot/Table/Bt_Newland/Border/Label").GetComponent<UILabel>();
        LbAngelTip = transform.Find("ButtonAnc/Bt_angel/Border/Label").GetComponent<UILabel>();
        // The bag timer labels start hidden; the table timer label is hidden further down.
        Bt_TimeBagTimeLB1.gameObject.SetActive(false);
        Bt_TimeBagTimeLB2.gameObject.SetActive(false);
        RuleRedDot = transform.Find("TopAnc/NeedMoveRoot/Table/Bt_Rule/Reddot").gameObject;
        RuleRedDot.SetActive(false);
        Bt_ShopBag = transform.Find("TopAnc/NeedMoveRoot/Table/Bt_ShopBag").gameObject;
        // The shop-bag button opens UiShopZheKouPrize with 2 and starts hidden; SetShow hides it
        // again on every open.
        UIEventListener.Get(Bt_ShopBag).onClick += ClickShopBag;
        Bt_ShopBag.SetActive(false);


        Bt_TimeBag1.SetActive(false);
        Bt_TimeBag2.SetActive(false);
        // Each bag button passes its own number, 1 or 2, to UiTimeBag.SetShow.
        UIEventListener.Get(Bt_TimeBag1).onClick += ClickTimebag1Show;
        UIEventListener.Get(Bt_TimeBag2).onClick += ClickTimebag2Show;

        Bt_NewLand = transform.Find("TopAnc/NeedMoveRoot/Table/Bt_Newland").gameObject;
        UIEventListener.Get(Bt_NewLand).onClick += ClickNewLand;
        Bt_NewLandLb = transform.Find("TopAnc/NeedMoveRoot/Table/Bt_Newland/Label").GetComponent<UILabel>();
        Bt_TimeBagTimeLB2 = transform.Find("TopAnc/NeedMoveRoot/Table/Bt_TimeBag1/Label").GetComponent<UILabel>();
        // Grid that lays out the left column of buttons. Code that toggles a child calls
        // Reposition afterwards so the column closes gaps.
        UiLeftTable = transform.Find("TopAnc/NeedMoveRoot/Table").GetComponent<UIGrid>();
        Bt_Rule = transform.Find("TopAnc/NeedMoveRoot/Table/Bt_Rule").GetComponent<UISprite>();
        UIEventListener.Get(Bt_Rule.gameObject).onClick += ClickRule;

        DimLandIcon = transform.Find("TopAnc/NeedMoveRoot/LandIcon").gameObject;
        Bt_Return = transform.Find("TopAnc/NeedMoveRoot/Table/Bt_Return").gameObject;
        // Order matters: SetLbVal writes the land-icon tip at index 0 and the return-button label
        // at index 1.
        LbList.Add(transform.Find("TopAnc/NeedMoveRoot/LandIcon/Tip").GetComponent<UILabel>());
        LbList.Add(transform.Find("TopAnc/NeedMoveRoot/Table/Bt_Return/Label").GetComponent<UILabel>());
        UIEventListener.Get(Bt_Return).onClick += ClickReturnMainLand;

        Bt_Cash = transform.Find("ButtonAnc/Bt_BuildForCoin").gameObject;
        Bt_Cash.SetActive(false);
        Bt_CashLb = transform.Find("ButtonAnc/Bt_BuildForCoin/Label").GetComponent<UILabel>();

        adcsp1 = transform.Find("TopAnc/NeedMoveRoot/Bt_Adv/Icon1").GetComponent<UISprite>();
        LbAdvBtNubLb1 = transform.Find("TopAnc/NeedMoveRoot/Bt_Adv/Icon1/Nub").GetComponent<UILabel>();
        LbAdvBtNubLb2 = transform.Find("TopAnc/NeedMoveRoot/Bt_Adv/Icon2/Nub").GetComponent<UILabel>();
        adcsp2 = transform.Find("TopAnc/NeedMoveRoot/Bt_Adv/Icon2").GetComponent<UISprite>();
        // Each timed button has an idle icon, Icon1, and a timer icon, Icon2. Only Icon1 shows
        // until a buff countdown arrives through updatesilder.
        this.adcsp2.gameObject.SetActive(false);
        tableicon = transform.Find("TopAnc/NeedMoveRoot/Bt_table/Icon1").GetComponent<UISprite>();
        Advspeedsp1 = transform.Find("TopAnc/NeedMoveRoot/Bt_Advspeed/Icon1").GetComponent<UISprite>();
        Advspeedsp2 = transform.Find("TopAnc/NeedMoveRoot/Bt_Advspeed/Icon2").GetComponent<UISprite>();
        Advspeedsp2.gameObject.SetActive(false);

        LbBuildMoney = transform.Find("TopAnc/NeedMoveRoot/MoneyBg/Label").GetComponent<UILabel>();
        UpBuildIcoinSp = transform.Find("TopAnc/NeedMoveRoot/MoneyBg/MoneyBg").GetComponent<UILabel>();
        LbCoinMoney = transform.Find("TopAnc/NeedMoveRoot/CoinBg/Label").GetComponent<UILabel>();
        LbDimMoney = transform.Find("TopAnc/NeedMoveRoot/DiamBg/Label").GetComponent<UILabel>();
        Bt_Reincarnation = transform.Find("ButtonAnc/Bt_angel").gameObject;
        Bt_NotReincarnation = transform.Find("ButtonAnc/Bt_Notangel").gameObject;
        Lb_Earn = transform.Find("TopAnc/NeedMoveRoot/Moneys/Labels").GetComponent<UILabel>();
        this.buildforcoinicon = transform.Find("ButtonAnc/Bt_BuildForCoin/Icon1").GetComponent<UISprite>();
        redTravel = transform.Find("ButtonAnc/Bt_travel/redp").gameObject;
        Bt_travel = transform.Find("ButtonAnc/Bt_travel").gameObject;
        Bt_DimAddShop = transform.Find("TopAnc/NeedMoveRoot/DiamBg/Diam_jia").gameObject;
        Bt_CoinAddShop = transform.Find("TopAnc/NeedMoveRoot/CoinBg/Coin_jia").gameObject;
        Bt_Shop = transform.Find("ButtonAnc/Bt_Shop").gameObject;
        this.Bt_Adv = transform.Find("TopAnc/NeedMoveRoot/Bt_Adv").GetComponent<UISprite>();
        Lb_Adv = this.Bt_Adv.transform.Find("Icon2/Label").GetComponent<UILabel>();

        Bt_Advspeed = transform.Find("TopAnc/NeedMoveRoot/Bt_Advspeed").GetComponent<UISprite>();
        Lb_Advspeed = this.Bt_Advspeed.transform.Find("Icon2/Label").GetComponent<UILabel>();

        redAngel = transform.Find("ButtonAnc/Bt_angel/redp").gameObject;
        redManager = transform.Find("ButtonAnc/Bt_Manager/redp").gameObject;
        redUpgrade = transform.Find("ButtonAnc/Bt_UpGrade/redp").gameObject;
        Bt_UpGrade = transform.Find("ButtonAnc/Bt_UpGrade").GetComponent<UISprite>();
        Bt_Manager = transform.Find("ButtonAnc/Bt_Manager").GetComponent<UISprite>();
        Bt_Unlock = transform.Find("ButtonAnc/Bt_Unlock").GetComponent<UISprite>();
        Bt_Table = transform.Find("TopAnc/NeedMoveRoot/Bt_table").gameObject;
        Bt_TableTimeLb = Bt_Table.transform.Find("Label").GetComponent<UILabel>();
        Bt_TableTimeLb.gameObject.SetActive(false);
        Bt_Setting = transform.Find("TopAnc/NeedMoveRoot/Set").gameObject;
        Coin = transform.Find("TopAnc/NeedMoveRoot/CoinBg/MoneyBg").GetComponent<UISprite>();
        Diamos = transform.Find("TopAnc/NeedMoveRoot/DiamBg/MoneyBg").GetComponent<UISprite>();
        // The flying prize sprite lives under AniRoot; RanAniRoot.Init clears its playing flag and
        // hides it.
        this.rananiroot = new RanAniRoot(transform.Find("AniRoot"));
        this.rananiroot.Init();
        // The particle object comes from GameManager and is moved under this panel's Father, so it
        // follows the HUD's position and scale.
        this.parcaidai = GameManager.Self.Par.GetComponent<ParticleSystem>();
        this.parcaidai.transform.parent = Father.transform;
        // Each child renderer gets the UIPanel's startingRenderQueue, so the particles draw in the
        // panel's queue rather than their material's default. Reading Renderer.material gives each
        // renderer its own material instance, so the shared material asset is not changed.
        foreach (Renderer item in parcaidai.GetComponentsInChildren<Renderer>())
        {
            item.material.renderQueue = transform.GetComponent<UIPanel>().startingRenderQueue;
        }
        parcaidai.gameObject.SetActive(false);
        UIEventListener.Get(this.Bt_Setting).onClick += ClickSetting;
        UIEventListener.Get(this.Bt_Advspeed.gameObject).onClick += Click_Advspeed;
        UIEventListener.Get(this.Bt_Table).onClick += Click_Table;
        UIEventListener.Get(this.Bt_Adv.gameObject).onClick += this.ClickAdv;
        UIEventListener.Get(Bt_UpGrade.gameObject).onClick += ClickUpGrade;
        UIEventListener.Get(Bt_Manager.gameObject).onClick += ClickManager;
        UIEventListener.Get(Bt_Unlock.gameObject).onClick += ClickUnlock;
        UIEventListener.Get(Bt_DimAddShop).onClick += ClickDimShopShow;
        UIEventListener.Get(Bt_CoinAddShop).onClick += ClickCoinShopShow;
        UIEventListener.Get(Bt_Shop).onClick += ClickShopShow;
        // Each GameManager event recomputes its label from ConfigManager.CurUseConfig rather than
        // from data carried by the event.
        GameManager.Self.UpdateCoin += UpdateBuildCoin;
        GameManager.Self.UpdateDimas += UpdateDimas;
        GameManager.Self.UpdateGlod += UpdateGold;
        GameManager.Self.UpdateAngel += UpdateAngle;
        GameManager.Self.UpdateEarns += UpdateEarns;
        // UpdateEarns ignores its argument, so passing -1 still recomputes the whole earnings
        // rate.
        GameManager.Self.UpdateAllBuildEarn += () => UpdateEarns(-1);
        GameManager.Self.UpdateBuffer += updatesilder;
        UIEventListener.Get(Bt_Reincarnation).onClick += this.ClickReincarnation;
        UIEventListener.Get(Bt_travel).onClick += Click_Travel;
        UIEventListener.Get(Bt_Cash).onClick += ClickCash;
        // Off land index 1 the angel button always shows. On land 1 it shows only once the land's
        // build list holds BuildId 9, and Bt_NotReincarnation stands in for it until then. For
        // example, a land 1 list with BuildIds 1, 2 and 9 shows Bt_Reincarnation.
        if (ConfigManager.CurUseConfig.CurLandIndex != 1)
        {
            Bt_Reincarnation.SetActive(true);
            Bt_NotReincarnation.SetActive(false);
        }
        else
        {
            bool ret = false;
            for (int i = 0; i < ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list.Count; i++)
            {
                if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i].BuildId == 9)
                {
                    ret = true;
                    break;
                }
            }
            if (ret)
            {
                Bt_Reincarnation.SetActive(true);
                Bt_NotReincarnation.SetActive(false);
            }
            else
            {
                Bt_Reincarnation.SetActive(false);
                Bt_NotReincarnation.SetActive(true);
            }
        }
        // Starts the endless icon-pulse coroutine on GameIeAuto. It runs for as long as that host
        // runs, and SetShow does not restart it.
        GameIeAuto.Self.StartCoroutine(CoinandDimosAni());
        if (GameManager.Self.isFullScreen)
        {
            needmoveroot.localPosition = new Vector3(0, -1044, 0);
        }
        // iPad mode scales the panel uniformly by 1.44; other devices use GameManager's separate
        // X, Y and Z coefficients.
        if (GameManager.Self.ipadswtich)
        {
            this.Father.transform.localScale = new Vector3(1.44f, 1.44f, 1.44f);
        }
        else
        {
            this.Father.transform.localScale = new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient);
        }
    }

    private void ClickShopBag(GameObject go)
    {
        UiShopZheKouPrize.Self.SetShow(2);
    }

    /// <summary>
    /// Copies localized text from ClinetLanguageConfig entries 98, 178, 222 and 223 into the land
    /// tip, the return label, the angel tip and the new-land tip. SetShow calls it on every open.
    /// </summary>
    public void SetLbVal()
    {
        LbList[0].text = ConfigManager.ClinetLanguageConfig[98].describe;
        LbList[1].text = ConfigManager.ClinetLanguageConfig[178].describe;
        LbAngelTip.text = ConfigManager.ClinetLanguageConfig[222].describe;
        LbNewLandTip.text = ConfigManager.ClinetLanguageConfig[223].describe;
    }
    /// <summary>
    /// Leaves land index 4 for the highest other land reached. The loop keeps the largest
    /// MainLandId that is not 4, starting from 1. With lands of MainLandId 1, 2 and 4 it picks 2,
    /// shows DBuildManagerTwo, then switches the config to land 2. A maximum above 3 shows no build
    /// manager but still switches the config.
    /// </summary>
    private void ClickReturnMainLand(GameObject go)
    {
        GA_Ctrl.GA_EVENT("UiRolePanel", "Bt_Rdiamond", true);
        DBuildManagerFour.Self.Hide();
        int maxland = 1;
        foreach (var item in ConfigManager.CurUseConfig.LandList)
        {
            if (item.Value.land.MainLandId != 4)
            {
                if (item.Value.land.MainLandId > maxland)
                {
                    maxland = item.Value.land.MainLandId;
                }
            }
        }
        Debug.Log(maxland);
        if (maxland == 1)
        {
            DBuildManagerOne.Self.SetShow();
        }
        else if (maxland == 2)
        {
            DBuildManagerTwo.Self.SetShow();
        }
        else if (maxland == 3)
        {
            DBuildManagerThree.Self.SetShow();
        }
        ConfigManager.InitConfig(maxland);
        ConfigManager.AddOrChangeLand(maxland);
    }

    private void ClickTimebag2Show(GameObject go)
    {
        UiTimeBag.Self.SetShow(2);
    }
    private void ClickTimebag1Show(GameObject go)
    {
        UiTimeBag.Self.SetShow(1);
    }

    /// <summary>
    /// Opens land index 4. It stops with tip 174 when the current land already holds buff 95, and
    /// opens UiActiveRule instead when PlayerPrefs hasselldimland is 1. Otherwise it hides the
    /// current land's build manager (indexes 1 to 4), shows DBuildManagerFour and switches the
    /// config to land 4. PlayerPrefs.GetInt returns 0 for a missing key, so both key checks are
    /// false until those keys are written.
    /// </summary>
    private void ClickNewLand(GameObject go)
    {
        GA_Ctrl.GA_EVENT("UiRolePanel", "Bt_diamond", true);
        bool findb = false;
        for (int i = 0; i < ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist.Count; i++)
        {
            if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].BufIndex == 95)
            {
                findb = true;
                break;
            }
        }
        if (findb)
        {
            UiTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[174].describe);
            return;
        }
        if (PlayerPrefs.GetInt("hasselldimland") == 1)
        {
            UiActiveRule.Self.SetShow();

            return;
        }
        // NewLandGuide 1 advances the guide here; NewLandGuide 2 is handled in ClickRule on land
        // 4.
        if (PlayerPrefs.GetInt("NewLandGuide") == 1)
        {
            UiGuide.Self.SetNewLandGuide();
        }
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
        DBuildManagerFour.Self.SetShow();
        ConfigManager.InitConfig(4);
        ConfigManager.AddOrChangeLand(4);
    }
    /// <summary>
    /// Off land 4 the button opens UiRule. On land 4 it records a second event, advances the guide
    /// when NewLandGuide is 2, and opens UiActiveRule.
    /// </summary>
    private void ClickRule(GameObject go)
    {
        GA_Ctrl.GA_EVENT("UiRolePanel", "Bt_taskD", true);
        if (ConfigManager.CurUseConfig.CurLandIndex != 4)
        {
            UiRule.Self.SetShow();
        }
        else
        {
            GA_Ctrl.GA_EVENT("UiRolePanel", "Bt_diamond", true);
            if (PlayerPrefs.GetInt("NewLandGuide") == 2)
            {
                UiGuide.Self.SetNewLandGuide();
            }
            UiActiveRule.Self.SetShow();
        }
    }
    private void ClickCash(GameObject go)
    {
        UiCash.Self.SetShow();
        GA_Ctrl.GA_EVENT("UiRolePanel", "Bt_cash", true);
    }

    /// <summary>
    /// Gives the upgrade button its own UIPanel at the given depth, reusing the panel if one is
    /// already there, so it draws above panels of lower depth. Turning the object off and on
    /// re-enables its widgets so NGUI attaches them to that panel. DeleteUpGradePanel undoes this.
    /// </summary>
    public void SetBtUpGradePanel(int depth)
    {
        if (Bt_UpGrade.gameObject.GetComponent<UIPanel>() == null)
        {
            Bt_UpGrade.gameObject.AddComponent<UIPanel>().depth = depth;
        }
        else
        {
            Bt_UpGrade.gameObject.GetComponent<UIPanel>().depth = depth;
        }
        Bt_UpGrade.gameObject.SetActive(false);
        Bt_UpGrade.gameObject.SetActive(true);
    }

    /// <summary>
    /// Removes the panel added by SetBtUpGradePanel. Destroy takes effect at the end of the frame,
    /// so GetComponent still finds the panel until then.
    /// </summary>
    public void DeleteUpGradePanel()
    {
        if (Bt_UpGrade.GetComponent<UIPanel>() != null)
        {
            GameObject.Destroy(Bt_UpGrade.GetComponent<UIPanel>());
        }
    }

    /// <summary>
    /// Same add-or-reuse panel pattern, for the shop button; DeleteBt_ShopPanel removes the panel.
    /// </summary>
    public void SetBtShopPanel(int depth)
    {
        if (Bt_Shop.gameObject.GetComponent<UIPanel>() == null)
        {
            Bt_Shop.gameObject.AddComponent<UIPanel>().depth = depth;
        }
        else
        {
            Bt_Shop.gameObject.GetComponent<UIPanel>().depth = depth;
        }
        Bt_Shop.gameObject.SetActive(false);
        Bt_Shop.gameObject.SetActive(true);
    }

    public void DeleteBt_ShopPanel()
    {
        if (Bt_Shop.GetComponent<UIPanel>() != null)
        {
            GameObject.Destroy(Bt_Shop.GetComponent<UIPanel>());
        }
    }

    /// <summary>
    /// Same pattern for the new-land button; pair it with DeleteBtNewLandPanel.
    /// </summary>
    public void SeBtNewLandPanel(int depth)
    {
        if (Bt_NewLand.gameObject.GetComponent<UIPanel>() == null)
        {
            Bt_NewLand.gameObject.AddComponent<UIPanel>().depth = depth;
        }
        else
        {
            Bt_NewLand.gameObject.GetComponent<UIPanel>().depth = depth;
        }
        Bt_NewLand.gameObject.SetActive(false);
        Bt_NewLand.gameObject.SetActive(true);
    }

    public void DeleteBtNewLandPanel()
    {
        if (Bt_NewLand.GetComponent<UIPanel>() != null)
        {
            GameObject.Destroy(Bt_NewLand.GetComponent<UIPanel>());
        }
    }

    /// <summary>
    /// Same pattern for the rule button; pair it with DeleteBt_RulePanel.
    /// </summary>
    public void SeBtRulePanel(int depth)
    {
        if (Bt_Rule.gameObject.GetComponent<UIPanel>() == null)
        {
            Bt_Rule.gameObject.AddComponent<UIPanel>().depth = depth;
        }
        else
        {
            Bt_Rule.gameObject.GetComponent<UIPanel>().depth = depth;
        }
        Bt_Rule.gameObject.SetActive(false);
        Bt_Rule.gameObject.SetActive(true);
    }

    public void DeleteBt_RulePanel()
    {
        if (Bt_Rule.GetComponent<UIPanel>() != null)
        {
            GameObject.Destroy(Bt_Rule.GetComponent<UIPanel>());
        }
    }
    /// <summary>
    /// Runs for as long as its host runs and never returns. A DOTween sequence pulses the angel,
    /// manager, travel and upgrade badges with starts staggered at 0, 0.1, 0.3 and 0.4 s. Each
    /// badge shrinks to 0.75 in 0.2 s and returns in 0.1 s, twice. The last tween ends at 1.0 s,
    /// and AppendInterval(3) with infinite loops repeats the sequence every 4 s. The while loop
    /// then cycles three phases of icon pulses and frame-by-frame sprite swaps.
    /// </summary>
    private IEnumerator CoinandDimosAni()
    {
        Sequence seq = DOTween.Sequence();

        seq.Insert(0, redAngel.transform.DOScale(new Vector3(0.75f, 0.75f, 0.75f), 0.2f).SetEase(Ease.OutQuart));
        seq.Insert(0.2f, redAngel.transform.DOScale(new Vector3(1, 1, 1), 0.1f).SetEase(Ease.OutQuart));
        seq.Insert(0.3f, redAngel.transform.DOScale(new Vector3(0.75f, 0.75f, 0.75f), 0.2f).SetEase(Ease.OutQuart));
        seq.Insert(0.5f, redAngel.transform.DOScale(new Vector3(1, 1, 1), 0.1f).SetEase(Ease.OutQuart));

        seq.Insert(0.1f, redManager.transform.DOScale(new Vector3(0.75f, 0.75f, 0.75f), 0.2f).SetEase(Ease.OutQuart));
        seq.Insert(0.3f, redManager.transform.DOScale(new Vector3(1, 1, 1), 0.1f).SetEase(Ease.OutQuart));
        seq.Insert(0.4f, redManager.transform.DOScale(new Vector3(0.75f, 0.75f, 0.75f), 0.2f).SetEase(Ease.OutQuart));
        seq.Insert(0.6f, redManager.transform.DOScale(new Vector3(1, 1, 1), 0.1f).SetEase(Ease.OutQuart));

        seq.Insert(0.3f, redTravel.transform.DOScale(new Vector3(0.75f, 0.75f, 0.75f), 0.2f).SetEase(Ease.OutQuart));
        seq.Insert(0.5f, redTravel.transform.DOScale(new Vector3(1, 1, 1), 0.1f).SetEase(Ease.OutQuart));
        seq.Insert(0.6f, redTravel.transform.DOScale(new Vector3(0.75f, 0.75f, 0.75f), 0.2f).SetEase(Ease.OutQuart));
        seq.Insert(0.8f, redTravel.transform.DOScale(new Vector3(1, 1, 1), 0.1f).SetEase(Ease.OutQuart));

        seq.Insert(0.4f, redUpgrade.transform.DOScale(new Vector3(0.75f, 0.75f, 0.75f), 0.2f).SetEase(Ease.OutQuart));
        seq.Insert(0.6f, redUpgrade.transform.DOScale(new Vector3(1, 1, 1), 0.1f).SetEase(Ease.OutQuart));
        seq.Insert(0.7f, redUpgrade.transform.DOScale(new Vector3(0.75f, 0.75f, 0.75f), 0.2f).SetEase(Ease.OutQuart));
        seq.Insert(0.9f, redUpgrade.transform.DOScale(new Vector3(1, 1, 1), 0.1f).SetEase(Ease.OutQuart));

        seq.AppendInterval(3);
        seq.SetLoops(-1);

        // Buff flags are read once at the top of each pass, so a buff that starts or ends mid-pass
        // changes the pulses only on the next pass. The icons for buffs 1, 2 and 95 pulse only
        // while that buff is absent from the current land.
        while (true)
        {
            bool findbuf1 = false;
            bool findbuf2 = false;
            bool findbuf3 = false;
            for (int i = 0; i < ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist.Count; i++)
            {
                if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].BufIndex == 1)
                {
                    findbuf1 = true;
                }
                else if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].BufIndex == 2)
                {
                    findbuf2 = true;
                }
                else if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].BufIndex == 95)
                {
                    findbuf3 = true;
                }
            }
            // Each pulse scales to 1.3 in 0.2 s and yoyos 4 times, 0.8 s in all. The 0.8 s wait
            // matches that length, so these pulses play one after another.
            if (!findbuf1)
            {
                (adcsp1.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.2f).SetLoops(4, LoopType.Yoyo)).SetEase(Ease.OutQuart);
                yield return new WaitForSeconds(0.8f);
            }
            if (!findbuf2)
            {
                (Advspeedsp1.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.2f).SetLoops(4, LoopType.Yoyo)).SetEase(Ease.OutQuart);
                yield return new WaitForSeconds(0.8f);
            }
            if (!findbuf3)
            {
                (Bt_NewLand.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.2f).SetLoops(4, LoopType.Yoyo)).SetEase(Ease.OutQuart);
                yield return new WaitForSeconds(0.8f);
            }
            if (Bt_TimeBag1.activeSelf)
            {
                (Bt_TimeBag1.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.2f).SetLoops(4, LoopType.Yoyo)).SetEase(Ease.OutQuart);
                yield return new WaitForSeconds(0.8f);
            }
            if (Bt_TimeBag2.activeSelf)
            {
                (Bt_TimeBag2.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.2f).SetLoops(4, LoopType.Yoyo)).SetEase(Ease.OutQuart);
                yield return new WaitForSeconds(0.8f);
            }
            (buildforcoinicon.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.2f).SetLoops(4, LoopType.Yoyo)).SetEase(Ease.OutQuart);
            // The buildforcoin pulse above has no wait, so it overlaps these 16 frames of 0.1 s,
            // 1.6 s in all. The sprite names take the suffixes 0 to 15.
            for (int i = 0; i < 16; i++)
            {
                tableicon.spriteName = "zhuanpan" + i;
                yield return new WaitForSeconds(0.1f);
            }
            yield return new WaitForSeconds(1);

            if (!findbuf1)
            {
                (adcsp1.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.2f).SetLoops(4, LoopType.Yoyo)).SetEase(Ease.OutQuart);
                yield return new WaitForSeconds(0.8f);
            }
            if (!findbuf2)
            {
                (Advspeedsp1.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.2f).SetLoops(4, LoopType.Yoyo)).SetEase(Ease.OutQuart);
                yield return new WaitForSeconds(0.8f);
            }
            (buildforcoinicon.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.2f).SetLoops(4, LoopType.Yoyo)).SetEase(Ease.OutQuart);
            for (int i = 0; i < 16; i++)
            {
                Coin.spriteName = "coin" + i;
                yield return new WaitForSeconds(0.1f);
            }
            // Returns to frame 0 so the coin icon rests on its first frame between passes.
            Coin.spriteName = "coin0";
            yield return new WaitForSeconds(1);

            // The third phase pulses to 1.2 rather than 1.3.
            if (!findbuf1)
            {
                (adcsp1.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.2f).SetLoops(4, LoopType.Yoyo)).SetEase(Ease.OutQuart);
                yield return new WaitForSeconds(0.8f);
            }

            if (!findbuf2)
            {
                (Advspeedsp1.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.2f).SetLoops(4, LoopType.Yoyo)).SetEase(Ease.OutQuart);
                yield return new WaitForSeconds(0.8f);
            }

            (buildforcoinicon.transform.DOScale(new Vector3(1.2f, 1.2f, 1.2f), 0.2f).SetLoops(4, LoopType.Yoyo)).SetEase(Ease.OutQuart);
            for (int i = 0; i < 16; i++)
            {
                Diamos.spriteName = "diamond" + i;
                yield return new WaitForSeconds(0.1f);
            }
            Diamos.spriteName = "diamond0";
            for (int i = 0; i < 16; i++)
            {
                tableicon.spriteName = "zhuanpan" + i;
                yield return new WaitForSeconds(0.1f);
            }
            // With none of buffs 1, 2 or 95 active and both bag buttons hidden, one pass lasts 5.0
            // + 4.2 + 8.8 = 18 s. The phase lengths are three pulses plus 1.6 and 1 s, then two
            // pulses plus 1.6 and 1 s, then two pulses, 1.6, 1.6 and 4 s.
            yield return new WaitForSeconds(4);
        }
    }

    /// <summary>
    /// Sets the rule button's sprite and red dot from the player's progress on the current land,
    /// and land 4 always gets a fixed sprite with no dot. Otherwise it collects the rules whose
    /// mainland is this land and whose ruleindex equals the stored stage. It then walks them in
    /// list order, and the first rule that is unmet, or met but unclaimed, decides the sprite and
    /// ends the walk.
    /// </summary>
    public void SetRule()
    {
        if (ConfigManager.CurUseConfig.CurLandIndex == 4)
        {
            Bt_Rule.spriteName = "zuanshijiangbei1";
            RuleRedDot.SetActive(false);
            Bt_Rule.MakePixelPerfect();
            return;
        }
        var rlist = ConfigManager.rulelist[ConfigManager.CurUseConfig.CurLandIndex];
        int landindex = ConfigManager.CurUseConfig.CurLandIndex;
        int ruleindex = 0;
        // The stage key is per land, for example RuleIndex2 for land 2, and stage 0 is used when
        // the key is absent.
        if (PlayerPrefs.HasKey("RuleIndex" + landindex))
        {
            ruleindex = PlayerPrefs.GetInt("RuleIndex" + landindex);
        }
        List<RuleItem> rulelistmy = new List<RuleItem>();
        for (int i = 0; i < rlist.Count; i++)
        {
            if (rlist[i].mainland == landindex && rlist[i].ruleindex == ruleindex)
            {
                rulelistmy.Add(rlist[i]);
            }
        }
        // No rules left in this stage hides the button.
        if (rulelistmy.Count == 0)
        {
            Debug.Log("当前大陆任务完成");
            Bt_Rule.gameObject.SetActive(false);
        }
        else
        {
            Bt_Rule.gameObject.SetActive(true);
        }
        // wcnub counts rules that are both met and claimed. A rule counts as claimed when
        // PlayerPrefs holds smallrulekey plus the rule id.
        int wcnub = 0;
        for (int i = 0; i < rulelistmy.Count; i++)
        {
            // Type 1 rules list build ids joined by '_', and a rule is met when each id appears in
            // the land's build list. For Configuration "3_5_7" with only builds 3 and 5, findnub
            // ends at 2, below 3, so the unmet sprite shows.
            if (rulelistmy[i].tasktype == 1)
            {
                string[] Configuration = rulelistmy[i].Configuration.Split('_');
                int findnub = 0;
                for (int j = 0; j < Configuration.Length; j++)
                {
                    for (int k = 0; k < ConfigManager.CurUseConfig.LandList[landindex].list.Count; k++)
                    {
                        // int.Parse throws on a segment that is not a number, such as the empty
                        // one left by a trailing '_'.
                        if (ConfigManager.CurUseConfig.LandList[landindex].list[k].BuildId == int.Parse(Configuration[j]))
                        {
                            findnub++;
                            break;
                        }
                    }
                }
                // A rule that is met and claimed moves on to the next rule. A rule that is met but
                // unclaimed lights the dot and stops the walk.
                if (findnub == Configuration.Length)
                {
                    if (PlayerPrefs.HasKey("smallrulekey" + rulelistmy[i].id))
                    {
                        wcnub++;
                        continue;
                    }
                    Bt_Rule.spriteName = "renwu";
                    RuleRedDot.SetActive(true);
                    Bt_Rule.MakePixelPerfect();
                    break;
                }
                else
                {
                    Bt_Rule.spriteName = "renwu1";
                    RuleRedDot.SetActive(false);
                    Bt_Rule.MakePixelPerfect();
                    break;
                }
            }
            else if (rulelistmy[i].tasktype == 2)
            {
                // Type 2 rules pair a build id with a minimum level as id#level, joined by '_'.
                // For "3#10_5#20", buildids becomes [3, 5] and needlvs [10, 20]. The rule is met
                // when build 3 is at level 10 or more and build 5 at level 20 or more.
                string[] Configuration = rulelistmy[i].Configuration.Split('_');
                string[] buildids = new string[Configuration.Length];
                string[] needlvs = new string[Configuration.Length];
                for (int j = 0; j < Configuration.Length; j++)
                {
                    string[] pair = Configuration[j].Split('#');
                    buildids[j] = pair[0];
                    // Every segment needs a '#', or pair[1] is out of range.
                    needlvs[j] = pair[1];
                }
                int findnub = 0;
                for (int j = 0; j < Configuration.Length; j++)
                {
                    for (int k = 0; k < ConfigManager.CurUseConfig.LandList[landindex].list.Count; k++)
                    {
                        // Only the first entry with a matching BuildId is checked: its level
                        // either counts or not, and the search for that id stops.
                        if (ConfigManager.CurUseConfig.LandList[landindex].list[k].BuildId == int.Parse(buildids[j]))
                        {
                            if (ConfigManager.CurUseConfig.LandList[landindex].list[k].Lv >= int.Parse(needlvs[j]))
                            {
                                findnub++;
                            }
                            break;
                        }
                    }
                }
                if (findnub == Configuration.Length)
                {
                    Debug.Log("任务完成.查询下一个任务");
                    Debug.Log("smallrulekey" + rulelistmy[i].id);
                    Debug.Log(PlayerPrefs.HasKey("smallrulekey" + rulelistmy[i].id));
                    if (PlayerPrefs.HasKey("smallrulekey" + rulelistmy[i].id))
                    {
                        wcnub++;
                        continue;
                    }
                    Bt_Rule.spriteName = "renwu";
                    RuleRedDot.SetActive(true);
                    Bt_Rule.MakePixelPerfect();
                    break;
                }
                else
                {
                    Bt_Rule.spriteName = "renwu1";
                    RuleRedDot.SetActive(false);
                    Bt_Rule.MakePixelPerfect();
                    break;
                }
            }
        }
        // When every rule in the stage is met and claimed, the button gets the renwu sprite with
        // its dot lit. Rules of any type other than 1 or 2 never add to wcnub, so they keep this
        // branch from running. With an empty list both counts are 0, so the branch also runs, on
        // the button hidden above.
        if (wcnub == rulelistmy.Count)
        {
            Debug.Log("当前阶段完成");
            Bt_Rule.spriteName = "renwu";
            RuleRedDot.SetActive(true);
        }
    }

    /// <summary>
    /// Same add-or-reuse panel pattern for the angel button; DeleteBtPanel removes the panel.
    /// </summary>
    public void SetBt_ReincarnationPanel(int depth)
    {
        if (Bt_Reincarnation.GetComponent<UIPanel>() == null)
        {
            Bt_Reincarnation.AddComponent<UIPanel>().depth = depth;
        }
        else
        {
            Bt_Reincarnation.GetComponent<UIPanel>().depth = depth;
        }
        Bt_Reincarnation.SetActive(false);
        Bt_Reincarnation.SetActive(true);
    }

    public void DeleteBtPanel()
    {
        if (Bt_Reincarnation.GetComponent<UIPanel>() != null)
        {
            GameObject.Destroy(Bt_Reincarnation.GetComponent<UIPanel>());
        }
    }

    /// <summary>
    /// Same pattern for the ad button; DeleteBt_AdvPanel removes the panel.
    /// </summary>
    public void SetBt_AdvPanel(int depth)
    {
        if (Bt_Adv.GetComponent<UIPanel>() == null)
        {
            Bt_Adv.gameObject.AddComponent<UIPanel>().depth = depth;
        }
        else
        {
            Bt_Adv.GetComponent<UIPanel>().depth = depth;
        }
        Bt_Adv.gameObject.SetActive(false);
        Bt_Adv.gameObject.SetActive(true);
    }

    public void DeleteBt_AdvPanel()
    {
        if (Bt_Adv.GetComponent<UIPanel>() != null)
        {
            GameObject.Destroy(Bt_Adv.GetComponent<UIPanel>());
        }
    }

    /// <summary>
    /// Same pattern for the travel button; DeleteBt_travel removes the panel.
    /// </summary>
    public void SetBt_TravelPanel(int depth)
    {
        if (Bt_travel.GetComponent<UIPanel>() == null)
        {
            Bt_travel.AddComponent<UIPanel>().depth = depth;
        }
        else
        {
            Bt_travel.GetComponent<UIPanel>().depth = depth;
        }
        Bt_travel.SetActive(false);
        Bt_travel.SetActive(true);
    }

    public void DeleteBt_travel()
    {
        if (Bt_travel.GetComponent<UIPanel>() != null)
        {
            GameObject.Destroy(Bt_travel.GetComponent<UIPanel>());
        }
    }

    /// <summary>
    /// Same pattern for the coin box, moveroot[2]; DeleteCoinPanel removes the panel.
    /// </summary>
    public void SetCoinPanel(int depth)
    {
        if (moveroot[2].GetComponent<UIPanel>() == null)
        {
            moveroot[2].gameObject.AddComponent<UIPanel>().depth = depth;
        }
        else
        {
            moveroot[2].GetComponent<UIPanel>().depth = depth;
        }
        moveroot[2].gameObject.SetActive(false);
        moveroot[2].gameObject.SetActive(true);
    }

    public void DeleteCoinPanel()
    {
        if (moveroot[2].GetComponent<UIPanel>() != null)
        {
            GameObject.Destroy(moveroot[2].GetComponent<UIPanel>());
        }
    }

    /// <summary>
    /// Asks the flying prize sprite to start. RanAniRoot.SetAniShow may decline, as its guards
    /// describe.
    /// </summary>
    public void SetRanAni()
    {
        rananiroot.SetAniShow();
    }

    private void ClickSetting(GameObject go)
    {
        GA_Ctrl.GA_EVENT("UiRolePanel", "Set", true);
        UiSetting.Self.SetShow();
    }

    /// <summary>
    /// Resets the ad and speed labels from language entries 23 and 24, hides all four red badges
    /// and zeroes the six progress counters. SetShow calls it before recomputing the badges.
    /// </summary>
    public void Init()
    {
        this.Lb_Adv.text = ConfigManager.ClinetLanguageConfig[23].describe;
        this.Lb_Advspeed.text = ConfigManager.ClinetLanguageConfig[24].describe;
        Advspeedsp1.gameObject.SetActive(true);

        redAngel.SetActive(false);
        redManager.SetActive(false);
        redUpgrade.SetActive(false);
        this.CurManagerIndex = 0;
        redTravel.SetActive(false);
        this.NeedManagerIndex = 0;
        this.NeedUpGradeIndex = 0;
        this.NeedAngelIndex = 0;
        this.CurUpGradeIndex = 0;
        this.CurAngelIndex = 0;
    }

    /// <summary>
    /// Opening the travel panel clears the travel badge, and UpdateBuildCoin can light it again on
    /// the next coin update. TravelGuide 1 advances the guide.
    /// </summary>
    private void Click_Travel(GameObject go)
    {
        UiTravel.Self.SetShow();
        GA_Ctrl.GA_EVENT("UiRolePanel", "Bt_travel", true);
        if (PlayerPrefs.HasKey("TravelGuide"))
        {
            if (PlayerPrefs.GetInt("TravelGuide") == 1)
            {
                UiGuide.Self.SetTravelGuide();
            }
        }
        redTravel.SetActive(false);
    }

    /// <summary>
    /// Opens the speed-up panel and requests interstitial ad 9, the same id that ClickAdv and
    /// Click_Table use.
    /// </summary>
    private void Click_Advspeed(GameObject go)
    {
        UiSpeedup.Self.SetShow();
        AdMgr.Instance.ShowInterAd(9);
        GA_Ctrl.GA_EVENT("UiRolePanel", "Bt_Advspeed", true);

    }

    public void SetBt_TableShow()
    {
        Debug.Log(1111);
        ShowBtTurnAni();
    }

    private void Click_Table(GameObject go)
    {
        AdMgr.Instance.ShowInterAd(9);
        UiTurntable.Self.SetShow();
    }

    /// <summary>
    /// Receives buff countdown ticks from GameManager.UpdateBuffer and routes them by buff index: 1
    /// goes to the ad button, 2 to the speed button, 99 to the cash label and 95 to the new-land
    /// label. Other indexes are ignored, and timer is never read. Each branch turns lasttime into a
    /// clock string the same way and restores the idle look when the countdown reaches zero.
    /// </summary>
    private void updatesilder(int Buffindex, float timer, int lasttime)
    {
        if (Buffindex == 1)
        {
            string videotimestr = string.Empty;

            // lasttime is divided by 100 before formatting. For lasttime 372500 the value is 3725,
            // giving hour 1, minute 2 and second 5, so the text is "1:02:05". For 4500 the value
            // is 45, which has no hour part and "00:" for minutes, giving "00:45". Hours are not
            // padded.
            int curlasttime = lasttime / 100;
            int hour = curlasttime / 3600;
            if (hour > 0)
            {
                videotimestr = videotimestr + hour + ":";
            }
            int minute = (curlasttime % 3600) / 60;
            if (minute > 0)
            {
                if (minute.ToString().Length < 2)
                {
                    videotimestr = videotimestr + "0";
                }
                videotimestr = videotimestr + minute + ":";
            }
            else
            {
                videotimestr = videotimestr + "00" + ":";
            }
            minute = curlasttime % 60;
            if (minute.ToString().Length < 2)
            {
                videotimestr = videotimestr + "0";
            }
            videotimestr = videotimestr + minute + string.Empty;
            Lb_Adv.text = videotimestr;
            this.parcaidai.gameObject.SetActive(true);
            this.adcsp1.gameObject.SetActive(false);
            this.adcsp2.gameObject.SetActive(true);
            this.Bt_Adv.spriteName = "defaultbg";
            // Integer division makes any lasttime below 100 count as 0. On that tick the idle
            // icon, floor sprite and label 23 return and the particles stop.
            if (curlasttime <= 0)
            {
                this.parcaidai.gameObject.SetActive(false);
                this.adcsp1.gameObject.SetActive(true);
                this.adcsp2.gameObject.SetActive(false);
                this.Bt_Adv.spriteName = "icon_tv_floor";
                Lb_Adv.text = ConfigManager.ClinetLanguageConfig[23].describe;
            }
        }
        else if (Buffindex == 2)
        {
            string videotimestr = string.Empty;

            // Same formatting as the BufIndex 1 branch.
            int curlasttime = lasttime / 100;
            int hour = curlasttime / 3600;
            if (hour > 0)
            {
                videotimestr = videotimestr + hour + ":";
            }
            int minute = (curlasttime % 3600) / 60;
            if (minute > 0)
            {
                if (minute.ToString().Length < 2)
                {
                    videotimestr = videotimestr + "0";
                }
                videotimestr = videotimestr + minute + ":";
            }
            else
            {
                videotimestr = videotimestr + "00" + ":";
            }
            minute = curlasttime % 60;
            if (minute.ToString().Length < 2)
            {
                videotimestr = videotimestr + "0";
            }
            videotimestr = videotimestr + minute + string.Empty;
            Lb_Advspeed.text = videotimestr;
            Advspeedsp1.gameObject.SetActive(false);
            Advspeedsp2.gameObject.SetActive(true);
            this.Bt_Advspeed.spriteName = "defaultbg";
            // While buff 2 runs, every follower's upgrade item shows its time tip, and all are
            // turned off again at zero. The whole FollowList is walked on every tick.
            for (int i = 0; i < UiFollowPanel.Self.FollowList.Length; i++)
            {
                UiFollowPanel.Self.FollowList[i].upgrade.ShowTimeAddTip(true);
            }
            if (curlasttime <= 0)
            {
                for (int i = 0; i < UiFollowPanel.Self.FollowList.Length; i++)
                {
                    UiFollowPanel.Self.FollowList[i].upgrade.ShowTimeAddTip(false);
                }
                Lb_Advspeed.text = ConfigManager.ClinetLanguageConfig[24].describe;
                Advspeedsp1.gameObject.SetActive(true);
                Advspeedsp2.gameObject.SetActive(false);
                this.Bt_Advspeed.spriteName = "icon_speed_floor";
            }
        }
        else if (Buffindex == 99)
        {
            string videotimestr = string.Empty;

            int curlasttime = lasttime / 100;
            int hour = curlasttime / 3600;
            if (hour > 0)
            {
                videotimestr = videotimestr + hour + ":";
            }
            int minute = (curlasttime % 3600) / 60;
            if (minute > 0)
            {
                if (minute.ToString().Length < 2)
                {
                    videotimestr = videotimestr + "0";
                }
                videotimestr = videotimestr + minute + ":";
            }
            else
            {
                videotimestr = videotimestr + "00" + ":";
            }
            minute = curlasttime % 60;
            if (minute.ToString().Length < 2)
            {
                videotimestr = videotimestr + "0";
            }
            videotimestr = videotimestr + minute + string.Empty;
            // The cash label shows the countdown. At zero it shows language entry 56 with each '-'
            // turned into a line break.
            Bt_CashLb.text = videotimestr;
            if (curlasttime <= 0)
            {
                Bt_CashLb.text = ConfigManager.ClinetLanguageConfig[56].describe.Replace("-", "\n");
            }
        }
        else if (Buffindex == 95)
        {
            string videotimestr = string.Empty;

            int curlasttime = lasttime / 100;
            int hour = curlasttime / 3600;
            if (hour > 0)
            {
                videotimestr = videotimestr + hour + ":";
            }
            int minute = (curlasttime % 3600) / 60;
            if (minute > 0)
            {
                if (minute.ToString().Length < 2)
                {
                    videotimestr = videotimestr + "0";
                }
                videotimestr = videotimestr + minute + ":";
            }
            else
            {
                videotimestr = videotimestr + "00" + ":";
            }
            minute = curlasttime % 60;
            if (minute.ToString().Length < 2)
            {
                videotimestr = videotimestr + "0";
            }
            videotimestr = videotimestr + minute + string.Empty;
            // The label is shown and the left grid repositioned on every tick so the column makes
            // room for it. At zero the label is hidden, and this branch does not reposition the
            // grid again.
            Bt_NewLandLb.gameObject.SetActive(true);
            Bt_NewLandLb.text = videotimestr;
            UiLeftTable.Reposition();
            if (curlasttime <= 0)
            {
                Bt_NewLandLb.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Opens the double-cash panel, advances the cash guide, then requests interstitial ad 9.
    /// </summary>
    private void ClickAdv(GameObject go)
    {
        GA_Ctrl.GA_EVENT("UiRolePanel", "Bt_Adv", true);
        UiDoubleCash.Self.SetShow();
        UiGuide.Self.SetCashGuide();
        AdMgr.Instance.ShowInterAd(9);
    }

    /// <summary>
    /// Ignores BuildId and shows the whole-land rate: the unit text of GetOfflineEarningsMath(1,
    /// false) followed by "/s".
    /// </summary>
    private void UpdateEarns(int BuildId)
    {
        Lb_Earn.text = ConfigManager.GetOfflineEarningsMath(1, false).GetUnitText() + "/s";
    }

    private void ClickUnlock(GameObject go)
    {
        GA_Ctrl.GA_EVENT("UiRolePanel", "Bt_Unlock", true);
        UiUnlocks.Self.SetShow();
    }

    /// <summary>
    /// Public, so other code can open the manager panel the same way. Copying NeedManagerIndex into
    /// CurManagerIndex marks the current target as seen, so SetRedsActive leaves the badge off
    /// until the target rises again.
    /// </summary>
    public void ClickManager(GameObject go)
    {
        GA_Ctrl.GA_EVENT("UiRolePanel", "Bt_Manager", true);
        UiManager.Self.SetShow();
        CurManagerIndex = NeedManagerIndex;
        redManager.SetActive(false);
        SetRedsActive();
    }

    /// <summary>
    /// UpGradeGuide 2 advances the guide, and a missing key skips the check.
    /// </summary>
    private void ClickUpGrade(GameObject go)
    {
        UiUpgrade.Self.SetShow(1);
        GA_Ctrl.GA_EVENT("UiRolePanel", "Bt_UpGrade", true);
        if (PlayerPrefs.HasKey("UpGradeGuide"))
        {
            if (PlayerPrefs.GetInt("UpGradeGuide") == 2)
            {
                UiGuide.Self.SetUpGradeGuide();
            }
        }
    }

    /// <summary>
    /// Opens the gold info panel; CoinGuide 1 advances the coin guide.
    /// </summary>
    private void ClickCoinShopShow(GameObject go)
    {
        GA_Ctrl.GA_EVENT("UiRolePanel", "CoinBg", true);
        UiGoldInfo.Self.SetShow();
        if (PlayerPrefs.HasKey("CoinGuide"))
        {
            if (PlayerPrefs.GetInt("CoinGuide") == 1)
            {
                UiGuide.Self.SetCoinGuide();
            }
        }
    }

    /// <summary>
    /// Shakes the money label's scale for 0.5 s with strength 0.5, 5 vibrations and randomness 45.
    /// </summary>
    public void MoneyAni()
    {
        LbBuildMoney.transform.DOShakeScale(0.5f, 0.5f, 5, 45);
    }

    /// <summary>
    /// The bottom shop button opens UiShop with 3, while the diamond plus button below opens it
    /// with 5.
    /// </summary>
    private void ClickShopShow(GameObject go)
    {
        UiShop.Self.SetShow(3);
        GA_Ctrl.GA_EVENT("UiRolePanel", "Bt_Shop", true);
        if (PlayerPrefs.HasKey("ShopMvGuide"))
        {
            if (PlayerPrefs.GetInt("ShopMvGuide") == 1)
            {
                UiGuide.Self.SetShopGuide();
            }
        }
    }

    private void ClickDimShopShow(GameObject go)
    {
        UiShop.Self.SetShow(5);
        GA_Ctrl.GA_EVENT("UiRolePanel", "DiamBg", true);
    }

    /// <summary>
    /// The angel guide step runs before the panel opens, and the angel badge is cleared afterwards.
    /// </summary>
    private void ClickReincarnation(GameObject go)
    {
        UiGuide.Self.SetAngelGuide();
        UiReincarnation.Self.SetShow();
        GA_Ctrl.GA_EVENT("UiRolePanel", "ANGLE", true);
        redAngel.SetActive(false);
    }

    private void UpdateDimas()
    {
        LbDimMoney.text = ConfigManager.CurUseConfig.Diamond.ToString();
    }

    private void UpdateGold()
    {
        LbCoinMoney.text = ConfigManager.CurUseConfig.Gold.ToString();
    }

    /// <summary>
    /// Refreshes the money label and every badge on each coin update. Zero shows a plain "0", and
    /// other values go through ChangeUnit. It then checks the travel badge and the angel tip, so
    /// SetShow calls it to set those as well.
    /// </summary>
    private void UpdateBuildCoin()
    {
        BigInt wantshowcoin = ConfigManager.GetCurLandBuildCoin();
        if (wantshowcoin != new BigInt(0))
        {
            LbBuildMoney.text = ConfigManager.ChangeUnit(wantshowcoin);
        }
        else
        {
            LbBuildMoney.text = "0";
        }
        SetRedsActive();
        // On land 1 the travel badge lights when no land with MainLandId 2 exists yet and land 1's
        // BuildCoin exceeds the number stored in language entry 227. Land 2 does the same against
        // MainLandId 3 and entry 228. This method only turns the badge on.
        if (ConfigManager.CurUseConfig.CurLandIndex == 1)
        {
            bool iscontainland2 = false;
            foreach (var item in ConfigManager.CurUseConfig.LandList)
            {
                if (item.Value.land.MainLandId == 2)
                {
                    iscontainland2 = true;
                    break;
                }
            }
            if (!iscontainland2 && new BigInt(ConfigManager.CurUseConfig.LandCoinList[1].Landmoney.BuildCoin) > new BigInt(ConfigManager.ClinetLanguageConfig[227].describe))
            {
                redTravel.SetActive(true);
            }
        }
        else if (ConfigManager.CurUseConfig.CurLandIndex == 2)
        {
            bool iscontainland3 = false;
            foreach (var item in ConfigManager.CurUseConfig.LandList)
            {
                if (item.Value.land.MainLandId == 3)
                {
                    iscontainland3 = true;
                    break;
                }
            }
            if (!iscontainland3 && new BigInt(ConfigManager.CurUseConfig.LandCoinList[2].Landmoney.BuildCoin) > new BigInt(ConfigManager.ClinetLanguageConfig[228].describe))
            {
                redTravel.SetActive(true);
            }
        }
        // all is the angel coins held plus those earned on this land, and need_nub is the held
        // count plus 1. With AngelcoinNub 1 and AngelCoin 21, all is 22 and need_nub is 2, a ratio
        // of 11, above 10, so the tip animation starts. A ratio of 10 or less hides the tip and
        // lets its loop end.
        BigInt all = new BigInt();
        BigInt need_nub = new BigInt();
        all = new BigInt(ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.AngelcoinNub)
            + new BigInt(ConfigManager.CurUseConfig.LandCoinList[ConfigManager.CurUseConfig.CurLandIndex].Landmoney.AngelCoin);
        need_nub = new BigInt(ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.AngelcoinNub) + 1;
        if (all / need_nub > new BigInt(10))
        {
            // PlayAngelRootAni sets CanPlayAngelMv before its first yield, and StartCoroutine runs
            // a coroutine up to that yield at once. Later coin updates therefore see the flag and
            // do not start another copy.
            if (!CanPlayAngelMv)
            {
                GameIe.Self.StartCoroutine(PlayAngelRootAni());
            }
        }
        else
        {
            CanPlayAngelMv = false;
            AngelRoot.SetActive(false);
        }
    }

    /// <summary>
    /// Each pass resets the scale to zero and grows it to one over 0.5 s with OutBack. Meanwhile it
    /// rocks 5 degrees either way (355 is -5) eight times at 0.1 s, then waits 5 s, about 5.8 s a
    /// pass. The flag is checked only at the top, so clearing it ends the loop after the current
    /// pass.
    /// </summary>
    private IEnumerator PlayAngelRootAni()
    {
        CanPlayAngelMv = true;
        AngelRoot.SetActive(true);
        while (CanPlayAngelMv)
        {
            AngelRoot.transform.localScale = Vector3.zero;
            AngelRoot.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
            AngelRoot.transform.DOLocalRotate(new Vector3(0, 0, 5), 0.1f, RotateMode.Fast).SetEase(Ease.OutBack);
            yield return new WaitForSeconds(0.1f);
            AngelRoot.transform.DOLocalRotate(new Vector3(0, 0, 355), 0.1f, RotateMode.Fast).SetEase(Ease.OutBack);
            yield return new WaitForSeconds(0.1f);
            AngelRoot.transform.DOLocalRotate(new Vector3(0, 0, 5), 0.1f, RotateMode.Fast).SetEase(Ease.OutBack);
            yield return new WaitForSeconds(0.1f);
            AngelRoot.transform.DOLocalRotate(new Vector3(0, 0, 355), 0.1f, RotateMode.Fast).SetEase(Ease.OutBack);
            yield return new WaitForSeconds(0.1f);
            AngelRoot.transform.DOLocalRotate(new Vector3(0, 0, 5), 0.1f, RotateMode.Fast).SetEase(Ease.OutBack);
            yield return new WaitForSeconds(0.1f);
            AngelRoot.transform.DOLocalRotate(new Vector3(0, 0, 355), 0.1f, RotateMode.Fast).SetEase(Ease.OutBack);
            yield return new WaitForSeconds(0.1f);
            AngelRoot.transform.DOLocalRotate(new Vector3(0, 0, 5), 0.1f, RotateMode.Fast).SetEase(Ease.OutBack);
            yield return new WaitForSeconds(0.1f);
            AngelRoot.transform.DOLocalRotate(new Vector3(0, 0, 355), 0.1f, RotateMode.Fast).SetEase(Ease.OutBack);
            yield return new WaitForSeconds(0.1f);
            AngelRoot.transform.localRotation = new Quaternion(0, 0, 0, 0);
            yield return new WaitForSeconds(5);
        }
    }

    /// <summary>
    /// Public coroutine. While PlayerPrefs hasselldimland stays 1 it repeats the same grow-and-rock
    /// pass as PlayAngelRootAni, and if the key is not 1 at the start it only hides the badge.
    /// isplaynewland is set once and not cleared here.
    /// </summary>
    public IEnumerator PlayNewLandRootAni()
    {
        if (PlayerPrefs.GetInt("hasselldimland") == 1)
        {
            isplaynewland = true;
            NewLandRoot.SetActive(true);
            // The key is read again each pass, about every 5.8 s. Clearing it stops the loop after
            // the current pass and leaves NewLandRoot as it was.
            while (PlayerPrefs.GetInt("hasselldimland") == 1)
            {
                NewLandRoot.transform.localScale = Vector3.zero;
                NewLandRoot.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.OutBack);
                NewLandRoot.transform.DOLocalRotate(new Vector3(0, 0, 5), 0.1f, RotateMode.Fast).SetEase(Ease.OutBack);
                yield return new WaitForSeconds(0.1f);
                NewLandRoot.transform.DOLocalRotate(new Vector3(0, 0, 355), 0.1f, RotateMode.Fast).SetEase(Ease.OutBack);
                yield return new WaitForSeconds(0.1f);
                NewLandRoot.transform.DOLocalRotate(new Vector3(0, 0, 5), 0.1f, RotateMode.Fast).SetEase(Ease.OutBack);
                yield return new WaitForSeconds(0.1f);
                NewLandRoot.transform.DOLocalRotate(new Vector3(0, 0, 355), 0.1f, RotateMode.Fast).SetEase(Ease.OutBack);
                yield return new WaitForSeconds(0.1f);
                NewLandRoot.transform.DOLocalRotate(new Vector3(0, 0, 5), 0.1f, RotateMode.Fast).SetEase(Ease.OutBack);
                yield return new WaitForSeconds(0.1f);
                NewLandRoot.transform.DOLocalRotate(new Vector3(0, 0, 355), 0.1f, RotateMode.Fast).SetEase(Ease.OutBack);
                yield return new WaitForSeconds(0.1f);
                NewLandRoot.transform.DOLocalRotate(new Vector3(0, 0, 5), 0.1f, RotateMode.Fast).SetEase(Ease.OutBack);
                yield return new WaitForSeconds(0.1f);
                NewLandRoot.transform.DOLocalRotate(new Vector3(0, 0, 355), 0.1f, RotateMode.Fast).SetEase(Ease.OutBack);
                yield return new WaitForSeconds(0.1f);
                NewLandRoot.transform.localRotation = new Quaternion(0, 0, 0, 0);
                yield return new WaitForSeconds(5);
            }
        }
        else
        {
            NewLandRoot.SetActive(false);
        }
    }

    /// <summary>
    /// The calls on UiManager and UiUpgrade run before the comparisons, so any counters they change
    /// are seen here. The upgrade badge lights when either the angel or the upgrade Cur value is
    /// below its Need value. The manager badge lights when CurManagerIndex is below
    /// NeedManagerIndex: for example Cur 2 and Need 3 lights it, and ClickManager then copies 3
    /// into Cur.
    /// </summary>
    public void SetRedsActive()
    {
        UiManager.Self.GetCurCanBuyItemNub();
        UiUpgrade.Self.SetUpgradeAndAngelNub();
        if (CurAngelIndex < NeedAngelIndex || CurUpGradeIndex < NeedUpGradeIndex)
        {
            redUpgrade.SetActive(true);
        }
        else
        {
            redUpgrade.SetActive(false);
        }
        if (CurManagerIndex < NeedManagerIndex)
        {
            redManager.SetActive(true);
        }
        else
        {
            redManager.SetActive(false);
        }
    }

    /// <summary>
    /// GameManager.UpdateAngel lands here and only recomputes the badges.
    /// </summary>
    public void UpdateAngle()
    {
        this.SetRedsActive();
    }

    /// <summary>
    /// Refreshes every counter and button each time the panel opens. Init runs before the Update*
    /// calls, so the red badges and counters that SetRedsActive sets are kept.
    /// </summary>
    public void SetShow()
    {
        // Hides the angel tip and the table button first; later steps show them again only when
        // their conditions hold.
        AngelRoot.SetActive(false);
        Bt_Table.SetActive(false);
        if (!isplaynewland)
        {
            NewLandRoot.SetActive(false);
        }
        else
        {
            // The badge's loop is still running while the sale is offered: it is not started again.
            NewLandRoot.SetActive(PlayerPrefs.GetInt("hasselldimland") == 1);
        }
        this.Init();
        this.UpdateDimas();
        this.UpdateBuildCoin();
        this.UpdateGold();
        this.UpdateAngle();
        this.UpdateEarns(0);
        this.Show();
        // SetAdvSpeedBt slides the speed button in only when ConfigManager.CheckOpenAdvSpeed
        // allows it, and hides it otherwise.
        SetAdvSpeedBt();
        UpBuildIcoinSp.text = "$";
        this.rananiroot.Hide();
        parcaidai.gameObject.SetActive(false);
        SetLbVal();
        LbAngelTip.text = ConfigManager.ClinetLanguageConfig[222].describe;
        Bt_NewLandLb.gameObject.SetActive(false);
        // The coin box shows only once a CoinGuide key exists.
        if (PlayerPrefs.HasKey("CoinGuide"))
        {
            Self.moveroot[2].gameObject.SetActive(true);
        }
        else
        {
            Self.moveroot[2].gameObject.SetActive(false);
        }
        // The new-land button needs the canshownewland key and never shows on land 4 itself. The
        // grid is repositioned after each visibility change.
        if (PlayerPrefs.HasKey("canshownewland") && ConfigManager.CurUseConfig.CurLandIndex != 4)
        {
            Bt_NewLand.SetActive(true);
            this.UiLeftTable.Reposition();
        }
        else
        {
            Bt_NewLand.SetActive(false);
            this.UiLeftTable.Reposition();
        }
        // Land 4 replaces the task button with a fixed sprite and shows the return button and land
        // icon. Other lands run SetRule and hide those two.
        if (ConfigManager.CurUseConfig.CurLandIndex != 4)
        {
            SetRule();
            DimLandIcon.SetActive(false);
            Bt_Return.SetActive(false);
        }
        else
        {
            Bt_Rule.spriteName = "zuanshijiangbei1";
            Bt_Rule.gameObject.SetActive(true);
            RuleRedDot.SetActive(false);
            Bt_Rule.MakePixelPerfect();
            Bt_Return.SetActive(true);
            DimLandIcon.SetActive(true);
            this.UiLeftTable.Reposition();
        }
        this.UiLeftTable.Reposition();
        // On land 1 the ad button appears only once BuildId 5 is built; on other lands it slides
        // in on every open. The loop has no break, so it scans the whole list.
        if (ConfigManager.CurUseConfig.CurLandIndex == 1)
        {
            bool findb = false;
            for (int i = 0; i < ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list.Count; i++)
            {
                if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[i].BuildId == 5)
                {
                    findb = true;
                }
            }
            if (findb)
            {
                ShowBtAdvAni();
            }
            else
            {
                Bt_Adv.gameObject.SetActive(false);
            }
        }
        else
        {
            ShowBtAdvAni();
        }
        // Both ad labels show the cash multiplier stored per land under addCashBufNub_ plus the
        // land index, or 2 when the key is absent. For example, addCashBufNub_3 set to 4 shows
        // "x4" on land 3.
        int multiplier = 2;
        if (PlayerPrefs.HasKey("addCashBufNub_" + ConfigManager.CurUseConfig.CurLandIndex))
        {
            multiplier = PlayerPrefs.GetInt("addCashBufNub_" + ConfigManager.CurUseConfig.CurLandIndex);
        }
        LbAdvBtNubLb1.text = "x" + multiplier;
        Self.LbAdvBtNubLb2.text = "x" + multiplier;

        // Timebag1index defaults to 2 when unset. Only 0 leaves bag 1 untouched. A value of 1 then
        // reads Timebag2index, also defaulting to 2, and hides bag 2 unless that value is 0.
        int Timebag1index = 2;
        if (PlayerPrefs.HasKey("Timebag1index"))
        {
            Timebag1index = PlayerPrefs.GetInt("Timebag1index");
        }
        Debug.Log(Timebag1index);
        if (Timebag1index == 0)
        {
            UiLeftTable.Reposition();
        }
        else
        {
            Bt_TimeBag1.SetActive(false);
        }
        if (Timebag1index == 1)
        {
            int Timebag2index = 2;
            if (PlayerPrefs.HasKey("Timebag2index"))
            {
                Timebag2index = PlayerPrefs.GetInt("Timebag2index");
            }
            if (Timebag2index != 0)
            {
                Bt_TimeBag2.SetActive(false);
            }
        }
        if (!PlayerPrefs.HasKey("Timebag3index"))
        {
            Bt_ShopBag.SetActive(false);
        }

        // With PlayTableIndex set, 2 keeps the table button hidden and any other value slides it
        // in. With no key the button stays hidden from the top of SetShow.
        if (PlayerPrefs.HasKey("PlayTableIndex"))
        {
            if (PlayerPrefs.GetInt("PlayTableIndex") == 2)
            {
                Self.Bt_Table.SetActive(false);
            }
            else
            {
                ShowBtTurnAni();
            }
        }
        // These run on every path, so all three bag buttons end hidden after SetShow whatever the
        // checks above chose. The final Reposition packs the grid for that state.
        Bt_TimeBag1.SetActive(false);
        Bt_TimeBag2.SetActive(false);
        Bt_ShopBag.SetActive(false);
        this.UiLeftTable.Reposition();
    }

    /// <summary>
    /// Resets the ad button to its idle look and slides it from x 700 to 440 over 0.5 s. The speed,
    /// table and cash buttons below follow the same pattern from x 800, 900 and 1000 over 0.7, 0.6
    /// and 1 s, so they arrive at different times.
    /// </summary>
    public void ShowBtAdvAni()
    {
        Bt_Adv.gameObject.SetActive(true);
        adcsp1.gameObject.SetActive(true);
        adcsp2.gameObject.SetActive(false);
        this.Bt_Adv.spriteName = "icon_tv_floor";
        Bt_Adv.transform.localPosition = new Vector3(700, Bt_Adv.transform.localPosition.y, 0);
        Bt_Adv.transform.DOLocalMoveX(440f, 0.5f);
    }
    public void ShowBtAdvSpeedAni()
    {
        Bt_Advspeed.gameObject.SetActive(true);
        Advspeedsp1.gameObject.SetActive(true);
        Advspeedsp2.gameObject.SetActive(false);
        this.Bt_Advspeed.spriteName = "icon_speed_floor";
        Bt_Advspeed.transform.localPosition = new Vector3(800, Bt_Advspeed.transform.localPosition.y, 0);
        Bt_Advspeed.transform.DOLocalMoveX(440f, 0.7f);
    }

    public void ShowBtTurnAni()
    {
        Bt_Table.SetActive(true);
        Bt_Table.transform.localPosition = new Vector3(900, Bt_Table.transform.localPosition.y, 0);
        Bt_Table.transform.DOLocalMoveX(440f, 0.6f);
    }

    public void ShowBtCashAni()
    {
        Bt_Cash.SetActive(true);
        Bt_Cash.transform.localPosition = new Vector3(1000, Bt_Table.transform.localPosition.y, 0);
        Bt_Cash.transform.DOLocalMoveX(440f, 1f);
    }

    public void SetAdvSpeedBt()
    {
        if (ConfigManager.CheckOpenAdvSpeed())
        {
            ShowBtAdvSpeedAni();
            return;
        }
        Bt_Advspeed.gameObject.SetActive(false);
    }

    /// <summary>
    /// Flying prize sprite. SetAniShow starts a flight if its guards allow, Ani moves the sprite
    /// across the screen and plays its frames, and ClickGetMoney grants or offers a prize.
    /// isplaying blocks a new flight until Ani finishes, and canclick allows one tap per flight.
    /// </summary>
    public class RanAniRoot : ItemBase
    {
        public UISprite SpAni;
        private Sequence seq;
        private bool isplaying;
        private bool canclick = true;

        public RanAniRoot(Transform ts)
        {
            this.InitTrans(ts);
            this.SpAni = ts.Find("AniSp").GetComponent<UISprite>();
            UIEventListener.Get(SpAni.gameObject).onClick += this.ClickGetMoney;
        }

        /// <summary>
        /// Ignores any tap after the first in a flight, and any tap while UiCoinParAni is still
        /// playing. Each accepted tap raises PlayerPrefs flypoint, which SetAniShow uses as a cap.
        /// </summary>
        private void ClickGetMoney(GameObject go)
        {
            if (!canclick)
            {
                return;
            }
            if (UiCoinParAni.Self.isplaying)
            {
                return;
            }
            AdMgr.Instance.ShowInterAd(10);
            this.canclick = false;

            int flypointnub = PlayerPrefs.GetInt("flypoint");
            flypointnub++;
            PlayerPrefs.SetInt("flypoint", flypointnub);
            GA_Ctrl.GA_EVENT("UIfly_TV_num", true);
            GA_Ctrl.GA_EVENT("UiRolePanel", "MainFly", true);
            System.Random rd = new System.Random();
            // rd.Next(0, 12) gives 0 to 11 in four equal bands of three. 0 to 2 gives coins using
            // 300, 3 to 5 coins using 600, 6 to 8 two diamonds and 9 to 11 three diamonds, so each
            // outcome has 1/4 odds.
            int indexnub = rd.Next(0, 12);
            int flynub = 0;
            int ckindex = 0;
            if (indexnub < 3)
            {
                ckindex = 1;
                flynub = 300;
            }
            else if (indexnub < 6)
            {
                ckindex = 1;
                flynub = 600;
            }
            else if (indexnub < 9)
            {
                ckindex = 2;
                flynub = 2;
            }
            else if (indexnub < 12)
            {
                ckindex = 2;
                flynub = 3;
            }
            bool isvideoad = false;
            // The same generator draws again, so the choice does not follow the prize drawn above.
            // rd.Next(95, 101) gives 95 to 100, so the video path is taken with 5/6 odds and the
            // direct grant with 1/6.
            if (rd.Next(95, 101) < 100)
            {
                isvideoad = true;
            }
            else
            {
                isvideoad = false;
            }
            // Coins are valued with GetOfflineEarningsMath(flynub, false), the same call
            // UpdateEarns makes with 1. The video path hands the amount to UiFlyChoose. The direct
            // path shows tip 63, flies particles to the money box at moveroot[0], adds the coins
            // and hides the sprite.
            if (ckindex == 1)
            {
                BigInt getcoin = ConfigManager.GetOfflineEarningsMath(flynub, false);
                if (isvideoad)
                {
                    UiFlyChoose.Self.SetShow(getcoin, 2, 1);
                }
                else
                {
                    string tip = string.Format(ConfigManager.ClinetLanguageConfig[63].describe, getcoin.GetUnitText());
                    UiTip.Self.SetShow(tip);
                    UiCoinParAni.Self.SetShow(UiRolePanel.Self.rananiroot.SpAni.transform.position, UiRolePanel.Self.moveroot[0].position, getcoin, 1);
                    ConfigManager.UpdateCurLandBuildCoin(getcoin, true);
                    SpAni.gameObject.SetActive(false);
                }
            }
            else
            {
                // Diamonds go to UiFlyChoose with a null amount and the count. Alternatively they
                // are granted directly: tip 33, hide the sprite, UpdateDiamond, then particles to
                // the diamond box at moveroot[3].
                if (isvideoad)
                {
                    UiFlyChoose.Self.SetShow(null, flynub, 2);
                }
                else
                {
                    string tip = string.Format(ConfigManager.ClinetLanguageConfig[33].describe, flynub);
                    UiTip.Self.SetShow(tip);
                    SpAni.gameObject.SetActive(false);
                    ConfigManager.UpdateDiamond(flynub, true);
                    UiCoinParAni.Self.SetShow(UiRolePanel.Self.rananiroot.SpAni.transform.position, UiRolePanel.Self.moveroot[3].position, new BigInt(flynub), 2);
                }
            }
            // Pausing the sequence freezes the flight where it was tapped. On the video path the
            // sprite stays visible at that spot.
            seq.Pause();
        }

        /// <summary>
        /// Called from the panel constructor. It clears isplaying so SetAniShow can start a flight,
        /// and hides the root.
        /// </summary>
        public void Init()
        {
            this.isplaying = false;
            this.Hide();
        }

        /// <summary>
        /// Starts a flight only when none is playing, a reward video is loaded and flypoint is 10
        /// or less, so flights stop once 11 taps have been counted. The flight type comes from 0 to
        /// 8 in thirds: 0 to 2 runs Ani(1), 3 to 5 Ani(2) and 6 to 8 Ani(3).
        /// </summary>
        public void SetAniShow()
        {
            if (isplaying)
            {
                return;
            }
            if (!AdMgr.Instance.IsRewardVideoAdLoaded)
            {
                return;
            }
            if (!PlayerPrefs.HasKey("flypoint"))
            {
                PlayerPrefs.SetInt("flypoint", 0);
            }
            int flypointnub = PlayerPrefs.GetInt("flypoint");
            Debug.Log("飞行物次数" + flypointnub);
            if (flypointnub > 10)
            {
                return;
            }
            this.canclick = true;
            this.isplaying = true;
            System.Random rd = new System.Random();
            int index = rd.Next(0, 9);
            if (index < 3)
            {
                GameIe.Self.StartCoroutine(this.Ani(1));
            }
            else if (index < 6)
            {
                GameIe.Self.StartCoroutine(this.Ani(2));
            }
            else
            {
                GameIe.Self.StartCoroutine(this.Ani(3));
            }
        }

        /// <summary>
        /// Shows the root and picks a vertical shift of 0 to 399 that lowers every waypoint. It
        /// then waits one frame before picking a direction and building the path.
        /// </summary>
        private IEnumerator Ani(int index)
        {
            this.Show();
            System.Random rd = new System.Random();
            int offesty = rd.Next(0, 400);
            yield return 1;
            System.Random rd2 = new System.Random();
            //0左飞，1右飞
            int left = rd2.Next(0, 2);
            // Direction 0 starts at x -900 and ends at 900; the other direction runs the mirrored
            // path from 900 to -900. The five moves start at 0, 2, 4, 6 and 8 s and last 3, 2, 2,
            // 2 and 3 s. The first move overlaps the second by a second, and the flight ends at 11
            // s.
            if (left == 0)
            {
                SpAni.gameObject.SetActive(true);
                this.SpAni.transform.localPosition = new Vector3(-900, 235, 0);
                seq = DOTween.Sequence();
                seq.Insert(0f, this.SpAni.transform.DOLocalMove(new Vector3(-248, 401f - offesty, 0f), 3f, false).SetEase(Ease.Linear));
                seq.Insert(2f, this.SpAni.transform.DOLocalMove(new Vector3(-64, 229f - offesty, 0f), 2f, false).SetEase(Ease.Linear));
                seq.Insert(4f, this.SpAni.transform.DOLocalMove(new Vector3(147, 380f - offesty, 0f), 2f, false).SetEase(Ease.Linear));
                seq.Insert(6f, this.SpAni.transform.DOLocalMove(new Vector3(335, 229f - offesty, 0f), 2f, false).SetEase(Ease.Linear));
                seq.Insert(8f, this.SpAni.transform.DOLocalMove(new Vector3(900, 385f - offesty, 0f), 3f, false).SetEase(Ease.Linear));
            }
            else
            {
                SpAni.gameObject.SetActive(true);
                this.SpAni.transform.localPosition = new Vector3(900, 235, 0);
                seq = DOTween.Sequence();
                seq.Insert(0f, this.SpAni.transform.DOLocalMove(new Vector3(335, 229f - offesty, 0f), 3f, false).SetEase(Ease.Linear));
                seq.Insert(2f, this.SpAni.transform.DOLocalMove(new Vector3(147, 380f - offesty, 0f), 2f, false).SetEase(Ease.Linear));
                seq.Insert(4f, this.SpAni.transform.DOLocalMove(new Vector3(-64, 229f - offesty, 0f), 2f, false).SetEase(Ease.Linear));
                seq.Insert(6f, this.SpAni.transform.DOLocalMove(new Vector3(-248, 385f - offesty, 0f), 2f, false).SetEase(Ease.Linear));
                seq.Insert(8f, this.SpAni.transform.DOLocalMove(new Vector3(-900, 229f - offesty, 0f), 3f, false).SetEase(Ease.Linear));
            }
            UIAtlas atlas = null;
            seq.AppendCallback(delegate ()
            {
            });
            // The atlas path repeats the configured atlas name as both folder and file:
            // Atlas/name/name.
            Debug.Log("Atlas/" + ConfigManager.FlyClinetConfig[index].atlas + "/" + ConfigManager.FlyClinetConfig[index].atlas);
            atlas = ToolManager.Self.LoadUiAtlas("Atlas/" + ConfigManager.FlyClinetConfig[index].atlas + "/" + ConfigManager.FlyClinetConfig[index].atlas);
            Debug.Log(ConfigManager.FlyClinetConfig[index].atlas);
            Debug.Log(ConfigManager.FlyClinetConfig[index].atlas);
            this.SpAni.atlas = atlas;
            // Plays the frames 1 to framenumber ten times at 0.1 s each, so framenumber 4 takes 4
            // s. Config ID 1 uses pic plus the frame number, and other IDs add _L or _R for the
            // direction.
            for (int j = 0; j < 10; j++)
            {
                for (int i = 1; i < ConfigManager.FlyClinetConfig[index].framenumber + 1; i++)
                {
                    if (ConfigManager.FlyClinetConfig[index].ID == 1)
                    {
                        SpAni.spriteName = ConfigManager.FlyClinetConfig[index].pic + i;
                    }
                    else
                    {
                        if (left == 0)
                        {
                            SpAni.spriteName = ConfigManager.FlyClinetConfig[index].pic + i + "_L";
                        }
                        else
                        {
                            SpAni.spriteName = ConfigManager.FlyClinetConfig[index].pic + i + "_R";
                        }
                    }
                    yield return new WaitForSeconds(0.1f);
                }
            }
            // isplaying stays true for 15 s after the frames end, even after a tap. The next
            // flight can therefore start no sooner than the frame time plus 15 s after this one
            // began.
            yield return new WaitForSeconds(15);
            this.isplaying = false;
        }
    }
}
