/*
 * Runs the one-time discount pack panel. It is a lazily created singleton that starts hidden.
 * SetShow records a type and opens the panel, and the buy button goes through IAPCtrl and closes
 * the panel on success. Show and AniHide scale it in and out with DOTween and switch
 * GameManager.Self.candrag. Closing runs offline earnings only for type 1.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class UiShopZheKouPrize : ItemBase
{

    public static string UiName = "UiManager/UiShopZheKouPrize";
    private static UiShopZheKouPrize self = null;
    GameObject Bt_Buy;
    GameObject Bt_Close;
    /// <summary>
    /// The type passed to SetShow. UiShop opens this panel with type 2.
    /// </summary>
    int curtpye = 0;
    List<UILabel> lbList = new List<UILabel>();
    UiShopZheKouPrize()
    {

    }
    public UiShopZheKouPrize(Transform transform)
    {
        InitTrans(transform);
        lbList.Add(transform.Find("Lb0").GetComponent<UILabel>());
        lbList.Add(transform.Find("Lb1").GetComponent<UILabel>());
        lbList.Add(transform.Find("Lb2").GetComponent<UILabel>());
        lbList.Add(transform.Find("Lb3").GetComponent<UILabel>());
        lbList.Add(transform.Find("Lb4").GetComponent<UILabel>());
        lbList.Add(transform.Find("Bt_Buy/Lb5").GetComponent<UILabel>());
        Bt_Buy = transform.Find("Bt_Buy").gameObject;
        Bt_Close = transform.Find("Bt_Close").gameObject;
        UIEventListener.Get(Bt_Close).onClick += ClickHide;
        UIEventListener.Get(Bt_Buy).onClick += ClickBuy;
        // Calls the base Hide so that building the panel plays no close sound and leaves candrag
        // unchanged.
        base.Hide();
    }
    //注意:这边就是静态的方法了，他通过判断self是否为null来确定是否需要构造新的对象
    [HideInInspector]
    public static UiShopZheKouPrize Self
    {
        get
        {
            if (self == null)
            {
                self = new UiShopZheKouPrize(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }
    //点击购买
    void ClickBuy(GameObject go)
    {
        // The product id comes from language config entry 163. On success the player gets 760
        // diamonds, the first buff with BufIndex 97 is removed from the current land, and the
        // panel closes.
        IAPCtrl.BuyProduct(ConfigManager.ClinetLanguageConfig[163].describe, state =>
        {
            if (state == true)
            {
                GA_Ctrl.GA_EVENT("UiShop", 7, true);
                GA_Ctrl.GA_EVENT("UiRolePanel", "TimeBagBuy" + 3, true);
                UiCoinParAni.Self.SetShow(go.transform.position, UiRolePanel.Self.moveroot[3].position, new BigInt(760), 2);
                ConfigManager.UpdateDiamond(760, true);
                // Stops after the first match, so only one such buff is removed even if there are
                // duplicates.
                for (int i = 0; i < ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist.Count; i++)
                {
                    if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist[i].BufIndex == 97)
                    {
                        ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Buflist.RemoveAt(i);
                        break;
                    }
                }
                AniHide();

            }
            else
            {
                GA_Ctrl.GA_EVENT("UiRolePanel", "TimeBagBuy" + 3, false);
                UiAdvancedTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[10].describe, "Ok", "Ok", null, null, true, string.Empty);
            }

        }
     );

    }
    //设置显示
    public void SetShow(int type)
    {
        // Store the type before showing, because AniHide reads it when the panel closes.
        curtpye = type;
        Show();
    }
    //隐藏面板
    public override void Hide()
    {
        SoundHelper.Self.PlaySound("panelclose", 2, 1);
        // Turns dragging back on. UiShop.Hide reads this panel's active state to decide whether
        // dragging stays off.
        GameManager.Self.candrag = true;
        base.Hide();
    }
    //点击隐藏
    void ClickHide(GameObject go)
    {
        AniHide();
    }
    //销毁显示
    public void AniHide()
    {
        // Pops the panel to the coefficient plus 0.1 in 0.05 s, then shrinks it to 0.01 in 0.15 s
        // before hiding it.
        Father.transform.DOScale(
            new Vector3(GameManager.Self.XCoefficient + 0.1f, GameManager.Self.YCoefficient + 0.1f, GameManager.Self.ZCoefficient + 0.1f), 0.05f).SetEase(Ease.Linear).OnComplete(() =>
            {
                Father.transform.DOScale(new Vector3(.01f, .01f, 0.01f), 0.15f).SetEase(Ease.Linear).OnComplete(() =>
                {
                    // curtpye is the type SetShow was given; offline earnings run here only for type
                    // 1.
                    if (curtpye == 1)
                    {
                        ConfigManager.OfflineEarnings();
                    }
                    Hide();
                });
            });
    }
    //显示面板
    public override void Show()
    {
        SoundHelper.Self.PlaySound("panelopen", 2, 1);
        GameManager.Self.candrag = false;
        base.Show();
        Father.transform.localScale = new Vector3(.1f, .1f, 0.1f);
        // Grows from a tenth of the size to the full scale in 0.3 s with an OutBack overshoot.
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient),
           0.3f).SetEase(Ease.OutBack).OnComplete(() =>
           {


           });

    }
}
