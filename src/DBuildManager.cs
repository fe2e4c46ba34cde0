/*
 * Four singleton managers each load their own 3D prefab on the first access to Self. Each wraps
 * the prefab's ten buildings, BuildRoot0/Build0 to Build9, as nested BuildItem objects tagged with
 * ids from indexlist: 1–10, 11–20, 21–30 and 41–50. Callers address a building by that id: the
 * public Set methods search list in order and hand the call to the first match, which swaps its
 * locked and main models or turns its particle effects on and off. Construction also scales the
 * building root and sets up the camera from GameManager values. SetShow shows the root and then
 * registers each building with UiFollowPanel by its list position, using this manager's camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Singleton wrapper around the first building prefab, whose buildings carry ids 1 to 10.
/// </summary>
public class DBuildManagerOne : ItemBase
{
    /// <summary>
    /// Resource path passed to ToolManager.Self.Load3Dobj when Self builds the instance.
    /// </summary>
    public static string UiName = "3dbuild/3DBuildRootOne";

    /// <summary>
    /// Cached instance; it stays null until Self is first read, and after that every read returns
    /// this same object.
    /// </summary>
    static DBuildManagerOne self = null;

    /// <summary>
    /// Camera found under DragPos. Its field of view and position are set in the constructor, and
    /// SetFollow passes it to UiFollowPanel.
    /// </summary>
    Camera cam;
    /// <summary>
    /// Parent of all ten buildings; its local scale is the only thing the constructor changes on
    /// it.
    /// </summary>
    Transform scaleRoot;

    /// <summary>
    /// Filled in child order Build0..Build9, so position i in the list is the slot index sent to
    /// UiFollowPanel. BuildItem.index is the separate id that the Set methods match against.
    /// </summary>
    public List<BuildItem> list = new List<BuildItem>();

    /// <summary>
    /// indexlist[i] becomes the id of child Build{i}; for example, Build3 gets id 4. The
    /// constructor assigns the same values again.
    /// </summary>
    public int[] indexlist = new int[10] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
    /// <summary>
    /// Can only be called from inside the class; outside code gets an instance through Self, which
    /// uses the Transform constructor.
    /// </summary>
    private DBuildManagerOne()
    {

    }
    /// <summary>
    /// Expects the hierarchy BuildRoot0/Build0..Build9 and DragPos/3DCamera under ts.
    /// Transform.Find returns null for a missing child, and the next member access on that null
    /// throws.
    /// </summary>
    public DBuildManagerOne(Transform ts)
    {
        this.InitTrans(ts);
        indexlist = new int[10] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
        for (int i = 0; i < 10; i++)
        {
            // With i = 0 this wraps BuildRoot0/Build0 with id indexlist[0] = 1; with i = 9 it
            // wraps Build9 with id 10.
            list.Add(new BuildItem(ts.Find("BuildRoot0/Build" + i), indexlist[i]));
        }
        scaleRoot = ts.Find("BuildRoot0");
        cam = ts.Find("DragPos/3DCamera").GetComponent<Camera>();
        // The per-axis GameManager coefficients are read once here, so changing them later does
        // not rescale an instance that already exists.
        scaleRoot.transform.localScale = new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient);
        // The field of view scales linearly with heightclient; for example, heightclient 3 gives 3
        // * 22 = 66 degrees.
        cam.fieldOfView = GameManager.Self.heightclient * 22;
        if (GameManager.Self.isFullScreen)
        {
            cam.transform.position = new Vector3(0, -14.53f, 0);
        }
    }

    [HideInInspector]
    public static DBuildManagerOne Self
    {
        get
        {
            if (self == null)
            {
                self = new DBuildManagerOne(ToolManager.Self.Load3Dobj(UiName).transform);
            }
            return self;
        }
    }
    /// <summary>
    /// Registers follow slots 0..9 by list position, not by building id, so slot 0 is always Build0
    /// whatever its id is.
    /// </summary>
    public void SetFollow()
    {
        for (int i = 0; i < list.Count; i++)
        {
            UiFollowPanel.Self.SetFollowLbItem(i, list[i].Father.transform, cam);
        }
    }

    /// <summary>
    /// Finds the building whose id equals BuildIndex and stops at the first match. An id outside
    /// this manager's range, such as 15 here, does nothing and raises no error.
    /// </summary>
    public void SetLockType(bool islock, int BuildIndex, bool needani)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].index == BuildIndex)
            {
                list[i].SetBuildLockType(islock, needani);
                break;
            }
        }
    }

    /// <summary>
    /// isins chooses between the two upgrade effects: true plays the intensify effect and false
    /// plays the regular one. An unknown index is ignored.
    /// </summary>
    public void SetUpGradePar(int index, bool isins)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].index == index)
            {
                if (isins)
                {
                    list[i].UpGradeIntensifyParPlay();
                }
                else
                {
                    list[i].UpGradeParPlay();
                }
                break;
            }
        }
    }
    /// <summary>
    /// Forwards to MoneyAutoParPlay, which also switches off the one-shot money effect on that
    /// building.
    /// </summary>
    public void SetMoneyParAuto(int index)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].index == index)
            {
                list[i].MoneyAutoParPlay();
                break;
            }
        }
    }
    /// <summary>
    /// Forwards to MoneyOnceParPlay, which also switches off the automatic money effect on that
    /// building.
    /// </summary>
    public void SetMoneyParOnce(int index)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].index == index)
            {
                list[i].MoneyOnceParPlay();
                break;
            }
        }
    }


    /// <summary>
    /// Show comes first so the root is visible before the follow items are bound. Each call
    /// registers all ten slots again.
    /// </summary>
    public void SetShow()
    {
        this.Show();
        SetFollow();
    }

    /// <summary>
    /// Wraps one Build{i} transform. Its models and effects are all looked up under the child named
    /// "0".
    /// </summary>
    public class BuildItem : ItemBase
    {
        /// <summary>
        /// Animation on the main model; only Set reads it.
        /// </summary>
        Animation CurIdelAnimation;
        ParticleSystem parUpgrade;
        ParticleSystem parGetMoneyAuto;
        ParticleSystem parGetMoneyOnce;
        ParticleSystem parBuild;
        /// <summary>
        /// Shown while the building is unlocked; BuildAni raises it from below when the building is
        /// unlocked with animation.
        /// </summary>
        GameObject Mainmodel;
        /// <summary>
        /// Shown while the building is locked, and hidden whenever the main model is shown.
        /// </summary>
        GameObject salemolde;
        MeshRenderer renderer;
        /// <summary>
        /// Building id taken from indexlist; the manager's Set methods look buildings up by this
        /// value.
        /// </summary>
        public int index;
        ParticleSystem ParParIntensify;
        /// <summary>
        /// Every child path under "0" must exist, and each effect child needs a ParticleSystem;
        /// otherwise the lookup or the later use throws.
        /// </summary>
        public BuildItem(Transform ts, int id)
        {
            this.InitTrans(ts);
            this.index = id;
            salemolde = ts.Find("0/sale").gameObject;
            Mainmodel = ts.Find("0/Main").gameObject;
            parUpgrade = ts.Find("0/shengji").GetComponent<ParticleSystem>();
            parGetMoneyAuto = ts.Find("0/qian01").GetComponent<ParticleSystem>();
            parGetMoneyOnce = ts.Find("0/qian02").GetComponent<ParticleSystem>();
            ParParIntensify = ts.Find("0/SjParIntensify").GetComponent<ParticleSystem>();

            parBuild = ts.Find("0/jianzhu").GetComponent<ParticleSystem>();
            CurIdelAnimation = Mainmodel.GetComponent<Animation>();
            // The build effect is only deactivated. The other four effects are paused and then
            // deactivated, so none of them shows until a play method turns it on.
            parBuild.gameObject.SetActive(false);
            ParParIntensify.Pause();
            parUpgrade.Pause();
            parGetMoneyAuto.Pause();
            parGetMoneyOnce.Pause();
            ParParIntensify.gameObject.SetActive(false);
            parGetMoneyOnce.gameObject.SetActive(false);
            parGetMoneyAuto.gameObject.SetActive(false);
            parUpgrade.gameObject.SetActive(false);
        }

        /// <summary>
        /// Both branches first hide the intensify effect and both money effects; the regular
        /// upgrade effect is left as it is.
        /// </summary>
        public void SetBuildLockType(bool islock, bool neadani)
        {
            ParParIntensify.gameObject.SetActive(false);
            parGetMoneyOnce.gameObject.SetActive(false);
            parGetMoneyAuto.gameObject.SetActive(false);
            if (islock)//锁住了
            {
                salemolde.SetActive(true);
                Mainmodel.SetActive(false);
            }
            else
            {
                // Without animation the two models swap at once, in the same call.
                if (!neadani)
                {
                    salemolde.SetActive(false);
                    Mainmodel.SetActive(true);
                }
                else
                {
                    // The coroutine runs on GameIe.Self, so it depends on that object staying
                    // active; until it resumes, the sale model stays visible.
                    GameIe.Self.StartCoroutine(BuildAni());
                }
            }
        }
        /// <summary>
        /// Timeline: at 0 s the build effect turns on. At 2 s the effect turns off, the models
        /// swap, and the main model starts at local y -3.42 and is tweened to y 0 over 1 s with
        /// DOTween. The final wait ends the coroutine at 3 s. A lock call made in the first 2 s is
        /// overridden when the swap runs.
        /// </summary>
        IEnumerator BuildAni()
        {
            parBuild.gameObject.SetActive(true);
            yield return new WaitForSeconds(2);
            parBuild.gameObject.SetActive(false);
            salemolde.SetActive(false);
            Mainmodel.SetActive(true);
            Mainmodel.transform.localPosition = new Vector3(0, -3.42f, 0);
            Mainmodel.transform.DOLocalMoveY(0, 1f);
            yield return new WaitForSeconds(1);
        }
        /// <summary>
        /// The effect is activated before Play; it stays active until SetBuildLockType hides it.
        /// </summary>
        public void UpGradeIntensifyParPlay()
        {
            ParParIntensify.gameObject.SetActive(true);
            ParParIntensify.Play();
        }
        /// <summary>
        /// SetBuildLockType never deactivates this effect, so once played it stays active.
        /// </summary>
        public void UpGradeParPlay()
        {
            parUpgrade.gameObject.SetActive(true);
            parUpgrade.Play();
        }
        /// <summary>
        /// Acts only when the automatic effect is inactive, so repeated calls do not restart it.
        /// Turning it on also turns the one-shot effect off, so at most one money effect is active.
        /// </summary>
        public void MoneyAutoParPlay()
        {
            if (!parGetMoneyAuto.gameObject.activeSelf)
            {
                parGetMoneyAuto.gameObject.SetActive(true);
                parGetMoneyAuto.Play();
                parGetMoneyOnce.gameObject.SetActive(false);
                parGetMoneyOnce.Pause();
            }
        }
        /// <summary>
        /// The first call swaps from the automatic effect to the one-shot effect. Later calls while
        /// it is still active just call Play again and leave the automatic effect alone.
        /// </summary>
        public void MoneyOnceParPlay()
        {
            if (!parGetMoneyOnce.gameObject.activeSelf)
            {
                parGetMoneyAuto.gameObject.SetActive(false);
                parGetMoneyAuto.Pause();
                parGetMoneyOnce.gameObject.SetActive(true);
                parGetMoneyOnce.Play();
            }
            else
            {
                parGetMoneyOnce.Play();
            }
        }
        /// <summary>
        /// Sets the speed of the animation state named "Take 001" to 0.3; every other state on the
        /// main model keeps its speed.
        /// </summary>
        public void Set()
        {
            foreach (AnimationState state in CurIdelAnimation)
            {
                if (state.name == "Take 001")
                {
                    state.speed = 0.3f;
                }
            }
        }
    }
}

/// <summary>
/// Same structure as DBuildManagerOne, but loads 3DBuildRootTwo and gives its buildings ids 11 to
/// 20.
/// </summary>
public class DBuildManagerTwo : ItemBase
{
    public static string UiName = "3dbuild/3DBuildRootTwo";

    static DBuildManagerTwo self = null;

    Camera cam;
    Transform scaleRoot;

    public List<BuildItem> list = new List<BuildItem>();

    /// <summary>
    /// Build0 gets id 11 and Build9 gets id 20; for example, SetMoneyParOnce(13) reaches Build2.
    /// </summary>
    public int[] indexlist = new int[10] { 11, 12, 13, 14, 15, 16, 17, 18, 19, 20 };
    private DBuildManagerTwo()
    {

    }
    /// <summary>
    /// Finds the camera before scaleRoot, unlike DBuildManagerOne. Neither lookup depends on the
    /// other, so the order has no effect.
    /// </summary>
    public DBuildManagerTwo(Transform ts)
    {
        this.InitTrans(ts);
        indexlist = new int[10] { 11, 12, 13, 14, 15, 16, 17, 18, 19, 20 };
        for (int i = 0; i < 10; i++)
        {
            list.Add(new BuildItem(ts.Find("BuildRoot0/Build" + i), indexlist[i]));
        }
        cam = ts.Find("DragPos/3DCamera").GetComponent<Camera>();
        scaleRoot = ts.Find("BuildRoot0");
        scaleRoot.transform.localScale = new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient);
        // The same heightclient * 22 field of view as the other managers.
        cam.fieldOfView = GameManager.Self.heightclient * 22;
        if (GameManager.Self.isFullScreen)
        {
            cam.transform.position = new Vector3(0, -14.53f, 0);
        }
    }

    [HideInInspector]
    public static DBuildManagerTwo Self
    {
        // Has its own cached instance, independent of DBuildManagerOne.Self; reading one does not
        // load the other prefab.
        get
        {
            if (self == null)
            {
                self = new DBuildManagerTwo(ToolManager.Self.Load3Dobj(UiName).transform);
            }
            return self;
        }
    }
    /// <summary>
    /// Uses the same follow slots 0..9 as the other managers, so binding this one after another
    /// reuses those slot numbers.
    /// </summary>
    public void SetFollow()
    {
        for (int i = 0; i < list.Count; i++)
        {
            UiFollowPanel.Self.SetFollowLbItem(i, list[i].Father.transform, cam);
        }
    }

    /// <summary>
    /// Ids 1 to 10 or 21 and above find no match here and are ignored.
    /// </summary>
    public void SetLockType(bool islock, int BuildIndex, bool needani)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].index == BuildIndex)
            {
                list[i].SetBuildLockType(islock, needani);
                break;
            }
        }
    }
    /// <summary>
    /// Same choice as in DBuildManagerOne: true picks the intensify effect and false the regular
    /// upgrade effect.
    /// </summary>
    public void SetUpGradePar(int index, bool isins)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].index == index)
            {
                if (isins)
                {
                    list[i].UpGradeIntensifyParPlay();
                }
                else
                {
                    list[i].UpGradeParPlay();
                }
                break;
            }
        }
    }
    public void SetMoneyParAuto(int index)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].index == index)
            {
                list[i].MoneyAutoParPlay();
                break;
            }
        }
    }
    public void SetMoneyParOnce(int index)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].index == index)
            {
                list[i].MoneyOnceParPlay();
                break;
            }
        }
    }

    /// <summary>
    /// Shows this root and then binds its buildings to the follow panel.
    /// </summary>
    public void SetShow()
    {
        this.Show();
        SetFollow();
    }
    /// <summary>
    /// The same per-building wrapper as DBuildManagerOne.BuildItem, nested separately in this
    /// class.
    /// </summary>
    public class BuildItem : ItemBase
    {
        Animation CurIdelAnimation;
        ParticleSystem parUpgrade;
        ParticleSystem parGetMoneyAuto;
        ParticleSystem parGetMoneyOnce;
        ParticleSystem parBuild;
        GameObject Mainmodel;
        GameObject salemolde;
        MeshRenderer renderer;
        public int index;
        ParticleSystem ParParIntensify;
        public BuildItem(Transform ts, int id)
        {
            this.InitTrans(ts);
            this.index = id;
            salemolde = ts.Find("0/sale").gameObject;
            Mainmodel = ts.Find("0/Main").gameObject;
            parUpgrade = ts.Find("0/shengji").GetComponent<ParticleSystem>();
            parGetMoneyAuto = ts.Find("0/qian01").GetComponent<ParticleSystem>();
            parGetMoneyOnce = ts.Find("0/qian02").GetComponent<ParticleSystem>();
            ParParIntensify = ts.Find("0/SjParIntensify").GetComponent<ParticleSystem>();
            parBuild = ts.Find("0/jianzhu").GetComponent<ParticleSystem>();
            CurIdelAnimation = Mainmodel.GetComponent<Animation>();
            parBuild.gameObject.SetActive(false);
            ParParIntensify.Pause();
            parUpgrade.Pause();
            parGetMoneyAuto.Pause();
            parGetMoneyOnce.Pause();
            ParParIntensify.gameObject.SetActive(false);
            parGetMoneyOnce.gameObject.SetActive(false);
            parGetMoneyAuto.gameObject.SetActive(false);
            parUpgrade.gameObject.SetActive(false);
        }

        /// <summary>
        /// Locking is immediate. Unlocking is immediate when neadani is false, and goes through the
        /// three-second BuildAni otherwise.
        /// </summary>
        public void SetBuildLockType(bool islock, bool neadani)
        {
            ParParIntensify.gameObject.SetActive(false);
            parGetMoneyOnce.gameObject.SetActive(false);
            parGetMoneyAuto.gameObject.SetActive(false);
            if (islock)//锁住了
            {
                salemolde.SetActive(true);
                Mainmodel.SetActive(false);
            }
            else
            {
                if (!neadani)
                {
                    salemolde.SetActive(false);
                    Mainmodel.SetActive(true);
                }
                else
                {
                    GameIe.Self.StartCoroutine(BuildAni());
                }
            }
        }
        /// <summary>
        /// Sale model visible for 2 s while the build effect plays, then the main model rises from
        /// y -3.42 to 0 over 1 s.
        /// </summary>
        IEnumerator BuildAni()
        {
            parBuild.gameObject.SetActive(true);
            yield return new WaitForSeconds(2);
            parBuild.gameObject.SetActive(false);
            salemolde.SetActive(false);
            Mainmodel.SetActive(true);
            Mainmodel.transform.localPosition = new Vector3(0, -3.42f, 0);
            Mainmodel.transform.DOLocalMoveY(0, 1f);
            yield return new WaitForSeconds(1);
        }
        public void UpGradeIntensifyParPlay()
        {
            ParParIntensify.gameObject.SetActive(true);
            ParParIntensify.Play();
        }
        public void UpGradeParPlay()
        {
            parUpgrade.gameObject.SetActive(true);
            parUpgrade.Play();
        }
        /// <summary>
        /// Does nothing if the automatic money effect is already active.
        /// </summary>
        public void MoneyAutoParPlay()
        {
            if (!parGetMoneyAuto.gameObject.activeSelf)
            {
                parGetMoneyAuto.gameObject.SetActive(true);
                parGetMoneyAuto.Play();
                parGetMoneyOnce.gameObject.SetActive(false);
                parGetMoneyOnce.Pause();
            }
        }
        /// <summary>
        /// Restarts the one-shot effect with Play when it is already active.
        /// </summary>
        public void MoneyOnceParPlay()
        {
            if (!parGetMoneyOnce.gameObject.activeSelf)
            {
                parGetMoneyAuto.gameObject.SetActive(false);
                parGetMoneyAuto.Pause();
                parGetMoneyOnce.gameObject.SetActive(true);
                parGetMoneyOnce.Play();
            }
            else
            {
                parGetMoneyOnce.Play();
            }
        }
        /// <summary>
        /// Looks only at the state named "Take 001"; if no state has that name, nothing changes.
        /// </summary>
        public void Set()
        {
            foreach (AnimationState state in CurIdelAnimation)
            {
                if (state.name == "Take 001")
                {
                    state.speed = 0.3f;
                }
            }
        }
    }
}

/// <summary>
/// Same structure as DBuildManagerOne, but loads 3DBuildRootThree and gives its buildings ids 21 to
/// 30. Its lock method also writes to the Unity console.
/// </summary>
public class DBuildManagerThree : ItemBase
{
    public static string UiName = "3dbuild/3DBuildRootThree";

    static DBuildManagerThree self = null;

    Camera cam;
    Transform scaleRoot;

    public List<BuildItem> list = new List<BuildItem>();

    /// <summary>
    /// Build0 gets id 21 and Build9 gets id 30.
    /// </summary>
    public int[] indexlist = new int[10] {21, 22, 23, 24, 25, 26, 27, 28, 29, 30 };
    private DBuildManagerThree()
    {

    }
    /// <summary>
    /// Builds its ten items before looking up the camera, so a missing building child throws before
    /// the camera settings are applied.
    /// </summary>
    public DBuildManagerThree(Transform ts)
    {
        this.InitTrans(ts);
        indexlist = new int[10] { 21, 22, 23, 24, 25, 26, 27, 28, 29, 30 };
        for (int i = 0; i < 10; i++)
        {
            list.Add(new BuildItem(ts.Find("BuildRoot0/Build" + i), indexlist[i]));
        }
        scaleRoot = ts.Find("BuildRoot0");
        cam = ts.Find("DragPos/3DCamera").GetComponent<Camera>();
        scaleRoot.transform.localScale = new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient);
        cam.fieldOfView = GameManager.Self.heightclient * 22;
        if (GameManager.Self.isFullScreen)
        {
            cam.transform.position = new Vector3(0, -14.53f, 0);
        }
    }

    [HideInInspector]
    public static DBuildManagerThree Self
    {
        // Builds on first read; later reads reuse the instance created then.
        get
        {
            if (self == null)
            {
                self = new DBuildManagerThree(ToolManager.Self.Load3Dobj(UiName).transform);
            }
            return self;
        }
    }
    /// <summary>
    /// Binds follow slots 0..9 by list position with this manager's camera.
    /// </summary>
    public void SetFollow()
    {
        for (int i = 0; i < list.Count; i++)
        {
            UiFollowPanel.Self.SetFollowLbItem(i, list[i].Father.transform, cam);
        }
    }



    /// <summary>
    /// Stops at the first building whose id matches. Since indexlist holds distinct ids, at most
    /// one building changes.
    /// </summary>
    public void SetLockType(bool islock, int BuildIndex, bool needani)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].index == BuildIndex)
            {
                list[i].SetBuildLockType(islock, needani);
                break;
            }
        }
    }
    public void SetUpGradePar(int index, bool isins)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].index == index)
            {
                if (isins)
                {
                    list[i].UpGradeIntensifyParPlay();
                }
                else
                {
                    list[i].UpGradeParPlay();
                }
                break;
            }
        }
    }
    /// <summary>
    /// An id outside 21–30 does nothing.
    /// </summary>
    public void SetMoneyParAuto(int index)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].index == index)
            {
                list[i].MoneyAutoParPlay();
                break;
            }
        }
    }
    public void SetMoneyParOnce(int index)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].index == index)
            {
                list[i].MoneyOnceParPlay();
                break;
            }
        }
    }

    /// <summary>
    /// Show and then the follow binding, in the same order as the other managers.
    /// </summary>
    public void SetShow()
    {
        this.Show();
        SetFollow();
    }
    /// <summary>
    /// The same per-building wrapper as in the other managers; only its lock method differs,
    /// because it logs.
    /// </summary>
    public class BuildItem : ItemBase
    {
        Animation CurIdelAnimation;
        ParticleSystem parUpgrade;
        ParticleSystem parGetMoneyAuto;
        ParticleSystem parGetMoneyOnce;
        ParticleSystem parBuild;
        GameObject Mainmodel;
        GameObject salemolde;
        MeshRenderer renderer;
        public int index;
        ParticleSystem ParParIntensify;
        /// <summary>
        /// Each child under "0" is found and stored, and then every effect is switched off before
        /// first use.
        /// </summary>
        public BuildItem(Transform ts, int id)
        {
            this.InitTrans(ts);
            this.index = id;
            salemolde = ts.Find("0/sale").gameObject;
            Mainmodel = ts.Find("0/Main").gameObject;
            parUpgrade = ts.Find("0/shengji").GetComponent<ParticleSystem>();
            parGetMoneyAuto = ts.Find("0/qian01").GetComponent<ParticleSystem>();
            parGetMoneyOnce = ts.Find("0/qian02").GetComponent<ParticleSystem>();
            ParParIntensify = ts.Find("0/SjParIntensify").GetComponent<ParticleSystem>();
            parBuild = ts.Find("0/jianzhu").GetComponent<ParticleSystem>();
            CurIdelAnimation = Mainmodel.GetComponent<Animation>();
            parBuild.gameObject.SetActive(false);
            ParParIntensify.Pause();
            parUpgrade.Pause();
            parGetMoneyAuto.Pause();
            parGetMoneyOnce.Pause();
            ParParIntensify.gameObject.SetActive(false);
            parGetMoneyOnce.gameObject.SetActive(false);
            parGetMoneyAuto.gameObject.SetActive(false);
            parUpgrade.gameObject.SetActive(false);
        }

      

        public void SetBuildLockType(bool islock, bool neadani)
        {
            ParParIntensify.gameObject.SetActive(false);
            parGetMoneyOnce.gameObject.SetActive(false);
            parGetMoneyAuto.gameObject.SetActive(false);
            // The locked branch logs a fixed message after swapping the models.
            if (islock)//锁住了
            {
                salemolde.SetActive(true);
                Mainmodel.SetActive(false);
                Debug.Log("锁住");
            }
            else
            {
                // Logs the neadani flag before branching. The animated path logs nothing after
                // this.
                Debug.Log(neadani);
                if (!neadani)
                {
                    salemolde.SetActive(false);
                    Mainmodel.SetActive(true);
                    Debug.Log("没锁");
                }
                else
                {
                    GameIe.Self.StartCoroutine(BuildAni());
                }
            }
        }
        /// <summary>
        /// The same three-second build sequence as in the other managers.
        /// </summary>
        IEnumerator BuildAni()
        {
            parBuild.gameObject.SetActive(true);
            yield return new WaitForSeconds(2);
            parBuild.gameObject.SetActive(false);
            salemolde.SetActive(false);
            Mainmodel.SetActive(true);
            Mainmodel.transform.localPosition = new Vector3(0, -3.42f, 0);
            Mainmodel.transform.DOLocalMoveY(0, 1f);
            yield return new WaitForSeconds(1);
        }
        public void UpGradeIntensifyParPlay()
        {
            ParParIntensify.gameObject.SetActive(true);
            ParParIntensify.Play();
        }
        public void UpGradeParPlay()
        {
            parUpgrade.gameObject.SetActive(true);
            parUpgrade.Play();
        }
        /// <summary>
        /// Turns the automatic money effect on only if it is inactive, and switches the one-shot
        /// effect off at the same time.
        /// </summary>
        public void MoneyAutoParPlay()
        {
            if (!parGetMoneyAuto.gameObject.activeSelf)
            {
                parGetMoneyAuto.gameObject.SetActive(true);
                parGetMoneyAuto.Play();
                parGetMoneyOnce.gameObject.SetActive(false);
                parGetMoneyOnce.Pause();
            }
        }
        /// <summary>
        /// Switches from the automatic effect to the one-shot effect, or replays the one-shot
        /// effect if it is already active.
        /// </summary>
        public void MoneyOnceParPlay()
        {
            if (!parGetMoneyOnce.gameObject.activeSelf)
            {
                parGetMoneyAuto.gameObject.SetActive(false);
                parGetMoneyAuto.Pause();
                parGetMoneyOnce.gameObject.SetActive(true);
                parGetMoneyOnce.Play();
            }
            else
            {
                parGetMoneyOnce.Play();
            }
        }
        /// <summary>
        /// Slows the state named "Take 001" on the main model to 0.3 speed.
        /// </summary>
        public void Set()
        {
            foreach (AnimationState state in CurIdelAnimation)
            {
                if (state.name == "Take 001")
                {
                    state.speed = 0.3f;
                }
            }
        }
    }
}

/// <summary>
/// Same structure as DBuildManagerOne, but loads 3DBuildRootFour and gives its buildings ids 41 to
/// 50.
/// </summary>
public class DBuildManagerFour : ItemBase
{
    public static string UiName = "3dbuild/3DBuildRootFour";

    static DBuildManagerFour self = null;

    Camera cam;
    Transform scaleRoot;

    public List<BuildItem> list = new List<BuildItem>();

    /// <summary>
    /// Build0 gets id 41, so a call with id 45 reaches Build4; ids 31 to 40 match no building in
    /// this manager.
    /// </summary>
    public int[] indexlist = new int[10] { 41, 42, 43, 44, 45, 46, 47, 48, 49, 50 };
    private DBuildManagerFour()
    {

    }
    /// <summary>
    /// Uses the same child paths and the same GameManager scale and camera settings as the other
    /// three managers.
    /// </summary>
    public DBuildManagerFour(Transform ts)
    {
        this.InitTrans(ts);
        indexlist = new int[10] { 41, 42, 43, 44, 45, 46, 47, 48, 49, 50 };
        for (int i = 0; i < 10; i++)
        {
            list.Add(new BuildItem(ts.Find("BuildRoot0/Build" + i), indexlist[i]));
        }
        scaleRoot = ts.Find("BuildRoot0");
        cam = ts.Find("DragPos/3DCamera").GetComponent<Camera>();
        scaleRoot.transform.localScale = new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient);
        cam.fieldOfView = GameManager.Self.heightclient * 22;
        if (GameManager.Self.isFullScreen)
        {
            cam.transform.position = new Vector3(0, -14.53f, 0);
        }
    }

    [HideInInspector]
    public static DBuildManagerFour Self
    {
        // Loads 3DBuildRootFour once and caches the result.
        get
        {
            if (self == null)
            {
                self = new DBuildManagerFour(ToolManager.Self.Load3Dobj(UiName).transform);
            }
            return self;
        }
    }
    /// <summary>
    /// Each building's Father transform goes into follow slots 0..9 with this camera.
    /// </summary>
    public void SetFollow()
    {
        for (int i = 0; i < list.Count; i++)
        {
            UiFollowPanel.Self.SetFollowLbItem(i, list[i].Father.transform, cam);
        }
    }



    /// <summary>
    /// Hands the lock state and animation flag to the first building whose id equals BuildIndex.
    /// </summary>
    public void SetLockType(bool islock, int BuildIndex, bool needani)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].index == BuildIndex)
            {
                list[i].SetBuildLockType(islock, needani);
                break;
            }
        }
    }
    /// <summary>
    /// An id with no matching building does nothing.
    /// </summary>
    public void SetUpGradePar(int index, bool isins)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].index == index)
            {
                if (isins)
                {
                    list[i].UpGradeIntensifyParPlay();
                }
                else
                {
                    list[i].UpGradeParPlay();
                }
                break;
            }
        }
    }
    /// <summary>
    /// Forwards the automatic money effect request to the matching building.
    /// </summary>
    public void SetMoneyParAuto(int index)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].index == index)
            {
                list[i].MoneyAutoParPlay();
                break;
            }
        }
    }
    /// <summary>
    /// Forwards the one-shot money effect request to the matching building.
    /// </summary>
    public void SetMoneyParOnce(int index)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].index == index)
            {
                list[i].MoneyOnceParPlay();
                break;
            }
        }
    }

    /// <summary>
    /// Shows the root and then rebinds the follow items.
    /// </summary>
    public void SetShow()
    {
        this.Show();
        SetFollow();
    }

    /// <summary>
    /// Per-building wrapper for this manager, the same as in the other three.
    /// </summary>
    public class BuildItem : ItemBase
    {
        Animation CurIdelAnimation;
        ParticleSystem parUpgrade;
        ParticleSystem parGetMoneyAuto;
        ParticleSystem parGetMoneyOnce;
        ParticleSystem parBuild;
        GameObject Mainmodel;
        GameObject salemolde;
        MeshRenderer renderer;
        public int index;
        ParticleSystem ParParIntensify;
        public BuildItem(Transform ts, int id)
        {
            this.InitTrans(ts);
            this.index = id;
            salemolde = ts.Find("0/sale").gameObject;
            Mainmodel = ts.Find("0/Main").gameObject;
            parUpgrade = ts.Find("0/shengji").GetComponent<ParticleSystem>();
            parGetMoneyAuto = ts.Find("0/qian01").GetComponent<ParticleSystem>();
            parGetMoneyOnce = ts.Find("0/qian02").GetComponent<ParticleSystem>();
            ParParIntensify = ts.Find("0/SjParIntensify").GetComponent<ParticleSystem>();
            parBuild = ts.Find("0/jianzhu").GetComponent<ParticleSystem>();
            CurIdelAnimation = Mainmodel.GetComponent<Animation>();
            parBuild.gameObject.SetActive(false);
            ParParIntensify.Pause();
            parUpgrade.Pause();
            parGetMoneyAuto.Pause();
            parGetMoneyOnce.Pause();
            ParParIntensify.gameObject.SetActive(false);
            parGetMoneyOnce.gameObject.SetActive(false);
            parGetMoneyAuto.gameObject.SetActive(false);
            parUpgrade.gameObject.SetActive(false);
        }

        /// <summary>
        /// Hides the intensify effect and both money effects, then shows the sale model, shows the
        /// main model, or starts the build animation.
        /// </summary>
        public void SetBuildLockType(bool islock, bool neadani)
        {
            ParParIntensify.gameObject.SetActive(false);
            parGetMoneyOnce.gameObject.SetActive(false);
            parGetMoneyAuto.gameObject.SetActive(false);
            if (islock)//锁住了
            {
                salemolde.SetActive(true);
                Mainmodel.SetActive(false);
            }
            else
            {
                if (!neadani)
                {
                    salemolde.SetActive(false);
                    Mainmodel.SetActive(true);
                }
                else
                {
                    GameIe.Self.StartCoroutine(BuildAni());
                }
            }
        }
        /// <summary>
        /// Runs for three seconds in total; the model swap happens at the two-second mark.
        /// </summary>
        IEnumerator BuildAni()
        {
            parBuild.gameObject.SetActive(true);
            yield return new WaitForSeconds(2);
            parBuild.gameObject.SetActive(false);
            salemolde.SetActive(false);
            Mainmodel.SetActive(true);
            Mainmodel.transform.localPosition = new Vector3(0, -3.42f, 0);
            Mainmodel.transform.DOLocalMoveY(0, 1f);
            yield return new WaitForSeconds(1);
        }
        public void UpGradeIntensifyParPlay()
        {
            ParParIntensify.gameObject.SetActive(true);
            ParParIntensify.Play();
        }
        public void UpGradeParPlay()
        {
            parUpgrade.gameObject.SetActive(true);
            parUpgrade.Play();
        }
        /// <summary>
        /// Keeps the money effects mutually exclusive: turning the automatic one on turns the
        /// one-shot one off.
        /// </summary>
        public void MoneyAutoParPlay()
        {
            if (!parGetMoneyAuto.gameObject.activeSelf)
            {
                parGetMoneyAuto.gameObject.SetActive(true);
                parGetMoneyAuto.Play();
                parGetMoneyOnce.gameObject.SetActive(false);
                parGetMoneyOnce.Pause();
            }
        }
        /// <summary>
        /// The else branch replays the one-shot effect without changing the automatic one.
        /// </summary>
        public void MoneyOnceParPlay()
        {
            if (!parGetMoneyOnce.gameObject.activeSelf)
            {
                parGetMoneyAuto.gameObject.SetActive(false);
                parGetMoneyAuto.Pause();
                parGetMoneyOnce.gameObject.SetActive(true);
                parGetMoneyOnce.Play();
            }
            else
            {
                parGetMoneyOnce.Play();
            }
        }
        /// <summary>
        /// Changes the speed of only the state named "Take 001", to 0.3.
        /// </summary>
        public void Set()
        {
            foreach (AnimationState state in CurIdelAnimation)
            {
                if (state.name == "Take 001")
                {
                    state.speed = 0.3f;
                }
            }
        }
    }
}
