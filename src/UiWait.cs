/*
 * Lazily builds a single waiting panel from a loaded UI object, spins its icon endlessly and
 * cycles a loading label. The Self getter creates the instance once. The constructor finds the
 * child widgets and starts a looping rotation tween. SetShow loads the label texts from language
 * config, shows the panel and starts the label coroutine unless one is already running. The
 * coroutine ends once the panel's root is inactive.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;

public class UiWait : ItemBase
{
    public static string UiName = "UiManager/UiWait";
    private static UiWait self;

    private UISprite WaitIcon;
    private UILabel WaitLb;
    bool isplaying = false;

    private string[] LoadingTip = new string[] { "Loading", "Loading.", "Loading..", "Loading...", "Loading...." };
    [HideInInspector]
    public static UiWait Self
    {
        get
        {
            if (self == null)
            {
                self = new UiWait(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }
    UiWait()
    {

    }
    public UiWait(Transform transform)
    {
        InitTrans(transform);
        WaitIcon = transform.Find("WaitSp").GetComponent<UISprite>();
        WaitLb = transform.Find("WaitLb").GetComponent<UILabel>();
        // Linear spin of 360 degrees every 1.5 seconds, looping forever because the loop count is
        // -1.
        WaitIcon.transform.DORotate(new Vector3(0, 0, 360), 1.5f, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops(-1);
        Father.transform.localScale = new Vector3(GameManager.Self.XCoefficient, GameManager.Self.YCoefficient, GameManager.Self.ZCoefficient);
    }
    public void SetShow()
    {
        LoadingTip[0] = ConfigManager.ClinetLanguageConfig[191].describe;
        LoadingTip[1] = ConfigManager.ClinetLanguageConfig[192].describe;
        LoadingTip[2] = ConfigManager.ClinetLanguageConfig[193].describe;
        LoadingTip[3] = ConfigManager.ClinetLanguageConfig[194].describe;
        LoadingTip[4] = ConfigManager.ClinetLanguageConfig[195].describe;
        Show();
        if (!isplaying)
            GameIe.Self.StartCoroutine( WaitAni());
    }
    IEnumerator WaitAni()
    {
        isplaying = true;
        while (Father.activeSelf)
        {
            for (int i = 0; i < LoadingTip.Length; i++)
            {
                WaitLb.text = LoadingTip[i];
                // Each tip stays 0.3 s, so a pass over all five takes 1.5 s; the panel's active
                // state is checked only between full passes.
                yield return new WaitForSeconds(.3f);
            }
        }
        isplaying = false;
    }
}
