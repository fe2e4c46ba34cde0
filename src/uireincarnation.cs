/*
 * Shows a one-off tip panel built from a loaded UI prefab, created on first use of Self. The
 * constructor finds its labels and buttons by child path, wires the close and OK clicks, sets the
 * base scale and starts the panel hidden. SetShow opens it with a pop-in tween and fills four
 * value labels from the current land's config and nine fixed texts from the language table. Both
 * buttons close it through AniHide, which may first show an interstitial ad. OK also passes
 * UiReincarnationInfo.Self.SetShow to run after the close. Show turns GameManager.Self.candrag off
 * and Hide turns it back on.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// 转生Tips界面
/// </summary>
public class UiReincarnation : ItemBase
{
    private static UiReincarnation self;

    [HideInInspector]
    public static UiReincarnation Self
    {
        get
        {
            if (self == null)
            {
                // Built lazily: the first read loads the prefab at UiName and runs the Transform
                // constructor, and later reads return the same instance.
                self = new UiReincarnation(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }

    public static string UiName = "UiManager/UiReincarnation";
    // 关闭按钮
    private GameObject Bt_Close;
    //确定按钮
    public GameObject Bt_Ok;
    /// <summary>
    /// Slots 0 to 3 map to children Lb0 to Lb3 and receive the computed values in SetShow.
    /// </summary>
    private UILabel[] LbText = new UILabel[4];
    /// <summary>
    /// SetShow writes these labels by index, so the order of the Add calls below must match the
    /// language entries assigned there.
    /// </summary>
    private List<UILabel> LbList = new List<UILabel>();
    private GameObject bgblack;

    private UiReincarnation()
    {

    }

    public UiReincarnation(Transform transform)
    {
        InitTrans(transform);
        for(int i=0;i<4;i++)
        {
            LbText[i] = transform.Find("Lb" + i).GetComponent<UILabel>();
        }
        Bt_Ok = transform.Find("Bt_Ok").gameObject;
        Bt_Close = transform.Find("Bt_Close").gameObject;
        bgblack = transform.Find("Bg/Bg_Black").gameObject;
        LbList.Add(transform.Find("Head").GetComponent<UILabel>());
        LbList.Add(transform.Find("Lbtext0").GetComponent<UILabel>());
        LbList.Add(transform.Find("Lbtext1").GetComponent<UILabel>());
        LbList.Add(transform.Find("Lbtext2").GetComponent<UILabel>());
        LbList.Add(transform.Find("Grid/LbCurCoinTip").GetComponent<UILabel>());
        LbList.Add(transform.Find("Label0").GetComponent<UILabel>());
        LbList.Add(transform.Find("Grid/AllBonus").GetComponent<UILabel>());
        LbList.Add(transform.Find("Grid/LbAllCoinTip").GetComponent<UILabel>());
        LbList.Add(transform.Find("Bt_Ok/Label").GetComponent<UILabel>());
        UIEventListener.Get(Bt_Close).onClick += ClickHide;
        UIEventListener.Get(Bt_Ok).onClick += ClickOk;
        // Full scale is set before base.Hide, so the panel exists hidden until SetShow is called.
        Father.transform.localScale = new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient);
        base.Hide();
    }

    public override void Hide()
    {
        SoundHelper.Self.PlaySound("panelclose");
        GameManager.Self.candrag = true;
        base.Hide();
    }

    public void AniHide(System.Action afterHide = null)
    {
        // The interstitial shows only when the accumulated costbadmvtime exceeds the configured
        // interval, and the counter is reset to 0 so the next ad waits for it to build up again.
        if (GameIe.Self.costbadmvtime > ServerConfig.InterAdsInteral)
        {
            GA_Ctrl.GA_EVENT("Interloadingtime");
            AdMgr.Instance.ShowInterAd(AdMgr.ADSSHOWTYPE.LEVELPREVIEW);
            GameIe.Self.costbadmvtime = 0;
        }
        // The black background is turned off at once, before the panel shrinks.
        bgblack.SetActive(false);
        // Grows 0.1 past the base scale over 0.05s, then shrinks to 0.01 over 0.15s. Hide and then
        // afterHide run only when the second tween completes.
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient + 0.1f, GameManager.Self.YBigCoefficient + 0.1f, GameManager.Self.ZBigCoefficient + 0.1f), 0.05f).SetEase(Ease.Linear).OnComplete(() =>
        {
            Father.transform.DOScale(new Vector3(0.01f, 0.01f, 0.01f), 0.15f).SetEase(Ease.Linear).OnComplete(() =>
            {
                Hide();
                if (afterHide != null)
                {
                    afterHide();
                }
            });
        });
    }

    public override void Show()
    {
        SoundHelper.Self.PlaySound("panelopen");
        GameManager.Self.candrag = false;
        base.Show();
        bgblack.SetActive(true);
        // Starts at 0.1 and overshoots slightly into the base scale over 0.3s because of
        // Ease.OutBack.
        Father.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient), 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
        {

        });
    }

    private void ClickHide(GameObject go)
    {
        AniHide();
    }

    /// <summary>
    /// Gives the OK button its own UIPanel at the given depth, adding one if absent. The off/on
    /// toggle re-enables the button so NGUI picks up the panel. DeleteBtPanel removes it again.
    /// </summary>
    public void SetBt_OkPanel(int depth)
    {
        if (Bt_Ok.GetComponent<UIPanel>() == null)
        {
            Bt_Ok.AddComponent<UIPanel>().depth = depth;
        }
        else
        {
            Bt_Ok.GetComponent<UIPanel>().depth = depth;
        }
        Bt_Ok.SetActive(false);
        Bt_Ok.SetActive(true);

    }
    public void DeleteBtPanel()
    {
        if (Bt_Ok.GetComponent<UIPanel>() != null)
        {
            Object.Destroy(Bt_Ok.GetComponent<UIPanel>());
        }
    }
    private void ClickOk(GameObject go)
    {
        // Opens the detail panel once this one has closed, so its Show keeps dragging off.
        AniHide(UiReincarnationInfo.Self.SetShow);

    }
    public void SetShow()
    {
        Show();
        // All three values are read from the entries at CurLandIndex: the coin count from
        // LandCoinList, and the count and percentage from LandList.
        string Coins = ConfigManager.CurUseConfig.LandCoinList[ConfigManager.CurUseConfig.CurLandIndex].Landmoney.AngelCoin;
        string AngelcoinNub = ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.AngelcoinNub;
        int Angelmod = ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Angelmod;
        LbText[0].text = ConfigManager.ChangeUnit(new BigInt(AngelcoinNub));
        LbText[1].text = Angelmod + "%";
        // Multiplier is AngelcoinNub times Angelmod over 100 plus 100. For example, 50 and 10 give
        // 500/100 + 100 = 105, shown as "X" plus GetUnitText of 105.
        LbText[2].text = "X" + (new BigInt(AngelcoinNub) * new BigInt(Angelmod) / 100 + 100).GetUnitText();
        LbText[3].text = new BigInt(Coins).GetUnitText();
        // Fixed texts come from the language table by entry index.
        LbList[0].text= ConfigManager.ClinetLanguageConfig[76].describe;
        LbList[1].text= ConfigManager.ClinetLanguageConfig[88].describe;
        LbList[2].text = ConfigManager.ClinetLanguageConfig[89].describe;
        LbList[3].text = ConfigManager.ClinetLanguageConfig[90].describe;
        LbList[4].text = ConfigManager.ClinetLanguageConfig[91].describe;
        LbList[5].text = ConfigManager.ClinetLanguageConfig[92].describe;
        LbList[6].text = ConfigManager.ClinetLanguageConfig[93].describe;
        LbList[7].text = ConfigManager.ClinetLanguageConfig[94].describe;
        LbList[8].text = ConfigManager.ClinetLanguageConfig[120].describe;


    }


}
