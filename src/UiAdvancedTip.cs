/*
 * Shows a modal confirmation dialog with a message, a title and up to two buttons, each running
 * the action handed to SetShow before the dialog hides. One instance is loaded on first use
 * through Self and reused, and every SetShow call replaces the texts and both actions, so the most
 * recent caller owns the buttons. Bt_Ok carries the first label and first action, Bt_Close the
 * second pair, and Bt_Hide closes with the shrink animation without running either.
 */
using System;
using UnityEngine;
using DG.Tweening;
/// <summary>
/// 大额消费提示界面
/// </summary>
public class UiAdvancedTip : ItemBase {
    //大额消费提示界面路径
    public static string UiName = "UiManager/UiAdvancedTip";
    //单例对象
    private static UiAdvancedTip self;
    //信息
    private UILabel LbTip;
    //标题文本
    private UILabel Lb_Head;
    //第一按钮
    private UILabel Lb_btval1;
    //第二按钮
    private UILabel Lb_btval2;
    //确定
    private GameObject Bt_Ok;
    //取消
    private GameObject Bt_Close;
    //隐藏
    private GameObject Bt_Hide;
    //按钮 委托
    private Action A, B;
    //灰色遮罩
    private GameObject bgblack;
    private UiAdvancedTip() { }
    //构造
    public UiAdvancedTip(Transform transform) {
        //初始化transform
        InitTrans (transform);
        LbTip = transform.Find ("Lb_Tip").GetComponent<UILabel> ();
        Lb_Head = transform.Find ("Head").GetComponent<UILabel> ();
        bgblack = transform.Find ("Bg_Black").gameObject;
        //按钮描述文本
        Lb_btval1 = transform.Find ("Bt_Ok/Label").GetComponent<UILabel> ();
        Lb_btval2 = transform.Find ("Bt_Close/Label").GetComponent<UILabel> ();
        //取消按钮
        Bt_Ok = transform.Find ("Bt_Ok").gameObject;
        //确定按钮
        Bt_Close = transform.Find ("Bt_Close").gameObject;
        Bt_Hide = transform.Find ("Bt_Hide").gameObject;
        //为 按钮 注册点击事件
        UIEventListener.Get (Bt_Close).onClick += ClickOne;
        // ClickTwo runs A, the first action passed to SetShow, so Bt_Ok pairs with the first
        // label, Lb_btval1.
        UIEventListener.Get (Bt_Ok).onClick += ClickTwo;
        UIEventListener.Get (Bt_Hide).onClick += ClickHide;
        //设置 界面的本地缩放值
        Father.transform.localScale = new Vector3 (GameManager.Self.XBigCoefficient,
            GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient);
    }
    //获取实例
    [HideInInspector]
    public static UiAdvancedTip Self {
        get {
            if (self == null) {
                self = new UiAdvancedTip (ToolManager.Self.LoadUi (UiName).transform);
            }
            return self;
        }
    }
    //关闭
    public override void Hide() {
		SoundHelper.Self.PlaySound ("panelclose", 2, 1f);
        base.Hide ();
    }
    //动画
    public void AniHide() {
        // The grey mask is switched off before the 0.2 s grow-and-shrink; the direct Hide used by
        // the two action buttons skips both.
        bgblack.SetActive (false);
        Father.transform.DOScale (new Vector3 (
            GameManager.Self.XBigCoefficient + 0.1f,
            GameManager.Self.YBigCoefficient + 0.1f,
            GameManager.Self.ZBigCoefficient + 0.1f)//要放大的大小
            , 0.05f).SetEase (Ease.Linear).OnComplete (() => {
                Father.transform.DOScale (new Vector3 (0.01f, 0.01f, 0.01f), 0.15f).SetEase (Ease.Linear).OnComplete (() => {
                    Hide ();
                });
            });
    }
    /// <summary>
    /// 显示
    /// </summary>
    public override void Show() {
		SoundHelper.Self.PlaySound ("panelopen", 2, 1f);
        base.Show ();
        bgblack.SetActive (true);
        //缩放效果
        Father.transform.localScale = new Vector3 (0.1f, 0.1f, 0.1f);
        Father.transform.DOScale (new Vector3 (
            GameManager.Self.XBigCoefficient,
            GameManager.Self.YBigCoefficient,
            GameManager.Self.ZBigCoefficient)//要放大的大小
            , 0.3f).SetEase (Ease.OutBack).OnComplete (() => {

            });
    }
    /// <summary>
    /// 点击隐藏
    /// </summary>
    /// <param name="go">界面对象</param>
    void ClickHide(GameObject go) {
        AniHide ();
    }
    //按钮1点击事件
    /// <summary>
    /// 点击取消
    /// </summary>
    /// <param name="go">界面对象</param>
    void ClickOne(GameObject go) {
        // The action runs first and the dialog then hides at once without animation, so an action
        // that reopens this dialog is followed straight away by this Hide.
        if (B != null) {
            B ();
        }
        Hide ();
    }
   
    /// <summary>
    /// 点击确定
    /// </summary>
    /// <param name="go">界面对象</param>
    void ClickTwo(GameObject go) {
        if (A != null) {
            A ();
        }
        Hide ();

    }
    /// <summary>
    /// 设置显示
    /// </summary>
    /// <param name="val"></param>
    /// <param name="BtVal1"></param>
    /// <param name="BtVal2"></param>
    /// <param name="BtoneClickAc"></param>
    /// <param name="BtTwoClickAc"></param>
    /// <param name="isstate"></param>
    /// <param name="head"></param>
    public void SetShow(string val, string BtVal1, string BtVal2, Action BtoneClickAc = null, Action BtTwoClickAc = null, bool isstate = false, string head = "") {
        //清空
        A = null;
        // Both actions are cleared first, so an omitted argument leaves that button with nothing
        // to run rather than an earlier caller's action.
        B = null;
        //如果head为空显示公告
        if (head == string.Empty) {
            // An empty head falls back to a fixed language entry for the title.
            Lb_Head.text = ConfigManager.ClinetLanguageConfig[30].describe; //公告
        } else {
            Lb_Head.text = head;
        }

        LbTip.text = val;
        Lb_btval1.text = BtVal1;
        Lb_btval2.text = BtVal2;
        Lb_btval2.pivot = UIWidget.Pivot.Center;
        A = BtoneClickAc;
        B = BtTwoClickAc;
        Show ();
        // The layout is applied after Show on every call: isstate hides the close and dismiss
        // buttons and centres Bt_Ok at x 0; otherwise Bt_Ok sits at x 232.
        if (isstate) {
            Bt_Hide.SetActive (false);
            Bt_Close.SetActive (false);
            Bt_Ok.transform.localPosition = new Vector3 (0, -170, 0);
        } else {
            Bt_Hide.SetActive (true);
            Bt_Close.SetActive (true);
            Bt_Ok.transform.localPosition = new Vector3 (232, -170, 0);
        }
    }
}
