/*
 * Drives a rule panel that shows three task rows for the current land, plus a popup that slides a
 * character in and then opens UiTimeBag. UiRule is a lazily built singleton: its constructor looks
 * up child nodes, wires click handlers and creates looping tweens. SetShow plays the open
 * animation, resets progress with Init, and then calls SetRule, which reads the land's tasks from
 * ConfigManager and PlayerPrefs and fills each UiRuleItem. Progress is shared through
 * getprizecount, which SetRule and row claims both increase and SetGetPrizeShow turns into a
 * progress line, prize icons and a final reward button. Claims write PlayerPrefs keys, and later
 * SetRule calls read them back to mark rows as claimed or to move on to the next rule set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class UiRule : ItemBase
{
    /// <summary>
    /// Backing field for the Self singleton. It stays null until the first access builds the panel.
    /// </summary>
    private static UiRule self;
    /// <summary>
    /// Prefab path passed to ToolManager.Self.LoadUi when the singleton is first created.
    /// </summary>
    public static string UiName = "UiManager/UiRule";
    private GameObject Bt_Close;
    private GameObject bgblack;
    private GameObject Bt_GetPrize;
    /// <summary>
    /// Count of claimed rows in the current rule set. SetGetPrizeShow reads it, and only Init sets
    /// it back to zero.
    /// </summary>
    private int getprizecount;
    private GameObject DefulatPrize;
    private UISprite SpAni;
    private UISprite Guang;
    private UISprite RuleLine;
    private UILabel LbTip;

    /// <summary>
    /// True while the Ani coroutine runs, so SetGetPrizeShow does not start a second copy.
    /// </summary>
    public bool isplaying;

    /// <summary>
    /// Endless rotation of Guang. It is created paused, plays once all three rows are claimed, and
    /// is paused again otherwise.
    /// </summary>
    private Tween tween;

    private UILabel LbHead;

    /// <summary>
    /// One icon per claimed row, turned on in order from index 0 by SetGetPrizeShow.
    /// </summary>
    private GameObject[] PrizeRoot = new GameObject[3];
    private List<UiRuleItem> ItemList = new List<UiRuleItem>();

    List<UILabel> LbList = new List<UILabel>();

    /// <summary>
    /// Loop condition for Ani. Clearing it lets the coroutine finish its current pass and then
    /// exit.
    /// </summary>
    private bool canplay = false;

    private UiRule()
    { }
    /// <summary>
    /// Children are found by fixed paths. Transform.Find returns null for a missing child, so a
    /// prefab without any of these paths makes the constructor throw.
    /// </summary>
    public UiRule(Transform transform)
    {
        InitTrans(transform);
        Bt_Close = transform.Find("Bt_Close").gameObject;
        bgblack = transform.Find("Bg_Black").gameObject;
        LbTip = transform.Find("Tip").GetComponent<UILabel>();
        PrizeRoot[0] = transform.Find("NubRoot/Icon0").gameObject;
        PrizeRoot[1] = transform.Find("NubRoot/Icon1").gameObject;
        PrizeRoot[2] = transform.Find("NubRoot/Icon2").gameObject;

        // The close button and the dark background both run the animated AniHide rather than an
        // instant Hide.
        UIEventListener.Get(Bt_Close).onClick += ClickHide;
        UIEventListener.Get(bgblack).onClick += ClickHide;

        // Row order here is the index k that SetRule uses to pair the k-th matching task with
        // ItemList[k].
        ItemList.Add(new UiRuleItem(transform.Find("Item0")));
        ItemList.Add(new UiRuleItem(transform.Find("Item1")));
        ItemList.Add(new UiRuleItem(transform.Find("Item2")));
        Bt_GetPrize = transform.Find("NubRoot/Icon2/GetPrize").gameObject;
        DefulatPrize = transform.Find("DefulatPrize").gameObject;

        UIEventListener.Get(Bt_GetPrize).onClick += ClickGetPrize;

        Guang = transform.Find("AniRoot/Guang").GetComponent<UISprite>();
        SpAni = transform.Find("AniRoot/Logo").GetComponent<UISprite>();
        RuleLine = transform.Find("NubRoot/Line").GetComponent<UISprite>();
        LbHead = transform.Find("Head").GetComponent<UILabel>();
        // Makes the reward button pulse between its current scale and 1.3 every 0.2 s, forever, in
        // yoyo fashion.
        Bt_GetPrize.transform.DOScale(new Vector3(1.3f, 1.3f, 1.3f), 0.2f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.OutQuad);
        // Turns Guang one full circle every 4 s. FastBeyond360 is needed because a plain rotation
        // to 360 degrees equals 0 and would not move.
        tween = Guang.transform.DORotate(new Vector3(0, 0, 360), 4, RotateMode.FastBeyond360)
            .SetLoops(-1, LoopType.Restart).SetEase(Ease.Linear);
        tween.Pause();
        // This is the resting scale. Show animates back to the same coefficients, and AniHide
        // grows 0.1 past them before shrinking.
        Father.transform.localScale = new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient);

        LbList.Add(transform.Find("Item0/Bt_IsBuy/Label").GetComponent<UILabel>());
        LbList.Add(transform.Find("Item1/Bt_IsBuy/Label").GetComponent<UILabel>());
        LbList.Add(transform.Find("Item2/Bt_IsBuy/Label").GetComponent<UILabel>());
    }

    /// <summary>
    /// The first access loads the prefab and builds the panel. Every later access returns the same
    /// instance.
    /// </summary>
    [HideInInspector]
    public static UiRule Self
    {
        get
        {
            if (self == null)
            {
                self = new UiRule(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }
    /// <summary>
    /// One task row. SetShow switches it between three button states, and only the claimable state
    /// reacts to clicks.
    /// </summary>
    public class UiRuleItem : ItemBase
    {
        private UILabel LbTip;
        private UISprite Sp_View;
        private UISprite SpBingo;

        private GameObject Bt_CanBuy;
        private GameObject Bt_NotBuy;
        private GameObject Bt_IsBuy;

        /// <summary>
        /// The task last passed to SetShow. ClickBuy reads it, so SetShow must run before a click
        /// can be handled.
        /// </summary>
        private RuleItem CurItem;

        private UISprite DefaultIcon1;
        private UISprite DefaultIcon2;

        private UISprite DimSp;

        private UILabel LbCantBuyMoney;
        private UILabel LbCanBuyMoney;
        private UILabel LbCount;

        public UiRuleItem(Transform ts)
        {
            InitTrans(ts);
            LbTip = ts.Find("Tip").GetComponent<UILabel>();
            Sp_View = ts.Find("Foreground").GetComponent<UISprite>();
            SpBingo = ts.Find("Bingo").GetComponent<UISprite>();
            Bt_CanBuy = ts.Find("Bt_Buy").gameObject;
            Bt_NotBuy = ts.Find("Bt_CantBuy").gameObject;
            Bt_IsBuy = ts.Find("Bt_IsBuy").gameObject;
            LbCount = ts.Find("Nub").GetComponent<UILabel>();

            DimSp = Bt_CanBuy.transform.Find("Icon").GetComponent<UISprite>();

            LbCanBuyMoney = Bt_CanBuy.transform.Find("Label").GetComponent<UILabel>();
            LbCantBuyMoney = Bt_NotBuy.transform.Find("Label").GetComponent<UILabel>();
            DefaultIcon1 = ts.Find("Bt_CantBuy/Icon").GetComponent<UISprite>();
            DefaultIcon2 = ts.Find("Bt_Buy/Icon").GetComponent<UISprite>();
            UIEventListener.Get(Bt_CanBuy).onClick += ClickBuy;
        }
        private void ClickBuy(GameObject go)
        {

            // Only addtype 8 and 7 do anything: 8 credits CurItem.number diamonds, and 7 turns
            // number into land build coins. Both mark the row as claimed by writing smallrulekey
            // plus the id. SetRule only checks that this key exists, so the stored 0 does not
            // matter.
            if (CurItem.addtype == 8)
            {
                GA_Ctrl.GA_EVENT("Uitask", "Bt_Get",true);
                // Bingo starts at five times its size and shrinks back to 1 over 0.5 s.
                SpBingo.transform.localScale = new Vector3(5, 5, 5);
                SpBingo.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.InOutBack);

                Bt_IsBuy.SetActive(true);
                Bt_CanBuy.SetActive(false);
                SpBingo.gameObject.SetActive(true);
                PlayerPrefs.SetInt("smallrulekey" + CurItem.id, 0);

                ConfigManager.UpdateDiamond(CurItem.number, true);
                UiCoinParAni.Self.SetShow(go.transform.position, UiRolePanel.Self.moveroot[3].position, new BigInt(CurItem.number), 2);
                // Raises the shared count directly instead of rerunning SetRule. SetGetPrizeShow
                // then extends the line and, on the third claim, shows the final button.
                UiRule.Self.getprizecount += 1;
                UiRule.Self.SetGetPrizeShow();
                UiRolePanel.Self.SetRule();
            }
            else if (CurItem.addtype == 7)
            {
                GA_Ctrl.GA_EVENT("Uitask", "Bt_Get",true);
                SpBingo.transform.localScale = new Vector3(5, 5, 5);
                SpBingo.transform.DOScale(Vector3.one, 0.5f).SetEase(Ease.InOutBack);

                Bt_IsBuy.SetActive(true);
                Bt_CanBuy.SetActive(false);
                SpBingo.gameObject.SetActive(true);
                PlayerPrefs.SetInt("smallrulekey" + CurItem.id, 0);
                
                // The amount is computed once and used both to credit coins and to drive the fly
                // animation, so the two always match.
                BigInt earnings = ConfigManager.GetOfflineEarningsMath(CurItem.number,false);
                ConfigManager.UpdateCurLandBuildCoin(earnings, true);
                UiCoinParAni.Self.SetShow(go.transform.position, UiRolePanel.Self.moveroot[3].position, earnings, 1);
                UiRule.Self.getprizecount += 1;
                UiRule.Self.SetGetPrizeShow();
                UiRolePanel.Self.SetRule();
            }
        }
        /// <summary>
        /// type 0 means the task is unfinished, 1 means finished but unclaimed, and 2 means
        /// claimed. schedule is the number of entries met, or the full length once the task is
        /// finished.
        /// </summary>
        public void SetShow(RuleItem item, int type, int schedule)
        {
            CurItem = item;
            LbTip.text = item.description;

            // Diamond rows show the raw number. Other rows show the prepared strtip text.
            if (item.addtype == 8)
            {
                LbCanBuyMoney.text = item.number.ToString();
                LbCantBuyMoney.text = item.number.ToString();
            }
            else
            {
                LbCanBuyMoney.text = item.strtip;
                LbCantBuyMoney.text = item.strtip;
            }
            if (type == 0)
            {
                Bt_NotBuy.SetActive(true);
                Bt_CanBuy.SetActive(false);
                SpBingo.gameObject.SetActive(false);
                Bt_IsBuy.SetActive(false);
            }
            else if (type == 1)
            {
                Bt_NotBuy.SetActive(false);
                Bt_CanBuy.SetActive(true);
                SpBingo.gameObject.SetActive(true);
                Bt_IsBuy.SetActive(false);
            }
            else if (type == 2)
            {
                Bt_IsBuy.SetActive(true);
                Bt_NotBuy.SetActive(false);
                Bt_CanBuy.SetActive(false);
                SpBingo.gameObject.SetActive(true);
            }
            DefaultIcon1.spriteName = item.iconsp;
            DefaultIcon2.spriteName = item.iconsp;
            // Progress is schedule out of the number of underscore-separated entries. For example,
            // "3_5" with schedule 1 shows "1/2" and fills 0.5. The float casts keep integer
            // division from giving 0, and an empty Configuration still splits into one entry.
            int length = item.Configuration.Split('_').Length;
            LbCount.text = schedule + "/" + length;
            Sp_View.fillAmount = (float)schedule / (float)length;
        }
    }
    /// <summary>
    /// Looks for the first task with the saved rule index on the current land and returns silently
    /// if there is none. Only when its mainaddtype is 8 does it advance the rule index, credit
    /// number2 diamonds and rebuild the panel.
    /// </summary>
    private void ClickGetPrize(GameObject go)
    {
        List<RuleItem> list = ConfigManager.rulelist[ConfigManager.CurUseConfig.CurLandIndex];
        RuleItem taskitem = null;
        int _mainlandid = ConfigManager.CurUseConfig.CurLandIndex;
        int ruleIndex = 0;
        // The saved rule index defaults to 0 when no key exists yet.
        if (PlayerPrefs.HasKey("RuleIndex" + _mainlandid))
        {
            ruleIndex = PlayerPrefs.GetInt("RuleIndex" + _mainlandid);
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].mainland == _mainlandid && list[i].ruleindex == ruleIndex)
            {
                taskitem = list[i];
                break;
            }
        }
        if (taskitem == null) return;
        if (taskitem.mainaddtype == 8)
        {
            // The index is advanced before Init and SetRule run, so SetRule loads the next rule
            // set's rows.
            PlayerPrefs.SetInt("RuleIndex" + _mainlandid, ruleIndex + 1);
            ConfigManager.UpdateDiamond(taskitem.number2, true);
            UiCoinParAni.Self.SetShow(go.transform.position,
               UiRolePanel.Self.moveroot[3].position, new BigInt(taskitem.number2), 2);
            // Init must come before SetRule because SetRule only adds to getprizecount, and it
            // needs the count to start at 0.
            Init();
            SetRule();
        }
        UiRolePanel.Self.SetRule();
    }

    private void ClickHide(GameObject go)
    {
        AniHide();
    }

    /// <summary>
    /// Restores dragging that Show disabled. AniHide reaches this once its shrink finishes.
    /// </summary>
    public override void Hide()
    {
        SoundHelper.Self.PlaySound("panelclose", 2, 1f);
        GameManager.Self.candrag = true;
        base.Hide();
    }


    /// <summary>
    /// Entry point for opening the panel. The order is Show, then Init to clear progress, then
    /// SetRule to rebuild it.
    /// </summary>
    public void SetShow()
    {
        Show();
        Init();
        SetRule();

        LbList[0].text = ConfigManager.ClinetLanguageConfig[233].describe;
        LbList[1].text = ConfigManager.ClinetLanguageConfig[233].describe;
        LbList[2].text = ConfigManager.ClinetLanguageConfig[233].describe;
    }
    /// <summary>
    /// Cycles the logo through sprites RuleAni0 to RuleAni16, 0.1 s each, for 1.7 s per pass.
    /// canplay is checked only between passes. The coroutine runs on ToolManager.Self because
    /// ItemBase is not a MonoBehaviour.
    /// </summary>
    private IEnumerator Ani()
    {
        isplaying = true;
        while (canplay)
        {
            for (int i = 0; i < 17; i++)
            {
                SpAni.spriteName = "RuleAni" + i;
                yield return new WaitForSeconds(0.1f);
            }
        }
        isplaying = false;
    }

    /// <summary>
    /// Collects the current land's tasks for the saved rule index in list order. Each row's state
    /// comes from whether every configuration entry is met and whether its claim key exists.
    /// </summary>
    public void SetRule()
    {
        List<RuleItem> list = ConfigManager.rulelist[ConfigManager.CurUseConfig.CurLandIndex];
        int _mainlandid = ConfigManager.CurUseConfig.CurLandIndex;
        int ruleIndex = 0;
        if (PlayerPrefs.HasKey("RuleIndex" + _mainlandid))
        {
            ruleIndex = PlayerPrefs.GetInt("RuleIndex" + _mainlandid);
        }
        List<RuleItem> taskitemlist = new List<RuleItem>();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].mainland == _mainlandid && list[i].ruleindex == ruleIndex)
            {
                taskitemlist.Add(list[i]);

            }
        }
        for (int k = 0; k < taskitemlist.Count; k++)
        {
            // For a build task, each entry is a building id and counts as met if any building on
            // the land has that id. For example, "3_5" on a land holding buildings 3 and 7 gives
            // count 1, so the row shows 1/2.
            if ((taskitemlist[k].tasktype == 1))//建造
            {
                string[] config = taskitemlist[k].Configuration.Split('_');
                //判断任务
                int count = 0;
                for (int i = 0; i < config.Length; i++)
                {
                    for (int j = 0; j < ConfigManager.CurUseConfig.LandList[_mainlandid].list.Count; j++)
                    {
                        if (ConfigManager.CurUseConfig.LandList[_mainlandid].list[j].BuildId == int.Parse(config[i]))
                        {
                            count += 1;
                            // Stopping at the first match means duplicate buildings still count
                            // each entry only once.
                            break;
                        }
                    }
                }
                if (count == config.Length)
                {
                    if (PlayerPrefs.HasKey("smallrulekey" + taskitemlist[k].id))
                    {
                        // Claimed rows are counted here, which rebuilds getprizecount from
                        // PlayerPrefs after Init set it to zero.
                        getprizecount += 1;
                        ItemList[k].SetShow(taskitemlist[k], 2, config.Length);
                    }
                    else
                    {
                        ItemList[k].SetShow(taskitemlist[k], 1, config.Length);
                    }
                }
                else
                {
                    ItemList[k].SetShow(taskitemlist[k], 0, count);
                }
            }
            else if ((taskitemlist[k].tasktype == 2))//升级
            {
                // For an upgrade task, each entry is an id and a level joined by '#'. Every entry
                // must contain '#', because pair[1] is read.
                string[] config1 = taskitemlist[k].Configuration.Split('_');
                string[] numstr = new string[config1.Length];
                string[] lrstr = new string[config1.Length];
                for (int i = 0; i < config1.Length; i++)
                {
                    string[] pair = config1[i].Split('#');
                    numstr[i] = pair[0];
                    lrstr[i] = pair[1];
                }
                int count = 0;
                for (int i = 0; i < config1.Length; i++)
                {
                    for (int j = 0; j < ConfigManager.CurUseConfig.LandList[_mainlandid].list.Count; j++)
                    {
                        if (ConfigManager.CurUseConfig.LandList[_mainlandid].list[j].BuildId == (int.Parse(numstr[i])))
                        {
                            // For example, "3#5_4#2" with building 3 at level 6 and building 4 at
                            // level 1 gives count 1.
                            if (ConfigManager.CurUseConfig.LandList[_mainlandid].list[j].Lv >= int.Parse(lrstr[i]))
                            {
                                count += 1;
                            }
                            // The loop stops at the first building with that id, whether or not
                            // its level is high enough, so later buildings with the same id are
                            // never checked.
                            break;
                        }
                    }
                }
                if (count == config1.Length)
                {
                    if (PlayerPrefs.HasKey("smallrulekey" + taskitemlist[k].id))
                    {
                        getprizecount += 1;
                        ItemList[k].SetShow(taskitemlist[k], 2, config1.Length);
                    }
                    else
                    {
                        ItemList[k].SetShow(taskitemlist[k], 1, config1.Length);
                    }
                }
                else
                {
                    ItemList[k].SetShow(taskitemlist[k], 0, count);
                }
            }
        }
        // Refreshes the line and the reward button once every row has added its claim.
        SetGetPrizeShow();
    }

    /// <summary>
    /// Shows one prize icon per claim but never hides them, which is Init's job. With 3 claims it
    /// fills the line and enables the reward. With 1 or 2 claims it uses the fixed fills 0.156 and
    /// 0.547, and with 0 the line stays empty.
    /// </summary>
    public void SetGetPrizeShow()
    {
        RuleLine.fillAmount = 0;
        for (int j = 0; j < getprizecount; j++)
        {
            PrizeRoot[j].SetActive(true);
        }
        Debug.Log(getprizecount);
        if (getprizecount == 3)
        {
            RuleLine.fillAmount = 1;
            Bt_GetPrize.SetActive(true);
            tween.Play();
            canplay = true;
            // Guards against starting a second Ani coroutine while one is still looping.
            if (!isplaying)
            {
                ToolManager.Self.StartCoroutine(Ani());
            }

            DefulatPrize.SetActive(false);
            LbTip.text = ConfigManager.ClinetLanguageConfig[69].describe;
        }
        else
        {
            if (getprizecount == 1)
            {
                RuleLine.fillAmount = 0.156f;
            }
            else if (getprizecount == 2)
            {
                RuleLine.fillAmount = 0.547f;
            }
            LbTip.text = ConfigManager.ClinetLanguageConfig[68].describe;
            // Pausing the tween and clearing canplay stops the glow and lets Ani end after its
            // current pass.
            tween.Pause();
            canplay = false;
            Bt_GetPrize.SetActive(false);
            DefulatPrize.SetActive(true);
        }
    }

    /// <summary>
    /// Resets the panel to the zero-claim state: icons hidden, line empty and the default prize
    /// shown.
    /// </summary>
    public void Init()
    {
        DefulatPrize.SetActive(true);
        Bt_GetPrize.SetActive(false);


        getprizecount = 0;
        for (int j = 0; j < PrizeRoot.Length; j++)
        {
            PrizeRoot[j].SetActive(false);
        }
        RuleLine.fillAmount = 0;
    }
    /// <summary>
    /// The background hides at once. The panel then grows 0.1 past its resting scale for 0.05 s,
    /// shrinks to 0.01 over 0.15 s, and finally calls Hide. Nesting the second tween in OnComplete
    /// makes the steps run one after another.
    /// </summary>
    public void AniHide()
    {
        bgblack.SetActive(false);
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient + 0.1f, GameManager.Self.YBigCoefficient + 0.1f, GameManager.Self.ZBigCoefficient + 0.1f), 0.05f).SetEase(Ease.Linear)
        .OnComplete(() =>
        {
            Father.transform.DOScale(new Vector3(0.01f, 0.01f, 0.01f), 0.15f).SetEase(Ease.Linear)
            .OnComplete(() =>
                {
                    Hide();
                });
        });
    }
    /// <summary>
    /// Blocks dragging while the panel is open. The panel starts at 0.1 scale and grows to its
    /// resting scale over 0.3 s with an OutBack overshoot.
    /// </summary>
    public override void Show()
    {
        SoundHelper.Self.PlaySound("panelopen", 2, 1f);
        GameManager.Self.candrag = false;
        base.Show();
        bgblack.SetActive(true);
        Father.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient), 0.3f).SetEase(Ease.OutBack)
        .OnComplete(() =>
        {

        });

        LbHead.text = ConfigManager.ClinetLanguageConfig[83].describe;

    }
}

/// <summary>
/// Lazily built popup. SetShow picks a text by type and slides the character in, and a click on the
/// background opens UiTimeBag with 1 and hides the popup.
/// </summary>
public class UiTimeBagPeoPle : ItemBase
{
    private static UiTimeBagPeoPle self;

    public static string UiName = "UiManager/UiTimeBagPeoPle";

    private Transform AniRoot;

    private UILabel LbText;
    private UILabel LbTip;

    private GameObject Bt_Black;

    private UiTimeBagPeoPle()
    { }

    public UiTimeBagPeoPle(Transform transform)
    {
        InitTrans(transform);
        Bt_Black = transform.Find("Bg_Black").gameObject;
        LbText = transform.Find("PeoPle/Bg/Label").GetComponent<UILabel>();
        LbTip = transform.Find("Label").GetComponent<UILabel>();
        AniRoot = transform.Find("PeoPle").transform;
        Father.transform.localScale = new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient);
        UIEventListener.Get(Bt_Black).onClick += ClickNext;
    }

    [HideInInspector]
    public static UiTimeBagPeoPle Self
    {
        get
        {
            if (self == null)
            {
                self = new UiTimeBagPeoPle(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }


    private void ClickNext(GameObject go)
    {
        UiTimeBag.Self.SetShow(1);
        Hide();
    }

    public void SetShow(int type)
    {
        if (type == 1)
        {
            LbText.text = ConfigManager.ClinetLanguageConfig[224].describe;
        }
        else
        {
            LbText.text = ConfigManager.ClinetLanguageConfig[225].describe;
        }
        LbTip.text = ConfigManager.ClinetLanguageConfig[184].describe;
        // Resetting the start position each time makes the 1 s slide from x 1383 to 308 replay on
        // every show.
        AniRoot.localPosition = new Vector3(1383, 0, 0);
        AniRoot.transform.DOLocalMoveX(308, 1);
        Show();
    }
}
