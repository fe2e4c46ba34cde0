/*
 * Shows sliding level-up notices, each with an icon and a tip text taken from a LvUpEffectItem. A
 * lazily built singleton wraps the loaded prefab and keeps a pool of AniItem rows. SetShow reuses
 * the first idle row or clones the template row. Each row raises a shared depth counter so newer
 * notices draw on top, then slides in, waits and slides out in a coroutine that marks it busy and
 * then free again.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;

public class UiGetBuildLv : ItemBase
{
    public static string UiName = "UiManager/UiGetBuildLv";
    private static UiGetBuildLv self = null;
    int depth = 0;
    public List<AniItem> list = new List<AniItem>();
    [HideInInspector]
    public static UiGetBuildLv Self
    {
        get
        {
            if (self == null)
            {
                 // The first access loads the prefab; later accesses reuse the same instance.
                 self = new UiGetBuildLv(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }

    }
    private UiGetBuildLv()
    {

    }
    public UiGetBuildLv(Transform transform)
    {
        InitTrans(transform);
        list.Add(new AniItem(transform.Find("Anchor/Item")));
        list[0].Hide();
        Father.transform.localScale = new Vector3(GameManager.Self.XCoefficient, GameManager.Self.YCoefficient, GameManager.Self.ZCoefficient);
    }
    public void SetShow(LvUpEffectItem Item)
    {
        bool have = false;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].isuse == false)
            {
                have = true;
                list[i].SetShow(Item);
                break;
            }
        }
        if (have == false)
        {
            // Every row is busy, so the template is cloned under the same parent. With one row in
            // the list, the clone is named 0, which is the count before the add minus one.
            AniItem curitem = new AniItem(ToolManager.Self.CloneObj(list[0].Father.gameObject, list[0].Father.transform.parent).transform);
            curitem.Father.name = (list.Count - 1).ToString();
            list.Add(curitem); 
            curitem.SetShow(Item);
        }
    }
    public class AniItem : ItemBase
    {
        UISprite SpIcon;
        UILabel LbTip;
        UISprite Bg;
        public bool isuse;
        public AniItem(Transform ts)
        {
            InitTrans(ts);
            Bg = ts.Find("Bg").GetComponent<UISprite>();
            SpIcon = ts.Find("Icon").GetComponent<UISprite>();
            LbTip = ts.Find("Tip").GetComponent<UILabel>();
            isuse = false;
        }
        public void SetShow(LvUpEffectItem Item)
        {
            Show();
            Bg.depth = self.depth + 1;


            LbTip.depth = self.depth + 2;


            SpIcon.depth = self.depth + 3;


            // The counter only grows here. Starting from 0, the first notice gets depths 1 to 3,
            // the second 4 to 6 and the third 7 to 9, so later notices stack above earlier ones.
            self.depth = self.depth + 3;

            LbTip.text = Item.info;
            SpIcon.spriteName = Item.icon;
            Show();
            Father.transform.localPosition = new Vector3(-322f, 80 ,0f);
            GameIe.Self.StartCoroutine(Ani());
            GA_Ctrl.GA_EVENT("bulding" + Item.buildid, Item.unlockinglv, true);
        }
        IEnumerator Ani()
        {
            // StartCoroutine runs this up to the first yield at once, so the row is busy before
            // SetShow returns. The row stays busy for 3 s: a 0.5 s slide in, about 2 s at rest, a
            // 0.5 s slide out and a 0.5 s wait.
            isuse = true;
            Father.transform.DOLocalMoveX(0f, 0.5f);
            yield return new WaitForSeconds(2.5f);
            Father.transform.DOLocalMoveX(-322f, 0.5f);
            yield return new WaitForSeconds(0.5f);
            isuse = false;
            Hide();


        }
    }

}
