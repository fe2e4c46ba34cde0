/*
 * Runs the game's step-by-step tutorial guides on one lazily created overlay: a first-game guide
 * (SetShow) and angel, upgrade, travel, cash, coin, new-land and shop guides. Each call to a
 * guide's method runs one step, chosen by the bigcase and smallcase counters that all guides
 * share. A step shows a tip through a PeoPleTip, turns on one Root container, moves a bobbing
 * finger next to the control to press, and often passes 200 to a Set…Panel method of another
 * panel, paired with a Delete… call in a later step. Click handlers on the overlay's buttons take
 * the next step by calling the same method again. Progress goes into one PlayerPrefs key per
 * guide, each method returns at once when its key is past a finish value, and Bt_Next writes that
 * finish value for the guide curtype names.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using NativeConnect;
using UnityEngine;

/// <summary>
/// 显示提示
/// </summary>
public class UiGuide : ItemBase
{
    /// <summary>
    /// Resource path handed to ToolManager.Self.LoadUi by Self the first time the panel is needed.
    /// </summary>
    public static string UiName = "UiManager/UiGuide";

    /// <summary>
    /// Single instance, created on the first read of Self and then kept.
    /// </summary>
    private static UiGuide self;
    /// <summary>
    /// Step containers Root0 to Root10, found by name in the constructor, so index n is Root{n}.
    /// The first-game guide uses 0 to 3, then 4 is angel, 5 upgrade, 6 cash, 7 coin, 8 travel, 9
    /// new land and 10 shop; Hide turns all of them off.
    /// </summary>
    private GameObject[] Root = new GameObject[11];
    /// <summary>
    /// Speech-bubble tips; each guide writes its text through PeoPleTip.SetShow, and Hide hides all
    /// three.
    /// </summary>
    private PeoPleTip PeoTip1;
    private PeoPleTip PeoTip2;
    private PeoPleTip PeoTip3;
    /// <summary>
    /// Finger sprite that bobs vertically in its parent's local space; guides move anifather, its
    /// parent, so the placement and the endless tween do not overwrite each other.
    /// </summary>
    private Transform SpFinger;
    private GameObject Bt_Buy;
    private GameObject Bt_Next;
    private GameObject Bt_Ok;
    private GameObject Bt_UpgradeOk;
    private GameObject Bt_ShopOk;
    /// <summary>
    /// Step counters shared by every guide: bigcase is the stage and smallcase a sub-step; the cash
    /// and angel guides use smallcase alone. Hide sets both back to 0, so a guide starts again from
    /// stage 0 after closing, except where the coin and new-land guides rebuild bigcase from
    /// PlayerPrefs.
    /// </summary>
    private int bigcase;
    private int smallcase;
    private Transform anifather;
    private GameObject CashOk;
    /// <summary>
    /// Second finger, bobbing sideways; it is always placed 0.3 world units left of its target,
    /// while SpFinger is placed above its target.
    /// </summary>
    private Transform SpFinger2;
    private Transform anifather2;
    private GameObject Bt_CoinNextOk;
    private GameObject Bt_TravelBt;
    private GameObject Bt_NewLandNextBt;
    /// <summary>
    /// Set by ClickBuy; when true, the end of the first-game guide, through stage 6 or Bt_Next,
    /// writes the ManagerPar_ and BuildAuto_1 prefs.
    /// </summary>
    private bool cansetauto;
    private UILabel LbTip3;
    /// <summary>
    /// Labels filled by Show: index 0 is the Bt_Buy label, 1 to 6 are the Bt_Ok labels of Root4 to
    /// Root9, and 7 is the Bt_Next label.
    /// </summary>
    private List<UILabel> LbList = new List<UILabel>();
    /// <summary>
    /// True while SetBtShow is waiting, so repeated stage 4 calls of SetShow do not start a second
    /// wait.
    /// </summary>
    private bool isplay;
    Sequence seq = DOTween.Sequence();

    /// <summary>
    /// Guide now on screen: 1 first game, 2 angel, 3 upgrade, 4 travel, 7 cash, 8 coin, 10 new
    /// land, 11 shop. ClickNext reads it to decide which guide to finish.
    /// </summary>
    public int curtype;

    UiGuide()
    {
    }

    /// <summary>
    /// Binds every child by path; a child missing from the loaded prefab makes Find return null and
    /// the constructor throw. It wires the click handlers, starts two endless yoyo tweens (SpFinger
    /// 0.5 s to local y -50 and back, SpFinger2 to local x 50 and back), and scales the panel by
    /// GameManager's coefficients.
    /// </summary>
    public UiGuide(Transform transform)
    {
        InitTrans(transform);
        Root[0] = transform.Find("Root0").gameObject;
        Root[1] = transform.Find("Root1").gameObject;
        Root[2] = transform.Find("Root2").gameObject;
        Root[3] = transform.Find("Root3").gameObject;
        Root[4] = transform.Find("Root4").gameObject;
        Root[5] = transform.Find("Root5").gameObject;
        Root[6] = transform.Find("Root6").gameObject;
        Root[7] = transform.Find("Root7").gameObject;
        Root[8] = transform.Find("Root8").gameObject;
        Root[9] = transform.Find("Root9").gameObject;
        Root[10] = transform.Find("Root10").gameObject;
        Bt_NewLandNextBt = transform.Find("Root9/Bt_Ok").gameObject;
        UIEventListener.Get(Bt_NewLandNextBt).onClick += ClickNewLandNext;
        Bt_TravelBt = transform.Find("Root8/Bt_Ok").gameObject;
        Bt_CoinNextOk = transform.Find("Root7/Bt_Ok").gameObject;
        Bt_Ok = transform.Find("Root4/Bt_Ok").gameObject;
        PeoTip1 = new PeoPleTip(transform.Find("TipOne"));
        PeoTip2 = new PeoPleTip(transform.Find("TipTwo"));
        PeoTip3 = new PeoPleTip(transform.Find("TipThree"));
        CashOk = transform.Find("Root6/Bt_Ok").gameObject;
        LbTip3 = transform.Find("Root2/Bg/Label").GetComponent<UILabel>();
        Bt_UpgradeOk = transform.Find("Root5/Bt_Ok").gameObject;
        UIEventListener.Get(Bt_UpgradeOk).onClick += ClickUpgradeOk;
        Bt_ShopOk = transform.Find("Root10/Bt_Ok").gameObject;
        UIEventListener.Get(Bt_ShopOk).onClick += ClickShopOk;
        for (int i = 0; i < Root.Length; i++)
        {
            Root[i].SetActive(false);
        }


        SpFinger = transform.Find("finger/sp");
        anifather = SpFinger.parent;
        SpFinger2 = transform.Find("finger2/sp");
        anifather2 = SpFinger2.parent;
        SpFinger.transform.DOLocalMoveY(-50f, 0.5f).SetLoops(-1, LoopType.Yoyo);
        SpFinger2.transform.DOLocalMoveX(50f, 0.5f).SetLoops(-1, LoopType.Yoyo);
        anifather2.gameObject.SetActive(false);
        PeoTip1.Hide();
        PeoTip2.Hide();
        PeoTip3.Hide();
        Bt_Next = transform.Find("Anchor/Bt_Next").gameObject;
        Bt_Buy = transform.Find("Root2/PoePle/Bt_Buy").gameObject;
        if (GameManager.Self.isFullScreen)
        {
            Bt_Next.transform.localPosition = new Vector3(-365, -307, 0);
        }

        // The add order fixes the indexes that Show writes to, so the two must change together.
        LbList.Add(transform.Find("Root2/PoePle/Bt_Buy/Label").GetComponent<UILabel>());
        LbList.Add(transform.Find("Root4/Bt_Ok/Label").GetComponent<UILabel>());
        LbList.Add(transform.Find("Root5/Bt_Ok/Label").GetComponent<UILabel>());
        LbList.Add(transform.Find("Root6/Bt_Ok/Label").GetComponent<UILabel>());
        LbList.Add(transform.Find("Root7/Bt_Ok/Label").GetComponent<UILabel>());
        LbList.Add(transform.Find("Root8/Bt_Ok/Label").GetComponent<UILabel>());
        LbList.Add(transform.Find("Root9/Bt_Ok/Label").GetComponent<UILabel>());
        LbList.Add(transform.Find("Anchor/Bt_Next/Label").GetComponent<UILabel>());

        UIEventListener.Get(Bt_CoinNextOk).onClick += ClickCoinNext;
        UIEventListener.Get(Bt_Ok).onClick += ClickOk;
        UIEventListener.Get(Bt_Next).onClick += ClickNext;
        UIEventListener.Get(Bt_Buy).onClick += ClickBuy;
        UIEventListener.Get(CashOk).onClick += ClickCashOk;
        Father.transform.localScale = new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient,
            GameManager.Self.ZBigCoefficient);
        UIEventListener.Get(Bt_TravelBt).onClick += ClickTravelClick;
        // The panel starts closed with both counters at 0; this Hide also plays the panelclose
        // sound and sets GameManager.Self.candrag to true.
        Hide();
    }

    [HideInInspector]
    public static UiGuide Self
    {
        get
        {
            // Created on first use; the constructor loads the prefab through ToolManager and
            // builds the panel, so the first read of Self carries that cost.
            if (self == null)
            {
                self = new UiGuide(ToolManager.Self.LoadUi(UiName).transform);
            }

            return self;
        }
    }

    /// <summary>
    /// Root10's button advances the shop guide; stages 0 and 2 show it with the finger beside it,
    /// and stage 1 hides it.
    /// </summary>
    private void ClickShopOk(GameObject go)
    {
        SetShopGuide();
    }

    /// <summary>
    /// Advances the new-land guide; this button is hidden at stage 0 and shown at stage 2, so its
    /// clicks run stages 3 and 4.
    /// </summary>
    private void ClickNewLandNext(GameObject go)
    {
        SetNewLandGuide();
    }

    /// <summary>
    /// Advances the travel guide; Root8's button is shown at stage 2, so a click runs stage 3,
    /// which saves 4 and closes.
    /// </summary>
    private void ClickTravelClick(GameObject go)
    {
        SetTravelGuide();
    }

    /// <summary>
    /// The button is hidden after the step runs, so it stays off until coin stage 4 shows it again.
    /// Clicks run stage 1 after stage 0 and stage 5 after stage 4.
    /// </summary>
    private void ClickCoinNext(GameObject go)
    {
        Debug.Log("clicknext" + bigcase);
        SetCoinGuide();
        go.SetActive(false);
    }

    /// <summary>
    /// Finishes the cash guide: 3 is above the limit of 2 that SetCashGuide checks, so that guide
    /// will not run again.
    /// </summary>
    private void ClickCashOk(GameObject go)
    {
        PlayerPrefs.SetInt("CashGuide", 3);
        Root[6].SetActive(false);
        Hide();
    }

    /// <summary>
    /// Finishes the upgrade guide: 5 is above the limit of 4 that SetUpGradeGuide checks. Upgrade
    /// stage 2 shows this button and never advances bigcase itself.
    /// </summary>
    private void ClickUpgradeOk(GameObject go)
    {
        PlayerPrefs.SetInt("UpGradeGuide", 5);
        Bt_UpgradeOk.SetActive(false);
        Hide();
    }

    /// <summary>
    /// The button is visible only after angel step 1, so a click runs step 2, which writes
    /// GuideIndex 1 and closes the panel; Bt_Ok is then hidden again.
    /// </summary>
    private void ClickOk(GameObject go)
    {
        SetAngelGuide();
        Bt_Ok.SetActive(false);
    }

    /// <summary>
    /// Skip button: writes the finish value of the guide named by curtype, removes the panels that
    /// guide raised, and closes. Each value written is past that guide's early-return limit, for
    /// example TravelGuide 4 &gt; 3 and CoinGuide 5 &gt; 4. A curtype with no branch here only
    /// closes the panel.
    /// </summary>
    private void ClickNext(GameObject go)
    {
        if (curtype == 1)
        {
            UiFollowPanel.Self.FollowList[1].unlock.DeleteBtPanel();
            UiFollowPanel.Self.FollowList[0].upgrade.DeleteUpGradePanel();
            // Saving 0 blocks SetShow, which returns on any GuideIndex key, and is the value
            // SetAngelGuide waits for.
            PlayerPrefs.SetInt("GuideIndex", 0);
            if (cansetauto)
            {
                PlayerPrefs.SetString("ManagerPar_" + ConfigManager.CurUseConfig.CurLandIndex, "-1#" + 1);
                PlayerPrefs.SetInt("BuildAuto_" + 1, 0);
            }

            PeoTip1.Hide();
            PeoTip2.Hide();
            anifather.gameObject.SetActive(false);
            smallcase = 0;
            bigcase = 0;
        }
        else if (curtype == 2)
        {
            UiReincarnation.Self.DeleteBtPanel();
            // 1 blocks SetAngelGuide, which runs only while GuideIndex is 0.
            PlayerPrefs.SetInt("GuideIndex", 1);
            UiRolePanel.Self.DeleteBtPanel();

            smallcase = 0;
        }
        else if (curtype == 4)
        {
            PlayerPrefs.SetInt("TravelGuide", 4);
            UiRolePanel.Self.DeleteBt_travel();
            UiTravel.Self.DeleteBt_Go();
            UiTravel.Self.DeleteLandOneBt();
        }
        else if (curtype == 7)
        {
            PlayerPrefs.SetInt("CashGuide", 3);
            UiRolePanel.Self.DeleteBt_AdvPanel();
        }
        else if (curtype == 3)
        {
            PlayerPrefs.SetInt("UpGradeGuide", 5);
            UiRolePanel.Self.DeleteUpGradePanel();
            UiUpgrade.Self.DeleteOneBuyPanel();
        }
        else if (curtype == 8)
        {
            PlayerPrefs.SetInt("CoinGuide", 5);
            UiRolePanel.Self.DeleteCoinPanel();
            UiGoldInfo.Self.DeleteBt_GoToGold();
            UiGoldInfo.Self.DeleteBt_Go();
            UiRolePanel.Self.moveroot[2].gameObject.SetActive(true);
        }
        else if (curtype == 10)
        {
            PlayerPrefs.SetInt("NewLandGuide", 5);
            UiRolePanel.Self.DeleteBtNewLandPanel();
            UiRolePanel.Self.DeleteBt_RulePanel();
        }
        else if (curtype == 11)
        {
            // Puts the shop button back at local y 74, the low point of ShopAni's bob, and puts
            // PeoTip1 back at the origin after shop stage 2 moved it to y -233.
            UiRolePanel.Self.Bt_Shop.transform.localPosition = new Vector3(470f, 74, 0);
            PlayerPrefs.SetInt("ShopMvGuide", 3);
            UiRolePanel.Self.DeleteBt_ShopPanel();
            UiShop.Self.DeletePayUiListPanell();
            PeoTip1.Father.transform.localPosition = new Vector3(0, 0, 0);
        }

        // Hide also resets bigcase to 0, which ends ShopAni's loop at its next check.
        Hide();
    }

    /// <summary>
    /// Buy button of Root2, shown by first-game stage 3. It sets cansetauto, updates build and
    /// earnings state through ConfigManager and GameManager, and calls SetShow, which with bigcase
    /// 4 runs the upgrade stage. CurManagerIndex is decremented before SetShow and set to
    /// NeedManagerIndex after it returns.
    /// </summary>
    private void ClickBuy(GameObject go)
    {
        Root[2].SetActive(false);
        cansetauto = true;
        ConfigManager.UpdateBuildAuto(1, true, 0);
        GameManager.Self.UpdateEarns(-1);
        GameManager.Self.UpdateEarns(1);
        UiFollowPanel.Self.SetItenManager(1);
        SoundHelper.Self.PlaySound("managerbuy_1");
        UiRolePanel.Self.CurManagerIndex--;
        SetShow();

        UiRolePanel.Self.CurManagerIndex = UiRolePanel.Self.NeedManagerIndex;
    }

    /// <summary>
    /// Shop guide, one stage per call. Stage 0 points at Root10's button, stage 1 raises the shop
    /// button and bobs it with ShopAni, stage 2 raises UiShop's pay list and points at Root10's
    /// button again, and stage 3 saves 3 and closes. Only the in-memory bigcase chooses the stage,
    /// so after a restart a guide saved at 0 to 2 begins again at stage 0.
    /// </summary>
    public void SetShopGuide()
    {
        if (PlayerPrefs.HasKey("ShopMvGuide") && PlayerPrefs.GetInt("ShopMvGuide") > 2)
        {
            return;
        }
        Show();
        curtype = 11;
        Root[10].SetActive(true);
        if (bigcase == 0)
        {
            // Saved values 0 to 2 record progress but still pass the > 2 check above; only 3
            // finishes the guide.
            PlayerPrefs.SetInt("ShopMvGuide", 0);
            bigcase++;
            PeoTip1.SetShow(ConfigManager.ClinetLanguageConfig[204].describe);
            Bt_ShopOk.SetActive(true);
            Bt_ShopOk.transform.localPosition = new Vector3(-197, -259, 0);
            anifather2.gameObject.SetActive(true);
            SpFinger2.gameObject.SetActive(true);
            // Places finger2 0.3 world units left of the button, level with it.
            anifather2.position = new Vector3(Bt_ShopOk.transform.position.x - 0.3f, Bt_ShopOk.transform.position.y,
                Bt_ShopOk.transform.position.z);
        }
        else if (bigcase == 1)
        {
            PlayerPrefs.SetInt("ShopMvGuide", 1);
            bigcase++;
            Bt_ShopOk.SetActive(false);
            UiRolePanel.Self.SetBtShopPanel(200);
            PeoTip1.SetShow(ConfigManager.ClinetLanguageConfig[205].describe);
            anifather2.gameObject.SetActive(false);
            SpFinger2.gameObject.SetActive(false);
            anifather.gameObject.SetActive(true);
            SpFinger.gameObject.SetActive(true);
            anifather.position = new Vector3(UiRolePanel.Self.Bt_Shop.transform.position.x,
                UiRolePanel.Self.Bt_Shop.transform.position.y + 0.25f,
                UiRolePanel.Self.Bt_Shop.transform.position.z);
            // Runs on GameIe's coroutine runner and keeps bobbing the shop button while bigcase
            // stays 2, the value this stage leaves.
            GameIe.Self.StartCoroutine(ShopAni());
        }
        else if (bigcase == 2)
        {
            UiRolePanel.Self.Bt_Shop.transform.localPosition = new Vector3(470f, 74, 0);
            PlayerPrefs.SetInt("ShopMvGuide", 2);
            bigcase++;
            UiRolePanel.Self.DeleteBt_ShopPanel();
            UiShop.Self.SetPayUiListPanel(200);
            // Tip 241 replaces 206 when Connect.CanShowMovie is false.
            if (!Connect.CanShowMovie)
            {
                PeoTip1.SetShow(ConfigManager.ClinetLanguageConfig[241].describe);
            }
            else
            {
                PeoTip1.SetShow(ConfigManager.ClinetLanguageConfig[206].describe);
            }
            // Moves the tip down to local y -233; stage 3 and ClickNext put it back at the origin.
            PeoTip1.Father.transform.localPosition = new Vector3(0, -233f, 0);
            anifather.gameObject.SetActive(false);
            SpFinger.gameObject.SetActive(false);
            Bt_ShopOk.SetActive(true);
            Bt_ShopOk.transform.localPosition = new Vector3(-197f, 46f, 0);
            anifather2.gameObject.SetActive(true);
            SpFinger2.gameObject.SetActive(true);
            anifather2.position = new Vector3(Bt_ShopOk.transform.position.x - 0.3f, Bt_ShopOk.transform.position.y,
                Bt_ShopOk.transform.position.z);
        }
        else if (bigcase == 3)
        {
            // Undoes stage 2's move of PeoTip1, then repeats Hide's resets inline before calling
            // base.Hide.
            PeoTip1.Father.transform.localPosition = new Vector3(0, 0, 0);
            PlayerPrefs.SetInt("ShopMvGuide", 3);
            bigcase++;
            UiShop.Self.DeletePayUiListPanell();
            smallcase = 0;
            bigcase = 0;
            for (int i = 0; i < Root.Length; i++)
            {
                Root[i].SetActive(false);
            }

            PeoTip1.Hide();
            PeoTip2.Hide();
            PeoTip3.Hide();
            anifather.gameObject.SetActive(false);
            SpFinger.gameObject.SetActive(false);
            anifather2.gameObject.SetActive(false);
            SpFinger2.gameObject.SetActive(false);
            base.Hide();
        }
    }

    /// <summary>
    /// Bobs the shop button between local y 74 and 133 twice, then waits a second, so one cycle
    /// takes 1.9 s (0.3 × 3 + 1). The while condition is checked only between cycles, so the loop
    /// ends on the cycle after stage 2, ClickNext or Hide changes bigcase.
    /// </summary>
    private IEnumerator ShopAni()
    {
        while (bigcase == 2)
        {
            UiRolePanel.Self.Bt_Shop.transform.DOLocalMoveY(133, 0.3f);
            yield return new WaitForSeconds(0.3f);
            UiRolePanel.Self.Bt_Shop.transform.DOLocalMoveY(74, 0.3f);
            yield return new WaitForSeconds(0.3f);
            UiRolePanel.Self.Bt_Shop.transform.DOLocalMoveY(133, 0.3f);
            yield return new WaitForSeconds(0.3f);
            UiRolePanel.Self.Bt_Shop.transform.DOLocalMoveY(74, 0.3f);
            yield return new WaitForSeconds(1);
        }
    }

    /// <summary>
    /// Cash guide in two steps counted by smallcase: step 0 points at UiRolePanel's Bt_Adv and
    /// raises it, step 1 removes that raise and points at Root6's button. smallcase never goes past
    /// 1, so later calls repeat step 1; the guide ends only through ClickCashOk or Bt_Next, both of
    /// which save 3.
    /// </summary>
    public void SetCashGuide()
    {
        if (PlayerPrefs.HasKey("CashGuide") && PlayerPrefs.GetInt("CashGuide") > 2)
        {
            return;
        }
        curtype = 7;
        Debug.Log("1111=" + curtype);
        Show();
        if (smallcase == 0)
        {
            anifather2.gameObject.SetActive(true);
            SpFinger2.gameObject.SetActive(true);
            anifather2.position = new Vector3(UiRolePanel.Self.Bt_Adv.transform.position.x - 0.3f,
                UiRolePanel.Self.Bt_Adv.transform.position.y, UiRolePanel.Self.Bt_Adv.transform.position.z);
            PlayerPrefs.SetInt("CashGuide", 1);
            CashOk.SetActive(false);
            Root[6].SetActive(true);
            PeoTip2.SetShow(ConfigManager.ClinetLanguageConfig[53].describe);
            UiRolePanel.Self.SetBt_AdvPanel(200);
            smallcase++;
        }
        else if (smallcase == 1)
        {
            UiRolePanel.Self.DeleteBt_AdvPanel();
            anifather2.gameObject.SetActive(true);
            SpFinger2.gameObject.SetActive(true);
            anifather2.position = new Vector3(CashOk.transform.position.x - 0.3f, CashOk.transform.position.y,
                CashOk.transform.position.z);
            PlayerPrefs.SetInt("CashGuide", 2);
            CashOk.SetActive(true);
            // Tip 239 replaces 54 when Connect.CanShowMovie is false, as in the shop guide.
            if (!Connect.CanShowMovie)
            {
                PeoTip2.SetShow(ConfigManager.ClinetLanguageConfig[239].describe);
            }
            else
            {
                PeoTip2.SetShow(ConfigManager.ClinetLanguageConfig[54].describe);
            }
        }
    }

    /// <summary>
    /// Closes whichever guide is open: both counters go to 0, every Root, tip and finger is hidden,
    /// panelclose plays and GameManager's candrag, which Show clears, is set true again. A guide
    /// called after this starts at stage 0 unless it rebuilds its stage from PlayerPrefs.
    /// </summary>
    public override void Hide()
    {
        smallcase = 0;
        bigcase = 0;
        for (int i = 0; i < Root.Length; i++)
        {
            Root[i].SetActive(false);
        }

        SoundHelper.Self.PlaySound("panelclose");
        GameManager.Self.candrag = true;
        PeoTip1.Hide();
        PeoTip2.Hide();
        PeoTip3.Hide();
        anifather.gameObject.SetActive(false);
        SpFinger.gameObject.SetActive(false);
        anifather2.gameObject.SetActive(false);
        SpFinger2.gameObject.SetActive(false);
        base.Hide();
    }

    /// <summary>
    /// Opens the overlay: plays panelopen, clears GameManager's candrag, hides UiUpAni and
    /// refreshes the button labels from ClinetLanguageConfig (189 for Bt_Buy, 190 for the six Bt_Ok
    /// labels, 186 for Bt_Next). Every guide method calls it on each step after its early-return
    /// check, so the sound and the refresh repeat each time.
    /// </summary>
    public override void Show()
    {
        SoundHelper.Self.PlaySound("panelopen");
        GameManager.Self.candrag = false;
        base.Show();
        // The skip button is shown again on each call, so a stage that hides it, such as new-land
        // stage 0, must do so after Show.
        Bt_Next.SetActive(true);
        UiUpAni.Self.Hide();
        LbList[0].text = ConfigManager.ClinetLanguageConfig[189].describe;
        LbList[1].text = ConfigManager.ClinetLanguageConfig[190].describe;
        LbList[2].text = ConfigManager.ClinetLanguageConfig[190].describe;
        LbList[3].text = ConfigManager.ClinetLanguageConfig[190].describe;
        LbList[4].text = ConfigManager.ClinetLanguageConfig[190].describe;
        LbList[5].text = ConfigManager.ClinetLanguageConfig[190].describe;
        LbList[6].text = ConfigManager.ClinetLanguageConfig[190].describe;
        LbList[7].text = ConfigManager.ClinetLanguageConfig[186].describe;
    }

    /// <summary>
    /// First-game guide; any GuideIndex key stops it. Stage 0 points at FollowList[0]'s coin (tips
    /// 12, 25, 26, 27), 1 at its upgrade button, 2 at the coin again (tips 14 to 16), 3 at Root2's
    /// buy button, 4 at the upgrade button until SetBtShow sees enough coin, 5 at FollowList[1]'s
    /// unlock button, and 6 saves GuideIndex 0 and closes. Stages 0 and 2 move on by calling
    /// SetShow again once their sub-steps run out.
    /// </summary>
    public void SetShow()
    {
        if (PlayerPrefs.HasKey("GuideIndex"))
        {
            return;
        }

        curtype = 1;
        Show();
        // The analytics event is sent on every call, recursive ones included.
        GA_Ctrl.GA_EVENT("Firstgame");
        if (bigcase == 0)
        {
            SpFinger.gameObject.SetActive(true);
            anifather.gameObject.SetActive(true);
            anifather.position = new Vector3(UiFollowPanel.Self.FollowList[0].upgrade.CoinAni.transform.position.x,
                UiFollowPanel.Self.FollowList[0].upgrade.CoinAni.transform.position.y + 0.2f,
                UiFollowPanel.Self.FollowList[0].upgrade.CoinAni.transform.position.z);

            Root[0].SetActive(true);

            // Sub-steps 0 to 3 set tips 12, 25, 26 and 27; sub-step 4 sets none and keeps the last
            // tip.
            if (smallcase == 0)
            {
                PeoTip1.SetShow(ConfigManager.ClinetLanguageConfig[12].describe);
            }
            else if (smallcase == 1)
            {
                PeoTip1.SetShow(ConfigManager.ClinetLanguageConfig[25].describe);
            }
            else if (smallcase == 2)
            {
                PeoTip1.SetShow(ConfigManager.ClinetLanguageConfig[26].describe);
            }
            else if (smallcase == 3)
            {
                PeoTip1.SetShow(ConfigManager.ClinetLanguageConfig[27].describe);
            }

            // Raises the earn panel on the first sub-step only; it stays raised until stage 1
            // calls SetEarnPanel(3).
            if (smallcase == 0)
            {
                UiFollowPanel.Self.FollowList[0].upgrade.SetEarnPanel(200);
            }

            smallcase++;
            // Trace: calls one to four leave smallcase at 1 to 4; the fifth makes it 5, so stage 1
            // runs in that same call through the recursive SetShow, and smallcase restarts at 0
            // for stage 2.
            if (smallcase == 5)
            {
                bigcase = 1;
                smallcase = 0;
                SetShow();
            }
        }
        else if (bigcase == 1)
        {
            // Swaps the values: the earn panel gets 3 and the upgrade panel 200; stage 2 swaps
            // them back.
            UiFollowPanel.Self.FollowList[0].upgrade.SetEarnPanel(3);
            UiFollowPanel.Self.FollowList[0].upgrade.SetUpGradePanel(200);
            SpFinger.gameObject.SetActive(true);
            anifather.gameObject.SetActive(true);
            anifather.position = new Vector3(
                UiFollowPanel.Self.FollowList[0].upgrade.BtUpgradeAble.transform.position.x,
                UiFollowPanel.Self.FollowList[0].upgrade.BtUpgradeAble.transform.position.y + 0.2f,
                UiFollowPanel.Self.FollowList[0].upgrade.BtUpgradeAble.transform.position.z);
            PeoTip1.SetShow(ConfigManager.ClinetLanguageConfig[13].describe);
            Root[0].SetActive(false);
            Root[1].SetActive(true);
            bigcase = 2;
        }
        else if (bigcase == 2)
        {
            SpFinger.gameObject.SetActive(true);
            anifather.gameObject.SetActive(true);
            anifather.position = new Vector3(UiFollowPanel.Self.FollowList[0].upgrade.CoinAni.transform.position.x,
                UiFollowPanel.Self.FollowList[0].upgrade.CoinAni.transform.position.y + 0.2f,
                UiFollowPanel.Self.FollowList[0].upgrade.CoinAni.transform.position.z);

            UiFollowPanel.Self.FollowList[0].upgrade.SetEarnPanel(200);
            UiFollowPanel.Self.FollowList[0].upgrade.SetUpGradePanel(3);
            if (smallcase == 0)
            {
                PeoTip1.SetShow(ConfigManager.ClinetLanguageConfig[14].describe);
            }
            else if (smallcase == 1)
            {
                PeoTip1.SetShow(ConfigManager.ClinetLanguageConfig[15].describe);
            }
            else if (smallcase == 2)
            {
                PeoTip1.SetShow(ConfigManager.ClinetLanguageConfig[16].describe);
            }

            Root[0].SetActive(true);
            Root[1].SetActive(false);
            smallcase++;
            // Three calls show tips 14, 15 and 16, leaving smallcase at 1 to 3; the fourth reaches
            // 4 and runs stage 3 in the same call.
            if (smallcase == 4)
            {
                bigcase = 3;
                smallcase = 0;
                SetShow();
            }
        }
        else if (bigcase == 3)
        {
            SpFinger.gameObject.SetActive(true);
            anifather.gameObject.SetActive(true);
            UiFollowPanel.Self.FollowList[0].upgrade.SetEarnPanel(3);
            UiFollowPanel.Self.FollowList[0].upgrade.SetUpGradePanel(3);
            // The finger sits 0.5 above Bt_Buy, higher than the 0.2 used elsewhere. With bigcase
            // now 4, the next call, such as ClickBuy's, runs stage 4.
            anifather.position = new Vector3(Bt_Buy.transform.position.x, Bt_Buy.transform.position.y + 0.5f,
                Bt_Buy.transform.position.z);
            PeoTip1.Hide();
            LbTip3.text = ConfigManager.ClinetLanguageConfig[17].describe;
            Root[0].SetActive(false);
            Root[2].SetActive(true);
            bigcase = 4;
        }
        else if (bigcase == 4)
        {
            UiFollowPanel.Self.FollowList[0].upgrade.SetUpGradePanel(200);
            SpFinger.gameObject.SetActive(true);
            anifather.gameObject.SetActive(true);
            anifather.position = new Vector3(
                UiFollowPanel.Self.FollowList[0].upgrade.BtUpgradeAble.transform.position.x,
                UiFollowPanel.Self.FollowList[0].upgrade.BtUpgradeAble.transform.position.y + 0.2f,
                UiFollowPanel.Self.FollowList[0].upgrade.BtUpgradeAble.transform.position.z);
            PeoTip1.SetShow(ConfigManager.ClinetLanguageConfig[13].describe);
            Root[1].SetActive(true);
            // isplay keeps repeated stage 4 calls from starting a second SetBtShow wait.
            if (!isplay)
            {
                GameIe.Self.StartCoroutine(SetBtShow());
            }
        }
        else if (bigcase == 5)
        {
            UiFollowPanel.Self.FollowList[0].upgrade.SetUpGradePanel(3);
            UiFollowPanel.Self.FollowList[1].unlock.SetBtPanel(200);

            SpFinger.gameObject.SetActive(true);
            anifather.gameObject.SetActive(true);
            anifather.position = new Vector3(UiFollowPanel.Self.FollowList[1].unlock.Bt_Yes.transform.position.x,
                UiFollowPanel.Self.FollowList[1].unlock.Bt_Yes.transform.position.y + 0.2f,
                UiFollowPanel.Self.FollowList[1].unlock.Bt_Yes.transform.position.z);
            PeoTip1.Hide();
            PeoTip2.SetShow(ConfigManager.ClinetLanguageConfig[19].describe);

            Root[3].SetActive(true);
            bigcase = 6;
        }
        else if (bigcase == 6)
        {
            for (int i = 0; i < Root.Length; i++)
            {
                Root[i].SetActive(false);
            }

            PeoTip1.Hide();
            PeoTip2.Hide();
            SpFinger.gameObject.SetActive(false);
            anifather.gameObject.SetActive(false);
            smallcase = 0;
            PlayerPrefs.SetInt("GuideIndex", 0);
            if (cansetauto)
            {
                PlayerPrefs.SetString("ManagerPar_" + ConfigManager.CurUseConfig.CurLandIndex, "-1#" + 1);
                PlayerPrefs.SetInt("BuildAuto_" + 1, 0);
            }

            UiFollowPanel.Self.FollowList[1].unlock.DeleteBtPanel();
            UiFollowPanel.Self.FollowList[0].upgrade.DeleteUpGradePanel();
            Hide();
        }
    }

    /// <summary>
    /// Checks once a frame, since yield return 1 waits a single frame, until
    /// ConfigManager.GetCurLandBuildCoin() reaches 1500 as a BigInt, then jumps to stage 5 by
    /// setting bigcase and calling SetShow. isplay is cleared only after that SetShow returns.
    /// </summary>
    private IEnumerator SetBtShow()
    {
        isplay = true;
        while (ConfigManager.GetCurLandBuildCoin() < new BigInt(1500))
        {
            yield return 1;
        }

        bigcase = 5;
        Root[1].SetActive(false);
        SetShow();
        isplay = false;
    }

    public void SetAngelGuide()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so this check passes both after the
        // first-game guide saved 0 and when GuideIndex was never written.
        if (PlayerPrefs.GetInt("GuideIndex") != 0)
        {
            return;
        }

        curtype = 2;
        Show();
        // Hidden on every call and shown only by step 1, so Bt_Ok is visible between steps 1 and
        // 2.
        Bt_Ok.SetActive(false);
        if (smallcase == 0)
        {
            PeoTip2.SetShow(ConfigManager.ClinetLanguageConfig[20].describe);
            anifather.gameObject.SetActive(true);
            SpFinger.gameObject.SetActive(true);
            anifather.position = new Vector3(UiRolePanel.Self.Bt_Reincarnation.transform.position.x,
                UiRolePanel.Self.Bt_Reincarnation.transform.position.y + 0.4f,
                UiRolePanel.Self.Bt_Reincarnation.transform.position.z);
            Root[4].SetActive(true);
            UiRolePanel.Self.SetBt_ReincarnationPanel(200);
            smallcase++;
        }
        else if (smallcase == 1)
        {
            UiRolePanel.Self.DeleteBtPanel();
            anifather.gameObject.SetActive(true);
            SpFinger.gameObject.SetActive(true);
            anifather.position = new Vector3(Bt_Ok.transform.position.x, Bt_Ok.transform.position.y + 0.2f,
                Bt_Ok.transform.position.z);

            Bt_Ok.SetActive(true);
            PeoTip2.SetShow(ConfigManager.ClinetLanguageConfig[21].describe);

            smallcase++;
        }
        else if (smallcase == 2)
        {
            // GuideIndex 1 blocks both this guide and SetShow from then on.
            UiReincarnation.Self.DeleteBtPanel();
            PlayerPrefs.SetInt("GuideIndex", 1);
            Hide();
        }
    }

    /// <summary>
    /// Travel guide, one stage per call: stage 0 closes seven other panels and points at
    /// UiRolePanel's Bt_travel, 1 points at UiTravel's map 1, 2 points at Root8's button, and 3
    /// saves 4 and closes. Saved values 1 to 3 still pass the &gt; 3 check and bigcase lives only
    /// in memory, so after a restart the guide begins again at stage 0.
    /// </summary>
    public void SetTravelGuide()
    {
        if (PlayerPrefs.HasKey("TravelGuide") && PlayerPrefs.GetInt("TravelGuide") > 3)
        {
            return;
        }

        curtype = 4;
        Debug.Log(bigcase);
        Show();
        if (bigcase == 0)
        {
            UiShop.Self.Hide();
            UiUpgrade.Self.Hide();
            UiUnlocks.Self.Hide();
            UiUnlocksInfo.Self.Hide();
            UiTravel.Self.Hide();
            UiManager.Self.Hide();
            UiSetting.Self.Hide();
            Show();
            PlayerPrefs.SetInt("TravelGuide", 1);
            Bt_UpgradeOk.SetActive(false);
            PeoTip3.SetShow(ConfigManager.ClinetLanguageConfig[38].describe);

            Root[8].SetActive(true);

            Bt_TravelBt.SetActive(false);
            SpFinger.gameObject.SetActive(true);
            anifather.gameObject.SetActive(true);
            anifather.position = new Vector3(UiRolePanel.Self.Bt_travel.transform.position.x,
                UiRolePanel.Self.Bt_travel.transform.position.y + 0.2f, UiRolePanel.Self.Bt_travel.transform.position.z);
            UiRolePanel.Self.SetBt_TravelPanel(200);
            bigcase++;
        }
        else if (bigcase == 1)
        {
            UiRolePanel.Self.DeleteBt_travel();
            UiTravel.Self.SetLandOneBt(200);
            PlayerPrefs.SetInt("TravelGuide", 2);
            SpFinger.gameObject.SetActive(true);
            anifather.gameObject.SetActive(true);
            PeoTip3.SetShow(ConfigManager.ClinetLanguageConfig[142].describe);
            anifather.position = new Vector3(UiTravel.Self.MapList[1].Father.transform.position.x,
                UiTravel.Self.MapList[1].Father.transform.position.y + 0.4f,
                UiTravel.Self.MapList[1].Father.transform.position.z);
            bigcase++;
        }
        else if (bigcase == 2)
        {
            Bt_TravelBt.SetActive(true);
            // From this stage the tip moves from PeoTip3 to PeoTip1.
            PeoTip1.SetShow(ConfigManager.ClinetLanguageConfig[153].describe);
            PeoTip3.Hide();
            SpFinger.gameObject.SetActive(true);
            anifather.gameObject.SetActive(true);
            UiTravel.Self.DeleteLandOneBt();
            Bt_TravelBt.SetActive(true);
            anifather.position = new Vector3(Bt_TravelBt.transform.position.x,
                Bt_TravelBt.transform.position.y + 0.3f, Bt_TravelBt.transform.position.z);
            PlayerPrefs.SetInt("TravelGuide", 3);
            bigcase++;
        }
        else if (bigcase == 3)
        {
            PlayerPrefs.SetInt("TravelGuide", 4);
            Hide();
        }
    }

    /// <summary>
    /// Coin guide, stages 0 to 5: 0 and 4 point at Root7's button, 1 raises UiRolePanel's coin
    /// panel, 2 grants 10 gold and raises UiGoldInfo's go button, 3 points at UiGoldInfo's Bt_Buy,
    /// and 5 saves 5 and closes. Each stage k saves k, so a saved value names the last finished
    /// stage, which the resume step turns into the next one.
    /// </summary>
    public void SetCoinGuide()
    {
        // GetInt gives 0 for a missing key, which passes; only 5, written by stage 5 or by
        // Bt_Next, stops the guide.
        if (PlayerPrefs.GetInt("CoinGuide") > 4)
        {
            return;
        }
        curtype = 8;
        Show();
        Debug.Log(bigcase);
        // After a restart the guide goes on from its saved stage, as its callers expect, so its
        // gold is granted once.
        if (bigcase == 0 && PlayerPrefs.HasKey("CoinGuide"))
        {
            // Example: a saved 2 gives bigcase 3, so stage 3 runs next. Root7 is turned on here
            // because only stage 0, which a resume skips, turns it on.
            bigcase = PlayerPrefs.GetInt("CoinGuide") + 1;
            Root[7].SetActive(true);
        }
        if (bigcase == 0)
        {
            bigcase++;
            PlayerPrefs.SetInt("CoinGuide", 0);
            Root[7].SetActive(true);
            Bt_CoinNextOk.SetActive(true);
            PeoTip2.SetShow(ConfigManager.ClinetLanguageConfig[64].describe);
            anifather2.gameObject.SetActive(true);
            SpFinger2.gameObject.SetActive(true);
            anifather2.position = new Vector3(Bt_CoinNextOk.transform.position.x - 0.3f,
                Bt_CoinNextOk.transform.position.y, Bt_CoinNextOk.transform.position.z);
        }
        else if (bigcase == 1)
        {
            bigcase++;
            PlayerPrefs.SetInt("CoinGuide", 1);
            UiRolePanel.Self.SetCoinPanel(200);
            PeoTip2.SetShow(ConfigManager.ClinetLanguageConfig[65].describe);
            anifather2.gameObject.SetActive(true);
            SpFinger2.gameObject.SetActive(true);
            anifather2.position = new Vector3(UiRolePanel.Self.moveroot[2].position.x - 0.3f,
                UiRolePanel.Self.moveroot[2].position.y, UiRolePanel.Self.moveroot[2].position.z);
        }
        else if (bigcase == 2)
        {
            ConfigManager.UpdateGold(10, true);
            bigcase++;
            PlayerPrefs.SetInt("CoinGuide", 2);
            UiGoldInfo.Self.SetBt_GoPanel(200);
            PeoTip2.SetShow(ConfigManager.ClinetLanguageConfig[66].describe);
            // The finger for this stage is placed by WaitUiBig half a second later, not here.
            GameIe.Self.StartCoroutine(WaitUiBig());
        }
        else if (bigcase == 3)
        {
            bigcase++;
            Debug.Log("gggg");
            PlayerPrefs.SetInt("CoinGuide", 3);
            UiRolePanel.Self.DeleteCoinPanel();
            UiGoldInfo.Self.SetBt_GoToGoldPanel(200);
            PeoTip2.SetShow(ConfigManager.ClinetLanguageConfig[214].describe);
            anifather2.gameObject.SetActive(true);
            SpFinger2.gameObject.SetActive(true);
            anifather2.position = new Vector3(UiGoldInfo.Self.Bt_Buy.transform.position.x - 0.3f,
                UiGoldInfo.Self.Bt_Buy.transform.position.y, UiGoldInfo.Self.Bt_Buy.transform.position.z);
        }
        else if (bigcase == 4)
        {
            bigcase++;
            UiGoldInfo.Self.DeleteBt_GoToGold();
            PeoTip2.SetShow(ConfigManager.ClinetLanguageConfig[215].describe);
            // Showing Root7's button again lets ClickCoinNext run stage 5 next.
            Bt_CoinNextOk.SetActive(true);
            PlayerPrefs.SetInt("CoinGuide", 4);
            anifather2.gameObject.SetActive(true);
            SpFinger2.gameObject.SetActive(true);
            anifather2.position = new Vector3(Bt_CoinNextOk.transform.position.x - 0.3f,
                Bt_CoinNextOk.transform.position.y, Bt_CoinNextOk.transform.position.z);
        }
        else if (bigcase == 5)
        {
            PlayerPrefs.SetInt("CoinGuide", 5);
            Hide();
        }
    }

    private IEnumerator WaitUiBig()
    {
        // Waits half a second before reading the position of row 0's Bt_Buy, the button raised in
        // step 2, so the finger uses the panel's settled layout.
        yield return new WaitForSeconds(0.5f);
        anifather2.gameObject.SetActive(true);
        SpFinger2.gameObject.SetActive(true);
        Transform target = UiGoldInfo.Self.ListGoldInfo[0].Bt_Buy.transform;
        anifather2.position = new Vector3(target.position.x - 0.3f, target.position.y, target.position.z);
    }

    /// <summary>
    /// New-land guide, stages 0 to 4: 0 points at UiRolePanel's Bt_NewLand with the skip button
    /// hidden, 1 at Bt_Rule, 2 and 3 at Root9's button, and 4 saves 5 and closes. Unlike the coin
    /// guide, each stage k saves k + 1, the stage to run next, so the resume step copies the saved
    /// value without adding 1.
    /// </summary>
    public void SetNewLandGuide()
    {
        // A finished new-land guide shows nothing, not even the overlay.
        if (PlayerPrefs.GetInt("NewLandGuide") > 4)
        {
            return;
        }
        Show();
        curtype = 10;
        // After a restart the guide goes on from its saved stage, as its callers expect.
        if (bigcase == 0 && PlayerPrefs.GetInt("NewLandGuide") > 0)
        {
            // Example: a saved 3 gives bigcase 3, so stage 3 runs with tip 173. Root9 is turned on
            // here because only stage 0 turns it on.
            bigcase = PlayerPrefs.GetInt("NewLandGuide");
            Root[9].SetActive(true);
        }
        if (bigcase == 0)
        {
            // Show has just turned Bt_Next on, so it is hidden here for stage 0; stage 1 turns it
            // back on.
            Bt_Next.SetActive(false);
            Root[9].SetActive(true);
            PlayerPrefs.SetInt("NewLandGuide", 1);
            Bt_NewLandNextBt.SetActive(false);
            UiRolePanel.Self.SeBtNewLandPanel(200);
            SpFinger.gameObject.SetActive(true);
            anifather.gameObject.SetActive(true);
            anifather.position = new Vector3(UiRolePanel.Self.Bt_NewLand.transform.position.x,
                UiRolePanel.Self.Bt_NewLand.transform.position.y + 0.2f,
                UiRolePanel.Self.Bt_NewLand.transform.position.z);
            PeoTip1.SetShow(ConfigManager.ClinetLanguageConfig[170].describe);
            bigcase++;
        }
        else if (bigcase == 1)
        {
            Bt_Next.SetActive(true);
            PlayerPrefs.SetInt("NewLandGuide", 2);
            bigcase++;
            UiRolePanel.Self.DeleteBtNewLandPanel();
            UiRolePanel.Self.SeBtRulePanel(200);
            SpFinger.gameObject.SetActive(true);
            anifather.gameObject.SetActive(true);
            anifather.position = new Vector3(UiRolePanel.Self.Bt_Rule.transform.position.x,
                UiRolePanel.Self.Bt_Rule.transform.position.y + 0.2f,
                UiRolePanel.Self.Bt_Rule.transform.position.z);
            PeoTip1.SetShow(ConfigManager.ClinetLanguageConfig[171].describe);
        }
        else if (bigcase == 2)
        {
            bigcase++;
            PlayerPrefs.SetInt("NewLandGuide", 3);
            UiRolePanel.Self.DeleteBt_RulePanel();
            Bt_NewLandNextBt.SetActive(true);
            SpFinger.gameObject.SetActive(true);
            anifather.gameObject.SetActive(true);
            anifather.position = new Vector3(Bt_NewLandNextBt.transform.position.x,
                Bt_NewLandNextBt.transform.position.y + 0.2f, Bt_NewLandNextBt.transform.position.z);
            PeoTip1.SetShow(ConfigManager.ClinetLanguageConfig[172].describe);
        }
        else if (bigcase == 3)
        {
            bigcase++;
            PlayerPrefs.SetInt("NewLandGuide", 4);
            SpFinger.gameObject.SetActive(true);
            anifather.gameObject.SetActive(true);
            anifather.position = new Vector3(Bt_NewLandNextBt.transform.position.x,
                Bt_NewLandNextBt.transform.position.y + 0.2f, Bt_NewLandNextBt.transform.position.z);
            PeoTip1.SetShow(ConfigManager.ClinetLanguageConfig[173].describe);
        }
        else if (bigcase == 4)
        {
            PlayerPrefs.SetInt("NewLandGuide", 5);
            Hide();
        }
    }

    /// <summary>
    /// Upgrade guide in three stages: 0 closes seven other panels and points at UiRolePanel's
    /// Bt_UpGrade, 1 opens UiUpgrade with SetShow(1) and lets anifinger move the finger to its
    /// first buy button, 2 hides the finger and shows Root5's button. Stage 2 leaves bigcase at 2,
    /// so later calls repeat it; ClickUpgradeOk or Bt_Next writes 5 to end the guide.
    /// </summary>
    public void SetUpGradeGuide()
    {
        if (PlayerPrefs.HasKey("UpGradeGuide") && PlayerPrefs.GetInt("UpGradeGuide") > 4)
        {
            return;
        }

        Show();
        curtype = 3;
        if (bigcase == 0)
        {
            Bt_UpgradeOk.SetActive(false);
            UiShop.Self.Hide();
            UiUpgrade.Self.Hide();
            UiUnlocks.Self.Hide();
            UiUnlocksInfo.Self.Hide();
            UiTravel.Self.Hide();
            UiManager.Self.Hide();
            UiSetting.Self.Hide();
            Show();
            Root[5].SetActive(true);
            SpFinger.gameObject.SetActive(true);
            anifather.gameObject.SetActive(true);
            anifather.position = new Vector3(UiRolePanel.Self.Bt_UpGrade.transform.position.x,
                UiRolePanel.Self.Bt_UpGrade.transform.position.y + 0.2f,
                UiRolePanel.Self.Bt_UpGrade.transform.position.z);
            // Stage 0 saves 2 and stage 1 saves 3; values up to 4 still pass the check above and
            // bigcase lives in memory, so after a restart the guide begins again at stage 0.
            PlayerPrefs.SetInt("UpGradeGuide", 2);
            UiRolePanel.Self.SetBtUpGradePanel(200);
            PeoTip2.SetShow(ConfigManager.ClinetLanguageConfig[35].describe);
            bigcase++;
        }
        else if (bigcase == 1)
        {
            UiUpgrade.Self.SetShow(1);
            UiUpgrade.Self.SetOneBuyBt(200);
            GameIe.Self.StartCoroutine(anifinger());
            PeoTip2.SetShow(ConfigManager.ClinetLanguageConfig[36].describe);
            PlayerPrefs.SetInt("UpGradeGuide", 3);
            UiRolePanel.Self.DeleteUpGradePanel();
            bigcase++;
        }
        else if (bigcase == 2)
        {
            // Only the sprite is hidden; anifather stays active until Hide.
            SpFinger.gameObject.SetActive(false);
            PeoTip2.SetShow(ConfigManager.ClinetLanguageConfig[37].describe);
            PlayerPrefs.SetInt("UpGradeGuide", 4);
            UiUpgrade.Self.DeleteOneBuyPanel();
            Bt_UpgradeOk.SetActive(true);
        }
    }

    /// <summary>
    /// Waits 0.4 s after stage 1's UiUpgrade.Self.SetShow(1) before reading the position of
    /// CurList[0].Bt_CanBuy, then places the finger 0.2 above it.
    /// </summary>
    private IEnumerator anifinger()
    {
        yield return new WaitForSeconds(0.4f);
        anifather.position = new Vector3(UiUpgrade.Self.CurList[0].Bt_CanBuy.transform.position.x,
            UiUpgrade.Self.CurList[0].Bt_CanBuy.transform.position.y + 0.2f,
            UiUpgrade.Self.CurList[0].Bt_CanBuy.transform.position.z);
    }

    /// <summary>
    /// Wraps one tip object: the constructor binds its Label child, and SetShow writes the text
    /// before showing, so the text is current when the tip appears.
    /// </summary>
    public class PeoPleTip : ItemBase
    {
        public UILabel LbTip;
        public Transform PoePleTrs;

        public PeoPleTip(Transform ts)
        {
            InitTrans(ts);
            LbTip = ts.Find("Label").GetComponent<UILabel>();
        }

        public void SetShow(string tip)
        {
            LbTip.text = tip;
            Show();
        }
    }
}
