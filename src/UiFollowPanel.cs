/*
 * Runs a screen-space panel of ten labels that follow buildings in the world. Each label switches
 * between a locked view, showing a purchase price, and an unlocked view with an upgrade button, an
 * income timer and collectable earnings; a small pool of coin icons that fly to a fixed point sits
 * alongside them. The first read of Self loads the UI prefab, clones the first label nine times
 * and numbers the labels from the current land's id range. SetShow then locks or unlocks each
 * label against the saved land data, and SetFollowLbItem binds a label to a world transform and
 * camera. After that, GameManager events push coin, earning, cost and unlock changes into the
 * labels, and the UpdateBuildEarnType tick moves each unlocked label's timer forward and banks or
 * stores its income.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;
using DG.Tweening;
 
public class UiFollowPanel : ItemBase
{

    /// <summary>
    /// Backing field for Self, set once on first access. Upgrade.ClickUpCoinMod reads this field
    /// directly rather than going through Self.
    /// </summary>
    private static UiFollowPanel self;
    /// <summary>
    /// 首次加载物体
    /// </summary>
    public static string UiName = "UiManager/UiFollowPanel";

    /// <summary>
    /// Template for the coin flight: the first pool entry wraps this object itself, and CoinAni
    /// instantiates copies of it for the later entries.
    /// </summary>
    private GameObject CloneItem;
    /// <summary>
    /// Parent given to every instantiated coin copy, so all pool entries share the template's local
    /// space.
    /// </summary>
    private Transform CoinAniRoot;

    /// <summary>
    /// Point whose world position Icon1 of each coin flight moves to.
    /// </summary>
    private Transform AniEndPos;

    /// <summary>
    /// Build ids matched to FollowList by position: slot i shows building BuildIndex[i]. The
    /// initializer holds the land 1 range, and a land index outside 1 to 4 keeps whatever array is
    /// already here.
    /// </summary>
    public int[] BuildIndex = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };

    /// <summary>
    /// Always ten slots, which lines up with the ten ids in each BuildIndex range; slot 0 comes
    /// from the prefab and slots 1 to 9 are clones of it.
    /// </summary>
    public FollowLbItem[] FollowList = new FollowLbItem[10];

    /// <summary>
    /// Pool of coin flights, reused while free and grown by CoinAni to at most ten entries.
    /// </summary>
    public List<CoinAniItem> AniList = new List<CoinAniItem>();

    [HideInInspector]
    static public UiFollowPanel Self
    {
        get
        {
            // The constructor reads ConfigManager.CurUseConfig and GameManager.Self, and each
            // nested Upgrade reads UiRolePanel.Self, so all of these must be usable before Self is
            // first read.
            if (self == null)
            {
                self = new UiFollowPanel(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }

    /// <summary>
    /// One coin flight made of two icons. Icon1 pops up at a random corner and flies to AniEndPos.
    /// Icon2 bounces sideways and shrinks away. IsUse stays true from Ani until Icon2's sequence
    /// finishes, and CoinAni reads it to find a free entry.
    /// </summary>
    public class CoinAniItem : ItemBase
    {
        private Transform Icon1;

        private Transform Icon2;

        public bool IsUse;

        /// <summary>
        /// Four corner offsets of 36 units; Ani picks one at random for Icon1's start.
        /// </summary>
        Vector3[] starticon1pos = new Vector3[] { new Vector3(36, 36, 0), new Vector3(-36, 36, 0), new Vector3(36, -36, 0), new Vector3(-36, -36, 0) };
        public CoinAniItem(Transform ts)
        {
            InitTrans(ts);
            Icon1 = ts.Find("Icon1");
            Icon2 = ts.Find("Icon2");
        }

        /// <summary>
        /// Both icons get the same sprite, for example land 2 gives "icon_mainland_2".
        /// </summary>
        public void SetBuildIconSp(int landid)
        {
            Icon1.GetComponent<UISprite>().spriteName = "icon_mainland_" + landid;
            Icon2.GetComponent<UISprite>().spriteName = "icon_mainland_" + landid;
        }

        /// <summary>
        /// Replays the whole flight from scratch, so a pool entry can be reused as soon as IsUse is
        /// false.
        /// </summary>
        public void Ani(Vector3 beginpos)
        {
            this.Show();
            IsUse = true;

            Icon1.gameObject.SetActive(true);
            Icon2.gameObject.SetActive(true);

            // This is a local position under AniRoot, the parent of both the template and its
            // copies, so beginpos must be given in that space.
            Father.transform.localPosition = beginpos;
            System.Random random1 = new System.Random();
            // Next(0, 4) returns 0 to 3, one index per corner offset.
            int index = random1.Next(0, 4);
            Icon1.localPosition = starticon1pos[index];
            Icon2.localPosition = Vector3.zero;
            Icon1.localScale = Vector3.zero;
            Icon2.localScale = Vector3.one;
            // Icon1 timeline: it scales from 0 to 1.1 over 0.2 s, holds, and at 0.5 s starts a 0.5
            // s world-space move to AniEndPos. It is hidden at about 1.0 s when the callback runs.
            Sequence seq = DOTween.Sequence();
            seq.Insert(0, Icon1.DOScale(new Vector3(1.1f, 1.1f, 1.1f), 0.2f));
            seq.Insert(0.5f, Icon1.DOMove(UiFollowPanel.Self.AniEndPos.position, 0.5f));
            seq.AppendCallback(() => {
                Icon1.gameObject.SetActive(false);
            });

            System.Random random = new System.Random();
            // value1 is 0 or 1, which makes temp -1 or +1, the side Icon2 bounces toward.
            int value1 = random.Next(0, 2);
            int temp = 1;
            if(value1 == 1)
            {
                temp = 1;
            }
            else
            {
                temp = -1;
            }
            Sequence seq2 = DOTween.Sequence();
           
            // Icon2's x was set to 0 just above, so each target x is an absolute 30, 32 … 40 times
            // temp. With temp = -1 the icon drifts from -30 to -40 while its heights fall 179,
            // -10, 90, -15, 40, -16 with alternating easing.
            seq2.Append(Icon2.transform.DOLocalMove(new Vector3(Icon2.transform.localPosition.x + 30*temp, 179, 0), 0.35f).SetEase(Ease.OutCirc));
            seq2.Append(Icon2.transform.DOLocalMove(new Vector3(Icon2.transform.localPosition.x + 32 * temp, -10, 0), 0.3f).SetEase(Ease.InQuart));
            seq2.Append(Icon2.transform.DOLocalMove(new Vector3(Icon2.transform.localPosition.x + 34 * temp, 90, 0), 0.2f).SetEase(Ease.OutCirc));
            seq2.Append(Icon2.transform.DOLocalMove(new Vector3(Icon2.transform.localPosition.x + 36 * temp, -15, 0), 0.15f).SetEase(Ease.InQuart));
            seq2.Append(Icon2.transform.DOLocalMove(new Vector3(Icon2.transform.localPosition.x + 38 * temp, 40, 0), 0.1f).SetEase(Ease.OutCirc));
            seq2.Append(Icon2.transform.DOLocalMove(new Vector3(Icon2.transform.localPosition.x + 40 * temp, -16, 0), 0.05f).SetEase(Ease.InQuart));
            // The six hops take 0.35+0.3+0.2+0.15+0.1+0.05 = 1.15 s, and this shrink ends the
            // sequence at 1.35 s.
            seq2.Append(Icon2.transform.DOScale(Vector3.zero, 0.2f));

            // IsUse clears only here, after Icon2's 1.35 s sequence, which is later than Icon1's
            // 1.0 s. A pool entry is therefore never restarted while either icon is still moving.
            seq2.AppendCallback(() => {
                Icon2.gameObject.SetActive(false);
                IsUse = false;
            });
        }
    }

    UiFollowPanel()
    {

    }

    /// <summary>
    /// Builds the ten labels from the prefab under transform, seeds the coin pool with its template
    /// and scales the whole panel by GameManager's coefficients.
    /// </summary>
    public UiFollowPanel(Transform transform)
    {
        InitTrans(transform);
        // Land 1 maps to ids 1–10, land 2 to 11–20, land 3 to 21–30 and land 4 to 41–50.
        if (ConfigManager.CurUseConfig.CurLandIndex == 2)
        {
            BuildIndex = new int[] { 11, 12, 13, 14, 15, 16, 17, 18, 19, 20 };
        }
        else if (ConfigManager.CurUseConfig.CurLandIndex == 3)
        {
            BuildIndex = new int[] { 21, 22, 23, 24, 25, 26, 27, 28, 29, 30 };
        }
        else if (ConfigManager.CurUseConfig.CurLandIndex == 1)
        {
            BuildIndex = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
        }
        else if (ConfigManager.CurUseConfig.CurLandIndex == 4)
        {
            BuildIndex = new int[] { 41, 42, 43, 44, 45, 46, 47, 48, 49, 50 };
        }
        for (int i = 0; i < FollowList.Length; i++)
        {
            if (i == 0)
            {
                // Only slot 0 is looked up in the prefab, by the name "Bt_OneFollow0".
                FollowList[i] = new FollowLbItem(transform.Find("Bt_OneFollow" + i), BuildIndex[i]);
                FollowList[i].Father.name = i.ToString();
            }
            else
            {
                // Clones are made from slot 0's GameObject after slot 0's FollowLbItem constructor
                // has run. Each clone is placed under the same parent, and then wrapped with its
                // own build id, which subscribes it to its own events.
                FollowList[i] = new FollowLbItem(ToolManager.Self.CloneObj(FollowList[0].Father.gameObject, FollowList[0].Father.transform.parent).transform, BuildIndex[i]);
                // Slots are renamed "0" to "9", so the clones do not keep the copied name.
                FollowList[i].Father.name = i.ToString();
            }
            FollowList[i].Father.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
        }

        CloneItem = transform.Find("AniRoot/Item").gameObject;
        CoinAniRoot = transform.Find("AniRoot");
        AniList = new List<CoinAniItem>();
        // The template itself becomes pool entry 0 and is hidden until the first CoinAni call.
        AniList.Add(new CoinAniItem(CloneItem.transform));
        AniList[0].Hide();

        AniEndPos = transform.Find("AniRoot/AniEndPos");


        Father.transform.localScale = new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient);
    }

    /// <summary>
    /// Refreshes the manager icon of the slot whose BuildIndex equals index. If no slot matches,
    /// nothing changes.
    /// </summary>
    public void SetItenManager(int index)
    {
        for (int i = 0; i < FollowList.Length; i++)
        {
            if(FollowList[i].BuildIndex == index)
            {
                FollowList[i].upgrade.SetManager();
            }
        }
    }

    /// <summary>
    /// Renumbers the slots from ConfigManager.CurUseConfig.CurLandIndex in the same way as the
    /// constructor. Only the ids change; sprites and lock state are left for a later SetShow.
    /// </summary>
    public void UpdateUiBuildIndex(int LandId)
    {
        if (ConfigManager.CurUseConfig.CurLandIndex == 2)
        {
            BuildIndex = new int[] { 11, 12, 13, 14, 15, 16, 17, 18, 19, 20 };
        }
        else if (ConfigManager.CurUseConfig.CurLandIndex == 3)
        {
            BuildIndex = new int[] { 21, 22, 23, 24, 25, 26, 27, 28, 29, 30 };
        }
        else if (ConfigManager.CurUseConfig.CurLandIndex == 1)
        {
            BuildIndex = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
        }
        else if (ConfigManager.CurUseConfig.CurLandIndex == 4)
        {
            BuildIndex = new int[] { 41, 42, 43, 44, 45, 46, 47, 48, 49, 50 };
        }
        for (int i = 0; i < FollowList.Length; i++)
        {
            FollowList[i].UpdateBuildIndex(BuildIndex[i]);
        }
    }

    /// <summary>
    /// Hides every slot; SetShow calls Show again afterwards.
    /// </summary>
    public void Init()
    {
        for (int i = 0; i < FollowList.Length; i++)
        {
            FollowList[i].Hide();
        }
    }

    /// <summary>
    /// 指定指定位置切换
    /// </summary>
    /// <param name="index"></param>
    /// <param name="followTag"></param>
    public void SetFollowLbItem(int index, Transform followTag, Camera camera)
    {
        // index must be 0 to 9. The slot starts tracking followTag through the given camera.
        FollowList[index].Follow(followTag, camera);
    }

    /// <summary>
    /// 隐藏UpGradBt面板
    /// </summary>
    public void SetFollowCoinUpBtHide()
    {
        // Each Upgrade ignores the call while it is hidden (UpgradeType false), so locked slots
        // are unaffected.
        for (int i = 0; i < FollowList.Length; i++)
        {
            FollowList[i].SetUpGreadBtHide();
        }
    }

    /// <summary>
    /// ui层飞金币动画
    /// </summary>
    public void CoinAni(Vector3 beginpos)
    {
        // Uses the first entry whose IsUse is false. If all are busy, it adds a new copy while
        // there are fewer than ten. With ten busy entries, the request is dropped.
        bool findIsUse = false;
        for (int i = 0; i < AniList.Count; i++)
        {
            if (!AniList[i].IsUse)
            {
                findIsUse = true;
                AniList[i].Ani(beginpos);
                break;
            }
        }
        if (!findIsUse)
        {
            //动态创建最多10个飞金币动画
            if (AniList.Count < 10)
            {
                GameObject obj = GameObject.Instantiate(CloneItem);
                // Setting parent directly keeps the world transform, so the scale is reset to one
                // here and Ani then sets the local position.
                obj.transform.parent = CoinAniRoot;
                obj.transform.localScale = Vector3.one;
                AniList.Add(new CoinAniItem(obj.transform));
                AniList[AniList.Count - 1].Ani(beginpos);
            }
        }
    }

    /// <summary>
    /// 正方显示UpGradBt面板
    /// </summary>
    public void SetFollowCoinUpBtShow()
    {
        // Each visible Upgrade decides on its own, and shows its button only when its config's
        // GoldMod equals 10.
        for (int i = 0; i < FollowList.Length; i++)
        {
            FollowList[i].SetUpGreadBtShow();
        }
    }

    /// <summary>
    /// Puts the slot with the matching id into coin-up mode. An id not shown on this land changes
    /// nothing.
    /// </summary>
    public void SetCoinUpAdd(int needBuildIndex)
    {
        for (int i = 0; i < FollowList.Length; i++)
        {
            if (FollowList[i].BuildIndex == needBuildIndex)
            {
                FollowList[i].upgrade.ClickUpCoinMod();
            }
        }
    }

    /// <summary>
    /// For each slot, a linear search over the land's saved build list decides the state. A match
    /// unlocks without animation; no match locks. For example, with saved ids {1, 2} on land 1,
    /// slots 0 and 1 unlock and slots 2 to 9 lock. Icons are then set for lands 1 to 3, and the
    /// panel is shown.
    /// </summary>
    public void SetShow()
    {
        LocalConfigurationLand land = ConfigManager.GetCurUseLand();
        for (int i = 0; i < FollowList.Length; i++)
        {
            bool HasOne = false;
            for (int j = 0; j < land.list.Count; j++)
            {
                if (FollowList[i].BuildIndex == land.list[j].BuildId)
                {
                    HasOne = true;
                    FollowList[i].SetUnLock(false);
                    break;
                }
            }
            if (!HasOne)
            {
                FollowList[i].SetLock();
            }
        }
        // Only lands 1 to 3 have a branch here, so on land 4 the sprites and the material keep
        // their earlier values.
        if(ConfigManager.CurUseConfig.CurLandIndex == 1)
        {
            for (int i = 0; i < FollowList.Length; i++)
            {
                FollowList[i].unlock.SetBuildIconSp(1);
                FollowList[i].upgrade.SetBuildIconSp(1);
            }
            for(int i = 0; i < AniList.Count; i++)
            {
                AniList[i].SetBuildIconSp(1);
            }
            // Resources.Load returns the shared material asset, so this texture swap reaches every
            // renderer that uses paper_roll, not just this panel.
            Resources.Load<Material>("Par/UpGradePar/Materials/paper_roll").SetTexture("_MainTex", Resources.Load<Texture2D>("Par/UpGradePar/money_icon1"));
        }else if(ConfigManager.CurUseConfig.CurLandIndex == 2)
        {
            for (int i = 0; i < FollowList.Length; i++)
            {
                FollowList[i].unlock.SetBuildIconSp(2);
                FollowList[i].upgrade.SetBuildIconSp(2);
            }
            for (int i = 0; i < AniList.Count; i++)
            {
                AniList[i].SetBuildIconSp(2);
            }
            Resources.Load<Material>("Par/UpGradePar/Materials/paper_roll").SetTexture("_MainTex", Resources.Load<Texture2D>("Par/UpGradePar/money_icon2"));
        }
        else if (ConfigManager.CurUseConfig.CurLandIndex == 3)
        {
            for (int i = 0; i < FollowList.Length; i++)
            {
                FollowList[i].unlock.SetBuildIconSp(3);
                FollowList[i].upgrade.SetBuildIconSp(3);
            }
            for (int i = 0; i < AniList.Count; i++)
            {
                AniList[i].SetBuildIconSp(3);
            }
            Resources.Load<Material>("Par/UpGradePar/Materials/paper_roll").SetTexture("_MainTex", Resources.Load<Texture2D>("Par/UpGradePar/money_icon3"));
        }


        Show();
    }

    public override void Show()
    {
        base.Show();
    }

    /// <summary>
    /// One label slot. It owns an UnLockItem and an Upgrade that share its BuildIndex, hides its
    /// DragRoot while its target is off camera, and reacts to five GameManager events from
    /// construction on.
    /// </summary>
    public class FollowLbItem : ItemBase
    {
        private GameObject DragRoot;

        private UIFollowTarget FollowTag;


        public UnLockItem unlock; 
        public Upgrade upgrade;

        /// <summary>
        /// buildindex
        /// </summary>
        public int BuildIndex;

        public FollowLbItem(Transform ts, int buildIndex)
        {
            InitTrans(ts);
            DragRoot = ts.Find("DragRoot").gameObject;
            // Set before the children are built so all three copies of the id start equal;
            // UpdateBuildIndex keeps them in step later.
            BuildIndex = buildIndex;
            unlock = new UnLockItem(ts.Find("DragRoot/UnLock"), BuildIndex);
            upgrade = new Upgrade(ts.Find("DragRoot/Upgrade"), BuildIndex, this);
            FollowTag = ts.GetComponent<UIFollowTarget>();
            // UIFollowTarget reports camera visibility here, which shows or hides DragRoot.
            FollowTag.ActiveOnUpdate += UpdateShow;

            // Coin changes refresh both the unlock price buttons and the upgrade button. The other
            // four events refresh earnings, unlock state, upgrade cost and all earnings.
            GameManager.Self.UpdateCoin += UpdateLockType;
            GameManager.Self.UpdateEarns += UpdateEarns;
            GameManager.Self.UpdateBuildType += UpdateBuildType;
            GameManager.Self.UpdateBuildUpCost += UpdateBuildUpCost;
            GameManager.Self.UpdateAllBuildEarn += UpdateAllBuildEarnTrh;
        }

        private void UpdateAllBuildEarnTrh()
        {
            upgrade.UpdateEarn();
        }
        /// <summary>
        /// Only the slot with the matching id refreshes its cost label.
        /// </summary>
        private void UpdateBuildUpCost(int BuildId)
        {
            if(this.BuildIndex == BuildId)
            {
                upgrade.UpdateUpCost();
            }
        }

        /// <summary>
        /// BuildId is not checked, so every slot refreshes its earn label. ClickUpCoinMod passes -1
        /// and the upgrade loop passes its own id, and both refresh all ten.
        /// </summary>
        private void UpdateEarns(int BuildId)
        {
            upgrade.UpdateEarn();
        }

        /// <summary>
        /// Only rewrites the three ids; nothing is redrawn until a later SetShow or event.
        /// </summary>
        public void UpdateBuildIndex(int buildid)
        {
            BuildIndex = buildid;
            unlock.BuildIndex = buildid;
            upgrade.BuildIndex = buildid;
        }

        public void SetUpGreadBtHide()
        {
            upgrade.SetHideCoinBt();
        }

        public void SetUpGreadBtShow()
        {
            upgrade.SetShowCoinBt();
        }

        /// <summary>
        /// UnLockItem.ClickBuy fires this event with the purchased id, so only that slot unlocks,
        /// and it does so with the building's animation.
        /// </summary>
        private void UpdateBuildType(int BuildId)
        {
            if(BuildId == BuildIndex)
            {
                SetUnLock(true);
            }
        }

        /// <summary>
        /// Reacts to any coin change; each child returns early when it is not the active view.
        /// </summary>
        private void UpdateLockType()
        {
            unlock.SetLockPrice();
            upgrade.SetBpgradBtOfType();
        }

        //相机可见状态回掉
        private void UpdateShow(bool vis)
        {
            if (vis)
            {
                DragRoot.SetActive(true);
            }
            else
            {
                DragRoot.SetActive(false);
            }
        }
        /// <summary>
        /// 设置位置和相机
        /// </summary>
        /// <param name="tag">位置</param>
        /// <param name="FollowCam">朝向的相机</param>
        public void Follow(Transform tag, Camera FollowCam)
        {
            FollowTag.target = tag;
            FollowTag.gameCamera = FollowCam;
        }

        /// <summary>
        /// Shows the price view, hides the upgrade view and tells the current land's building
        /// manager that the building is locked, without animation. A land index outside 1 to 4
        /// skips the building call.
        /// </summary>
        public void SetLock()
        {
            unlock.SetLock();
            upgrade.Hide();
            if (ConfigManager.CurUseConfig.CurLandIndex == 1)
            {
                DBuildManagerOne.Self.SetLockType(true, BuildIndex, false);
            }else if(ConfigManager.CurUseConfig.CurLandIndex == 2)
            {
                DBuildManagerTwo.Self.SetLockType(true, BuildIndex, false);
            }
            else if (ConfigManager.CurUseConfig.CurLandIndex == 3)
            {
                DBuildManagerThree.Self.SetLockType(true, BuildIndex, false);
            }
            else if (ConfigManager.CurUseConfig.CurLandIndex == 4)
            {
                DBuildManagerFour.Self.SetLockType(true, BuildIndex, false);
            } 
        }

        /// <summary>
        /// The reverse of SetLock. needani is true when reached through UpdateBuildType after a
        /// purchase and false from SetShow.
        /// </summary>
        public void SetUnLock(bool needani)
        {
            unlock.SetUnlock();
            upgrade.SetUpgradeShow();
            if (ConfigManager.CurUseConfig.CurLandIndex == 1)
            {
                DBuildManagerOne.Self.SetLockType(false, BuildIndex, needani);
            }
            else if (ConfigManager.CurUseConfig.CurLandIndex == 2)
            {
                DBuildManagerTwo.Self.SetLockType(false, BuildIndex, needani);
            }
            else if (ConfigManager.CurUseConfig.CurLandIndex == 3)
            {
                DBuildManagerThree.Self.SetLockType(false, BuildIndex, needani);
            }
            else if (ConfigManager.CurUseConfig.CurLandIndex == 4)
            {
                DBuildManagerFour.Self.SetLockType(false, BuildIndex, needani);
            }
        }
    }

    /// <summary>
    /// 锁定类型
    /// </summary>
    public class UnLockItem : ItemBase
    {
        public GameObject Bt_No;
        public GameObject Bt_Yes;
        public UILabel LockLb;

        /// <summary>
        /// buildindex
        /// </summary>
        public int BuildIndex;

        private UISprite Icon;

        /// <summary>
        /// True while locked. SetLockPrice does nothing once this is false.
        /// </summary>
        public bool LockType = true;

        /// <summary>
        /// Only Bt_Yes gets a click handler; Bt_No has none.
        /// </summary>
        public UnLockItem(Transform ts, int buildIndex)
        {
            InitTrans(ts);
            BuildIndex = buildIndex;
            Bt_No = ts.Find("Bt_No").gameObject;
            Bt_Yes = ts.Find("Bt_Yes").gameObject;
            LockLb = ts.Find("LockLb").GetComponent<UILabel>();
            Icon = ts.Find("Icon").GetComponent<UISprite>();
            
            //解锁按钮点击
            UIEventListener.Get(Bt_Yes).onClick += ClickBuy;
        }

        public void SetBuildIconSp(int landid)
        {
            Icon.spriteName = "icon_mainland_" + landid;
        }

        /// <summary>
        /// 设置为锁定状态
        /// </summary>
        public void SetLock()
        {
            LockType = true;
            SetLockPrice();

            Show();
        }

        public void SetUnlock()
        {
            LockType = false;
            Hide();
        }

        /// <summary>
        /// Gives both buttons their own UIPanel at depth and the price label depth + 1, so the
        /// label draws above them. Only Bt_No is checked, which relies on the three panels always
        /// being added and removed together, as DeleteBtPanel does. The active toggles re-enable
        /// the widgets under their new panels.
        /// </summary>
        public void SetBtPanel(int depth)
        {
            if(Bt_No.GetComponent<UIPanel>() == null)
            {
                Bt_No.AddComponent<UIPanel>().depth = depth;
                Bt_Yes.AddComponent<UIPanel>().depth = depth;
                LockLb.gameObject.AddComponent<UIPanel>().depth = depth + 1;
            }
            else
            {
                Bt_No.GetComponent<UIPanel>().depth = depth;
                Bt_Yes.GetComponent<UIPanel>().depth = depth;
                LockLb.gameObject.GetComponent<UIPanel>().depth = depth + 1;
            }
            LockLb.gameObject.SetActive(false);
            LockLb.gameObject.SetActive(true);
            if (Bt_Yes.activeSelf)
            {
                Bt_Yes.gameObject.SetActive(false);
                Bt_Yes.gameObject.SetActive(true);
            }
            if (Bt_No.activeSelf)
            {
                Bt_No.gameObject.SetActive(false);
                Bt_No.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Removes the panels that SetBtPanel added, if present, and re-enables the price label.
        /// </summary>
        public void DeleteBtPanel()
        {
            if (Bt_Yes.GetComponent<UIPanel>() != null)
            {
                GameObject.Destroy(Bt_Yes.GetComponent<UIPanel>());
            }
            if (Bt_No.GetComponent<UIPanel>() != null)
            {
                GameObject.Destroy(Bt_No.GetComponent<UIPanel>());
            }
            if (LockLb.GetComponent<UIPanel>() != null)
            {
                GameObject.Destroy(LockLb.GetComponent<UIPanel>());
            }
            LockLb.gameObject.SetActive(false);
            LockLb.gameObject.SetActive(true);
        }

        /// <summary>
        /// Does not check coins itself: it relies on Bt_Yes being active only when SetLockPrice
        /// found coins above the price. On land 4, a saved "hasselldimland" of 1 blocks the
        /// purchase with a tip. Otherwise the slot unlocks, the price is paid, and some ids trigger
        /// one-off UI steps.
        /// </summary>
        private void ClickBuy(GameObject go)
        {
            int hassell = 0;
            if (PlayerPrefs.HasKey("hasselldimland"))
            {
                hassell = PlayerPrefs.GetInt("hasselldimland");
                if(hassell == 1 && ConfigManager.CurUseConfig.CurLandIndex == 4)
                {
                    UiTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[174].describe);
                    return;
                }
            }
            LockType = false;
            Hide();
            GA_Ctrl.GA_EVENT("UiFollowPanel ", "UnLock", true);
            // The price is read before ReleaseBuild, so the amount charged is the table's
            // unlockingprice for this id.
            BigInt lockprice = new BigInt(ConfigManager.BuildCostConfig[BuildIndex].unlockingprice);
            ConfigManager.ReleaseBuild(BuildIndex);
            // Broadcast to every FollowLbItem; the matching one runs SetUnLock(true), which also
            // unlocks this item again.
            GameManager.Self.UpdateBuildType(BuildIndex);
            // false is the spending form, as in the upgrade loop; collecting earnings passes true.
            ConfigManager.UpdateCurLandBuildCoin(lockprice, false);
            SoundHelper.Self.PlaySound("buildingunlock", 2, 1);
            UiRolePanel.Self.SetRule();

            // Ids 9, 20 and 30 raise the same role-panel marker. Id 5 has two separate blocks
            // below, and both run.
            if (BuildIndex == 9 || BuildIndex == 20 || BuildIndex == 30)
            {
                UiRolePanel.Self.redAngel.SetActive(true);
            }

            if (BuildIndex == 5)
            {
                UiGuide.Self.SetCashGuide();
                UiRolePanel.Self.ShowBtAdvAni();
            }

            if (BuildIndex == 4)
            {
                GameManager.Self.canshowadvmv = true;
                PlayerPrefs.SetString("canshowadvmv", "true");
                UiGuide.Self.SetShopGuide();
            }
            if (BuildIndex == 5)
            {
                PlayerPrefs.SetInt("PlayTableIndex", 0);
                UiRolePanel.Self.SetBt_TableShow();
            }
            if (BuildIndex == 8&& !PlayerPrefs.HasKey("CoinGuide"))
            {
                UiGuide.Self.SetCoinGuide();
            }
            if (BuildIndex == 9)
            {
                UiRolePanel.Self.Bt_Reincarnation.SetActive(true);
                UiRolePanel.Self.Bt_NotReincarnation.SetActive(false);
                ConfigManager.UpdateAngle(new BigInt(50000), true);
                UiGuide.Self.SetAngelGuide();
            }
            if (BuildIndex == 10)
            {
                AdMgr.Instance.ShowInterAd(16);
                UiGuide.Self.SetTravelGuide();
            }
            // Unlike SetLock, every land other than 1 to 3 falls into the last branch and goes to
            // DBuildManagerFour.
            if (ConfigManager.CurUseConfig.CurLandIndex == 1)
            {
                DBuildManagerOne.Self.SetUpGradePar(BuildIndex, false);
            }
            else if (ConfigManager.CurUseConfig.CurLandIndex == 2)
            {
                DBuildManagerTwo.Self.SetUpGradePar(BuildIndex, false);
            }
            else if (ConfigManager.CurUseConfig.CurLandIndex == 3)
            {
                DBuildManagerThree.Self.SetUpGradePar(BuildIndex, false);
            }
            else
            {
                DBuildManagerFour.Self.SetUpGradePar(BuildIndex, false);
            }

            if (BuildIndex == 16)
            {
                PlayerPrefs.SetInt("canshownewland", 1);
                UiRolePanel.Self.Bt_NewLand.SetActive(true);
                UiRolePanel.Self.UiLeftTable.Reposition();
                if (!PlayerPrefs.HasKey("NewLandGuide"))
                {
                    UiGuide.Self.SetNewLandGuide();
                }
            }
            if(BuildIndex == 6)
            {
                UiRolePanel.Self.SetAdvSpeedBt();
            }
            UiGuide.Self.SetShow();
            // Ensures "Timebag2index" exists as 0. It reads "Timebag1index", or uses 2 if that key
            // is absent, and shows UiTimeBag(2) only when the value is 1.
            if(BuildIndex == 15)
            {
                int index = 2;
                if (!PlayerPrefs.HasKey("Timebag2index"))
                {
                    PlayerPrefs.SetInt("Timebag2index", 0);
                }
                if (PlayerPrefs.HasKey("Timebag1index"))
                {
                   index =  PlayerPrefs.GetInt("Timebag1index");
                }
                if (index == 1)
                {
                    UiTimeBag.Self.SetShow(2);
                }
            }
        }

        /// <summary>
        /// Hides both buttons and the price label without changing LockType.
        /// </summary>
        public void Init()
        {
            Bt_No.SetActive(false);
            Bt_Yes.SetActive(false);
            LockLb.gameObject.SetActive(false);
        }

        /// <summary>
        /// 设置解锁价格
        /// </summary>
        public void SetLockPrice()
        {
            if (!LockType)
            {
                return;
            }
            BigInt price = new BigInt(ConfigManager.BuildCostConfig[BuildIndex].unlockingprice);
            LockLb.text = ConfigManager.ChangeUnit(price);
            BigInt coin = ConfigManager.GetCurLandBuildCoin();
            if (coin > price)
            {
                Bt_Yes.SetActive(true);
                Bt_No.SetActive(false);
            }
            else
            {
                Bt_No.SetActive(true);
                Bt_Yes.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 升级类型
    /// </summary>
    public class Upgrade : ItemBase
    {
        public GameObject BtUpgradeAble;
        public GameObject BtUpgradeUnAble;
        public UILabel UpgradeLb;
        public UILabel EarnLb;
        public UILabel TimeLb;
        public UILabel LvLb;
        /// <summary>
        /// 等级进度条
        /// </summary>
        private UISprite LvSlider;
        public UILabel LbHave;
        public UISlider TimeSlider;
        public UISprite Icon;
        public UISprite CoinAni;
        public UILabel LbTimeAddTip;

        /// <summary>
        /// buildindex
        /// </summary>
        public int BuildIndex;
        private GameObject Bt_CoinUp;


        /// <summary>
        /// True between SetUpgradeShow and Hide. SetHideCoinBt, SetShowCoinBt, SetBpgradBtOfType,
        /// UpdateEarn and SetUpgadeBt all return early while it is false.
        /// </summary>
        public bool UpgradeType;


        /// <summary>
        /// Keeps promisbarani looping while true. SetUpgadeBt sets it false, which ends the loop at
        /// its next check.
        /// </summary>
        private bool isplaypormisbarswtich = false;
        /// <summary>
        /// Looping bounce of the coin icon, built once on the first SetUpgadeBt and kept
        /// afterwards.
        /// </summary>
        private Sequence seq;
        private FollowLbItem BeginPos;
        private UISprite AniPros;
        /// <summary>
        /// Selects the progress frame set: "yellow" while true, "Blue" otherwise. SetIsCoinUpType
        /// sets it.
        /// </summary>
        private bool uptype = false;
        private UISprite SpManagerIcon;
        private UISprite SpManagerBorder;
        /// <summary>
        /// Handle to the border coroutine running on GameIe, so SetUpgadeBt can stop the previous
        /// one before starting another.
        /// </summary>
        private Coroutine borderAni;
        private UISprite SpDefaultMoneyIcon;
        private UISprite SlierMoneyIcon;

        private Transform UnlockAni;
        private UISprite UnlockAniGuang;
        private UILabel UnlockAniLb;

        /// <summary>
        /// Earnings stored and not yet collected. SetUpgadeBt seeds it and UpdateSlider adds to it;
        /// ClickGetEarning and the manager path empty it.
        /// </summary>
        public BigInt EarningsNub = new BigInt();
        private Transform MoveAniRoot;

        /// <summary>
        /// True while the upgrade button is held; the hold coroutine keeps looping while it stays
        /// true.
        /// </summary>
        private bool isplaying;

        public Upgrade(Transform ts, int BuildId, FollowLbItem item)
        {
            InitTrans(ts);
            BeginPos = item;
            BuildIndex = BuildId;
            BtUpgradeAble = ts.Find("MoveAniRoot/BtUpgradeAble").gameObject;
            BtUpgradeUnAble = ts.Find("MoveAniRoot/BtUpgradeUnAble").gameObject;
            Icon = ts.Find("LvLb/Icon").GetComponent<UISprite>();
            TimeSlider = ts.Find("MoveAniRoot/Slider").GetComponent<UISlider>();
            UpgradeLb = ts.Find("MoveAniRoot/UpgradeLb").GetComponent<UILabel>();
            EarnLb = ts.Find("MoveAniRoot/EarnLb").GetComponent<UILabel>();
            TimeLb = ts.Find("TimeLb").GetComponent<UILabel>();
            LbHave = ts.Find("LbHave").GetComponent<UILabel>();
            Bt_CoinUp = ts.Find("MoveAniRoot/Bt_Up").gameObject;
            LvLb = ts.Find("LvLb").GetComponent<UILabel>();
            CoinAni = ts.Find("Coin").GetComponent<UISprite>();
            LvSlider = ts.Find("LvLb/Foreground").GetComponent<UISprite>();
            AniPros = ts.Find("MoveAniRoot/Slider/NewForground").GetComponent<UISprite>();
            SpManagerIcon = ts.Find("MoveAniRoot/ManagerIcon/Manager").GetComponent<UISprite>();
            SpManagerBorder = ts.Find("MoveAniRoot/ManagerIcon/Border").GetComponent<UISprite>();
            SlierMoneyIcon = ts.Find("MoveAniRoot/Slider/Icon_money").GetComponent<UISprite>();
            SpDefaultMoneyIcon = ts.Find("MoveAniRoot/DefultMoneyIcon").GetComponent<UISprite>();
            LbTimeAddTip = ts.Find("LbTimeAdd").GetComponent<UILabel>();

            UnlockAniGuang = ts.Find("UnlockItem/UnlockGuang").GetComponent<UISprite>();
            UnlockAniLb = ts.Find("UnlockItem/Label").GetComponent<UILabel>();
            MoveAniRoot = ts.Find("MoveAniRoot");
            Bt_ScaAniRoot = ts.Find("LvLb/Bg").gameObject;
            lvroot = ts.Find("LvLb");
            TimeRoot = ts.Find("TimeLb");

            UIEventListener.Get(Bt_ScaAniRoot).onClick += ClickAni;

            UnlockAni = ts.Find("UnlockItem");
            UnlockAni.gameObject.SetActive(false);
            // Every Upgrade gets every tick, and UpdateSlider filters by BuildIndex.
            GameManager.Self.UpdateBuildEarnType += UpdateSlider;
            
            //升级按钮点击
            UIEventListener.Get(BtUpgradeAble).onPress += ClickUpGradePress;
            //收集金币
            UIEventListener.Get(CoinAni.gameObject).onClick += ClickGetEarning;

            UIEventListener.Get(SpManagerIcon.gameObject).onClick += UiRolePanel.Self.ClickManager;
        }

        public void ShowTimeAddTip(bool isactive)
        {
            LbTimeAddTip.gameObject.SetActive(isactive);
        }

        bool issmallswtich = false;
        GameObject Bt_ScaAniRoot;
        Transform lvroot;
        Transform TimeRoot;
        bool issmallaniplaying = false;

        /// <summary>
        /// Toggles between collapsed and expanded layout. Clicks during the 0.3 s tween are
        /// ignored.
        /// </summary>
        private void ClickAni(GameObject go)
        {
            if (issmallaniplaying)
            {
                return;
            }
            if (!issmallswtich)
            {
                issmallswtich = true;
                smallAni(true);
            }
            else
            {
                issmallswtich = false;
                smallAni(false);
            }
            Debug.Log("收起ani");
        }

        /// <summary>
        /// Collapsing scales MoveAniRoot to zero and moves the level and time roots in; expanding
        /// restores the positions that Init also uses. issmallaniplaying clears when the tween
        /// completes.
        /// </summary>
        private void smallAni(bool swtich)
        {
            issmallaniplaying = true;
            Sequence seq = DOTween.Sequence();
            if (swtich)
            {
                Debug.Log("收起ani");
                seq.Insert(0, MoveAniRoot.DOScale(new Vector3(0, 0, 0), 0.3f));
                seq.Insert(0, lvroot.DOLocalMove(new Vector3(8, -68, 0), 0.3f));
                seq.Insert(0, TimeRoot.DOLocalMove(new Vector3(22, 80, 0), 0.3f));
                seq.OnComplete(() => {
                    issmallaniplaying = false;
                });
            }
            else
            {
                Debug.Log("放开");
                seq.Insert(0, MoveAniRoot.DOScale(new Vector3(1, 1, 1), 0.3f));
                seq.Insert(0, lvroot.DOLocalMove(new Vector3(-155, -38, 0), 0.3f));
                seq.Insert(0, TimeRoot.DOLocalMove(new Vector3(81, 61, 0), 0.3f));
                seq.OnComplete(() => {
                    issmallaniplaying = false;
                });
            }
        }

        private void ClickManager(GameObject go)
        {
            UiManager.Self.SetShow();
        }

        /// <summary>
        /// The default money icon takes the "_b" variant, for example land 3 gives
        /// "icon_mainland_3_b", while the coin and slider icons take the plain name.
        /// </summary>
        public void SetBuildIconSp(int landid)
        {
            SpDefaultMoneyIcon.spriteName = "icon_mainland_" + landid + "_b";
            CoinAni.spriteName = "icon_mainland_" + landid;
            SlierMoneyIcon.spriteName = "icon_mainland_" + landid;
        }

        /// <summary>
        /// ConfigManager.SetBuildCoinMod returns the updated config, whose earnings are shown at
        /// once. The orange skin is applied, and every coin-up button is hidden through the panel.
        /// UpdateGold(10, false) is charged, and UpdateEarns(-1) refreshes all ten earn labels.
        /// </summary>
        public void ClickUpCoinMod()
        {
            BuildConfig config = ConfigManager.SetBuildCoinMod(BuildIndex);
            SetIsCoinUpType(true);
            Bt_CoinUp.SetActive(false);
            BigInt newearning = ConfigManager.GetEarn(config);
            EarnLb.text = ConfigManager.ChangeUnit(newearning);
            UiFollowPanel.self.SetFollowCoinUpBtHide();
            UiRolePanel.Self.isupswtich = false;
            ConfigManager.UpdateGold(10, false);
            GameManager.Self.UpdateEarns(-1);
        }



        /// <summary>
        /// Swaps three sprites between the orange and default skins, and flips uptype so the
        /// progress animation switches frame sets.
        /// </summary>
        private void SetIsCoinUpType(bool Uptype)
        {
            if (Uptype)
            {
                uptype = true;
                LvSlider.spriteName = "orange_yuan";
                TimeSlider.transform.Find("Foreground").GetComponent<UISprite>().spriteName = "orange_rogress_bar";
                BtUpgradeAble.GetComponent<UISprite>().spriteName = "button_orange";
            }
            else
            {
                uptype = false;
                LvSlider.spriteName = "button_progressbar_up_mini2";
                TimeSlider.transform.Find("Foreground").GetComponent<UISprite>().spriteName = "button_progressbar_up";
                BtUpgradeAble.GetComponent<UISprite>().spriteName = "button_menu_huang";
            }
        }

        /// <summary>
        /// 收集目前金币
        /// </summary>
        /// <param name="go"></param>
        private void ClickGetEarning(GameObject go)
        {
            ConfigManager.UpdateCurLandBuildCoin(EarningsNub, true);

            ConfigManager.GetCurUseBuildConfigAndSetEarn(BuildIndex, false);
            EarningsNub = new BigInt(0);
            CoinAni.gameObject.SetActive(false);
            LbHave.gameObject.SetActive(false);
            SoundHelper.Self.PlaySound("pickup", 2, 1);
            if (ConfigManager.CurUseConfig.CurLandIndex == 1)
            {
                DBuildManagerOne.Self.SetMoneyParOnce(BuildIndex);
            }
            else if (ConfigManager.CurUseConfig.CurLandIndex == 2)
            {
                DBuildManagerTwo.Self.SetMoneyParOnce(BuildIndex);
            }
            else if(ConfigManager.CurUseConfig.CurLandIndex == 3)
            {
                DBuildManagerThree.Self.SetMoneyParOnce(BuildIndex);
            }
            else if (ConfigManager.CurUseConfig.CurLandIndex == 4)
            {
                DBuildManagerFour.Self.SetMoneyParOnce(BuildIndex);
            }
            UiGuide.Self.SetShow();
        }

        /// <summary>
        ///  隐藏coinupbt 面板
        /// </summary>
        public void SetHideCoinBt()
        {
            if (!UpgradeType)
            {
                return;
            }
            Bt_CoinUp.SetActive(false);
        }

        /// <summary>
        ///  打开coinupbt 面板
        /// </summary>
        public void SetShowCoinBt()
        {
            if (!UpgradeType)
            {
                return;
            }
            BuildConfig config = ConfigManager.GetCurUseBuildConfig(BuildIndex);
            if (config.GoldMod == 10)
            {
                Bt_CoinUp.SetActive(true);
            }
        }

        /// <summary>
        /// Cycles frames "light_0" to "light_10" at 0.1 s each, a 1.1 s loop. Father's active state
        /// is checked only between full cycles.
        /// </summary>
        private IEnumerator BorderAni()
        {
            while (Father.activeSelf)
            {
                for(int i = 0; i <11; i++)
                {
                    SpManagerBorder.spriteName = "light_" + i;
                    yield return new WaitForSeconds(0.1f);
                }
            }
        }

        /// <summary>
        /// The guard keeps a second loop from starting while one is already running. Frames 0 to 8
        /// repeat every 0.45 s under the "yellow" or "Blue" prefix chosen by uptype.
        /// </summary>
        private IEnumerator promisbarani()
        {
            if (!isplaypormisbarswtich)
            {
                isplaypormisbarswtich = true;
                int index = 0;
                AniPros.gameObject.SetActive(true);
                while (isplaypormisbarswtich)
                {
                    string aniname = "Blue";
                    if (uptype)
                    {
                        aniname = "yellow";
                    }
                    else
                    {
                        aniname = "Blue";
                    }
                    AniPros.spriteName = aniname + index;
                    index++;
                    if (index >= 9)
                    {
                        index = 0;
                    }
                    yield return new WaitForSeconds(0.05f);
                }
            }
        }

        /// <summary>
        /// Runs on every tick but acts only for this BuildIndex. It updates the manager border, the
        /// slider and the countdown text, and when timer reaches 1 it books one cycle of income.
        /// </summary>
        private void UpdateSlider(int BuildId,float timer, bool issofast,int lasttime)
        {
            if (BuildIndex == BuildId)
            {
                if (!PlayerPrefs.HasKey("BuildAuto_" + BuildIndex))
                {
                    // Maps the build id to 1 to 10 for the manager table: 23 gives 3, 41 gives 1,
                    // and 20 gives 0, which becomes 10.
                    int managerIndex = BuildIndex % 10;
                    if(managerIndex == 0)
                    {
                        managerIndex += 10;
                    }
                    BigInt price = new BigInt(ConfigManager.ManagerItemTextConfig[managerIndex].managerconsume);
                    BigInt coin = ConfigManager.GetCurLandBuildCoin();
                    // The border is shown only when no manager is saved for this id and coins
                    // exceed the manager price.
                    if (coin > price)
                    {
                        SpManagerBorder.gameObject.SetActive(true);
                    }
                    else
                    {
                        SpManagerBorder.gameObject.SetActive(false);
                    }
                }
                else
                {
                    SpManagerBorder.gameObject.SetActive(false);
                }
                // In fast mode, the slider stays full with the progress animation instead of a
                // countdown.
                if (issofast)
                {
                    TimeLb.gameObject.SetActive(false);
                    TimeSlider.value = 1;
                    if (!isplaypormisbarswtich)
                    {
                        GameIe.Self.StartCoroutine(promisbarani());
                    }
                }
                else
                {
                    // A finished cycle snaps the slider to 0; otherwise it tweens to timer over
                    // 0.1 s.
                    if (timer >= 1)
                    {
                        TimeSlider.value = 0;
                    }
                    else
                    {
                        DOTween.To(() => TimeSlider.value, x => TimeSlider.value = x, timer, 0.1f).SetEase(Ease.Linear);
                    }
                    string text =  string.Empty;
                    // lasttime is divided by 100 before formatting. For example 372500 becomes
                    // 3725, giving "1:" + "02:" + "05" = "1:02:05", and 4500 becomes 45, giving
                    // "00:45". Hours are not padded.
                    lasttime = lasttime / 100;
                    int time = lasttime / 3600;
                    if (time > 0)
                    {
                        text += time + ":";
                    }

                    time = (lasttime % 3600 / 60);
                    if (time > 0)
                    {
                        if(time.ToString().Length < 2)
                        {
                            text += "0";
                        }
                        text += time + ":";
                    }
                    else
                    {
                        text += "00:";
                    }

                    time = lasttime % 60;
                    if (time.ToString().Length < 2)
                    {
                        text += "0";
                    }
                    text += time + string.Empty;
                    TimeLb.text = text;
                    TimeLb.gameObject.SetActive(true);
                }

                // A timer of 1 or more marks the end of a cycle. GetCurUseBuildConfigAndSetEarn is
                // called with true, and a null result skips the cycle's payout.
                if (timer >= 1)
                {
                    BuildConfig config = ConfigManager.GetCurUseBuildConfigAndSetEarn(BuildIndex, true);

                    if (config != null)
                    {
                        // Earnings are added only while the saved timemax is below the table's
                        // timemax, or with a manager, who pays what is stored. At the cap, only the
                        // stored amount is shown.
                        if (config.AutoPick || config.timemax < ConfigManager.BuildCostConfig[BuildId].timemax)
                        {
                            BigInt newEarnningNub = ConfigManager.GetEarn(config);
                            if (config.AutoPick)
                            {

                                // Anything still stored is paid together with the new cycle in one
                                // coin update, then cleared.
                                if (EarningsNub != new BigInt(0,0))
                                {
                                    EarningsNub = EarningsNub + newEarnningNub;
                                    ConfigManager.UpdateCurLandBuildCoin(EarningsNub, true);
                                    EarningsNub = new BigInt(0);
                                }
                                else
                                {
                                    ConfigManager.UpdateCurLandBuildCoin(newEarnningNub, true);
                                }

                                ConfigManager.SetBuildMax(BuildIndex);
                                if (issofast)
                                {
                                    if (ConfigManager.CurUseConfig.CurLandIndex == 1)
                                    {
                                        DBuildManagerOne.Self.SetMoneyParAuto(BuildIndex);
                                    }
                                    else if(ConfigManager.CurUseConfig.CurLandIndex == 2)
                                    {
                                        DBuildManagerTwo.Self.SetMoneyParAuto(BuildIndex);
                                    }
                                    else if(ConfigManager.CurUseConfig.CurLandIndex == 3)
                                    {
                                        DBuildManagerThree.Self.SetMoneyParAuto(BuildIndex);
                                    }
                                    else if (ConfigManager.CurUseConfig.CurLandIndex == 4)
                                    {
                                        DBuildManagerFour.Self.SetMoneyParAuto(BuildIndex);
                                    }
                                }
                                else
                                {
                                    if (ConfigManager.CurUseConfig.CurLandIndex == 1)
                                    {
                                        DBuildManagerOne.Self.SetMoneyParOnce(BuildIndex);
                                    }
                                    else if (ConfigManager.CurUseConfig.CurLandIndex == 2)
                                    {
                                        DBuildManagerTwo.Self.SetMoneyParOnce(BuildIndex);
                                    }
                                    else if(ConfigManager.CurUseConfig.CurLandIndex == 3)
                                    {
                                        DBuildManagerThree.Self.SetMoneyParOnce(BuildIndex);
                                    }
                                    else if (ConfigManager.CurUseConfig.CurLandIndex == 4)
                                    {
                                        DBuildManagerFour.Self.SetMoneyParOnce(BuildIndex);
                                    }
                                }

                                CoinAni.gameObject.SetActive(false);
                                LbHave.gameObject.SetActive(false);
                            }
                            else
                            {
                                // Without a manager, income is only added to the stored amount and
                                // shown on the collect icon.
                                EarningsNub = EarningsNub + newEarnningNub;
                                CoinAni.gameObject.SetActive(true);
                                LbHave.gameObject.SetActive(true);
                                LbHave.text = ConfigManager.ChangeUnit(EarningsNub);
                            }
                            // The next cycle is scheduled only on this earning branch. At the cap,
                            // nothing is added to GameIe's schedule here.
                            GameIe.Self.AddRule(config.Cd, 0, BuildIndex);
                        }
                        else
                        {
                            LbHave.gameObject.SetActive(true);
                            LbHave.text = ConfigManager.ChangeUnit(EarningsNub);
                        }
                    }
                }
            }
        }

        static Coroutine holdLoop;

        /// <summary>
        /// A press starts the hold loop unless one is already running for this button. Releasing
        /// sets isplaying false, which ends the loop after its current wait. Land 4 is blocked in
        /// the same way as ClickBuy.
        /// </summary>
        private void ClickUpGradePress(GameObject go, bool isPressed)
        {
            if (isPressed && !isplaying)
            {
                int hassell = 0;
                if (PlayerPrefs.HasKey("hasselldimland"))
                {
                    hassell = PlayerPrefs.GetInt("hasselldimland");
                    if (hassell == 1 && ConfigManager.CurUseConfig.CurLandIndex == 4)
                    {
                        UiTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[174].describe);
                        return;
                    }
                }
                isplaying = true;
                // This stops the hold loop started from any building's button, and no other
                // coroutine on ToolManager. Only one hold-to-upgrade loop runs at a time.
                ToolManager.Self.StopCoroutine(holdLoop);
                holdLoop = ToolManager.Self.StartCoroutine(ClcikUpGrade(go));
            }
            else
            {
                isplaying = false;
            }
        }

        /// <summary>
        /// 设置earnpanel
        /// </summary>
        /// <param name="depth"></param>
        public void SetEarnPanel(int depth)
        {
            if (CoinAni.gameObject.GetComponent<UIPanel>() == null)
            {
                CoinAni.gameObject.AddComponent<UIPanel>().depth = depth;
            }
            else
            {
                CoinAni.gameObject.GetComponent<UIPanel>().depth = depth;
            }

            if (CoinAni.gameObject.activeSelf)
            {
                CoinAni.gameObject.SetActive(false);
                CoinAni.gameObject.SetActive(true);
            }
        }
        /// <summary>
        /// 设置upgradepanel
        /// </summary>
        /// <param name="depth"></param>
        public void SetUpGradePanel(int depth)
        {
            if (BtUpgradeAble.GetComponent<UIPanel>() == null)
            {
                BtUpgradeUnAble.AddComponent<UIPanel>().depth = depth;
                BtUpgradeAble.AddComponent<UIPanel>().depth = depth;
                UpgradeLb.gameObject.AddComponent<UIPanel>().depth = depth + 1;
                SpDefaultMoneyIcon.gameObject.AddComponent<UIPanel>().depth = depth + 1;
            }
            else
            {
                BtUpgradeUnAble.GetComponent<UIPanel>().depth = depth;
                BtUpgradeAble.GetComponent<UIPanel>().depth = depth;
                UpgradeLb.gameObject.GetComponent<UIPanel>().depth = depth + 1;
                SpDefaultMoneyIcon.gameObject.GetComponent<UIPanel>().depth = depth + 1;
            }

            if (BtUpgradeAble.activeSelf)
            {
                BtUpgradeAble.SetActive(false);
                BtUpgradeAble.SetActive(true);
            }
            if (BtUpgradeUnAble.activeSelf)
            {
                BtUpgradeUnAble.SetActive(false);
                BtUpgradeUnAble.SetActive(true);
            }
            UpgradeLb.gameObject.SetActive(false);
            UpgradeLb.gameObject.SetActive(true);

            SpDefaultMoneyIcon.gameObject.SetActive(false);
            SpDefaultMoneyIcon.gameObject.SetActive(true);
        }

        /// <summary>
        /// Removes the panels added by SetUpGradePanel and the collect icon's panel from
        /// SetEarnPanel.
        /// </summary>
        public void DeleteUpGradePanel()
        {
            if (BtUpgradeAble.GetComponent<UIPanel>() != null)
            {
                GameObject.Destroy(BtUpgradeAble.GetComponent<UIPanel>());
            }
            if (CoinAni.GetComponent<UIPanel>() != null)
            {
                GameObject.Destroy(CoinAni.GetComponent<UIPanel>());
            }
            if (UpgradeLb.GetComponent<UIPanel>() != null)
            {
                GameObject.Destroy(UpgradeLb.GetComponent<UIPanel>());
            }
            if (BtUpgradeUnAble.GetComponent<UIPanel>() != null)
            {
                GameObject.Destroy(BtUpgradeUnAble.GetComponent<UIPanel>());
            }
            if (SpDefaultMoneyIcon.GetComponent<UIPanel>() != null)
            {
                GameObject.Destroy(SpDefaultMoneyIcon.GetComponent<UIPanel>());
            }
        }

        /// <summary>
        /// Repeats one level-up per step while the button is held. Cost is CurUpCost × growup /
        /// 100, then × (100 − CostDiscount) / 100: 1000 with growup 110 and a discount of 20 gives
        /// 1100, then 880. Steps come 0.2 s apart for the first six, then every 0.05 s, and the
        /// loop stops when the coins drop below the computed cost.
        /// </summary>
        private IEnumerator ClcikUpGrade(GameObject go)
        {
            UiGuide.Self.SetShow();
            int nub = 0;
            while (isplaying)
            {
                BuildConfig config = ConfigManager.GetCurUseBuildConfig(BuildIndex);

                GA_Ctrl.GA_EVENT("bulding"+config.BuildId,config.Lv, true);
                BigInt curconsume = new BigInt(config.CurUpCost) * ConfigManager.BuildCostConfig[BuildIndex].growup / 100;
                curconsume = (curconsume * (100 - config.CostDiscount))/100;
                ConfigManager.AddCurUpBuildLv(BuildIndex, curconsume, config.CostDiscount);
                ConfigManager.UpdateCurLandBuildCoin(curconsume, false);

                SetBpgradBtOfType();
                curconsume = new BigInt(config.CurUpCost) * ConfigManager.BuildCostConfig[BuildIndex].growup / 100;
                UpgradeLb.text = ConfigManager.ChangeUnit(curconsume);
                BigInt earn = ConfigManager.GetEarn(config);
                EarnLb.text = ConfigManager.ChangeUnit(earn);
                LvLb.text = config.Lv.ToString();
                SoundHelper.Self.PlaySound("level", 2, 1);
               
                if (!PlayerPrefs.HasKey("Build_Effect_" + BuildIndex + "Landid_" + ConfigManager.CurUseConfig.CurLandIndex))
                {
                    // The saved value is the index of the last milestone reached. When absent, it
                    // starts at (BuildIndex − 1) × 200, so the first milestone checked for
                    // building 3 is 401.
                    PlayerPrefs.SetInt("Build_Effect_" + BuildIndex + "Landid_" + ConfigManager.CurUseConfig.CurLandIndex, (BuildIndex - 1) * 200);
                }
                int Effectindex = PlayerPrefs.GetInt("Build_Effect_" + BuildIndex + "Landid_" + ConfigManager.CurUseConfig.CurLandIndex) + 1;
                if (ConfigManager.LvUpEffectClinetConfig[BuildIndex].ContainsKey(Effectindex))
                {
                    LvUpEffectItem curconfig = ConfigManager.LvUpEffectClinetConfig[BuildIndex][Effectindex];
                    // Reaching the milestone's level shows its reward, applies the profit bonus
                    // and saves the milestone index, so the next step looks at the following one.
                    if (config.Lv >= curconfig.unlockinglv)
                    {
                        GA_Ctrl.GA_EVENT("buldingunlock"+config.BuildId, true);
                        UiGetBuildLv.Self.SetShow(curconfig);
                        SoundHelper.Self.PlaySound("buildingunlock", 2, 1);
                        ConfigManager.UpdateBuildProfit(BuildIndex, curconfig.additiontype, curconfig.number);
                        PlayerPrefs.SetInt("Build_Effect_" + BuildIndex + "Landid_" + ConfigManager.CurUseConfig.CurLandIndex, Effectindex);
                    }
                    else
                    {
                        SoundHelper.Self.PlaySound("level", 2, 1);
                    }

                    // Between milestones the bar fills from the previous milestone's level to the
                    // next. For example, with 25, 50 and Lv 30 it shows (30 − 25) / (50 − 25) =
                    // 0.2. Before the first milestone it starts from 0.
                    if (Effectindex != (BuildIndex - 1) * 200 + 1)
                    {
                        float last = ConfigManager.LvUpEffectClinetConfig[BuildIndex][Effectindex - 1].unlockinglv;
                        float current = config.Lv;
                        float max = ConfigManager.LvUpEffectClinetConfig[BuildIndex][Effectindex].unlockinglv;
                        LvSlider.fillAmount = (current - last) * 1.0f / (max - last) * 1.0f;
                    }
                    else
                    {
                        float min = 0;
                        float current = config.Lv;
                        float max = ConfigManager.LvUpEffectClinetConfig[BuildIndex][Effectindex].unlockinglv;
                        LvSlider.fillAmount = (current - min) * 1.0f / (max - min) * 1.0f;
                    }
                    // An exact fill of 1 means the milestone level was just reached: the bar
                    // resets to 0 and the big level-up animation plays.
                    if (LvSlider.fillAmount == 1)
                    {
                        LvSlider.fillAmount = 0;
                        UpGradeAni(true);
                    }
                    else
                    {
                        UpGradeAni(false);
                    }
                }
                else
                {
                    UpGradeAni(false);
                }

                UiRolePanel.Self.SetRule();
                GameManager.Self.UpdateEarns(BuildIndex);

                nub++;
                if (nub <6)
                {
                    yield return new WaitForSeconds(0.2f);
                }
                else
                {
                    yield return new WaitForSeconds(0.05f);
                }

                BigInt HaveMoney = ConfigManager.GetCurLandBuildCoin();
                // The check uses the cost computed after this step, so the loop ends as soon as
                // the next step cannot be paid.
                if (HaveMoney < curconsume)
                {
                    BtUpgradeUnAble.SetActive(true);
                    BtUpgradeAble.SetActive(false);
                    isplaying = false;
                }
            }

              // After the hold ends, building 8 above level 1 or building 7 above level 9 opens
              // the time-bag dialog. The "Timebag1" key allows this only once.
              BuildConfig curbuildconfig =  ConfigManager.GetCurUseBuildConfig(BuildIndex);
              if(BuildIndex == 8 && curbuildconfig.Lv>1 && !PlayerPrefs.HasKey("Timebag1"))
                {
                    PlayerPrefs.SetInt("Timebag1index", 0);
                    PlayerPrefs.SetInt("Timebag1", 1);
                    UiTimeBagPeoPle.Self.SetShow(1);
                }
                if (BuildIndex == 7 && curbuildconfig.Lv > 9 && !PlayerPrefs.HasKey("Timebag1"))
                {
                    PlayerPrefs.SetInt("Timebag1index", 0);
                    PlayerPrefs.SetInt("Timebag1", 1);
                    UiTimeBagPeoPle.Self.SetShow(1);
                }
        }

        /// <summary>
        /// With isins true, the label pops in over 0.5 s while its glow fades in, then rises to y =
        /// 172 and fades over 0.5 s. It holds 0.5 s and hides at 1.5 s. Either way, the current
        /// land's building manager plays the matching particles.
        /// </summary>
        public void UpGradeAni(bool isins)
        {
            if (isins)
            {
                UnlockAni.localScale = Vector3.zero;
                UnlockAni.localPosition = new Vector3(0, 70, 0);
                UnlockAni.gameObject.SetActive(true);
                UnlockAniGuang.alpha = 0;
                UnlockAniLb.text = ConfigManager.ClinetLanguageConfig[108].describe;

                Sequence seq = DOTween.Sequence();
                seq.Insert(0, DOTween.To(() => UnlockAniGuang.alpha, x => UnlockAniGuang.alpha = x, 1, 0.5f));
                seq.Insert(0, UnlockAni.DOScale(Vector3.one, 0.5f));
                seq.Insert(0.5f, DOTween.To(() => UnlockAniGuang.alpha, x => UnlockAniGuang.alpha = x, 0, 0.5f));
                seq.Insert(0.5f, UnlockAni.DOLocalMoveY(172, 0.5f));
                seq.AppendInterval(0.5f);
                seq.OnComplete(() => {
                    UnlockAni.gameObject.SetActive(false);
                });

                if (ConfigManager.CurUseConfig.CurLandIndex == 1)
                {
                    DBuildManagerOne.Self.SetUpGradePar(BuildIndex, true);
                }
                else if (ConfigManager.CurUseConfig.CurLandIndex == 2)
                {
                    DBuildManagerTwo.Self.SetUpGradePar(BuildIndex, true);
                }else if(ConfigManager.CurUseConfig.CurLandIndex == 3)
                {
                    DBuildManagerThree.Self.SetUpGradePar(BuildIndex, true);
                }
                else if(ConfigManager.CurUseConfig.CurLandIndex == 4)
                {
                    DBuildManagerFour.Self.SetUpGradePar(BuildIndex, true);
                }
            }
            else
            {
                if (ConfigManager.CurUseConfig.CurLandIndex == 1)
                {
                    DBuildManagerOne.Self.SetUpGradePar(BuildIndex, false);
                }
                else if (ConfigManager.CurUseConfig.CurLandIndex == 2)
                {
                    DBuildManagerTwo.Self.SetUpGradePar(BuildIndex, false);
                }else if(ConfigManager.CurUseConfig.CurLandIndex == 3)
                {
                    DBuildManagerThree.Self.SetUpGradePar(BuildIndex, false);
                }
                else if (ConfigManager.CurUseConfig.CurLandIndex == 4)
                {
                    DBuildManagerFour.Self.SetUpGradePar(BuildIndex, false);
                }
            }
        }

        /// <summary>
        /// Hides every upgrade widget, empties the slider and restores the expanded layout, the
        /// same positions that smallAni(false) tweens to.
        /// </summary>
        public void Init()
        {
            BtUpgradeAble.SetActive(false);
            BtUpgradeUnAble.SetActive(false);
            TimeSlider.gameObject.SetActive(false);
            UpgradeLb.gameObject.SetActive(false);
            EarnLb.gameObject.SetActive(false);
            TimeLb.gameObject.SetActive(false);
            CoinAni.gameObject.SetActive(false);
            LbHave.gameObject.SetActive(false);
            Bt_CoinUp.gameObject.SetActive(false);
            TimeSlider.value = 0;
            MoveAniRoot.localScale = new Vector3(1, 1, 1);

            lvroot.localPosition = new Vector3(-155, -38, 0);
            TimeRoot.localPosition = new Vector3(81, 61, 0);

            issmallswtich = false;
            issmallaniplaying = false;
        }


        /// <summary>
        /// 显示本身
        /// </summary>
        public void SetUpgradeShow()
        {
            Show();
            //被调用一次就启用，不调用就是禁用
            UpgradeType = true;
            //清空显示
            Init();
            //对接配置文件
            SetUpgadeBt();
            BuildConfig config = ConfigManager.GetCurUseBuildConfig(BuildIndex);
            GameIe.Self.AddRule(config.Cd, 0, BuildIndex);
            TimeSlider.gameObject.SetActive(true);
        }


        /// <summary>
        /// 失去active前调用
        /// </summary>
        public override void Hide()
        {
            UpgradeType = false;
            base.Hide();
        }

        /// <summary>
        /// 当Coin信息变更的时候重新设置Bt
        /// </summary>
        public void SetBpgradBtOfType()
        {
            if (!UpgradeType)
            {
                return;
            }
            BuildConfig config = ConfigManager.GetCurUseBuildConfig(BuildIndex);
            if (config != null)
            {
                BigInt curconsume = new BigInt(config.CurUpCost) * ConfigManager.BuildCostConfig[BuildIndex].growup/100;
                curconsume = (curconsume * (100 - config.CostDiscount)) / 100;
                BigInt Coin = ConfigManager.GetCurLandBuildCoin();
                if (Coin >= curconsume)
                {
                    BtUpgradeAble.SetActive(true);
                    BtUpgradeUnAble.SetActive(false);
                }
                else
                {
                    BtUpgradeUnAble.SetActive(true);
                    BtUpgradeAble.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Gated like the other refreshes, so a locked slot keeps its old label.
        /// </summary>
        public void UpdateEarn()
        {
            if (!UpgradeType)
            {
                return;
            }
            BuildConfig config = ConfigManager.GetCurUseBuildConfig(BuildIndex);
            BigInt earn = ConfigManager.GetEarn(config);
            EarnLb.text = ConfigManager.ChangeUnit(earn);
        }

        /// <summary>
        /// Not gated by UpgradeType; it shows the discounted cost even while the view is hidden.
        /// </summary>
        public void UpdateUpCost()
        {
            BuildConfig config = ConfigManager.GetCurUseBuildConfig(BuildIndex);
            BigInt curconsume = new BigInt(config.CurUpCost) * ConfigManager.BuildCostConfig[BuildIndex].growup/ 100;
            curconsume = (curconsume * (100 - config.CostDiscount)) / 100;
            UpgradeLb.text = ConfigManager.ChangeUnit(curconsume);
        }

        public void SetManager()
        {
            BuildConfig config = ConfigManager.GetCurUseBuildConfig(BuildIndex);
            SpManagerIcon.spriteName = config.mamangericon;
        }

        /// <summary>
        /// 通过临时表设置显示
        /// </summary>
        public void SetUpgadeBt()
        {
            if (!UpgradeType)
            {
                return;
            }

            BuildConfig config = ConfigManager.GetCurUseBuildConfig(BuildIndex);
            if (config != null)
            {
                ShowTimeAddTip(false);
                AniPros.gameObject.SetActive(false);
                Icon.spriteName = config.icon;
                isplaypormisbarswtich = false;

                BigInt curconsume = new BigInt(config.CurUpCost) * ConfigManager.BuildCostConfig[BuildIndex].growup/100;
                curconsume = (curconsume * (100 - config.CostDiscount)) / 100;

                //收益金币数
                EarnLb.gameObject.SetActive(true);
                BigInt earn = ConfigManager.GetEarn(config);
                EarnLb.text = ConfigManager.ChangeUnit(earn);
                BigInt Coin = ConfigManager.GetCurLandBuildCoin();
                //升级金币数
                UpgradeLb.text = ConfigManager.ChangeUnit(curconsume);
                UpgradeLb.gameObject.SetActive(true);
                //等级 
                LvLb.text = config.Lv.ToString();


                // Stored earnings start as timemax × earn: with timemax 3 and earn 50, the collect
                // icon holds 150.
                BigInt getearn = config.timemax * earn;
                EarningsNub = new BigInt(0);
                EarningsNub = EarningsNub + getearn;
                if (config.AutoPick)
                {
                    SetManager();
                }
                //控制边框: one loop a slot, the one started before is stopped
                GameIe.Self.StopCoroutine(borderAni);
                borderAni = GameIe.Self.StartCoroutine(BorderAni());

                //控制coin动画和数量
                if (EarningsNub > new BigInt(0))
                {
                    CoinAni.gameObject.SetActive(true);
                }
                else
                {
                    CoinAni.gameObject.SetActive(false);
                }

                //控制升级按钮: an equal amount enables it, as in SetBpgradBtOfType
                if (Coin >= curconsume)
                {
                    BtUpgradeAble.SetActive(true);
                    BtUpgradeUnAble.SetActive(false);
                }
                else
                {
                    BtUpgradeUnAble.SetActive(true);
                    BtUpgradeAble.SetActive(false);
                }

                // GoldMod 77 selects the orange skin; any other value selects the default one.
                if (config.GoldMod == 77)
                {
                    SetIsCoinUpType(true);
                }
                else
                {
                    SetIsCoinUpType(false);
                }

                //设置lv进度条
                int Effectindex = (BuildIndex - 1) * 200 + 1;
                if (PlayerPrefs.HasKey("Build_Effect_" + BuildIndex + "Landid_" + ConfigManager.CurUseConfig.CurLandIndex))
                {
                    Effectindex = PlayerPrefs.GetInt("Build_Effect_" + BuildIndex + "Landid_" + ConfigManager.CurUseConfig.CurLandIndex) + 1;
                }
                if (ConfigManager.LvUpEffectClinetConfig[BuildIndex].ContainsKey(Effectindex))
                {
                    LvUpEffectItem curconfig = ConfigManager.LvUpEffectClinetConfig[BuildIndex][Effectindex];
                    if (Effectindex != (BuildIndex - 1) * 200 + 1)
                    {
                        float last = ConfigManager.LvUpEffectClinetConfig[BuildIndex][Effectindex - 1].unlockinglv;
                        float current = config.Lv;
                        float max = ConfigManager.LvUpEffectClinetConfig[BuildIndex][Effectindex].unlockinglv;
                        // The +1 makes the bar show progress one level ahead of the upgrade loop's
                        // formula. With the first milestone at 25 and Lv 4, this gives (4 + 1) /
                        // 25 = 0.2.
                        LvSlider.fillAmount = (current - last + 1) * 1.0f / (max - last) * 1.0f;
                    }
                    else
                    {
                        float min = 0;
                        float current = config.Lv;
                        float max = ConfigManager.LvUpEffectClinetConfig[BuildIndex][Effectindex].unlockinglv;
                        LvSlider.fillAmount = (current - min + 1) * 1.0f / (max - min) * 1.0f;
                    }
                }

                // The manager portrait appears only when a "BuildAuto_" key exists for this build
                // id; otherwise the "nobody" sprite is used.
                if (PlayerPrefs.HasKey("BuildAuto_" + config.BuildId))
                {
                    SpManagerIcon.spriteName = config.mamangericon;
                }
                else
                {
                    SpManagerIcon.spriteName = "nobody";
                }

             

                if(seq == null)
                {
                    seq = DOTween.Sequence();
                    seq.Append(CoinAni.transform.DOLocalMoveY(193f, 0.3f));
                    seq.Append(CoinAni.transform.DOLocalMoveY(176f, 0.3f));
                    seq.Append(CoinAni.transform.DOLocalMoveY(183f, 0.1f));
                    seq.Append(CoinAni.transform.DOLocalMoveY(176f, 0.1f));
                    seq.Append(CoinAni.transform.DOLocalMoveY(180f, 0.05f));
                    seq.Append(CoinAni.transform.DOLocalMoveY(176f, 0.05f));
                    seq.AppendInterval(1);
                    // The bounce takes 0.3+0.3+0.1+0.1+0.05+0.05 s plus a 1 s pause, a 1.9 s
                    // cycle, and -1 repeats it without end.
                    seq.SetLoops(-1);
                }
            }
        }
    }

}
