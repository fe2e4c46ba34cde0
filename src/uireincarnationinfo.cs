/*
 * Shows a second panel that offers two confirm paths, each leading to a UiAdvancedTip dialog with
 * a plain action and a reward-video action. The panel is lazily created through Self like the
 * first one. SetShow fills the texts and computes the current and the prospective multiplier. It
 * also stores curlv from the main build level, which both click handlers later award through
 * ConfigManager.UpdateGold and the coin animation, so SetShow must run before either button is
 * used. The diamond path needs more than 100 diamonds, while the build path has no check. A
 * successful video calls ReincarnationCurLand with true as its second argument.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
/// <summary>
/// 转生升级Tips界面
/// </summary>
public class UiReincarnationInfo : ItemBase
{
    private static UiReincarnationInfo self;

    [HideInInspector]
    public static UiReincarnationInfo Self
    {
        get
        {
            if (self == null)
            {
                self = new UiReincarnationInfo(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }

    public static string UiName = "UiManager/UiReincarnationInfo";
    // 关闭按钮
    private GameObject Bt_Close;
    private GameObject Bt_BuildCoin;
    private GameObject Bt_Dim;
    private List<UILabel> Lblist = new List<UILabel>();
    private List<UILabel> NubList = new List<UILabel>();
    /// <summary>
    /// Holds GetCurBuildMainLv()/500 as set by SetShow. For example, a level of 1234 gives 2. It
    /// stays 0 until SetShow first runs.
    /// </summary>
    private int curlv;
    private UiReincarnationInfo()
    {

    }

    public UiReincarnationInfo(Transform transform)
    {
        InitTrans(transform);
        // Lblist slots 0 to 5 and NubList slots 0 to 3 are written by index in SetShow, so the
        // order of these Adds matters.
        Lblist.Add(transform.Find("Lb0").GetComponent<UILabel>());
        Lblist.Add(transform.Find("Lb1").GetComponent<UILabel>());
        Lblist.Add(transform.Find("Lb2").GetComponent<UILabel>());
        Lblist.Add(transform.Find("Lb3").GetComponent<UILabel>());
        Lblist.Add(transform.Find("Bt_BuildCoin/Lb0").GetComponent<UILabel>());
        Lblist.Add(transform.Find("Bt_Dim/Lb0").GetComponent<UILabel>());
        // NubList[2] also serves as the start point of the coin animation after a watched video.
        NubList.Add(transform.Find("Nub1").GetComponent<UILabel>());
        NubList.Add(transform.Find("Nub2").GetComponent<UILabel>());
        NubList.Add(transform.Find("Nub3").GetComponent<UILabel>());
        NubList.Add(transform.Find("Bt_Dim/Lb1").GetComponent<UILabel>());
        Bt_Close = transform.Find("Bt_Close").gameObject;
        UIEventListener.Get(Bt_Close).onClick += ClickHide;
        Bt_BuildCoin = transform.Find("Bt_BuildCoin").gameObject;
        Bt_Dim = transform.Find("Bt_Dim").gameObject;
        UIEventListener.Get(Bt_BuildCoin).onClick += ClickBuildChange;
        UIEventListener.Get(Bt_Dim).onClick += ClickDimChange;
    }
    private void ClickDimChange(GameObject go)
    {
        // Strictly greater than 100, so exactly 100 diamonds shows tip 229 instead of the dialog.
        if (ConfigManager.CurUseConfig.Diamond > 100)
        {
            AdMgr.Instance.ShowInterAd(AdMgr.ADSSHOWTYPE.LEVELPREVIEW);
            GA_Ctrl.GA_EVENT("UiReincarnation", "Bt_Reincarnation");
            int str1 = 29;
            int str2 = 32;
            int str3 = 31;
            // When CanShowMovie is false, all three dialog texts switch to a different set of
            // language entries.
            if (!NativeConnect.Connect.CanShowMovie)
            {
                str1 = 234;
                str2 = 236;
                str3 = 235;
            }
            // The first callback is the plain confirm and the second is the video option. The
            // trailing arguments are passed through to UiAdvancedTip as given.
            UiAdvancedTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[str1].describe, ConfigManager.ClinetLanguageConfig[str2].describe, ConfigManager.ClinetLanguageConfig[str3].describe, () =>
            {
                // The plain diamond path reincarnates with (true, false) and grants no gold here.
                ConfigManager.ReincarnationCurLand(true, false);
                UiAdvancedTip.Self.Hide();

            }, () =>
            {
                GA_Ctrl.GA_EVENT("Videoloaded", "UiReincarnationWatchtime", AdMgr.Instance.IsRewardVideoAdLoaded);
                GA_Ctrl.GA_EVENT("VideoWatchtime", "UiReincarnationWatchtime", AdMgr.Instance.IsRewardVideoAdLoaded);
                // Without a loaded reward video, tip 42 is shown and nothing is reincarnated.
                if (AdMgr.Instance.IsRewardVideoAdLoaded)
                {
                    //开始播放视频
                    AdMgr.Instance.ShowRewardAd((bool state) =>
                    {
                        // Only a completed video (state true) reincarnates, grants curlv gold and
                        // plays the coin animation. Otherwise the dialog is replaced by the
                        // failure message from entry 1.
                        if (state)
                        {
                            GA_Ctrl.GA_EVENT("playmvroot", 6, true);
                            GA_Ctrl.GA_EVENT("playmv", true);
                            ConfigManager.ReincarnationCurLand(true, true);
                            UiAdvancedTip.Self.Hide();
                            ConfigManager.UpdateGold(curlv, true);
                            // Coins fly from the curlv label toward UiRolePanel.Self.moveroot[2],
                            // with curlv as the amount.
                            UiCoinParAni.Self.SetShow(NubList[2].gameObject.transform.position, UiRolePanel.Self.moveroot[2].transform.position,new BigInt(curlv),3);
                        }
                        else
                        {
                            GA_Ctrl.GA_EVENT("playmvroot", 6, false);
                            GA_Ctrl.GA_EVENT("playmv", false);
                            UiAdvancedTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[1].describe, "Ok", "Ok");
                        }
                    }, 8);
                }
                else
                {
                    //显示还没有视频
                    UiTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[42].describe);
                }

            }, false, ConfigManager.ClinetLanguageConfig[28].describe);
        }
        else
        {
            UiTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[229].describe);
        }
    }
    /// <summary>
    /// Shows the interstitial and the dialog on every click, with no diamond check. The plain path
    /// grants curlv gold before calling ReincarnationCurLand(false, false).
    /// </summary>
    private void ClickBuildChange(GameObject go)
    {
        int str1 = 29;
        int str2 = 32;
        int str3 = 31;
        AdMgr.Instance.ShowInterAd(AdMgr.ADSSHOWTYPE.LEVELPREVIEW);
        if (!NativeConnect.Connect.CanShowMovie)
        {
            str1 = 234;
            str2 = 236;
            str3 = 235;
        }
        UiAdvancedTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[str1].describe, ConfigManager.ClinetLanguageConfig[str2].describe, ConfigManager.ClinetLanguageConfig[str3].describe, () =>
        {
            //转生建筑方法
            ConfigManager.UpdateGold(curlv, true);
            // Both flags are false, in contrast to the diamond path, which passes true as the
            // first argument.
            ConfigManager.ReincarnationCurLand(false, false);

            UiAdvancedTip.Self.Hide();

        }, () =>
        {
            GA_Ctrl.GA_EVENT("Videoloaded", "UiReincarnationWatchtime", AdMgr.Instance.IsRewardVideoAdLoaded);
            GA_Ctrl.GA_EVENT("VideoWatchtime", "UiReincarnationWatchtime", AdMgr.Instance.IsRewardVideoAdLoaded);
            if (AdMgr.Instance.IsRewardVideoAdLoaded)
            {
                //开始播放视频

                AdMgr.Instance.ShowRewardAd((bool state) =>
                {
                    if (state)
                    {
                        GA_Ctrl.GA_EVENT("playmvroot", 6, true);
                        GA_Ctrl.GA_EVENT("playmv", true);
                        // On the video path the tip is hidden first, then the land reincarnates,
                        // then gold is granted, which is the reverse of the plain path's order of
                        // gold and reincarnation.
                        UiAdvancedTip.Self.Hide();
                        //转生并且免费得
                        ConfigManager.ReincarnationCurLand(false, true);
                        ConfigManager.UpdateGold(curlv, true);
                        UiCoinParAni.Self.SetShow(NubList[2].gameObject.transform.position, UiRolePanel.Self.moveroot[2].transform.position, new BigInt(curlv), 3);

                    }
                    else
                    {
                        GA_Ctrl.GA_EVENT("playmvroot", 6, false);
                        GA_Ctrl.GA_EVENT("playmv", false);
                        UiAdvancedTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[1].describe, "Ok", "Ok");
                    }
                }, 8);
            }
            else
            {
                //显示还没有视频
                UiTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[42].describe);
            }
        }, false, "");
    }
    public void SetShow()
    {
        Lblist[0].text = ConfigManager.ClinetLanguageConfig[95].describe;
        Lblist[1].text = ConfigManager.ClinetLanguageConfig[96].describe;
        Lblist[2].text = ConfigManager.ClinetLanguageConfig[121].describe;
        Lblist[3].text = ConfigManager.ClinetLanguageConfig[122].describe;
        // Any "-" in entry 123 becomes a line break, so that text wraps inside the button label.
        Lblist[4].text = ConfigManager.ClinetLanguageConfig[123].describe.Replace("-", "\n");
        Lblist[5].text = ConfigManager.ClinetLanguageConfig[124].describe;
        string Coins = ConfigManager.CurUseConfig.LandCoinList[ConfigManager.CurUseConfig.CurLandIndex].Landmoney.AngelCoin;
        string AngelcoinNub = ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.AngelcoinNub;
        int Angelmod = ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Angelmod;
        // Current multiplier, as on the first panel. For example, AngelcoinNub 50 and Angelmod 10
        // give "X" plus 105.
        NubList[0].text = "X"+(new BigInt(AngelcoinNub) * new BigInt(Angelmod) / 100 + 100).GetUnitText();
        // Prospective multiplier adds the land's coins to AngelcoinNub before scaling. For
        // example, 50 plus 30 coins at 10 gives 80*10/100 + 100 = 108.
        NubList[1].text = "X" + ((new BigInt(AngelcoinNub) + new BigInt(Coins)) * new BigInt(Angelmod) / 100 + 100).GetUnitText();
        // This is integer division, so any main level below 500 yields 0 gold on either path.
        curlv = ConfigManager.GetCurBuildMainLv() / 500;
        NubList[2].text = curlv.ToString();
        NubList[3].text = ConfigManager.ClinetLanguageConfig[226].describe;
        // Show runs last, so the panel opens with every label already filled.
        Show();
    }
    public override void Hide()
    {
        SoundHelper.Self.PlaySound("panelclose");
        GameManager.Self.candrag = true;
        base.Hide();
    }
    /// <summary>
    /// Closes with the same two-step shrink as the first panel, but takes no callback and has no
    /// background or ad step.
    /// </summary>
    public void AniHide()
    {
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
        SoundHelper.Self.PlaySound("panelopen");
        GameManager.Self.candrag = false;
        base.Show();
        // Pops in from 0.1 to the base scale over 0.3s, with no background toggle unlike the first
        // panel.
        Father.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient), 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
        {
        });
    }

    private void ClickHide(GameObject go)
    {
        AniHide();
    }
}
