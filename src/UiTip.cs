/*
 * Shows short text tips from a pool of TipItem objects cloned from a hidden template. SetShow
 * hands the text to the first item that is not playing, or clones a new one when all are busy.
 * Each item pops in, holds, slides off to the left and then marks itself free again.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;


public class UiTip : ItemBase
{

    public static string UiName = "UiManager/UiTip";
    private static UiTip self;

    /// <summary>
    /// Hidden prototype that is never shown itself; every pooled item is a clone of it.
    /// </summary>
    TipItem template;

    List<TipItem> list = new List<TipItem>();

#region public

    private UiTip() { }

    public UiTip(Transform transform)
    {
        InitTrans(transform);
        list = new List<TipItem>();
        template = new TipItem(transform.Find("Item"));
        template.Hide();
        Father.transform.localScale = new Vector3(GameManager.Self.XCoefficient, GameManager.Self.YCoefficient, GameManager.Self.ZCoefficient);
        Hide();
    }

    [HideInInspector]

    public static UiTip Self
    {
        get
        {
            if (self == null)
            {
                self = new UiTip(ToolManager.Self.LoadUi(UiName).transform);
            }
            return UiTip.self;
        }
    }

    public override void Hide()
    {
        base.Hide();

    }

    public override void Show()
    {
        base.Show();

    }

    public void SetShow(string text)
    {
        bool found = false;
        // found is true when a free item was found and reused.
        for (int i = 0; i < list.Count; i++)
        {
            if (!list[i].isplay)
            {
                list[i].SetShow(text);
                found = true;
                break;
            }
        }
        if (!found)
        {
            // Clones go under the template's parent and are named by their list index, so the
            // first clone is named "0".
            TipItem newtips = new TipItem(ToolManager.Self.CloneObj(template.Father.gameObject, template.Father.transform.parent).transform);
            list.Add(newtips);
            newtips.Father.name = (list.Count - 1).ToString();
            newtips.SetShow(text);

        }
        // The panel is shown on each call; finishing items hide only themselves.
        Show();

    }

#endregion

    public class TipItem : ItemBase
    {
        UISprite Bg;
        UILabel LbTip;

        /// <summary>
        /// True from SetShow until the sequence's final callback; UiTip.SetShow reuses only items
        /// where it is false.
        /// </summary>
        public bool isplay;

        public TipItem(Transform ts)
        {
            InitTrans(ts);
            Bg = ts.Find("Bg").GetComponent<UISprite>();
            LbTip = ts.Find("Label").GetComponent<UILabel>();
        }

        public void SetShow(string text)
        {
            isplay = true;
            Show();
            LbTip.text = text;
            // The background is sized to the label plus 10 in each direction, so a 200×40 label
            // gets a 210×50 background.
            Bg.width = LbTip.width + 10;
            Bg.height = LbTip.height + 10;
            Father.transform.localScale = Vector3.zero;
            // Position is reset because a reused item was last moved to x -2000.
            Father.transform.localPosition = Vector3.zero;
            Sequence seq = DOTween.Sequence();
            seq.Insert(0f, Father.transform.DOScale(new Vector3(1f, 1f, 1f), 0.2f).SetEase(Ease.InOutCirc));
            // Scales in over 0.2 s, starts moving to x -2000 at 1.5 s for 0.8 s, then hides and
            // frees the item about 2.3 s after SetShow.
            seq.Insert(1.5f, Father.transform.DOLocalMove(new Vector3(-2000f, 0f, 0f), 0.8f).SetEase(Ease.InOutCirc));
            seq.AppendCallback(() =>
            {
                Hide();
                isplay = false;
            });
        }
    }
}
