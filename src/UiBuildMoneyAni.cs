using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 美元飞行界面
/// </summary>
public class UiBuildMoneyAni : ItemBase {
    /// <summary>
    /// UiBuildMoneyAni预设体名
    /// </summary>
    public static string UiName = "UiManager/UiBuildMoneyAni";
    /// <summary>
    /// 单例对象
    /// </summary>
    private static UiBuildMoneyAni self;
    //粒子系统
    private ParticleSystem par;
    //文本
    private UILabel LbMoney;
    //延时关闭
    private Coroutine hideTimer;
    /// <summary>
    /// Private so the panel is only built through Self.
    /// </summary>
    private UiBuildMoneyAni() { }
    /// <summary>
    /// 构造
    /// </summary>
    /// <param name="transform"></param>
    public UiBuildMoneyAni(Transform transform) {
        InitTrans (transform);
        par = transform.Find ("MoneyFlyAni").GetComponent<ParticleSystem> ();
        // Paused at construction so the effect only plays when SetShow runs.
        par.Pause ();
        LbMoney = transform.Find ("LbMoney").GetComponent<UILabel> ();

        foreach (Renderer r in par.GetComponentsInChildren<Renderer>()) {
            // Draws the particles 100 render-queue steps above the NGUI panel, so they appear over
            // its widgets.
            r.material.renderQueue = transform.GetComponent<UIPanel> ().startingRenderQueue + 100;
        }
    }
    //实例
    [HideInInspector]
    public static UiBuildMoneyAni Self {
        get {
            if (self == null) {
                self = new UiBuildMoneyAni (ToolManager.Self.LoadUi (UiName).transform);
            }
            return self;
        }
    }
    /// <summary>
    /// 设置页面显示
    /// </summary>
    /// <param name="nub">数值</param>
    public void SetShow(BigInt nub) {
        Show ();
        LbMoney.text = nub.GetUnitText ();
        par.Play ();
        // Runs on GameIe's coroutine host because this class is not a MonoBehaviour. Calling again
        // before 2 s stops the earlier timer, so the panel hides 2 s after the last call.
        GameIe.Self.StopCoroutine (hideTimer);
        hideTimer = GameIe.Self.StartCoroutine (PlayHide ());
    }
    //延时 关闭显示
    private IEnumerator PlayHide() {
        yield return new WaitForSeconds (2);
        Hide ();
    }
    /// <summary>
    /// 关闭
    /// </summary>
    public override void Hide() {
		SoundHelper.Self.PlaySound ("panelclose", 2, 1f);
        GameManager.Self.candrag = true;
        base.Hide ();
    }
    /// <summary>
    /// 动画
    /// </summary>
    public void AniHide() {
        Hide ();
    }
    /// <summary>
    /// 显示
    /// </summary>
    public override void Show() {
		SoundHelper.Self.PlaySound ("panelopen", 2, 1f);
        // Dragging is blocked during the animation and restored in Hide.
        GameManager.Self.candrag = false;
        base.Show ();
    }
}
