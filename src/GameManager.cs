/*
 * Starts the game scene: Awake registers the singleton, derives screen scale factors from the
 * display size, loads config and shows the building manager for the current land. Start requests a
 * login; its callback restores sound settings, shows the panels and guide, and then applies
 * offline earnings. The public delegate fields form an event hub that other components, such as
 * GameIe, raise or subscribe to. Lifecycle callbacks save config when the app is paused or loses
 * focus and apply offline earnings when it returns, but only once a GuideIndex preference exists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MyJson;

public class GameManager : MonoBehaviour
{
    #region 数据定义
    /// <summary>
    /// 【单例】管理对象
    /// </summary>
    private static GameManager self = null;
    //如果手机是x系列会为true，如果不是x系列或者iPad系列会为false
    public bool isFullScreen = false;

    /// <summary>
    /// Awake multiplies X and Y, but not Z, by screen width / 1080, and all three Big factors
    /// likewise.
    /// </summary>
    public float XCoefficient = 1.44f;
    public float YCoefficient = 1.44f;
    public float ZCoefficient = 1.44f;
    public float XBigCoefficient = 1f;
    public float YBigCoefficient = 1f;
    public float ZBigCoefficient = 1f;
    public bool canshowshopzhekou = true;
    public bool haveshowshopzhekou;
    public bool canshowadvmv;
    public bool ipadswtich;

    [HideInInspector]
    public static GameManager Self
    {
        get
        {
            if (GameManager.self == null)
            {
                GameManager.self = new GameManager();
            }
            return GameManager.self;
        }
    }
    #endregion
    /// <summary>
    /// GameIe subscribes to UpdateCdUse and calls UpdateBuffer, UpdateBuildEarnType and
    /// UpdateAllBuildEarn on every tick, so those must be assigned before its timer runs or
    /// invoking them throws.
    /// </summary>
    public InterUpdateCoin UpdateAllBuildEarn;
    public InterUpdateBuildType UpdateBuildUpCost;
    public InterUpdateCoin UpdateCoin;
    public InterUpdateBuildType UpdateCdUse;
    public InterUpdateBuildType UpdateEarns;
    public InterUpdateBuildType UpdateBuildType;
    public UpdateBuildEarnings UpdateBuildEarnType;
    public UpdateBufferSlider UpdateBuffer;
    public InterUpdateCoin UpdateGlod;
    public InterUpdateCoin UpdateAngel;
    public InterUpdateCoin UpdateDimas;

    /// <summary>
    /// Read by the drag scripts each physics step; false freezes dragging and any glide in
    /// progress.
    /// </summary>
    public bool candrag;
    public GameObject Par;

    /// <summary>
    /// Screen height / 1920; a 2436-pixel screen gives about 1.27.
    /// </summary>
    public float heightclient;
    #region 构造方法
    private GameManager()
    {
    }
    #endregion
    #region 其他方法
    public void Awake()
    {
        self = this;

        Par.SetActive(false);


        GL.Clear(false, true, Color.black);
        Input.multiTouchEnabled = false;
        // Either of these model strings, or a 1125 x 2436 screen, sets isFullScreen.
        if (SystemInfo.deviceModel.Contains("iPhone10,3") || SystemInfo.deviceModel.Contains("iPhone10,6"))
        {
            isFullScreen = true;
        }
        if (Screen.width== 1125&&Screen.height== 2436)
        {
            isFullScreen = true;
        }
        float curwidth = Screen.width;
        float curheight = Screen.height;
        float standardwidth = 1080;
        float standardheight = 1920;
        if(PlayerPrefs.HasKey("canshowadvmv"))
        {
            canshowadvmv = true;
        }
        // A 1440-wide screen gives 1440 / 1080 = 1.333, so XCoefficient becomes 1.44 × 1.333 =
        // 1.92.
        XCoefficient = XCoefficient * (curwidth / standardwidth);
        YCoefficient = YCoefficient * (curwidth / standardwidth);
        XBigCoefficient = XBigCoefficient * (curwidth / standardwidth);
        YBigCoefficient = YBigCoefficient * (curwidth / standardwidth);
        ZBigCoefficient = ZBigCoefficient * (curwidth / standardwidth);
        heightclient = curheight / standardheight;
        // At exactly 1536 x 2048 the Big factors go back to 1 after scaling, while X and Y stay
        // scaled.
        if (curwidth == 1536 && curheight == 2048)
        {
            ipadswtich = true;
            XBigCoefficient = 1;
            YBigCoefficient = 1;
            ZBigCoefficient = 1;
        }
        Application.targetFrameRate = 60;

        // Config must be loaded before CurLandIndex is read; values 1 to 4 choose which building
        // manager shows, and any other value shows none.
        ConfigManager.Init();
        if(ConfigManager.CurUseConfig.CurLandIndex==1)
        {
            DBuildManagerOne.Self.SetShow();
        }
        else if(ConfigManager.CurUseConfig.CurLandIndex == 2)
        {
            DBuildManagerTwo.Self.SetShow();
        }
        else if (ConfigManager.CurUseConfig.CurLandIndex == 3)
        {
            DBuildManagerThree.Self.SetShow();
        }
        else if (ConfigManager.CurUseConfig.CurLandIndex == 4)
        {
            DBuildManagerFour.Self.SetShow();
        }
    }
    public void Start()
    {
        NativeConnect.Connect.callLogin(string.Empty, onLoginSuccess, onChange);

    }

    private void onLoginSuccess(string callBack)
    {
        StartCoroutine(PlayGui());
        // hasselldimland is set by GameIe when buff 100 ends; the animation coroutine is hosted on
        // GameIe.
        if (PlayerPrefs.GetInt("hasselldimland") == 1)
        {
            GameIe.Self.StartCoroutine(UiRolePanel.Self.PlayNewLandRootAni());
        }
    }

    /// <summary>
    /// A change report runs the same startup as a successful login.
    /// </summary>
    private void onChange(string info)
    {
        onLoginSuccess(string.Empty);
    }

    #region 私有方法（协程部分）
    /// <summary>
    /// 【协同程序】播放最开始的GUI表现
    /// </summary>
    private IEnumerator PlayGui()
    {
        // Returning 1 waits one frame before continuing.
        yield return 1;
        GA_Ctrl.GA_EVENT("GamePlay", "GameBegin", ConfigManager.GetCurrentTimeUnix().ToString());
        if (PlayerPrefs.HasKey("SoundSwitch"))
        {
            // A stored 1 switches the sound off; a missing key is written as 0, and the current
            // setting is left unchanged.
            int data = PlayerPrefs.GetInt("SoundSwitch");
            if (data == 1)
            {
                SoundHelper.Self.SetPlayerAndOtherSound(false);
            }
        }
        else
        {
            PlayerPrefs.SetInt("SoundSwitch", 0);
        }
        if (PlayerPrefs.HasKey("MusicSwitch"))
        {
            int data = PlayerPrefs.GetInt("MusicSwitch");
            if (data == 1)
            {
                SoundHelper.Self.SetBackSound(false);
            }
        }
        else
        {
            PlayerPrefs.SetInt("MusicSwitch", 0);
        }
        UiFollowPanel.Self.SetShow();
        UiRolePanel.Self.SetShow();

        yield return 1;
        UiShop.Self.Hide();
        UiUpgrade.Self.Hide();
        UiManager.Self.Hide();
        UiGuide.Self.SetShow();
        // The angel guide starts only on land 1 when LandList[1] holds exactly 10 buildings.
        if (ConfigManager.CurUseConfig.CurLandIndex == 1 && ConfigManager.CurUseConfig.LandList[1].list.Count == 10)
        {
            UiGuide.Self.SetAngelGuide();
        }
        SoundHelper.Self.PlaySound("bg", 1, 1f);
        StartCoroutine(OfflineEarnings());
    }
    public void OnGUI()
    {

    }
    /// <summary>
    /// 真个游戏销毁前会触发
    /// </summary>
    public void OnDestroy()
    {
        // Nothing is saved before a GuideIndex preference exists.
        if (PlayerPrefs.HasKey("GuideIndex"))
        {
            Debug.Log("游戏强制终止");
            ConfigManager.SaveGameConfig();
        }
    }
    /// <summary>
    /// 中途离开游戏退回后台时调用 focus==true
    /// 回到游戏中focus==false
    /// </summary>
    public void OnApplicationPause(bool focus)
    {
        if (PlayerPrefs.HasKey("GuideIndex"))
        {
            if(focus)
            {
                ConfigManager.SaveGameConfig();
            }
            else
            {
                StartCoroutine(OfflineEarnings());
            }
        }
    }
    public void OnApplicationFocus(bool focus)
    {
        if(PlayerPrefs.HasKey("GuideIndex"))
        {
            if(focus)
            {
                StartCoroutine(OfflineEarnings());
            }
            else
            {
                ConfigManager.SaveGameConfig();
            }
        }
    }
    /// <summary>
    /// The one-frame wait lets the lifecycle callback return before offline earnings are computed.
    /// </summary>
    private IEnumerator OfflineEarnings()
    {
        yield return 1;
        ConfigManager.OfflineEarnings();
    }
    #endregion

    #endregion
}
