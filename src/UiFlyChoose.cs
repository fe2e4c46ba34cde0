/*
 * Shows a reward popup that pays out either coins or diamonds, either directly or doubled after a
 * rewarded video. SetShow resets the pending reward, fills the labels with the plain and doubled
 * amounts and opens the panel with a scale-up tween. Each button pays the stored amount through
 * ConfigManager, starts a flight animation toward a slot of UiRolePanel.moveroot, schedules the
 * flying sprite to be hidden and closes the panel through AniHide. The backdrop's active state
 * acts as the guard that allows one payout per showing. The panel is a lazily created singleton
 * reached through Self.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class UiFlyChoose : ItemBase
{
    // 翻倍
    public static string UiName = "UiManager/UiFlyChoose";
    /// <summary>
    /// Backing field for Self, so the UI prefab is loaded only once.
    /// </summary>
    private static UiFlyChoose self;
    private UILabel LbMoney;
    private UILabel LbTwo;
    private UILabel Lb_Tip1;
    private GameObject Bt_Close;
    private GameObject Bt_BuyTwo;
    /// <summary>
    /// Pending reward: curtype 1 pays curbigint in coins, and any other value pays curdim in
    /// diamonds.
    /// </summary>
    private BigInt curbigint = new BigInt(0);
    private int curdim = 0;
    private int curtype = 1;
    private GameObject bgblack;
    private UILabel MainTip;
    /// <summary>
    /// The two diamond icons, shown only for diamond rewards.
    /// </summary>
    private List<GameObject> dimsplist = new List<GameObject>();
    private GameObject TvIcon;
    private UILabel LbHead;

    private UiFlyChoose()
    {
    }

    public UiFlyChoose(Transform transform)
    {
        InitTrans(transform);
        LbMoney = transform.Find("Money").GetComponent<UILabel>();
        LbTwo = transform.Find("Info0/Bt_Get/Label").GetComponent<UILabel>();
        Lb_Tip1 = transform.Find("Info0/Label").GetComponent<UILabel>();
        Bt_Close = transform.Find("Bt_Close").gameObject;
        bgblack = transform.Find("Bg_Black").gameObject;
        MainTip = transform.Find("MainTip").GetComponent<UILabel>();

        Bt_BuyTwo = transform.Find("Info0/Bt_Get").gameObject;
        Lb_Tip1.text = ConfigManager.ClinetLanguageConfig[57].describe;
        dimsplist.Add(transform.Find("Icon0").gameObject);
        dimsplist.Add(transform.Find("Icon1").gameObject);
        TvIcon = transform.Find("Info0/Icon").gameObject;
        LbHead = transform.Find("Head/Labelbg").GetComponent<UILabel>();
        UIEventListener.Get(Bt_Close).onClick += ClickOne;
        UIEventListener.Get(Bt_BuyTwo).onClick += ClickTwo;
        // Sets the panel to the game-wide scale coefficients before the first Show.
        Father.transform.localScale = new Vector3(GameManager.Self.XBigCoefficient,
            GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient);
    }

    [HideInInspector]
    public static UiFlyChoose Self
    {
        get
        {
            // The first access loads the UI prefab and builds the instance from its transform.
            if (self == null) self = new UiFlyChoose(ToolManager.Self.LoadUi(UiName).transform);
            return self;
        }
    }

    /// <summary>
    ///     看视频奖励
    /// </summary>
    /// <param name="go"></param>
    private void ClickTwo(GameObject go)
    {
        // The backdrop goes off when the hide animation starts: the reward is taken once.
        if (!bgblack.activeSelf) return;
        GA_Ctrl.GA_EVENT("Videoloaded", "FlyWatchtime", AdMgr.Instance.IsRewardVideoAdLoaded);
        GA_Ctrl.GA_EVENT("VideoWatchtime", "FlyWatchtime", AdMgr.Instance.IsRewardVideoAdLoaded);
        if (AdMgr.Instance.IsRewardVideoAdLoaded)
        {
            // The callback's flag decides the outcome: true pays the doubled reward, and false
            // leaves the panel open without paying.
            AdMgr.Instance.ShowRewardAd(delegate(bool state)
            {
                if (state)
                {
                    GA_Ctrl.GA_EVENT("playmvroot", 4, true);
                    GA_Ctrl.GA_EVENT("playmv", true);
                    if (curtype == 1)
                    {
                        // Overwrites the stored amount with the doubled value, so the value paid
                        // and animated is the doubled one; for example, 150 becomes 300.
                        curbigint = curbigint * 2;
                        ConfigManager.UpdateCurLandBuildCoin(curbigint, true);
                        UiCoinParAni.Self.SetShow(
                            UiRolePanel.Self.rananiroot.SpAni.transform.position,
                            UiRolePanel.Self.moveroot[0].position, curbigint, 1);
                    }
                    else
                    {
                        curdim = curdim * 2;
                        ConfigManager.UpdateDiamond(curdim, true);
                        UiCoinParAni.Self.SetShow(
                            UiRolePanel.Self.rananiroot.SpAni.transform.position,
                            UiRolePanel.Self.moveroot[3].position, new BigInt(curdim), 2);
                    }

                    // Hides the flying sprite one second later while the panel shrinks away.
                    GameIe.Self.StartCoroutine(FlyBird());
                    AniHide();
                }
                else
                {
                    // On failure the backdrop stays active, so either button can still be tapped.
                    GA_Ctrl.GA_EVENT("playmvroot", 4, false);
                    UiAdvancedTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[1].describe,
                        "Ok", "Ok", null, null, true, string.Empty);
                    GA_Ctrl.GA_EVENT("playmv", false);
                }
            }, 4);
        }
        else
        {
            // With no ad loaded, shows a tip and keeps the panel open.
            UiTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[42].describe);
        }
    }

    /// <summary>
    ///     直接领取奖励
    /// </summary>
    /// <param name="go"></param>
    private void ClickOne(GameObject go)
    {
        // Uses the same backdrop guard as the video button, so a tap during the closing tween pays
        // nothing.
        if (!bgblack.activeSelf) return;
        if (curtype == 1)
        {
            ConfigManager.UpdateCurLandBuildCoin(curbigint, true);
            UiCoinParAni.Self.SetShow(UiRolePanel.Self.rananiroot.SpAni.transform.position,
                UiRolePanel.Self.moveroot[0].position, curbigint, 1);
        }
        else
        {
            ConfigManager.UpdateDiamond(curdim, true);
            UiCoinParAni.Self.SetShow(UiRolePanel.Self.rananiroot.SpAni.transform.position,
                UiRolePanel.Self.moveroot[3].position, new BigInt(curdim), 2);
        }

        GameIe.Self.StartCoroutine(FlyBird());
        AniHide();
    }

    /// <summary>
    /// Waits one second, then deactivates the sprite that served as the animation's start point.
    /// </summary>
    private IEnumerator FlyBird()
    {
        yield return new WaitForSeconds(1);
        UiRolePanel.Self.rananiroot.SpAni.gameObject.SetActive(false);
    }

    /// <summary>
    ///     显示界面
    /// </summary>
    /// <param name="Money"></param>
    public void SetShow(BigInt Money, int dim = 2, int type = 1)
    {
        // The video icon is shown only when the native side allows movies.
        if (!NativeConnect.Connect.CanShowMovie)
            TvIcon.SetActive(false);
        else
            TvIcon.SetActive(true);
        MainTip.text = ConfigManager.ClinetLanguageConfig[62].describe;
        LbHead.text = ConfigManager.ClinetLanguageConfig[82].describe;
        // Clears all pending values first, so an amount from an earlier showing cannot carry over
        // into this one.
        curtype = 0;
        curbigint = new BigInt(0);
        curdim = 0;
        if (type == 1)
        {
            curtype = type;
            curbigint = Money;
            LbMoney.text = Money.GetUnitText();
            LbTwo.text = (Money * 2).GetUnitText();
            dimsplist[0].SetActive(false);
            dimsplist[1].SetActive(false);
        }
        else
        {
            // The value of dim is used only here; for example, SetShow(x, 5, 2) shows 5 and 10
            // diamonds.
            curdim = dim;
            curtype = type;
            LbMoney.text = dim.ToString();
            LbTwo.text = (dim * 2).ToString();
            dimsplist[0].SetActive(true);
            dimsplist[1].SetActive(true);
        }

        Show();
    }

    public override void Hide()
    {
        SoundHelper.Self.PlaySound("panelclose", 2, 1f);
        // Re-enables dragging, which Show turned off.
        GameManager.Self.candrag = true;
        base.Hide();
    }

    public void AniHide()
    {
        // Turning the backdrop off first blocks both reward buttons for the whole closing tween.
        bgblack.SetActive(false);
        // Grows 0.1 past the normal scale in 0.05 seconds, then shrinks to 0.01 in 0.15 seconds,
        // and calls Hide only when the second tween completes.
        Father.transform.DOScale(
                new Vector3(GameManager.Self.XBigCoefficient + 0.1f,
                    GameManager.Self.YBigCoefficient + 0.1f, GameManager.Self.ZBigCoefficient + 0.1f), 0.05f)
            .SetEase(Ease.Linear).OnComplete(() =>
            {
                Father.transform.DOScale(new Vector3(0.01f, 0.01f, 0.01f), 0.15f).SetEase(Ease.Linear)
                    .OnComplete(() => { Hide(); });
            });
    }

    public override void Show()
    {
        SoundHelper.Self.PlaySound("panelopen", 2, 1f);
        // Blocks dragging while the panel is open.
        GameManager.Self.candrag = false;
        base.Show();
        // Turning the backdrop on re-arms the click guard for this showing.
        bgblack.SetActive(true);
        // Starts at 0.1 and grows to full size over 0.3 seconds with an overshooting ease.
        Father.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient,
                GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient), 0.3f)
            .SetEase(Ease.OutBack).OnComplete(() => { });
    }

    /// <summary>
    /// Closes with the animation without paying any reward.
    /// </summary>
    private void ClickHide(GameObject go)
    {
        AniHide();
    }
}
