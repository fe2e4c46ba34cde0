/*
 * Presents the offline-earnings popup and pays the stored amount into the current land's build
 * coins in one of three ways. Closing credits the base amount once, a watched reward video credits
 * double, and 10 diamonds credit triple, each with a coin animation toward UiRolePanel's first
 * move root. SetShow starts two coroutines on GameIe.Self: one opens the panel after a second and
 * fills the amounts and elapsed time, the other keeps the video button hidden behind its
 * placeholder until a reward video has loaded. The panel is a lazily created singleton that starts
 * hidden.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using DG.Tweening.Core;
using System.Collections.Generic;
public class UiOffline : ItemBase
{
    public static string UiName = "UiManager/UiOffline";
    private static UiOffline self;
    private UiOffline()
    {

    }
    private UILabel LbMoney;
    private UILabel LbTime;
    private GameObject Bt_Play;
    private GameObject Bt_Close;
    /// <summary>
    /// Amount shown in the popup, set by WaitShowUi and used as the base for every payout.
    /// </summary>
    private BigInt CurEarn;
    private GameObject bgblack;
    private GameObject Bt_CostPlay;
    private GameObject Bt_Black;
    private UILabel LbTwoTip;
    private UILabel LbThreeTip;
    private UILabel Lb_BlackTip;
    private GameObject TvIcon;
    private static TweenCallback fb;
    /// <summary>
    /// Six labels indexed 0 to 5, filled with language entries in SetShow.
    /// </summary>
    private List<UILabel> LbList = new List<UILabel>();

    public UiOffline(Transform transform)
    {
        InitTrans(transform);
        LbMoney = transform.Find("Bg/Bg_qian/Label2").GetComponent<UILabel>();
        LbTime = transform.Find("Bg/Label2").GetComponent<UILabel>();

        Bt_Play = transform.Find("Button_green").gameObject;

        Bt_Close = transform.Find("Bt_Close").gameObject;
        bgblack = transform.Find("Bg/Bg_Black").gameObject;

        Bt_CostPlay = transform.Find("Button_Next").gameObject;
        Bt_Black = transform.Find("Button_Black").gameObject;
        LbTwoTip = transform.Find("Button_green/Lb_Coin").GetComponent<UILabel>();
        LbThreeTip = transform.Find("Button_Next/Lb_Coin").GetComponent<UILabel>();

        LbList.Add(transform.Find("Head/Labelbg").GetComponent<UILabel>());
        LbList.Add(transform.Find("Bg/Label1").GetComponent<UILabel>());
        LbList.Add(transform.Find("Bg/Label3").GetComponent<UILabel>());
        LbList.Add(transform.Find("Button_green/Label").GetComponent<UILabel>());
        LbList.Add(transform.Find("Button_Black/Label").GetComponent<UILabel>());
        LbList.Add(transform.Find("Button_Next/Label").GetComponent<UILabel>());

        TvIcon = transform.Find("Button_green/Icon").gameObject;

        UIEventListener.Get(Bt_CostPlay).onClick += ClcikCostPlay;
        UIEventListener.Get(Bt_Close).onClick += ClickHide;
        // Tapping the backdrop closes the panel the same way as the close button, which also pays
        // the base amount.
        UIEventListener.Get(bgblack).onClick += ClickHide;
        UIEventListener.Get(Bt_Play).onClick += ClcikPlayGg;
        Father.transform.localScale = new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient);

        // Starts hidden; this Hide also plays the close sound and enables dragging.
        Hide();
    }

    [HideInInspector]
    public static UiOffline Self
    {
        get
        {
            if (self == null)
            {
                self = new UiOffline(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }

    /// <summary>
    /// 花费钻石三倍领取离线收益
    /// </summary>
    /// <param name="go"></param>
    private void ClcikCostPlay(GameObject go)
    {
        // Below 10 diamonds only a tip is shown; nothing is paid and the panel stays open.
        if (ConfigManager.CurUseConfig.Diamond < 10)
        {
            UiTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[229].describe);
            return;
        }
        ConfigManager.UpdateDiamond(10, false);
        ConfigManager.UpdateCurLandBuildCoin(CurEarn * 3, true);
        UiCoinParAni.Self.SetShow(go.transform.position, UiRolePanel.Self.moveroot[0].position, CurEarn * 3, 1);
        // Hide is called directly rather than AniHide, so the base amount paid by AniHide is not
        // added on top of the triple.
        Hide();
    }
    
    private void ClcikPlayGg(GameObject go)
    {
        GA_Ctrl.GA_EVENT("UiOffline", "Button_green", true);
        GA_Ctrl.GA_EVENT("Videoloaded", "UiOfflineWatchtime", AdMgr.Instance.IsRewardVideoAdLoaded);
        GA_Ctrl.GA_EVENT("VideoWatchtime", "UiOfflineWatchtime", AdMgr.Instance.IsRewardVideoAdLoaded);
        // Without a loaded video only a tip appears; with one, the callback pays double on
        // success, or on failure shows an error popup and leaves the panel open.
        if (AdMgr.Instance.IsRewardVideoAdLoaded)
        {
            AdMgr.Instance.ShowRewardAd((bool state) =>
            {
                if (state)
                {
                    GA_Ctrl.GA_EVENT("playmvroot", 5, true);
                    GA_Ctrl.GA_EVENT("playmv", true);
                    ConfigManager.UpdateCurLandBuildCoin(CurEarn * 2, true);
                    UiCoinParAni.Self.SetShow(go.transform.position, UiRolePanel.Self.moveroot[0].position, CurEarn * 2, 1);
                    Hide();
                }
                else
                {
                    UiAdvancedTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[1].describe, "Ok", "Ok", null, null, true, string.Empty);
                    GA_Ctrl.GA_EVENT("playmv", false);
                    GA_Ctrl.GA_EVENT("playmvroot", 5, false);
                }
            }, 6);
        }
        
        else
        {
            UiTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[42].describe);
        }
    }
    public void SetShow(BigInt Earn, int lasttime)
    {
        // The popup is skipped entirely when 'hasselldimland' is stored as 1 and the current land
        // index is 4.
        if (PlayerPrefs.HasKey("hasselldimland"))
        {
            var has = PlayerPrefs.GetInt("hasselldimland");
            if(has == 1 && ConfigManager.CurUseConfig.CurLandIndex == 4)
            {
                return;
            }
        }
        // The placeholder button starts visible; WaitLoadAdvMrg swaps it for the play button once
        // a video is ready.
        Bt_Black.SetActive(true);
        GameIe.Self.StartCoroutine(WaitShowUi(Earn, lasttime));
        GameIe.Self.StartCoroutine(WaitLoadAdvMrg());
        LbList[0].text = ConfigManager.ClinetLanguageConfig[196].describe;
        LbList[1].text = ConfigManager.ClinetLanguageConfig[197].describe;
        // Without movie support, label 2 gets a different text and the TV icon is hidden.
        if (!NativeConnect.Connect.CanShowMovie)
        {
            LbList[2].text = ConfigManager.ClinetLanguageConfig[237].describe;
            TvIcon.SetActive(false);
        }
        else
        {
            LbList[2].text = ConfigManager.ClinetLanguageConfig[198].describe;
            TvIcon.SetActive(true);
        }
        LbList[3].text = ConfigManager.ClinetLanguageConfig[199].describe;
        LbList[4].text = ConfigManager.ClinetLanguageConfig[200].describe;
        LbList[5].text = ConfigManager.ClinetLanguageConfig[201].describe;
    }
    private IEnumerator WaitLoadAdvMrg()
    {
        // Checks every 0.1 s; if a video is already loaded the loop body never runs and the play
        // button shows at once.
        while (!AdMgr.Instance.IsRewardVideoAdLoaded)
        {
            yield return new WaitForSeconds(0.1f);
            Bt_Play.SetActive(false);
            Bt_Black.SetActive(true);
        }
        Bt_Play.SetActive(true);
        Bt_Black.SetActive(false);
    }
    private IEnumerator WaitShowUi(BigInt Earn,int lasttime)
    {
        // The panel opens one second after SetShow, and only then are CurEarn and the amount
        // labels set.
        yield return new WaitForSeconds(1f);
        Show();
        CurEarn = Earn;
        LbMoney.text = Earn.GetUnitText();
        LbMoney.gameObject.SetActive(false);
        LbMoney.gameObject.SetActive(true);

        LbTwoTip.text = (Earn*2).GetUnitText();
        LbThreeTip.text = (Earn*3).GetUnitText();

        string timeval = string.Empty;
        // Formats the seconds as h:mm:ss with the hours part left out when zero; e.g. 3725 gives
        // 1, 2 and 5, so '1:02:05', and 59 gives '00:59'.
        int part = lasttime / 3600;
        if (part > 0)
        {
            timeval += part+":";
        }
        part = (lasttime % 3600) / 60;
        if (part > 0)
        {
            if (part.ToString().Length < 2)
            {
                timeval += "0";
            }
            timeval += part + ":";
        }
        else
        {
            timeval += "00:";
        }
        part = lasttime % 60;
        if (part.ToString().Length < 2)
        {
            timeval += "0";
        }
        timeval += part+"";
        LbTime.text = timeval;
        LbTime.gameObject.SetActive(false);
        LbTime.gameObject.SetActive(true);

    }

    public override void Hide()
    {
        SoundHelper.Self.PlaySound("panelclose", 2, 1);
        GameManager.Self.candrag = true;
        base.Hide();
    }
    public void AniHide()
    {
        // The backdrop goes off when the hide animation starts: the base earnings are paid once.
        if (!bgblack.activeSelf) return;
        bgblack.SetActive(false);
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient + 0.1f, GameManager.Self.YBigCoefficient + 0.1f, GameManager.Self.ZBigCoefficient + 0.1f), 0.05f).SetEase(Ease.Linear).OnComplete(
            () =>
            {
                Father.transform.DOScale(new Vector3(0.01f, 0.01f, 0.01f), 0.15f).SetEase(Ease.Linear).OnComplete(
                () =>
                {
                    // The base payout happens only after the shrink tween finishes, with the coin
                    // animation starting from the close button's position.
                    ConfigManager.UpdateCurLandBuildCoin(CurEarn, true);
                    UiCoinParAni.Self.SetShow(Bt_Close.transform.position, UiRolePanel.Self.moveroot[0].position, CurEarn, 1);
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
        // Starting at 0.1 with OutBack easing makes the panel overshoot slightly before settling
        // at the coefficients.
        Father.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient), 0.3f).SetEase(Ease.OutBack).OnComplete(
                () =>
                {
                });
    }
    private void ClickHide(GameObject go)
    {
        AniHide();
    }



}
