/*
 * Runs a pop-up for a boost buff with BufIndex 1 on the current land. The panel holds two
 * sub-panels: NoneRoot, shown while the land has no such buff and offering a reward video to start
 * one, and UseRoot, shown while one runs and offering a countdown, another video or a diamond
 * purchase that raises the multiplier by one. SetShow picks the sub-panel by scanning the land's
 * Buflist, and UseRoot switches back to NoneRoot when GameManager's UpdateBuffer event reports the
 * buff done. The multiplier is saved per land in PlayerPrefs under "addCashBufNub_" plus the land
 * index, defaulting to 2 when the key is absent.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class UiDoubleCash : ItemBase
{
    /// <summary>
    /// Prefab path handed to ToolManager.LoadUi the first time Self is read.
    /// </summary>
    public static string UiName = "UiManager/UiDoubleCash";

    /// <summary>
    /// Cached singleton, filled lazily by the Self getter and then reused for the life of the
    /// program.
    /// </summary>
    private static UiDoubleCash self;

    private GameObject Bt_Close;

    private GameObject bgblack;

    /// <summary>
    /// Sub-panel under "Root0", shown when the current land has no buff with BufIndex 1.
    /// </summary>
    private NoneRoot noneroot;

    /// <summary>
    /// Sub-panel under "Root1", shown while such a buff exists; NoneRoot reaches it through
    /// Self.useroot after a successful video.
    /// </summary>
    private UseRoot useroot;

    /// <summary>
    /// Video icons on the two green buttons, shown or hidden together in SetShow according to
    /// NativeConnect.Connect.CanShowMovie.
    /// </summary>
    private GameObject TvIcon;

    private GameObject TvIcon2;

    /// <summary>
    /// Five labels whose order is fixed by the constructor; SetShow writes text into them by index
    /// 0 to 4, so the order of the Add calls and those indices must stay in step.
    /// </summary>
    private List<UILabel> LbList = new List<UILabel>();

    /// <summary>
    /// Sub-panel for a land with no running boost, where a reward video starts one.
    /// </summary>
    public class NoneRoot : ItemBase
    {
        private GameObject Bt_Add;

        private UILabel LbAdd;

        private UILabel LbTip;

        /// <summary>
        /// Binds the green button and starts an endless pulse: the button scales toward 1.07 twice
        /// in 0.2 s steps, the sequence waits 1.5 s, and SetLoops(-1) repeats it without end.
        /// </summary>
        public NoneRoot(Transform ts)
        {
            this.InitTrans(ts);
            this.Bt_Add = ts.Find("Button_green").gameObject;
            // Plain assignment, so it replaces any click handler already on the button instead of
            // adding to it.
            UIEventListener.Get(this.Bt_Add).onClick = ClickAdd;
            Sequence sequence = DOTween.Sequence();
            sequence.Insert(
                0f,
                this.Bt_Add.transform.DOScale(new Vector3(1.07f, 1.07f, 1.07f), 0.2f)
                                .SetLoops(2)
                                .SetEase(Ease.OutQuad));
            sequence.AppendInterval(1.5f);
            sequence.SetLoops(-1);
            this.LbAdd = ts.Find("Label3").GetComponent<UILabel>();
            this.LbTip = ts.Find("Label4").GetComponent<UILabel>();
        }

        /// <summary>
        /// Shows the multiplier the next boost would use, read from PlayerPrefs for the current
        /// land and 2 when nothing is stored, so after purchases in UseRoot a new boost starts at
        /// the raised value.
        /// </summary>
        public override void Show()
        {
            base.Show();
            int multiplier = 2;
            if (PlayerPrefs.HasKey("addCashBufNub_" + ConfigManager.CurUseConfig.CurLandIndex))
            {
                multiplier = PlayerPrefs.GetInt("addCashBufNub_" + ConfigManager.CurUseConfig.CurLandIndex);
            }

            // Language entry 71 must hold a {0} placeholder for the multiplier.
            this.LbAdd.text = string.Format(ConfigManager.ClinetLanguageConfig[71].describe, multiplier);
            this.LbTip.text = ConfigManager.ClinetLanguageConfig[70].describe;
        }

        /// <summary>
        /// Logs two analytics events with the ad's loaded state, then plays a reward video if one
        /// is ready, otherwise shows a tip.
        /// </summary>
        private void ClickAdd(GameObject go)
        {
            GA_Ctrl.GA_EVENT(
                "Videoloaded",
                new object[]
                {
                    "uidoubleWatchtime",
                    AdMgr.Instance.IsRewardVideoAdLoaded
                });
            GA_Ctrl.GA_EVENT(
                "VideoWatchtime",
                new object[]
                {
                    "uidoubleWatchtime",
                    AdMgr.Instance.IsRewardVideoAdLoaded
                });
            if (AdMgr.Instance.IsRewardVideoAdLoaded)
            {
                // The callback gets true only when the reward was earned; success and failure each
                // log their own analytics events.
                AdMgr.Instance.ShowRewardAd(
                    delegate(bool state)
                    {
                        if (state)
                        {
                            GA_Ctrl.GA_EVENT(
                                "playmvroot",
                                new object[]
                                {
                                    3,
                                    true
                                });
                            GA_Ctrl.GA_EVENT("playmv", new object[]
                            {
                                true
                            });
                            // Preview base is the land's UnlockingPrice minus one, except that a
                            // price of exactly 1 gives 1, so the base never becomes 0 from that
                            // case.
                            BigInt previewBase;
                            if (ConfigManager.CurUseConfig
                                             .LandList[ConfigManager.CurUseConfig.CurLandIndex].land.UnlockingPrice != 1)
                            {
                                previewBase = new BigInt(
                                    ConfigManager.CurUseConfig
                                                 .LandList[ConfigManager.CurUseConfig.CurLandIndex]
                                                 .land.UnlockingPrice - 1);
                            }
                            else
                            {
                                previewBase = new BigInt(1);
                            }

                            // Same PlayerPrefs lookup as Show, repeated here because the stored
                            // value may have changed while the video played.
                            int multiplier = 2;
                            if (PlayerPrefs.HasKey("addCashBufNub_" + ConfigManager.CurUseConfig.CurLandIndex))
                            {
                                multiplier = PlayerPrefs.GetInt(
                                    "addCashBufNub_" + ConfigManager.CurUseConfig.CurLandIndex);
                            }

                            // Animates from base×100 to base×multiplier×100; for example
                            // UnlockingPrice 5 and multiplier 3 give base 4, so 400 to 1200.
                            UiUpAni.Self.SetShow(previewBase * 100, previewBase * multiplier * 100, 2);
                            Debug.Log(multiplier);
                            // Starts the boost as a new Buflist entry with index 1 carrying the
                            // stored multiplier; UpdateAllBuildEarn then recomputes earnings so
                            // the boost takes effect at once.
                            ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist
                                         .Add(new BufItem(1, 4320000, 3, 1, 0, multiplier, 2880000));
                            GameManager.Self.UpdateAllBuildEarn();
                            // Switches sub-panels: UseRoot is reached through the outer singleton,
                            // and the Hide that follows is NoneRoot's own.
                            Self.useroot.Show();
                            Hide();
                        }
                        else
                        {
                            GA_Ctrl.GA_EVENT(
                                "playmvroot",
                                new object[]
                                {
                                    3,
                                    false
                                });
                            GA_Ctrl.GA_EVENT("playmv", new object[]
                            {
                                false
                            });
                            // Failed or skipped video: shows language entry 1 in the advanced tip
                            // with an Ok button.
                            UiAdvancedTip.Self.SetShow(
                                ConfigManager.ClinetLanguageConfig[1].describe,
                                "Ok",
                                "Ok",
                                null,
                                null,
                                true,
                                string.Empty);
                        }
                    },
                    3);
            }
            else
            {
                // No video is loaded, so only a short tip with language entry 42 is shown.
                UiTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[42].describe);
            }
        }
    }

    /// <summary>
    /// Sub-panel for a running boost: shows its countdown, offers a video, and sells a +1
    /// multiplier for diamonds.
    /// </summary>
    public class UseRoot : ItemBase
    {
        private UISlider Slider;

        private UILabel LbTime;

        private GameObject Bt_Add;

        private GameObject Bt_CostMoneyAdd;

        private UILabel LbCostNub;

        private UILabel LbMainAddNub;

        private UILabel LbAddCurNub;
        
        private UILabel TbLbAddNub;

        /// <summary>
        /// Set from the buff's TotalTime in Show.
        /// </summary>
        private int curtime;

        /// <summary>
        /// Binds both buttons, adding to any existing handlers through Delegate.Combine, and
        /// subscribes to GameManager's UpdateBuffer event. The subscription is made once, here, so
        /// the countdown keeps updating even while the panel is hidden. The green button gets the
        /// same endless pulse as in NoneRoot.
        /// </summary>
        public UseRoot(Transform ts)
        {
            this.InitTrans(ts);
            this.Slider = ts.Find("Slider").GetComponent<UISlider>();
            this.LbTime = ts.Find("LbTime").GetComponent<UILabel>();
            this.Bt_Add = ts.Find("Button_green").gameObject;
            this.Bt_CostMoneyAdd = ts.Find("Button_buy").gameObject;
            this.LbCostNub = ts.Find("Button_buy/Label2").GetComponent<UILabel>();
            this.LbMainAddNub = ts.Find("Label1").GetComponent<UILabel>();
            this.LbAddCurNub = ts.Find("Label3").GetComponent<UILabel>();
            this.TbLbAddNub = ts.Find("Label4").GetComponent<UILabel>();
            UIEventListener.Get(this.Bt_Add).onClick = (UIEventListener.VoidDelegate)Delegate.Combine(
                UIEventListener.Get(this.Bt_Add).onClick,
                new UIEventListener.VoidDelegate(this.ClickAdd));
            UIEventListener.Get(this.Bt_CostMoneyAdd).onClick = (UIEventListener.VoidDelegate)Delegate.Combine(
                UIEventListener.Get(this.Bt_CostMoneyAdd).onClick,
                new UIEventListener.VoidDelegate(this.ClickMoneyAdd));
            GameManager.Self.UpdateBuffer += updatesilder;
            Sequence sequence = DOTween.Sequence();
            sequence.Insert(
                0f,
                this.Bt_Add.transform.DOScale(new Vector3(1.07f, 1.07f, 1.07f), 0.2f)
                                .SetLoops(2)
                                .SetEase(Ease.OutQuad));
            sequence.AppendInterval(1.5f);
            sequence.SetLoops(-1);
        }

        /// <summary>
        /// Handles UpdateBuffer ticks and reacts only for buff index 1. Slider fills as 1 − timer.
        /// lasttime is divided by 100 and split into h:mm:ss, with the hour part left out when it
        /// is zero. For example 372500 → 3725 → "1:02:05", and 9000 → 90 → "01:30".
        /// </summary>
        private void updatesilder(int Buffindex, float timer, int lasttime)
        {
            if (Buffindex == 1)
            {
                this.Slider.value = 1f - timer;
                string timestr = string.Empty;
                lasttime /= 100;
                int part = lasttime / 3600;
                if (part > 0)
                {
                    timestr = timestr + part + ":";
                }

                // A zero minute count still writes "00:" so the seconds always have a minutes
                // field before them.
                part = lasttime % 3600 / 60;
                if (part > 0)
                {
                    if (part.ToString().Length < 2)
                    {
                        timestr += "0";
                    }

                    timestr = timestr + part + ":";
                }
                else
                {
                    timestr += "00:";
                }

                part = lasttime % 60;
                // Zero-pads single-digit seconds by checking the printed length.
                if (part.ToString().Length < 2)
                {
                    timestr += "0";
                }

                timestr = timestr + part + string.Empty;
                this.LbTime.text = timestr;
                // Once timer reaches 1 the boost is treated as finished, so NoneRoot is shown and
                // this sub-panel hidden.
                if (timer >= 1f)
                {
                    Self.noneroot.Show();
                    this.Hide();
                }
            }
        }

        /// <summary>
        /// Buys a +1 step on the multiplier. The price is (stored multiplier − 1) × 100, capped at
        /// 500, and comes from PlayerPrefs rather than from the buff, so a stored 2 costs 100 and a
        /// stored 7 or more costs 500.
        /// </summary>
        private void ClickMoneyAdd(GameObject go)
        {
            int price = 100;
            int storedMultiplier = 2;
            if (PlayerPrefs.HasKey("addCashBufNub_" + ConfigManager.CurUseConfig.CurLandIndex))
            {
                storedMultiplier = PlayerPrefs.GetInt("addCashBufNub_" + ConfigManager.CurUseConfig.CurLandIndex);
            }

            price = (storedMultiplier - 1) * 100;
            if (price > 500)
            {
                price = 500;
            }

            // Not enough diamonds leads to tip 229 and nothing else changes.
            if (ConfigManager.CurUseConfig.Diamond >= price)
            {
                GA_Ctrl.GA_EVENT("UiDoubleCash", "Root1", "Button_buy");
                // Stays 0 when no index-1 buff exists, which passes the < 100 check below and
                // leads to the path that creates a fresh buff.
                int buffMultiplier = 0;
                foreach (var bufItem in ConfigManager.CurUseConfig
                                                     .LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist)
                {
                    if (bufItem.BufIndex == 1)
                    {
                        buffMultiplier = bufItem.BufUpClinet;
                        break;
                    }
                }

                // The multiplier is capped below 100; at 100 or more, tip 49 is shown and no
                // diamonds are taken.
                if (buffMultiplier < 100)
                {
                    // Diamonds are taken before the buff is located.
                    ConfigManager.UpdateDiamond(price, false);
                    // The cost label now shows the next step's price, one step higher and capped
                    // at 500; for example paying 200 shows 300.
                    if (price < 500)
                    {
                        this.LbCostNub.text = (price + 100).ToString();
                    }
                    else
                    {
                        this.LbCostNub.text = "500";
                    }

                    bool found = false;
                    for (var i = 0;
                         i < ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist
                                          .Count;
                         i++)
                    {
                        if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i]
                                         .BufIndex == 1)
                        {
                            found = true;
                            // Raises the live multiplier by one and writes it back to PlayerPrefs,
                            // keeping the stored value in step with the buff so the next price and
                            // any later fresh buff use it.
                            ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land
                                         .Buflist[i].BufUpClinet = ConfigManager.CurUseConfig
                                                                                .LandList[
                                                                                     ConfigManager.CurUseConfig
                                                                                                  .CurLandIndex].land
                                                                                .Buflist[i].BufUpClinet + 1;
                            PlayerPrefs.SetInt(
                                "addCashBufNub_" + ConfigManager.CurUseConfig.CurLandIndex,
                                ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land
                                             .Buflist[i].BufUpClinet);
                            // Updates this panel's two text labels, UiRolePanel's two "x" labels
                            // and this panel's "X" label with the new multiplier.
                            this.LbMainAddNub.text = string.Format(
                                ConfigManager.ClinetLanguageConfig[50].describe,
                                ConfigManager.CurUseConfig
                                             .LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i]
                                             .BufUpClinet);
                            this.LbAddCurNub.text = string.Format(
                                ConfigManager.ClinetLanguageConfig[51].describe,
                                ConfigManager.CurUseConfig
                                             .LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i]
                                             .BufUpClinet);
                            UiRolePanel.Self.LbAdvBtNubLb1.text = "x" + ConfigManager.CurUseConfig
                                                                                     .LandList[
                                                                                          ConfigManager.CurUseConfig
                                                                                                       .CurLandIndex]
                                                                                     .land.Buflist[i].BufUpClinet;
                            UiRolePanel.Self.LbAdvBtNubLb2.text = "x" + ConfigManager.CurUseConfig
                                                                                     .LandList[
                                                                                          ConfigManager.CurUseConfig
                                                                                                       .CurLandIndex]
                                                                                     .land.Buflist[i].BufUpClinet;
                            TbLbAddNub.text = "X" + ConfigManager.CurUseConfig
                                                                 .LandList[ConfigManager.CurUseConfig.CurLandIndex]
                                                                 .land.Buflist[i].BufUpClinet;
                            break;
                        }
                    }

                    // If the boost expired between opening the pop-up and paying, a fresh boost is
                    // created at the stored multiplier. In that case the multiplier is not raised,
                    // and neither is the price.
                    if (!found)
                    {
                        // Restores the cost label to the price just paid, since the multiplier did
                        // not rise.
                        this.LbCostNub.text = price.ToString();
                        int freshMultiplier = 2;
                        if (PlayerPrefs.HasKey("addCashBufNub_" + ConfigManager.CurUseConfig.CurLandIndex))
                        {
                            freshMultiplier = PlayerPrefs.GetInt("addCashBufNub_" + ConfigManager.CurUseConfig.CurLandIndex);
                        }

                        ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist
                                     .Add(new BufItem(1, 4320000, 3, 1, 0, freshMultiplier, 2880000));
                        this.LbMainAddNub.text = string.Format(ConfigManager.ClinetLanguageConfig[50].describe, freshMultiplier);
                        this.LbAddCurNub.text = string.Format(ConfigManager.ClinetLanguageConfig[51].describe, freshMultiplier);
                        UiRolePanel.Self.LbAdvBtNubLb1.text = "x" + freshMultiplier.ToString();
                        UiRolePanel.Self.LbAdvBtNubLb2.text = "x" + freshMultiplier.ToString();
                        TbLbAddNub.text = "X" + freshMultiplier.ToString();
                    }

                    // Recomputes earnings for both the raised and the freshly created buff.
                    GameManager.Self.UpdateAllBuildEarn();
                }
                else
                {
                    UiTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[49].describe);
                }
            }
            else
            {
                UiTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[229].describe);
            }
        }

        /// <summary>
        /// Fills the labels from the land's current buff. If it exists, the price is (BufUpClinet −
        /// 1) × 100 capped at 500; for example a multiplier of 4 gives 300.
        /// </summary>
        public override void Show()
        {
            base.Show();
            foreach (var bufItem in ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land
                                                 .Buflist)
            {
                if (bufItem.BufIndex == 1)
                {
                    // Takes TotalTime from the first index-1 buff only; the loop stops at the
                    // first match.
                    this.curtime = bufItem.TotalTime;
                    break;
                }
            }

            int price = 100;
            bool found = false;
            foreach (var bufItem in ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land
                                                  .Buflist)
            {
                if (bufItem.BufIndex == 1)
                {
                    found = true;
                    Debug.Log(bufItem.BufUpClinet);
                    // Uncapped here; the 500 cap is applied after the loop, in the found branch.
                    price = (bufItem.BufUpClinet - 1) * 100;
                    this.TbLbAddNub.text = "X" + bufItem.BufUpClinet;
                    this.LbMainAddNub.text = string.Format(
                        ConfigManager.ClinetLanguageConfig[50].describe,
                        bufItem.BufUpClinet);
                    this.LbAddCurNub.text = string.Format(
                        ConfigManager.ClinetLanguageConfig[51].describe,
                        bufItem.BufUpClinet);
                    break;
                }
            }

            Debug.Log(found);
            // With no live buff, the stored multiplier, or x2 by default, drives the labels. The
            // price is capped at 500 here too.
            if (!found)
            {
                int multiplier = 2;
                if (PlayerPrefs.HasKey("addCashBufNub_" + ConfigManager.CurUseConfig.CurLandIndex))
                {
                    multiplier = PlayerPrefs.GetInt("addCashBufNub_" + ConfigManager.CurUseConfig.CurLandIndex);
                }

                this.LbCostNub.text = Math.Min((multiplier - 1) * 100, 500).ToString();
                this.LbMainAddNub.text = string.Format(ConfigManager.ClinetLanguageConfig[50].describe, multiplier);
                this.LbAddCurNub.text = string.Format(ConfigManager.ClinetLanguageConfig[51].describe, multiplier);
                this.TbLbAddNub.text = "X" + multiplier.ToString();
            }
            else
            {
                if (price > 500)
                {
                    price = 500;
                }

                this.LbCostNub.text = price.ToString();
            }
        }

        /// <summary>
        /// Plays a reward video to help a running boost. If the buff is still present, 1440000 is
        /// taken from its HaveRunTime. If it has gone, a new one is created at the stored
        /// multiplier. When no video is loaded, only the two analytics events are logged.
        /// </summary>
        private void ClickAdd(GameObject go)
        {
            GA_Ctrl.GA_EVENT(
                "Videoloaded",
                new object[]
                {
                    "uidoubleWatchtime",
                    AdMgr.Instance.IsRewardVideoAdLoaded
                });
            GA_Ctrl.GA_EVENT(
                "VideoWatchtime",
                new object[]
                {
                    "uidoubleWatchtime",
                    AdMgr.Instance.IsRewardVideoAdLoaded
                });
            if (AdMgr.Instance.IsRewardVideoAdLoaded)
            {
                AdMgr.Instance.ShowRewardAd(
                    delegate(bool state)
                    {
                        if (state)
                        {
                            GA_Ctrl.GA_EVENT("playmv", new object[]
                            {
                                true
                            });
                            bool found = false;
                            for (var i = 0;
                                 i < ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land
                                                  .Buflist.Count;
                                 i++)
                            {
                                if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex]
                                                 .land.Buflist[i].BufIndex == 1)
                                {
                                    found = true;
                                    // Subtracts from HaveRunTime and clamps at zero; for example
                                    // 1000000 − 1440000 = −440000, which becomes 0.
                                    ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land
                                                 .Buflist[i].HaveRunTime = ConfigManager.CurUseConfig
                                                                                        .LandList[
                                                                                             ConfigManager.CurUseConfig
                                                                                                          .CurLandIndex]
                                                                                        .land.Buflist[i].HaveRunTime -
                                                                           1440000;
                                    if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex]
                                                     .land.Buflist[i].HaveRunTime < 0)
                                    {
                                        ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex]
                                                     .land.Buflist[i].HaveRunTime = 0;
                                    }

                                    GA_Ctrl.GA_EVENT("UiDoubleCash", "Root1", "Button_green");
                                    break;
                                }
                            }

                            // The buff ended while the video played, so it is recreated like
                            // NoneRoot does, and earnings are recomputed.
                            if (!found)
                            {
                                int multiplier = 2;
                                if (PlayerPrefs.HasKey("addCashBufNub_" + ConfigManager.CurUseConfig.CurLandIndex))
                                {
                                    multiplier = PlayerPrefs.GetInt(
                                        "addCashBufNub_" + ConfigManager.CurUseConfig.CurLandIndex);
                                }

                                ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land
                                             .Buflist.Add(new BufItem(1, 4320000, 3, 1, 0, multiplier, 2880000));
                                GameManager.Self.UpdateAllBuildEarn();
                                GA_Ctrl.GA_EVENT("UiDoubleCash", "Root0", "Button_green");
                            }
                        }
                        else
                        {
                            GA_Ctrl.GA_EVENT("playmv", new object[]
                            {
                                false
                            });
                            UiAdvancedTip.Self.SetShow(
                                ConfigManager.ClinetLanguageConfig[1].describe,
                                "Ok",
                                "Ok",
                                null,
                                null,
                                true,
                                string.Empty);
                        }
                    },
                    3);
            }
        }
    }

    /// <summary>
    /// Only callable from inside the class; the Self getter always uses the Transform overload.
    /// </summary>
    private UiDoubleCash()
    {
    }

    /// <summary>
    /// Wires the close button and the black backdrop to the animated close, builds both sub-panels
    /// from Root0 and Root1, scales the panel to GameManager's big coefficients, and collects the
    /// labels SetShow fills.
    /// </summary>
    public UiDoubleCash(Transform transform)
    {
        InitTrans(transform);
        this.Bt_Close = transform.Find("Bt_Close").gameObject;
        this.bgblack = transform.Find("Bg/Bg_Black").gameObject;
        UIEventListener.Get(this.Bt_Close).onClick = (UIEventListener.VoidDelegate)Delegate.Combine(
            UIEventListener.Get(this.Bt_Close).onClick,
            new UIEventListener.VoidDelegate(this.ClickHide));
        UIEventListener.Get(this.bgblack).onClick = (UIEventListener.VoidDelegate)Delegate.Combine(
            UIEventListener.Get(this.bgblack).onClick,
            new UIEventListener.VoidDelegate(this.ClickHide));
        this.noneroot = new NoneRoot(transform.Find("Root0"));
        this.useroot = new UseRoot(transform.Find("Root1"));
        this.Father.transform.localScale = new Vector3(
            GameManager.Self.XBigCoefficient,
            GameManager.Self.YBigCoefficient,
            GameManager.Self.ZBigCoefficient);
        this.LbList.Add(transform.Find("Labelbg").GetComponent<UILabel>());
        this.LbList.Add(transform.Find("Root0/Label3").GetComponent<UILabel>());
        this.LbList.Add(transform.Find("Root0/Button_green/Label").GetComponent<UILabel>());
        this.LbList.Add(transform.Find("Root1/Button_green/Label").GetComponent<UILabel>());
        this.LbList.Add(transform.Find("Bg_qian/Label").GetComponent<UILabel>());
        this.TvIcon = transform.Find("Root0/Button_green/Icon").gameObject;
        this.TvIcon2 = transform.Find("Root1/Button_green/Icon").gameObject;
        // Starts hidden. Because the overridden Hide runs, first creation also plays the close
        // sound and sets candrag to true.
        this.Hide();
    }

    /// <summary>
    /// Loads the prefab and builds the panel on first access; later reads return the same instance.
    /// </summary>
    [HideInInspector]
    public static UiDoubleCash Self
    {
        get
        {
            if (self == null)
            {
                self = new UiDoubleCash(ToolManager.Self.LoadUi(UiName).transform);
            }

            return self;
        }
    }

    /// <summary>
    /// Plays the close sound and gives dragging back to GameManager before the base hide, undoing
    /// what Show turned off.
    /// </summary>
    public override void Hide()
    {
        SoundHelper.Self.PlaySound("panelclose", 2, 1f);
        GameManager.Self.candrag = true;
        base.Hide();
    }

    /// <summary>
    /// Closing animation: the backdrop is switched off at once, the panel grows 0.1 over 0.05 s,
    /// shrinks to 0.01 over 0.15 s, and only then is hidden, so Hide runs when the tween chain
    /// ends.
    /// </summary>
    public void AniHide()
    {
        this.bgblack.SetActive(false);
        this.Father.transform.DOScale(
            new Vector3(
                GameManager.Self.XBigCoefficient + 0.1f,
                GameManager.Self.YBigCoefficient + 0.1f,
                GameManager.Self.ZBigCoefficient + 0.1f),
            0.05f).SetEase(Ease.Linear).OnComplete(delegate
        {
            this.Father.transform.DOScale(new Vector3(0.01f, 0.01f, 0.01f), 0.15f).SetEase(Ease.Linear)
                .OnComplete(delegate { this.Hide(); });
        });
    }

    /// <summary>
    /// Turns off dragging while the pop-up is open. It turns the backdrop back on because AniHide
    /// turned it off, and restarts the scale from 0.1 so the OutBack tween to the big coefficients
    /// plays each time.
    /// </summary>
    public override void Show()
    {
        SoundHelper.Self.PlaySound("panelopen", 2, 1f);
        GameManager.Self.candrag = false;
        base.Show();
        this.bgblack.SetActive(true);
        this.Father.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        this.Father.transform.DOScale(
            new Vector3(
                GameManager.Self.XBigCoefficient,
                GameManager.Self.YBigCoefficient,
                GameManager.Self.ZBigCoefficient),
            0.3f).SetEase(Ease.OutBack).OnComplete(delegate { });
    }

    private void ClickHide(GameObject go)
    {
        this.AniHide();
    }

    /// <summary>
    /// Entry point for opening the panel: fills the shared labels from language entries 78, 70, 137
    /// and 138, shows the video icons only when movies can be shown, then shows UseRoot if the
    /// current land has any buff with BufIndex 1 and NoneRoot otherwise, before the animated Show.
    /// </summary>
    public void SetShow()
    {
        bool hasCashBuff = false;
        this.LbList[0].text = ConfigManager.ClinetLanguageConfig[78].describe;
        this.LbList[1].text = ConfigManager.ClinetLanguageConfig[70].describe;
        this.LbList[2].text = ConfigManager.ClinetLanguageConfig[137].describe;
        this.LbList[3].text = ConfigManager.ClinetLanguageConfig[137].describe;
        this.LbList[4].text = ConfigManager.ClinetLanguageConfig[138].describe;
        if (!NativeConnect.Connect.CanShowMovie)
        {
            this.TvIcon.SetActive(false);
            this.TvIcon2.SetActive(false);
        }
        else
        {
            this.TvIcon.SetActive(true);
            this.TvIcon2.SetActive(true);
        }

        for (var i = 0;
             i < ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist.Count;
             i++)
        {
            if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].BufIndex
                == 1)
            {
                hasCashBuff = true;
                break;
            }
        }

        if (hasCashBuff)
        {
            this.noneroot.Hide();
            this.useroot.Show();
        }
        else
        {
            this.noneroot.Show();
            this.useroot.Hide();
        }

        // Runs after the sub-panel choice, so the pop-up opens with the right sub-panel already
        // visible.
        this.Show();
    }
}
