/*
 * Lets the player buy gold with diamonds at 20 diamonds per gold. A lazily built singleton wires
 * the buttons once. Set resets the amount and the step to 1. The plus and minus buttons move the
 * amount by the current step within 1 to 100, refresh the cost and pick the active or grey buy
 * button from the diamond balance. Opening and closing play scale tweens and toggle GameManager's
 * drag flag. Bt_Go can be given its own UIPanel depth from outside and leads to UiGoldInfo.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using DG.Tweening;

public class UiGold : ItemBase
{
    public static string UiName = "UiManager/UiGold";
    private static UiGold self = null;
    GameObject Bt_Close;
    GameObject Bg_Black;

    UILabel LbHaveCoin;
    GameObject Bt_Add;
    GameObject Bt_BuyUp;
    GameObject Bt_BuyDown;
    UILabel LbMoneyNub;
    GameObject Bt_CanBuy;
    GameObject Bt_CantBuy;
    UILabel LbBtMoney;
    UILabel LbAddNub;
    public GameObject Bt_Go;



    //增加物品list
    int[] nublist = new int[] { 1,10};
    /// <summary>
    /// Amount of gold to buy, kept between 1 and 100; its cost is curnub times 20.
    /// </summary>
    int curnub = 1;
    /// <summary>
    /// Index into nublist for the step that the plus and minus buttons use.
    /// </summary>
    int curindex = 0;

    /// <summary>
    /// Labels filled with language text in SetShow; their indexes follow the order of the adds in
    /// the constructor.
    /// </summary>
    List<UILabel> LbList = new List<UILabel>();
    [HideInInspector]
    public static UiGold Self
    {
        get
        {
            if (self == null)
            {
                self = new UiGold(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }

    }
    private UiGold()
    {

    }
    public UiGold(Transform transform)
    {
        InitTrans(transform);
        Bg_Black = transform.Find("Bg/Bg_Black").gameObject;
        Bt_Close = transform.Find("Bt_Close").gameObject;
        UIEventListener.Get(Bt_Close).onClick += new UIEventListener.VoidDelegate(ClickHide);
        LbHaveCoin = transform.Find("Bg/Godl_icon/Label").GetComponent<UILabel>();

        Bt_Add = transform.Find("Bg/Icon_goldboosts/Bt_Add").gameObject;
        LbAddNub = transform.Find("Bg/Icon_goldboosts/Bt_Add/Label").GetComponent<UILabel>();
        Bt_BuyUp = transform.Find("Bg/Icon_goldboosts/Bt_NubUp").gameObject;
        Bt_BuyDown = transform.Find("Bg/Icon_goldboosts/Bt_NubUpDown").gameObject;
        LbMoneyNub = transform.Find("Bg/Icon_goldboosts/Lb_Nub").GetComponent<UILabel>();

        Bt_CanBuy = transform.Find("Bg/Gold_frame_left/Button_yellow").gameObject;
        Bt_CantBuy = transform.Find("Bg/Gold_frame_left/Button_gray").gameObject;
        LbBtMoney = transform.Find("Bg/Gold_frame_left/Label").GetComponent<UILabel>();
        Bt_Go = transform.Find("Bg/Godl_icon/Bt_Go").gameObject;
        UIEventListener.Get(Bt_Go).onClick += new UIEventListener.VoidDelegate(ClickGo);
        UIEventListener.Get(Bt_Add).onClick += new UIEventListener.VoidDelegate(ClickAdd);
        UIEventListener.Get(Bt_BuyUp).onClick += new UIEventListener.VoidDelegate(ClickBuyUp);
        UIEventListener.Get(Bt_BuyDown).onClick += new UIEventListener.VoidDelegate(ClcikBuyDown);
        UIEventListener.Get(Bt_CanBuy).onClick += new UIEventListener.VoidDelegate(ClickBuy);

        LbList.Add(transform.Find("Head").GetComponent<UILabel>());
        LbList.Add(transform.Find("Bg/Lb_tipe").GetComponent<UILabel>());
        LbList.Add(transform.Find("Bg/Godl_icon/Tip1").GetComponent<UILabel>());
        LbList.Add(transform.Find("Bg/Godl_icon/Tip2").GetComponent<UILabel>());
        LbList.Add(transform.Find("Bg/Godl_icon/Tip3").GetComponent<UILabel>());
        LbList.Add(transform.Find("Bg/Godl_icon/Bt_Go/Label").GetComponent<UILabel>());
        LbList.Add(transform.Find("Bg/Icon_goldboosts/Lb0").GetComponent<UILabel>());
        LbList.Add(transform.Find("Bg/Icon_goldboosts/Lb1").GetComponent<UILabel>());
        LbList.Add(transform.Find("Bg/Gold_frame_left/Button_yellow/Label").GetComponent<UILabel>());
        LbList.Add(transform.Find("Bg/Gold_frame_left/Button_gray/Label").GetComponent<UILabel>());
        // Construction ends with the panel hidden; SetShow opens it.
        base.Hide();
    }
    void ClickGo(GameObject go)
    {
        // base.Hide bypasses this class's Hide, so no close sound plays and the drag flag stays
        // false while UiGoldInfo opens, whose Show sets it false as well.
        base.Hide();
        GA_Ctrl.GA_EVENT("UiGold", "buy_gold", "Button_Re");
        UiGoldInfo.Self.SetShow();
    }
    public void SetBt_GoPanel(int depth)
    {
        // A UIPanel is added only on the first call; later calls just change the depth of the
        // existing one.
        if (Bt_Go.GetComponent<UIPanel>() == null)
        {
            Bt_Go.AddComponent<UIPanel>().depth = depth;
        }
        else
        {
            Bt_Go.GetComponent<UIPanel>().depth = depth;
        }
        // Turning the button off and on runs its disable and enable callbacks again, so its
        // widgets pick up the panel and its new depth.
        Bt_Go.SetActive(false);
        Bt_Go.SetActive(true);
    }
    public void DeleteBt_Go()
    {
        // Unity's Destroy takes effect at the end of the frame, not at once.
        if (Bt_Go.GetComponent<UIPanel>() != null)
        {
            UnityEngine.Object.Destroy(Bt_Go.GetComponent<UIPanel>());
        }
    }
    void ClickBuy(GameObject go)
    {
        // There is no balance check here. This handler is bound only to Bt_CanBuy, which is active
        // just when diamonds cover the cost. For 10 gold, 200 is passed with false to the diamond
        // update and 10 with true to the gold update, and then Set returns the panel to 1 gold.
        int DiNub = curnub * 20;
        GA_Ctrl.GA_EVENT("UiGold", "buy_up", DiNub);
        ConfigManager.UpdateDiamond(DiNub, false);
        ConfigManager.UpdateGold(curnub, true);
        Set();
    }
    void ClcikBuyDown(GameObject go)
    {
        // With a step of 10, amount 11 goes to 1, and amount 5 goes to -5 and is clamped back to
        // 1.
        curnub = curnub - nublist[curindex];
        if (curnub <1)
        {
            curnub = 1;
        }
        if (curnub >100)
        {
            curnub = 100;
        }
        LbMoneyNub.text = curnub.ToString();
        int NeetDiNub = curnub * 20;
        LbBtMoney.text = (NeetDiNub).ToString();
        // Holding exactly the cost (e.g. 20 diamonds for 1 gold) is enough.
        if (ConfigManager.CurUseConfig.Diamond >= NeetDiNub)
        {
            Bt_CanBuy.SetActive(true);
            Bt_CantBuy.SetActive(false);
        }
        else
        {
            Bt_CanBuy.SetActive(false);
            Bt_CantBuy.SetActive(true);
        }
        LbHaveCoin.text = ConfigManager.CurUseConfig.Gold.ToString();


    }
    void ClickBuyUp(GameObject go)
    {
        // With a step of 10, amount 1 becomes 11, and 95 becomes 105 and is clamped to 100.
        curnub = curnub + nublist[curindex];
        if (curnub < 1)
        {
            curnub = 1;
        }
        if (curnub > 100)
        {
            curnub = 100;
        }
        LbMoneyNub.text = curnub.ToString();
        int NeetDiNub = curnub * 20;
        LbBtMoney.text = (NeetDiNub).ToString();
        if (ConfigManager.CurUseConfig.Diamond >= NeetDiNub)
        {
            Bt_CanBuy.SetActive(true);
            Bt_CantBuy.SetActive(false);
        }
        else
        {
            Bt_CanBuy.SetActive(false);
            Bt_CantBuy.SetActive(true);
        }
    }
    void ClickAdd(GameObject go)
    {
        // Cycles the step through nublist: 1, then 10, then back to 1.
        curindex += 1;
        if (curindex == nublist.Length)
        {
            curindex = 0;
        }
        LbAddNub.text = "x" + nublist[curindex];

    }
    public override void Hide()
    {
        // Restores map dragging, which Show turns off.
        SoundHelper.Self.PlaySound("panelclose", 2);
        GameManager.Self.candrag = true;
        base.Hide();
    }
    public void AniHide()
    {

        // The backdrop goes at once. The panel swells 0.1 past its normal scale for 0.05 s,
        // shrinks to 0.01 over 0.15 s, and only then is hidden.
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
        // Starts at a tenth of unit scale and grows to the big coefficients in 0.3 s; OutBack
        // overshoots slightly before settling.
        Father.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient), 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
        {

        });
    }
    void ClickHide(GameObject go)
    {
        AniHide();
        
    }
    public void SetShow()
    {
        // Set runs before Show, so the amount and buttons are already reset when the panel
        // appears.
        Set();
        Show();

        LbList[0].text = ConfigManager.ClinetLanguageConfig[85].describe;
        LbList[1].text = ConfigManager.ClinetLanguageConfig[100].describe;
        LbList[2].text = ConfigManager.ClinetLanguageConfig[207].describe;
        LbList[3].text = ConfigManager.ClinetLanguageConfig[216].describe;
        LbList[4].text = ConfigManager.ClinetLanguageConfig[217].describe;
        LbList[5].text = ConfigManager.ClinetLanguageConfig[220].describe;
        LbList[6].text = ConfigManager.ClinetLanguageConfig[208].describe;
        LbList[7].text = ConfigManager.ClinetLanguageConfig[209].describe;
        LbList[8].text = ConfigManager.ClinetLanguageConfig[133].describe;
        // The active and grey buy buttons both show the same text.
        LbList[9].text = ConfigManager.ClinetLanguageConfig[133].describe;

    }
    public void Set()
    {
        // Runs on each open and after each purchase. It always starts from 1 gold, which is why
        // the cost label can be written as a fixed 20.
        curindex = 0;
        curnub = 1;
        LbHaveCoin.text = ConfigManager.CurUseConfig.Gold.ToString();
        LbAddNub.text ="x"+ nublist[curindex];
        LbMoneyNub.text = "1";
        LbBtMoney.text = "20";
        // Same check as the step buttons, for the default cost of 20 for 1 gold.
        if (ConfigManager.CurUseConfig.Diamond >= 20)
        {
            Bt_CanBuy.SetActive(true);
            Bt_CantBuy.SetActive(false);
        }
        else
        {
            Bt_CanBuy.SetActive(false);
            Bt_CantBuy.SetActive(true);
        }
    }
}
