/*
 * Drives a panel for a timed buff on the current land, tracked as the first Buflist entry with
 * BufIndex 2. SetShow fills the labels from ClinetLanguageConfig, shows one of two child roots
 * depending on whether that entry exists, and opens the panel with a scale tween. NoneRoot offers
 * a rewarded ad that adds a BufItem to that Buflist. UseRoot shows the remaining time and lets the
 * player extend the entry through an ad or with Diamond. UseRoot's countdown comes from
 * GameManager's UpdateBuffer event, and when the timer completes the view flips back to NoneRoot;
 * the single panel is built lazily through Self, and the nested roots reach each other through it.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class UiSpeedup : ItemBase {

    public static string UiName = "UiManager/UiSpeedup";
    /// <summary>
    /// Holds the one instance created by Self; it is null until the first access.
    /// </summary>
    private static UiSpeedup self;

    GameObject Bt_Close;
    NoneRoot noneroot;
    UseRoot useroot;
    GameObject bgblack;

    GameObject TvIcon;
    GameObject TvIcon2;
	
	/// <summary>
	/// Labels whose text SetShow replaces; the order they are added in the constructor fixes the
	/// LbList indices SetShow writes to, so reordering those lines changes which label gets which
	/// string.
	/// </summary>
	List<UILabel> LbList = new List<UILabel>();

#region public

    private UiSpeedup() { }

    public UiSpeedup(Transform transform)
    {
        InitTrans(transform);

        Bt_Close = transform.Find("Bt_Close").gameObject;
        bgblack = transform.Find("Bg/Bg_Black").gameObject;

        UIEventListener.Get(Bt_Close).onClick += ClickHide;

        noneroot = new NoneRoot(transform.Find("Root0"));
        useroot = new UseRoot(transform.Find("Root1"));
        // Starts at the full GameManager scale factors, the same target that Show tweens back to.
        Father.transform.localScale = new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient);
		
		LbList.Add(transform.Find("Labelbg").GetComponent<UILabel>());
		LbList.Add(transform.Find("Root0/Label3").GetComponent<UILabel>());
		LbList.Add(transform.Find("Root0/Label4").GetComponent<UILabel>());
		LbList.Add(transform.Find("Root0/Button_green/Label").GetComponent<UILabel>());
		LbList.Add(transform.Find("Root1/Button_green/Label").GetComponent<UILabel>());
		LbList.Add(transform.Find("Root1/Label3").GetComponent<UILabel>());
		LbList.Add(transform.Find("Root1/Label1").GetComponent<UILabel>());
		
		// Icons on both green buttons, which SetShow turns on or off together depending on whether
		// movies can be shown.
		TvIcon = transform.Find("Root0/Button_green/Icon").gameObject;
		TvIcon2 = transform.Find("Root1/Button_green/Icon").gameObject;

        // This calls the override, so building the panel plays the close sound and sets
        // GameManager.Self.candrag to true before the panel is ever shown.
        Hide();
    }

    /// <summary>
    /// Loads the prefab at UiName on first access and wraps it; later accesses return the same
    /// instance, so the constructors' event subscriptions run once.
    /// </summary>
    [HideInInspector]

    public static UiSpeedup Self
    {
        get
        {
            if (self == null)
            {
                self = new UiSpeedup(ToolManager.Self.LoadUi(UiName).transform);
            }
            return UiSpeedup.self;
        }
    }

    /// <summary>
    /// Restores the dragging that Show turned off, so each Show should be paired with a Hide or an
    /// AniHide.
    /// </summary>
    public override void Hide()
    {
        SoundHelper.Self.PlaySound("panelclose",2,1f);
        GameManager.Self.candrag = true;
        base.Hide();
    }
    /// <summary>
    /// Closes with a two-step tween: 0.05 s up to 0.1 over each scale factor, then 0.15 s down to
    /// 0.01, and only then Hide; the black backdrop turns off at once. With factors of 1 the panel
    /// goes 1 → 1.1 → 0.01.
    /// </summary>
    public void AniHide()
    {
        bgblack.SetActive(false);
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient + 0.1f, GameManager.Self.YBigCoefficient + 0.1f, GameManager.Self.ZBigCoefficient + 0.1f), 0.05f).SetEase(Ease.Linear).OnComplete(() =>
        {
            Father.transform.DOScale(new Vector3(0.01f, 0.01f, 0.01f), 0.15f).SetEase(Ease.Linear).OnComplete(() =>
            {
                Hide();
            });
        });

    }

    /// <summary>
    /// Opens from scale 0.1 to the GameManager factors over 0.3 s with OutBack. Setting localScale
    /// first also undoes the 0.01 that AniHide leaves behind, so a panel reopened after an animated
    /// close does not start near zero.
    /// </summary>
    public override void Show()
    {
        SoundHelper.Self.PlaySound("panelopen",2,1f);
        GameManager.Self.candrag = false;
        base.Show();
        bgblack.SetActive(true);
        Father.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient), 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
        {
           
        });
    }

    /// <summary>
    /// Close button handler, registered in the constructor; it always takes the animated path.
    /// </summary>
    void ClickHide(GameObject go)
    {
        AniHide();
    }

    /// <summary>
    /// Entry point for opening the panel: it refreshes texts and icons, chooses the root, and then
    /// shows. Indices 3 and 4 both get entry 137 because they are the two green button labels.
    /// </summary>
    public void SetShow()
    {
        LbList[0].text = ConfigManager.ClinetLanguageConfig[79].describe;
		LbList[1].text = ConfigManager.ClinetLanguageConfig[70].describe;
		LbList[2].text = ConfigManager.ClinetLanguageConfig[139].describe;
		LbList[3].text = ConfigManager.ClinetLanguageConfig[137].describe;
		LbList[4].text = ConfigManager.ClinetLanguageConfig[137].describe;
		LbList[5].text = ConfigManager.ClinetLanguageConfig[52].describe;
		LbList[6].text = ConfigManager.ClinetLanguageConfig[140].describe;
		
        // Without movie support only the ad icons on both roots are hidden; the buttons themselves
        // stay active.
        if (!NativeConnect.Connect.CanShowMovie)
            {
                TvIcon.SetActive(false);
                TvIcon2.SetActive(false);
            }
            else
            {
                TvIcon.SetActive(true);
                TvIcon2.SetActive(true);
        }
		
        // Only the first entry with BufIndex 2 matters. If the land has one, UseRoot with its
        // countdown is shown; otherwise NoneRoot with the ad offer is shown.
        bool finded = false;
        for (int i = 0; i < ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist.Count; i++)
        {
            if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].BufIndex == 2)
            {
                finded = true;
                break;
            }
        }
        if (finded)
        {
            noneroot.Hide();
            useroot.Show();
        }
        else
        {
            noneroot.Show();
            useroot.Hide();
        }
        // Show comes last, so the roots are already set when the open tween starts.
        Show();
    }

#endregion


    /// <summary>
    /// Root shown when the current land has no BufIndex 2 entry; its green button starts the buff
    /// through a rewarded ad.
    /// </summary>
    public class NoneRoot : ItemBase
    {
        GameObject Bt_Add;
        public NoneRoot(Transform ts)
        {
            InitTrans(ts);
            Bt_Add = ts.Find("Button_green").gameObject;
            UIEventListener.Get(Bt_Add).onClick += ClickAdd;

            // Pulses the green button: the scale tween to 1.07 runs for two loops, then there is a
            // 1.5 s pause, and the whole sequence repeats without end because of SetLoops(-1).
            Sequence seq = DOTween.Sequence();
            seq.Insert(0f, Bt_Add.transform.DOScale(new Vector3(1.07f, 1.07f, 1.07f), 0.2f).SetLoops(2).SetEase(Ease.OutQuad));
            seq.AppendInterval(1.5f);
            seq.SetLoops(-1);
        }

        void ClickAdd(GameObject go)
        {
            // Logs three analytics events before the ad check; the last two carry whether a
            // rewarded video is loaded.
            GA_Ctrl.GA_EVENT("UiSpeedup", "Root0", "Button_green");

            GA_Ctrl.GA_EVENT("Videoloaded", "UiSpeedupWatchtime", AdMgr.Instance.IsRewardVideoAdLoaded);

            GA_Ctrl.GA_EVENT("VideoWatchtime", "UiSpeedupWatchtime", AdMgr.Instance.IsRewardVideoAdLoaded);
            if (AdMgr.Instance.IsRewardVideoAdLoaded)
            {
                // UiWait covers the screen while the ad runs and is hidden first thing in the
                // callback, on both success and failure.
                UiWait.Self.SetShow();
                AdMgr.Instance.ShowRewardAd((state) =>
                {
                    UiWait.Self.Hide();

                    if (state)
                    {
                        GA_Ctrl.GA_EVENT("playmvroot", 7, true);
                        GA_Ctrl.GA_EVENT("playmv", true);

                        // On success the BufItem is added to the current land and building
                        // earnings are recomputed. The panel then switches to UseRoot in place,
                        // without calling SetShow again.
                        ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist.Add(new BufItem(2, 4320000, 4, 2, 0, 2, 2880000));
                        GameManager.Self.UpdateAllBuildEarn();
                        UiSpeedup.Self.useroot.Show();
                        Hide();
                    }
                    else
                    {
                        GA_Ctrl.GA_EVENT("playmvroot", 7, false);
                        GA_Ctrl.GA_EVENT("playmv", false);

                        // When the ad reports false, entry 1 is shown in an advanced tip and
                        // nothing is added.
                        UiAdvancedTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[1].describe, "Ok", "Ok", null, null,
                            true, string.Empty);
                    }
                }, AdShowScene.speedup);
            }
            else
            {
                // With no ad loaded, only a short tip with entry 42 appears.
                UiTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[42].describe);
            }
        }
    }

    /// <summary>
    /// Root shown while a BufIndex 2 entry exists. It has a slider and a time label fed by
    /// GameManager, plus buttons to extend the entry by ad or with Diamond.
    /// </summary>
    public class UseRoot : ItemBase
    {
        UISlider Slider;
        UILabel LbTime;
        GameObject Bt_Add;
        GameObject Bt_CostMoneyAdd;

        public UseRoot(Transform ts)
        {
            InitTrans(ts);
            Slider = ts.Find("Slider").GetComponent<UISlider>();
            LbTime = ts.Find("LbTime").GetComponent<UILabel>();
            Bt_Add = ts.Find("Button_green").gameObject;
            Bt_CostMoneyAdd = ts.Find("Button_buy").gameObject;
            UIEventListener.Get(Bt_Add).onClick += ClickAdd;

            UIEventListener.Get(Bt_CostMoneyAdd).onClick += ClickMoneyAdd;
            // Subscribing here ties the countdown to GameManager's UpdateBuffer event; because
            // Self builds one panel, the handler is added once.
            GameManager.Self.UpdateBuffer += updatesilder;

            Sequence seq = DOTween.Sequence();
            seq.Insert(0f, Bt_Add.transform.DOScale(new Vector3(1.07f, 1.07f, 1.07f), 0.2f).SetLoops(2).SetEase(Ease.OutQuad));
            seq.AppendInterval(1.5f);
            seq.SetLoops(-1);
        }

        /// <summary>
        /// Receives updates for every buffer and ignores all but index 2. The slider shows 1 minus
        /// timer, so a timer of 0.25 leaves it at 0.75.
        /// </summary>
        void updatesilder(int Buffindex, float timer, int lasttime)
        {
            if (Buffindex == 2)
            {
                Slider.value = 1f - timer;
                string timestr = "";
                // lasttime is divided by 100 and then split into hours, minutes and seconds. Hours
                // are omitted when zero, while minutes and seconds are padded to two digits.
                // Example: 372500 → 3725 → "1:02:05", and 6500 → 65 → "01:05".
                lasttime = lasttime / 100;
                int part = lasttime / 3600;
                if (part > 0)
                {
                    timestr = timestr + part + ":";
                }
                part = (lasttime % 3600) / 60;
                if (part > 0)
                {
                    if (part.ToString().Length < 2)
                    {
                        timestr = timestr + "0";
                    }
                    timestr = timestr + part + ":";
                }
                else
                {
                    timestr = timestr + "00:";
                }
                part = lasttime % 60;
                if (part.ToString().Length < 2)
                {
                    timestr = timestr + "0";
                }
                timestr = timestr + part + "";

                LbTime.text = timestr;

                // At a timer of 1 or above the entry has run out, so NoneRoot is shown again
                // through the singleton and this root hides.
                if (timer >= 1)
                {
                    UiSpeedup.Self.noneroot.Show();
                    Hide();
                }
            }
        }

        /// <summary>
        /// Extends the entry for 100 Diamond. UpdateDiamond is called only when the remaining time
        /// (TotalTime minus HaveRunTime of the first BufIndex 2 entry) is below 1440000; otherwise
        /// entry 41 is shown and nothing changes.
        /// </summary>
        void ClickMoneyAdd(GameObject go)
        {
            GA_Ctrl.GA_EVENT("UiSpeedup", "Root1", "Button_buy");

            if (ConfigManager.CurUseConfig.Diamond < 100)
            {
                UiTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[229].describe);
                return;
            }

            // utime stays 0 when the land has no BufIndex 2 entry, so the check below passes and a
            // new BufItem is added after UpdateDiamond.
            int utime = 0;

            for (int i = 0; i < ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist.Count; i++)
            {
                if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].BufIndex == 2)
                {
                    utime =
                        ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].
                            TotalTime -
                        ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].
                            HaveRunTime;
                    break;
                }
            }

            if (utime < 1440000)
            {
                ConfigManager.UpdateDiamond(100, false);
                bool find = false;
                for (int i = 0; i < ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist.Count; i++)
                {
                    if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].BufIndex == 2)
                    {
                        find = true;
                        // Rolling HaveRunTime back by 1440000 adds that much remaining time,
                        // clamped so HaveRunTime never goes below 0. Example: TotalTime 4320000
                        // and HaveRunTime 3500000 leave 820000, which passes; HaveRunTime becomes
                        // 2060000 and the remaining time 2260000.
                        ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].HaveRunTime = ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].HaveRunTime - 1440000;
                        if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].HaveRunTime < 0)
                        {
                            ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].HaveRunTime = 0;
                        }
                        break;
                    }
                }

                if (!find)
                {
                    ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist.Add(new BufItem(2, 4320000, 4, 2, 0, 2, 2880000));
                }
            }
            else
            {
                UiTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[41].describe);
            }
        }

        public override void Show()
        {
            base.Show();
        }
        /// <summary>
        /// Same ad flow as NoneRoot.ClickAdd, but success extends an existing entry by 1440000 with
        /// the same clamp as ClickMoneyAdd and no cap on remaining time. A BufItem is added only
        /// when no entry is found.
        /// </summary>
        void ClickAdd(GameObject go)
        {
            GA_Ctrl.GA_EVENT("UiSpeedup", "Root1", "Button_green");

            GA_Ctrl.GA_EVENT("Videoloaded", "UiSpeedupWatchtime", AdMgr.Instance.IsRewardVideoAdLoaded);

            GA_Ctrl.GA_EVENT("VideoWatchtime", "UiSpeedupWatchtime", AdMgr.Instance.IsRewardVideoAdLoaded);
            if (AdMgr.Instance.IsRewardVideoAdLoaded)
            {
                AdMgr.Instance.ShowRewardAd((state) =>
                {
                    if (state)
                    {
                        GA_Ctrl.GA_EVENT("playmv", true);

                        bool find = false;
                        for (int i = 0; i < ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist.Count; i++)
                        {
                            if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].BufIndex == 2)
                            {
                                find = true;
                                ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].HaveRunTime = ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].HaveRunTime - 1440000;
                                if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].HaveRunTime < 0)
                                {
                                    ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].HaveRunTime = 0;
                                }
                                break;
                            }
                        }

                        if (!find)
                        {
                            ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist.Add(new BufItem(2, 4320000, 4, 2, 0, 2, 2880000));
                        }
                    }
                    else
                    {
                        GA_Ctrl.GA_EVENT("playmv", false);

                        UiAdvancedTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[1].describe, "Ok", "Ok", null, null,
                            true, string.Empty);
                    }
                }, AdShowScene.speedup);
            }
            else
            {
                UiTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[42].describe);
            }
        }
    }
}
