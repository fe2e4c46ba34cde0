/*
 * Shows the rules panel for island 4. It lists each configured rule with how far island 4's
 * buildings have progressed toward it, totals the reward of the completed rules, and lets the
 * player trade island 4 away once for that total. SetShow fills the rows, and each completed row
 * adds its reward and id into the panel's nub and listindex through the static self, so those
 * totals are only valid after SetShow has run. The saved value hasselldimland gates the buy
 * button: only 1 shows it and lets ClickBuy proceed, and a finished purchase writes 2. ClickBuy
 * confirms through UiAdvancedTip, pays out and calls GoToLand, which clears island 4's saved data,
 * moves the player to island 1 if needed and removes island 4 from the current config.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
/// <summary>
/// 活动规则界面
/// </summary>
public class UiActiveRule : ItemBase
{
    /// <summary>
    /// UiActiveRule预设体名
    /// </summary>
    public static string UiName = "UiManager/UiActiveRule";
    /// <summary>
    /// 单例对象
    /// </summary>
    private static UiActiveRule self;
    /// <summary>
    /// 被克隆的对象
    /// </summary>
    private GameObject CloneObj;
    /// <summary>
    /// 购买按钮
    /// </summary>
    private GameObject Bt_Buy;
    /// <summary>
    /// 不购买按钮
    /// </summary>
    private GameObject Bt_NotBuy;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    private GameObject Bt_Close;
    /// <summary>
    /// 黑色底
    /// </summary>
    private GameObject bgblack;
    /// <summary>
    /// 方块数量索引
    /// </summary>
    private int nub = 0;
    /// <summary>
    /// 规则方块列表
    /// </summary>
    private List<UiRuleItem> UiList = new List<UiRuleItem>();
    /// <summary>
    /// 文本列表
    /// </summary>
    private List<UILabel> LbList = new List<UILabel>();
    /// <summary>
    /// 列表索引
    /// </summary>
    private List<int> listindex = new List<int>();
    /// <summary>
    /// 倒计时文本
    /// </summary>
    private UILabel Bt_NotSellLb;
    /// <summary>
    /// Only the Transform constructor is public, so the panel is built from a loaded prefab,
    /// normally once through Self.
    /// </summary>
    private UiActiveRule() { }
    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="transform"></param>
    public UiActiveRule(Transform transform)
    {
        //初始化transform
        InitTrans(transform);
        // Item0 from the prefab becomes UiList[0], the template row that SetShow clones when there
        // are more rules than rows.
        UiList.Add(new UiRuleItem(transform.Find("ScrollView/Grid/Item0")));
        CloneObj = transform.Find("ScrollView/Grid/Item0").gameObject;
        // LbList order matters: SetShow writes indexes 0 to 4 as Head, Lb1, Lb2, Lb3 and the buy
        // button label, and Lb3 at index 3 receives the reward total.
        LbList.Add(transform.Find("Head").GetComponent<UILabel>());
        //标题  19  规则
    
        LbList.Add(transform.Find("Lb1").GetComponent<UILabel>());
        //文本 1XXX 任务参与完就能获得1000个粉钻。

        LbList.Add(transform.Find("Lb2").GetComponent<UILabel>());
        //文本 1XXX 任务参与完就能获得1000个粉钻。

        LbList.Add(transform.Find("Lb3").GetComponent<UILabel>());
        //文本 1XXX 任务参与完就能获得1000个粉钻。

        LbList.Add(transform.Find("Bt_Sell/Label").GetComponent<UILabel>());
        //文本 购买  获得庆典地皮144个粉钻

        Bt_Buy = transform.Find("Bt_Sell").gameObject;

        Bt_Close = transform.Find("Bt_Close").gameObject;
        //关闭按钮

        Bt_NotSellLb = transform.Find("Bt_NotSell/Label").GetComponent<UILabel>();
        //文本 下次购买时间  10:09:12

        Bt_NotBuy = transform.Find("Bt_NotSell").gameObject;

        bgblack = transform.Find("Bg/Bg_Black").gameObject;

        // Subscribed once here, with no visibility check in the handler, so the countdown label
        // keeps being written whether or not the panel is on screen.
        GameManager.Self.UpdateBuffer += updatesilder;
        //注册buff时间倒计时事件
        UIEventListener.Get(Bt_Buy).onClick += ClickBuy;
        //注册关闭按钮
        UIEventListener.Get(Bt_Close).onClick += ClickHide;

    }
    /// <summary>
    /// 获取实例
    /// </summary>
    /// <returns></returns>
    [HideInInspector]
    public static UiActiveRule Self
    {
        get
        {
            // Built lazily: the first access loads the prefab and wraps it, and later accesses
            // return the same panel. UiRuleItem.SetShow reads the static self directly, so rows
            // can only be filled after this has run.
            if (self == null)
            {
                self = new UiActiveRule(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }
    /// <summary>
    /// 购买按钮
    /// </summary>
    /// <param name="go"></param>
    void ClickBuy(GameObject go)
    {
        //界面显示“XX粉钻购买任务r任务xxx规则”，选择确定或者取消，确定购买任务完成的奖励，取消购买无奖励：
        // The button stays on screen while the panel closes: once sold (state 2) it sells no more.
        if (PlayerPrefs.GetInt("hasselldimland") != 1)
        {
            // Returns before any dialog opens for every state other than 1, including a missing
            // key, which PlayerPrefs.GetInt reads as 0.
            return;
        }

        // The tip shows nub, the reward total from the last SetShow; the confirm action reads nub
        // again when it runs.
        string tip = string.Format(ConfigManager.ClinetLanguageConfig[167].describe,nub);
        // UiAdvancedTip puts the first text and first action on its Bt_Ok and the second text and
        // second action on its Bt_Close, so the cancel text sits with the empty action and the
        // confirm text with the payout.
        UiAdvancedTip.Self.SetShow(tip, //tips
         ConfigManager.ClinetLanguageConfig[169].describe,//取消
         ConfigManager.ClinetLanguageConfig[168].describe,  //确认
            () =>
            {
                //取消， 关闭界面
            },
            () =>
            {    //确认
                // Logs one analytics event for each completed rule id that the rows gathered
                // during SetShow.
                for (int i = 0; i < listindex.Count; i++)
                {
                    GA_Ctrl.GA_EVENT("Chalsellindex", listindex[i], true);
                }

                UiRolePanel.Self.NewLandRoot.SetActive(false);
                GA_Ctrl.GA_EVENT("Challenge_sell_dim_", nub, true);
                // State 2 makes later ClickBuy calls return early and keeps SetShow from showing
                // the buy button again.
                PlayerPrefs.SetInt("hasselldimland", 2);
                UiRolePanel.Self.NewLandRoot.SetActive(false);

                // Pays nub diamonds; the flying coin effect below is passed BigInt(nub*100), e.g.
                // 3000 for a total of 30.
                ConfigManager.UpdateDiamond(nub, true);
                
                UiCoinParAni.Self.SetShow(go.transform.position,
                    UiRolePanel.Self.moveroot[3].position,
                  new BigInt(nub*100), 1);

                //给予 玩家 固定点数的 粉钻
                 
                GoToLand();
            });
    }


    //领取buff 对刷新 缓冲条的 倒计时 监听方法-- 方块解锁界面
	void updatesilder(int Buffindex, float timer, int lasttime) {

		// Only timer index 100 drives this panel; every other index passing through the shared
		// UpdateBuffer event is ignored.
		if (Buffindex == 100) {
			string timestr = string.Empty;
			// lasttime is divided by 100 and the rest treats the result as seconds: 366100 becomes
			// 3661, which gives hour 1, minute 1, second 1 and the text 1:01:01.
			lasttime = lasttime / 100;
			int hour = lasttime / 3600;
			// Hours are unpadded and left out when zero, so under an hour only minutes and seconds
			// appear, e.g. 59 seconds gives 00:59.
			if (hour > 0) {
				timestr = timestr + hour + ":";
			}
			int minute = (lasttime % 3600) / 60;
			if (minute > 0) {
				if (minute.ToString ().Length < 2) {
					timestr = timestr + "0" + minute + ":";
				} else {
					timestr = timestr + minute + ":";
				}
			} else {
				// Zero minutes are written as 00 so the minutes field is present even when there
				// are no hours.
				timestr = timestr + "00" + ":";
			}
			int sec = lasttime % 60;
			if (sec.ToString ().Length < 2) {
				timestr += "0";
			}
			timestr = timestr + sec + string.Empty;
			Bt_NotSellLb.text = timestr;
			// Once the count reaches zero after the division, which happens for any lasttime under
			// 100, the buy button replaces the not-for-sale button; ClickBuy still checks the
			// saved state itself.
			if (lasttime <= 0) {
				Bt_Buy.SetActive (true);
				Bt_NotBuy.SetActive (false);
			}
		}


	}
    /// <summary>
    /// 去完成方块任务
    /// </summary>
    public void GoToLand()
    {
        // Must run before LandList.Remove(4) below, because it reads island 4's building list to
        // delete each building's BuildAuto_ key.
        for (int i = 0; i < ConfigManager.CurUseConfig.LandList[4].list.Count; i++)
        {
            if (PlayerPrefs.HasKey("BuildAuto_" + ConfigManager.CurUseConfig.LandList[4].list[i].BuildId))
            {
                PlayerPrefs.DeleteKey("BuildAuto_" + ConfigManager.CurUseConfig.LandList[4].list[i].BuildId);
            }
        }

        if (PlayerPrefs.HasKey("ManagerPar_" + 4))
        {
            PlayerPrefs.DeleteKey("ManagerPar_" + 4);
        }
        // Island 4's bonus counters are rewound, whichever island is current: ids 41 to 50 with
        // values 8000 to 9800, that is (i-1)*200, under the Landid_4 key.
        for (int i = 41; i < 51; i++)
        {
            PlayerPrefs.SetInt("Build_Effect_" + i + "Landid_" + 4, (i - 1) * 200);
        }
        // The reward buff goes to whichever island is current at the time of selling, before any
        // switch happens below: sold on island 4, AddOrChangeLand(1) carries it (as buffs 95 to
        // 100 are carried) to island 1 before island 4 is dropped.
        ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist.Add(new BufItem(95, 2160000, 5, 1, 1, 0, 0));//9%效率加成 6小时
        // When the player is not on island 1, they are moved back to island 1; then the island 4
        // data is dropped, whichever island the sale was made from.
        if (ConfigManager.CurUseConfig.CurLandIndex != 1)
        {
            // The island on screen is hidden before island 1 is shown.
            if (ConfigManager.CurUseConfig.CurLandIndex == 2)
            {
                DBuildManagerTwo.Self.Hide();
            }
            else if (ConfigManager.CurUseConfig.CurLandIndex == 3)
            {
                DBuildManagerThree.Self.Hide();
            }
            else
            {
                // Any index other than 1, 2 or 3 reaches this branch, so island 4 hides
                // DBuildManagerFour here.
                DBuildManagerFour.Self.Hide();
            }
            DBuildManagerOne.Self.SetShow();
            // These run before the Remove calls below, so the switch to island 1 happens while
            // island 4's data and the buff added above are still in place.
            ConfigManager.InitConfig(1);
            ConfigManager.AddOrChangeLand(1);
        }
        ConfigManager.CurUseConfig.LandList.Remove(4);
        ConfigManager.CurUseConfig.LandCoinList.Remove(4);


        // Walks backwards so RemoveAt never shifts an unvisited entry into the current slot; going
        // forwards, two adjacent island 4 timers would leave the second one behind.
        for (int i = ConfigManager.CurUseConfig.timelist.Count - 1; i >= 0; i--)
        {
            if (ConfigManager.CurUseConfig.timelist[i].LandId == 4)
            {
                ConfigManager.CurUseConfig.timelist.RemoveAt(i);
            }
        }
        // The panel closes with its shrink animation; the confirmation dialog hides itself right
        // after running this action.
        AniHide();

    }
    /// <summary>
    /// 关闭显示
    /// </summary>
    /// <param name="go"></param>
    void ClickHide(GameObject go)
    {
        // The close button uses the same grow-and-shrink close as a finished purchase.
        AniHide();
    }

    /// <summary>
    /// 设置显示
    /// </summary>
    public void SetShow()
    {
        // Labels 0, 1, 2 and 4 come from fixed language entries; label 3 is written after the loop
        // with the reward total.
        LbList[0].text = ConfigManager.ClinetLanguageConfig[83].describe; //规则
        LbList[1].text = ConfigManager.ClinetLanguageConfig[164].describe; //完成任务可获得
        LbList[2].text = ConfigManager.ClinetLanguageConfig[165].describe;  //任务列表
        LbList[4].text = ConfigManager.ClinetLanguageConfig[166].describe;  //完成条件

        // nub and listindex are reset because every completed row adds into them; without this,
        // reopening the panel would count rewards twice.
        nub = 0;
        listindex.Clear();
        // Progress is always measured against island 4's buildings, so LandList must still hold
        // island 4 when this runs.
        int landid = 4;//活动岛ID    
        //如果超出了更多显示显示新的更多
        for (int i = 0; i < ConfigManager.ActRuleConfig.list.Count; i++)
        {
            // Rows are only ever added, each cloned from the first row under the same parent: 5
            // rules on a one-row prefab clone 4 rows.
            if (i >= UiList.Count)
            {
                UiList.Add
                     (new UiRuleItem(ToolManager.Self.CloneObj(
                         UiList[0].Father.gameObject, UiList[0].Father.transform.parent).transform));
            }
            // Rows are renamed by index; a rule whose tasktype is neither 1 nor 2 gets only this
            // rename and keeps whatever the row showed before.
            UiList[i].Father.name = i.ToString();

            //如果任务类型是 收集类型
            if (ConfigManager.ActRuleConfig.list[i].tasktype == 1)
            {
                // Type 1 needs every listed building id to exist on island 4; each entry must
                // parse as an int or int.Parse throws.
                string[] build = ConfigManager.ActRuleConfig.list[i].Configuration.Split('_');

                int j = 0;
                for (int k = 0; k < build.Length; k++)
                {
                    for (int l = 0; l < ConfigManager.CurUseConfig.LandList[landid].list.Count; l++)
                    {
                        if (ConfigManager.CurUseConfig.LandList[landid].list[l].BuildId == int.Parse(build[k]))
                        {
                            j++;
                            // The break counts an id at most once even if island 4 holds several
                            // buildings with it. With 101_102_103 and only 101 and 103 built, j is
                            // 2 and the row reads 2/3.
                            break;
                        }
                    }
                }
                // A full match is shown as type 2, which makes the row add its reward to nub;
                // partial progress is type 0 and adds nothing.
                if (j == build.Length)
                {
                    //完成任务
                    UiList[i].SetShow(ConfigManager.ActRuleConfig.list[i], 2, build.Length);
                }
                else
                {
                    UiList[i].SetShow(ConfigManager.ActRuleConfig.list[i], 0, j);
                }

            }
            else if (ConfigManager.ActRuleConfig.list[i].tasktype == 2)
            {
                string[] build = ConfigManager.ActRuleConfig.list[i].Configuration.Split('_');
                string[] buildid = new string[build.Length];
                string[] lv = new string[build.Length];
                for (int k = 0; k < build.Length; k++)
                {
                    // Type 2 entries are id#level; an entry without # makes s[1] throw.
                    string[] s = build[k].Split('#');
                    buildid[k] = s[0];
                    lv[k] = s[1];
                }

                int j = 0;
                for (int k = 0; k < build.Length; k++)
                {
                    for (int l = 0; l < ConfigManager.CurUseConfig.LandList[landid].list.Count; l++)
                    {
                        if (ConfigManager.CurUseConfig.LandList[landid].list[l].BuildId == int.Parse(buildid[k]))
                        {
                            // A building counts only when its level is at least the required one.
                            // With 101#3_102#5, 101 at level 4 and 102 at level 2, j is 1 and the
                            // row reads 1/2.
                            if (ConfigManager.CurUseConfig.LandList[landid].list[l].Lv >= int.Parse(lv[k]))
                            {
                                j++;
                            }
                            // Breaks on the first building with that id whether or not its level
                            // passed, so a second copy at a higher level is never checked.
                            break;
                        }
                    }
                }
                if (j == build.Length)
                {
                    //完成任务 已经领取
                    UiList[i].SetShow(ConfigManager.ActRuleConfig.list[i], 2, build.Length);

                }
                else
                {

                    UiList[i].SetShow(ConfigManager.ActRuleConfig.list[i], 0, j);
                }
            }
           

        }
        // Written after the loop because the rows add their rewards to nub while they are filled.
        LbList[3].text = nub.ToString();

        // The not-for-sale button is the default; only a saved state of 1 swaps in the buy button,
        // so a missing key or state 2 keeps it hidden.
        Bt_Buy.SetActive(false);
        Bt_NotBuy.SetActive(true);
        if (PlayerPrefs.HasKey("hasselldimland"))
        {
            int state = PlayerPrefs.GetInt("hasselldimland");

            if (state == 1)
            {
                Bt_Buy.SetActive(true);
                Bt_NotBuy.SetActive(false);
            }

        }
        Show();
    }

    //动画
    public void AniHide()
    {
        // Grows 0.1 past the base scale in 0.05 s, shrinks to 0.01 in 0.15 s and only then calls
        // Hide, so dragging stays off for about 0.2 s after the close starts.
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient + 0.1f, GameManager.Self.YBigCoefficient + 0.1f, GameManager.Self.ZBigCoefficient + 0.1f)//要放大的大小
            , 0.05f).SetEase(Ease.Linear).OnComplete(() =>
            {
                Father.transform.DOScale(new Vector3(0.01f, 0.01f, 0.01f), 0.15f).SetEase(Ease.Linear).OnComplete(() =>
                {
                    Hide();
                });
            });
    }
    /// <summary>
    /// 显示
    /// </summary>
    public override void Show()
    {
		SoundHelper.Self.PlaySound ("panelopen", 2, 1f);
        // Dragging is turned off while the panel is open and turned back on in Hide.
        GameManager.Self.candrag = false;
        base.Show();
        // Starts at 0.1 and eases to the base scale over 0.3 s with an OutBack overshoot.
        Father.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Father.transform.DOScale(new Vector3(
            GameManager.Self.XBigCoefficient,
            GameManager.Self.YBigCoefficient,
            GameManager.Self.ZBigCoefficient)//要放大的大小
            , 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
            {

            });

    }
    /// <summary>
    /// 关闭
    /// </summary>
    public override void Hide()
    {
		SoundHelper.Self.PlaySound ("panelclose", 2, 1f);
        GameManager.Self.candrag = true;
        base.Hide();
    }

    /// <summary>
    /// 规则方块
    /// </summary>
    public class UiRuleItem : ItemBase
    {
        //文本
        private UILabel LbTip;
        //进度条背景
        private UISprite Sp_View;
        //完成图标
        private UISprite SpBingo;
        //描述类型
        private RuleItem CurItem;

        private UILabel LbPrice;

        //具体数量
        private UILabel LbCount;

        //构造
        /// <param name="ts"></param>
        public UiRuleItem(Transform ts)
        {
            // Each row expects Tip, Foreground, Bingo, Nub and Label children; if Find returns
            // null for any of them, the GetComponent call on it throws.
            InitTrans(ts);
            LbTip = ts.Find("Tip").GetComponent<UILabel>();
            Sp_View = ts.Find("Foreground").GetComponent<UISprite>();
            SpBingo = ts.Find("Bingo").GetComponent<UISprite>();
            LbCount= ts.Find("Nub").GetComponent<UILabel>();
            LbPrice= ts.Find("Label").GetComponent<UILabel>();
        }

        /// <summary>
        /// 设置显示
        /// </summary>
        /// <param name="item"></param>
        /// <param name="type">0本地 1 成就 2成就已经成就了</param>
        /// <param name="schedule">达成了</param>
        public void SetShow(RuleItem item, int type, int schedule)
        {

            CurItem = item;
            LbPrice.text = item.number.ToString();
            LbTip.text = item.description;

            // Type 0 hides the tick; types 1 and 2 show it and add the rule's reward and id to the
            // panel's nub and listindex through the static UiActiveRule.self.
            if (type == 0)
            {
                SpBingo.gameObject.SetActive(false);
            }
            else if (type == 1 || type==2)
            {
                UiActiveRule.self.nub += item.number;
                UiActiveRule.self.listindex.Add(item.id);
                SpBingo.gameObject.SetActive(true);
            }
            // The total is recounted from the rule's own Configuration, matching build.Length in
            // the panel: with 2 of 3 entries met, the label reads 2/3.
            int sumnub = item.Configuration.Split('_').Length;

            LbCount.text = schedule + "/" + sumnub;
            // The float casts avoid integer division, which would give 0 for any partial progress;
            // 2/3 fills to about 0.67. An empty Configuration still splits into one entry, so
            // sumnub is never 0.
            Sp_View.fillAmount = (float)schedule / (float)sumnub;

           
        }
    }
}
