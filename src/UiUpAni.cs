/*
 * Shows a popup with an original value and a multiplied BigInt value, revealed in timed steps.
 * SetShow fills the texts, opens the panel and restarts the Ani coroutine on GameIe. Ani first
 * calls Init to put every element back in its hidden state, then grows the logo and reveals the
 * two labels in turn. It enables Bt_Next last, and clicking that button hides the panel. The
 * particle renderers get a render queue above the panel's starting queue, so they sort after its
 * widgets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;

public class UiUpAni : ItemBase
{
    private static UiUpAni self;
    public static string UiName = "UiManager/UiUpAni";
    Transform AniGuang;
    Transform UpIconRoot;
    UISprite SpLbIcon;
    UILabel Lb1;
    UILabel Lb2;
    GameObject Bt_Next;

    ParticleSystem par1;
    ParticleSystem par2;
    Transform LbRoot;
    Coroutine ani;
    List<UILabel> LbList = new List<UILabel>();
    private UiUpAni() { }
    public UiUpAni(Transform transform)
    {
        InitTrans(transform);
        AniGuang = transform.Find("Sp_Guang");
        UpIconRoot = transform.Find("Sp_Logo");
        SpLbIcon = transform.Find("Sp_Logo/Sp_LB").GetComponent<UISprite>();
        LbRoot = transform.Find("Bg_Border");
        Lb1 = transform.Find("Bg_Border/Lb1").GetComponent<UILabel>();
        Lb2 = transform.Find("Bg_Border/Lb2").GetComponent<UILabel>();
        Bt_Next = transform.Find("Bt_Next").gameObject;
        UIEventListener.Get(Bt_Next).onClick += ClickNext;
        LbList.Add(transform.Find("Sp_Logo/Sp_LB").GetComponent<UILabel>());
        LbList.Add(transform.Find("Bt_Next").GetComponent<UILabel>());
        par1 = transform.Find("xing").GetComponent<ParticleSystem>();
        par2 = transform.Find("xing/xingxing").GetComponent<ParticleSystem>();

        foreach (Renderer item in par1.GetComponentsInChildren<Renderer>())
        {
            // The offset is 100 past the panel's starting queue; with a start of 3000, the
            // particles render at 3100.
            item.material.renderQueue = transform.GetComponent<UIPanel>().startingRenderQueue + 100;
        }
        foreach (Renderer item in par2.GetComponentsInChildren<Renderer>())
        {
            item.material.renderQueue = transform.GetComponent<UIPanel>().startingRenderQueue + 100;
        }
        // Sets the panel's base scale from GameManager's coefficients once, at creation.
        Father.transform.localScale = new Vector3(GameManager.Self.XCoefficient, GameManager.Self.YCoefficient, GameManager.Self.ZCoefficient);
    }
    [HideInInspector]
    public static UiUpAni Self
    {
        get
        {
            if (self == null)
            {
                self = new UiUpAni(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }
    void ClickNext(GameObject go)
    {       
        Hide();
    }

    public override void Hide()
    {
        SoundHelper.Self.PlaySound("panelclose", 2, 1);
        base.Hide();
    }
    public override void Show()
    {
        SoundHelper.Self.PlaySound("panelopen", 2, 1);
        base.Show();
    }
    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="one">原值</param>
    /// <param name="two">倍增值</param>
    public void SetShow(BigInt one, BigInt two, int type)
    {
        Show();
        LbList[0].text = ConfigManager.ClinetLanguageConfig[187].describe;
        LbList[1].text = ConfigManager.ClinetLanguageConfig[188].describe;
        Lb1.text = one.GetUnitText();
        Lb2.text = two.GetUnitText();
        // The sequence runs on another object's coroutine runner, so it keeps going after this
        // panel hides; showing again before it ends stops it and starts the sequence anew.
        GameIe.Self.StopCoroutine(ani);
        ani = GameIe.Self.StartCoroutine(Ani());
    }
    IEnumerator Ani()
    {
        // Each run begins from the reset state, so a restarted sequence never continues from
        // half-shown labels or a half-grown logo.
        Init();
        UpIconRoot.DOScale(Vector3.one, 0.5f).SetEase(Ease.InCirc);
        // Timeline: the logo grows during the first 0.5 s, Lb1 appears at 1 s and shrinks into
        // place from 1.05 s, Lb2 appears at 1.55 s and shrinks from 1.6 s, and the button appears
        // at 2.6 s.
        yield return new WaitForSeconds(1);
        LbRoot.gameObject.SetActive(true);
        Lb1.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.05f);
        Lb1.transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.InCirc);
        yield return new WaitForSeconds(0.5f);
        Lb2.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.05f);
        Lb2.transform.DOScale(Vector3.one, 0.2f).SetEase(Ease.InCirc);
        yield return new WaitForSeconds(1);
        Bt_Next.SetActive(true);
    }
    public void Init()
    {
        // The button stays hidden until the last step of Ani, so the popup can't be dismissed
        // before the reveal ends.
        Bt_Next.SetActive(false);
        UpIconRoot.localScale = Vector3.zero;
        // The labels start at three times their size, so their tweens shrink them down into place.
        Lb1.transform.localScale = new Vector3(3, 3, 3);
        Lb2.transform.localScale = new Vector3(3, 3, 3);
        Lb2.gameObject.SetActive(false);
        Lb1.gameObject.SetActive(false);
        LbRoot.gameObject.SetActive(false);
    }

}
