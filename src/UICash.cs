/*
 * Runs a popup that sells a fixed three-hour batch of offline earnings through a ladder of steps
 * stored under the PlayerPrefs key CashIndex: a free claim, then a rewarded ad, then payments of
 * 10 diamonds. SetShow reads the step to set the button text and cost, then opens the window.
 * ClickBuy reads the same key, credits the amount, advances the step and closes the window. Both
 * compute the amount the same way, so the figure shown matches the one credited unless earnings
 * change in between. Show and Hide toggle GameManager.Self.candrag, so dragging is off while the
 * window is open.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

///广告钱
public class UiCash : ItemBase
{
    /// <summary>
    /// 名字
    /// </summary>
    public static string UiName = "UiManager/UiCash";
    /// <summary>
    /// 自身
    /// </summary>
    private static UiCash self;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    private GameObject Bt_Close;
    /// <summary>
    /// 购买按钮
    /// </summary>
    private GameObject Bt_Buy;
    /// <summary>
    /// 广告钱数量  text
    /// </summary>
    private UILabel LbMoney;
    /// <summary>
    ///提示 text
    /// </summary>
    private UILabel LbTip;
    private UILabel LbCoin;
    private UISprite BuildCoinSp;
    private UILabel Lb_BtLb;

    private List<UILabel> LbList = new List<UILabel>();

    private GameObject bgblack;

    /// <summary>
    /// 构造函数
    /// </summary>
    private UiCash()
    { }

    /// <summary>
    /// 重载构造函数
    /// </summary>
    /// <param name="transform"></param>
    public UiCash(Transform transform)
    {
        // InitTrans runs before the scaling below that reads Father. Each Find path must exist in
        // the loaded prefab, because a null result throws at .gameObject or GetComponent.
        InitTrans(transform);
        bgblack = transform.Find("Bg_Black").gameObject;
        Bt_Close = transform.Find("Bt_Close").gameObject;
        Bt_Buy = transform.Find("Bt_Get").gameObject;
        LbMoney = transform.Find("BtBg0/Money").GetComponent<UILabel>();
        LbTip = transform.Find("BtBg0/Tip").GetComponent<UILabel>();
        BuildCoinSp = transform.Find("BtBg0/Icon").GetComponent<UISprite>();
        LbCoin = transform.Find("BtBg0/CoinLb").GetComponent<UILabel>();
        Lb_BtLb = transform.Find("Bt_Get/Label").GetComponent<UILabel>();

        // The close button goes through ClickHide, so it plays the shrink animation before hiding
        // instead of closing at once.
        UIEventListener.Get(Bt_Close).onClick += this.ClickHide;
        UIEventListener.Get(Bt_Buy).onClick += this.ClickBuy;

        // SetShow replaces this text, because LbList[1] below is the same BtBg0/Tip label.
        LbTip.text = ConfigManager.ClinetLanguageConfig[55].describe;

        Father.transform.localScale = new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient);
        // The order of LbList matters, because SetShow writes index 0 to the header, index 1 to
        // the tip and index 2 to the button label.
        LbList.Add(transform.Find("Head").GetComponent<UILabel>());
        LbList.Add(transform.Find("BtBg0/Tip").GetComponent<UILabel>());
        LbList.Add(transform.Find("Bt_Get/Label").GetComponent<UILabel>());
    }

    /// <summary>
    /// 自身
    /// </summary>
    [HideInInspector]
    public static UiCash Self
    {
        get
        {
            // The window is built on first access by loading the UiName prefab, and later accesses
            // reuse that instance.
            if (self == null)
            {
                self = new UiCash(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }

    /// <summary>
    /// 点击购买按钮
    /// </summary>
    /// <param name="go">按钮</param>
    private void ClickBuy(GameObject go)
    {
        // A missing key counts as step 0, the free claim.
        int CashIndex = 0;
        if(PlayerPrefs.HasKey("CashIndex"))
        {
            CashIndex = PlayerPrefs.GetInt("CashIndex");
        }

        // 3600*3 is 10800 seconds, so the reward is three hours of offline earnings, recomputed on
        // each click.
        BigInt Money = ConfigManager.GetOfflineEarningsMath(3600*3,false);

        // Step 0 credits at once at no cost, plays the build-money animation instead of the coin
        // burst, and moves to step 1.
        if(CashIndex == 0)    //免费
        {            
             ConfigManager.UpdateCurLandBuildCoin(Money, true);

            PlayerPrefs.SetInt("CashIndex",1);
            // Closed before the burst, which keeps dragging off until it ends.
            Hide();
            UiBuildMoneyAni.Self.SetShow(Money);

        }
        else if(CashIndex == 1)        //免费+广告
        {
            // Both events record whether an ad is loaded, and they are sent before the check, so
            // attempts with no ad ready are logged too.
            GA_Ctrl.GA_EVENT("VideoWatchtime","CashWatchtime",AdMgr.Instance.IsRewardVideoAdLoaded);
            GA_Ctrl.GA_EVENT("Videoloaded","CashWatchtime",AdMgr.Instance.IsRewardVideoAdLoaded);
            if(AdMgr.Instance.IsRewardVideoAdLoaded)
            {
                // The credit, the step change and Hide happen only in the callback when state is
                // true. A failed or skipped ad shows a message and leaves CashIndex at 1, so the
                // next click offers the ad again.
                AdMgr.Instance.ShowRewardAd((bool state) =>
                {
                    if (state)
                    {
                                    GA_Ctrl.GA_EVENT("playmv", true);
                        GA_Ctrl.GA_EVENT("playmvroot", 2, true);
						ConfigManager.UpdateCurLandBuildCoin(Money, true);
                        // Coins fly from the buy button to the role panel's first moveroot anchor,
                        // and type 1 selects the mixed coin and money burst.
                        UiCoinParAni.Self.SetShow(Bt_Buy.transform.position,UiRolePanel.Self.moveroot[0].position,Money,1);


                        PlayerPrefs.SetInt("CashIndex",2);

                        Hide();

                    }
                    else
                    {
                        UiAdvancedTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[1].describe, "Ok", "Ok", null, null, true, string.Empty);
                                    GA_Ctrl.GA_EVENT("playmv", false);
                        GA_Ctrl.GA_EVENT("playmvroot", 2, false);
					}
                }, 2);
            }
            else
            {
                UiTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[42].describe);
            }
        }
        else if(CashIndex == 2)    //10Diamond  
        {
            // The diamond check comes before any credit, so a player short of diamonds only sees a
            // tip and nothing changes.
            if (ConfigManager.CurUseConfig.Diamond < 10)
            {
                UiTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[229].describe);
                return;
            }

			ConfigManager.UpdateCurLandBuildCoin(Money, true);
            UiCoinParAni.Self.SetShow(Bt_Buy.transform.position,UiRolePanel.Self.moveroot[0].position,Money,1);

            // 10 is passed to UpdateDiamond after the credit, and the next click falls into the
            // final branch.
            ConfigManager.UpdateDiamond(10);

            PlayerPrefs.SetInt("CashIndex",3);
            Hide();

        }
        else        //10Diamond  
        {
            // This branch covers every CashIndex other than 0, 1 and 2, so it is the last step. It
            // writes 4 and hides the role panel's cash button, which leaves the ladder finished.
            if (ConfigManager.CurUseConfig.Diamond < 10)
            {
                UiTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[229].describe);
                return;
            }

            ConfigManager.UpdateDiamond(10);
            PlayerPrefs.SetInt("CashIndex",4);

            ConfigManager.UpdateCurLandBuildCoin(Money, true);
            UiCoinParAni.Self.SetShow(Bt_Buy.transform.position,UiRolePanel.Self.moveroot[0].position,Money,1);
            UiRolePanel.Self.Bt_Cash.SetActive(false);
            // For each land, this removes only the first buff whose BufIndex is 99. The break
            // stops the forward loop right after RemoveAt, so no entry is skipped by the shifted
            // indexes.
            foreach (var item in ConfigManager.CurUseConfig.LandList)
            {
                for (int i = 0; i < item.Value.land.Buflist.Count; i++)
                {
                    if (item.Value.land.Buflist[i].BufIndex == 99)
                    {
                        item.Value.land.Buflist.RemoveAt(i);
                        break;
                    }
                }
            }
            Hide();

        }
    }

    /// <summary>
    /// 隐藏窗口
    /// </summary>
    public override void Hide()
    {
        SoundHelper.Self.PlaySound("panelclose");
        // This turns dragging back on after Show turned it off, so every close path, animated or
        // not, must end here.
        GameManager.Self.candrag = true;
        base.Hide();
    }

    /// <summary>
    /// The window swells to 0.1 above its normal scale in 0.05s, shrinks to 0.01 in 0.15s, and then
    /// calls Hide. The backdrop is dropped first, so the shrink plays over the scene.
    /// </summary>
    public void AniHide()
    {
        bgblack.SetActive(false);
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient + 0.1f, GameManager.Self.YBigCoefficient + 0.1f, GameManager.Self.ZBigCoefficient + 0.1f), 0.05f).SetEase(Ease.Linear).OnComplete(delegate ()
        {
            Father.transform.DOScale(new Vector3(0.01f, 0.01f, 0.01f), 0.15f).SetEase(Ease.Linear).OnComplete(delegate ()
            {

                Hide();
            }
             );
        });
    }

    /// <summary>
    /// 显示窗口
    /// </summary>
    public override void Show()
    {
        SoundHelper.Self.PlaySound("panelopen");
        GameManager.Self.candrag = false;
        base.Show();
        bgblack.SetActive(true);
        // The scale is reset to 0.1 before the tween, so a window that AniHide left at 0.01
        // reopens from a known size. OutBack overshoots the target briefly before it settles.
        Father.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient), 0.3f).SetEase(Ease.OutBack).OnComplete(delegate ()
        {

        }
        );
    }

    private void ClickHide(GameObject go)
    {
        AniHide();
    }

    private void ClickClose(GameObject go)
    {
        this.Hide();
    }

    /// <summary>
    /// The window should be opened through this method rather than Show, so that the labels, the
    /// amount and the step are refreshed first.
    /// </summary>
    public void SetShow()
    {
        //语言文字
        LbList[0].text = ConfigManager.ClinetLanguageConfig[81].describe;
        LbList[1].text = ConfigManager.ClinetLanguageConfig[141].describe;
        // The branch below replaces this button text, because Lb_BtLb is the same Bt_Get/Label.
        LbList[2].text = ConfigManager.ClinetLanguageConfig[134].describe;



        BigInt Money = ConfigManager.GetOfflineEarningsMath(3600*3,false);
        LbMoney.text = Money.GetUnitText();

        int CashIndex = 0;
        if(PlayerPrefs.HasKey("CashIndex"))
        {
            CashIndex = PlayerPrefs.GetInt("CashIndex");
        }

        // The cost shown follows ClickBuy: "0" for the free step, hidden for the ad step, and "10"
        // for any later step.
        if (CashIndex == 0)
        {
            Lb_BtLb.text = ConfigManager.ClinetLanguageConfig[7].describe;
            LbCoin.gameObject.SetActive(true);
            LbCoin.text = "0";

        }
        else if (CashIndex == 1)
        {
            LbCoin.gameObject.SetActive(false);
            Lb_BtLb.text = ConfigManager.ClinetLanguageConfig[31].describe;

        }
        else
        {
            LbCoin.gameObject.SetActive(true);
            LbCoin.text = "10";
            Lb_BtLb.text = ConfigManager.ClinetLanguageConfig[6].describe;
        }

        // The icon follows the current land, so CurLandIndex 2 gives "icon_mainland_2".
        BuildCoinSp.spriteName = "icon_mainland_" + ConfigManager.CurUseConfig.CurLandIndex;
        this.Show();
    }

}
