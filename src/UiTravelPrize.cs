/*
 * Runs a reward popup. SetShow fills four labels from the language table, opens the panel with a
 * pop-in scale tween and adds 5 to the player's Diamond. The button plays a coin animation toward
 * a UiRolePanel target, then closes the popup with a two-step shrink tween before Hide. Like
 * UiTravel, it is a singleton created on first use and blocks dragging while open.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class UiTravelPrize : ItemBase
{
    static UiTravelPrize self;
    public static string UiName = "UiManager/UiTravelPrize";
    List<UILabel> LbList = new List<UILabel>();
    GameObject Bt_Buy;
    [HideInInspector]
    static public UiTravelPrize Self
    {
        get
        {
            if (self == null)
            {
                self = new UiTravelPrize(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }
    UiTravelPrize()
    {
    }
    public UiTravelPrize(Transform transform)
    {
        InitTrans(transform);
        LbList.Add(transform.Find("Lb_Head").GetComponent<UILabel>());
        LbList.Add(transform.Find("LbMoneyTip").GetComponent<UILabel>());
        LbList.Add(transform.Find("DimLb").GetComponent<UILabel>());
        LbList.Add(transform.Find("Bt_Get/Label").GetComponent<UILabel>());
        Bt_Buy = transform.Find("Bt_Get").gameObject;
        UIEventListener.Get(Bt_Buy).onClick += ClickBuy;
    }
    void ClickBuy(GameObject go)
    {
        ConfigManager.UpdateDiamond(0);
        UiCoinParAni.Self.SetShow(go.transform.position, UiRolePanel.Self.moveroot[3].position, new BigInt(5),2);        
        AniHide();
    }
    override public void Hide()
    {
        SoundHelper.Self.PlaySound("panelclose", 2);
        GameManager.Self.candrag = true;
        base.Hide();
    }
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
    public void SetShow()
    {
        LbList[0].text = ConfigManager.ClinetLanguageConfig[155].describe;
        LbList[1].text = ConfigManager.ClinetLanguageConfig[156].describe;
        LbList[2].text = ConfigManager.ClinetLanguageConfig[157].describe;
        LbList[3].text = ConfigManager.ClinetLanguageConfig[134].describe;
        Show();
        ConfigManager.CurUseConfig.Diamond = ConfigManager.CurUseConfig.Diamond + 5;
    }
    public override void Show()
    {
        SoundHelper.Self.PlaySound("panelopen", 2);
        GameManager.Self.candrag = false;
        base.Show();
        // Starts at scale 0.1 and tweens to the device scale over 0.3 s with an overshooting ease.
        // This also undoes the small scale AniHide leaves behind.
        Father.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient), 0.3f).SetEase(Ease.OutBack).OnComplete(() => 
        {
           
        });
    }
}
