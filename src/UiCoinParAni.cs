/*
 * Plays a burst of 20 flying icons from a start to an end position, with a floating amount label,
 * and then notifies the role panel. SetShow chooses one of three coroutines by type, runs it on
 * GameIe.Self, and uses isplaying to refuse a new burst until the current one finishes. Each
 * coroutine keeps its own list of icon objects, fills it with clones on first use and reuses them
 * afterwards. An icon hides itself when its path tween completes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class UiCoinParAni : ItemBase
{
    public static string UiName = "UiManager/UiCoinParAni";
    private static UiCoinParAni self;
    private GameObject CloneCoin;
    private GameObject CloneMoney;
    private GameObject CloneDim;
    /// <summary>
    /// This starts with the two template objects themselves, so indexes 0 and 1 of the mixed burst
    /// are the templates and indexes 2 to 19 are clones.
    /// </summary>
    private List<GameObject> AniList;
    /// <summary>
    /// These two lists start empty and are filled with clones of CloneDim and CloneMoney, up to 20
    /// each.
    /// </summary>
    private List<GameObject> dimalist = new List<GameObject>();
    private List<GameObject> CoinList = new List<GameObject>();

    private UILabel LbMoney;

    /// <summary>
    /// This is true from SetShow until the end of the coroutine it starts.
    /// </summary>
    public bool isplaying;

    private UiCoinParAni()
    { }

    /// <summary>
    /// 重载构造函数
    /// </summary>
    /// <param name="transform"></param>
    public UiCoinParAni(Transform transform)
    {
        InitTrans(transform);
        CloneCoin = transform.Find("CoinAni").gameObject;
        CloneMoney = transform.Find("MoneyAni").gameObject;
        CloneDim = transform.Find("DimAni").gameObject;
        // The templates are hidden so they appear only while a burst is playing, and the window
        // itself starts hidden.
        CloneDim.SetActive(false);
        CloneCoin.SetActive(false);
        CloneMoney.SetActive(false);

        LbMoney = transform.Find("Label").GetComponent<UILabel>();

        AniList = new List<GameObject>();
        AniList.Add(CloneCoin);
        AniList.Add(CloneMoney);

        // The root uses the plain coefficients, not the Big ones that UiCash uses.
        Father.transform.localScale = new Vector3(GameManager.Self.XCoefficient, GameManager.Self.YCoefficient, GameManager.Self.ZCoefficient);

        Hide();
    }

    [HideInInspector]
    public static UiCoinParAni Self
    {
        get
        {
            if (self == null)
            {
                self = new UiCoinParAni(ToolManager.Self.LoadUi(UiName).transform);
            }
            return self;
        }
    }

    public void SetShow(Vector3 beginpos,Vector3 endpos,BigInt Money,int type = 1)
    {
        // A call made while a burst is playing is ignored entirely, so it shows no label, no icons
        // and no MoneyAni.
        if (!isplaying)
        {
            SoundHelper.Self.PlaySound("pickup");
            isplaying = true;
            this.Show();

            // Type 1 selects the mixed coin and money burst, type 2 the DimAni burst, and any
            // other value the money-only burst.
            if (type == 1)
            {
                GameIe.Self.StartCoroutine(Ani(beginpos, endpos, Money));
            }
            else if(type == 2)
            {
                GameIe.Self.StartCoroutine(DimAni(beginpos, endpos, Money));
            }
            else
            {
                GameIe.Self.StartCoroutine(CoinAni(beginpos, endpos, Money));
            }
        }
    }

    IEnumerator Ani(Vector3 beginpos, Vector3 endpos, BigInt money)
    {
        // The label shows the amount at the start point only when it is positive. Otherwise it is
        // made invisible, but the icons still fly.
        if (money > new BigInt(0) )
        {
            LbMoney.text = money.GetUnitText();
            LbMoney.alpha = 1;
            LbMoney.transform.position = beginpos;
        }
        else
        {
            LbMoney.alpha = 0;
        }
        // The loop waits 0.1s when i%3 is 0, which happens for i = 0, 3, 6, 9, 12, 15 and 18. That
        // is 7 waits or 0.7s, and with the 0.1s and 0.5s waits below, a burst takes about 1.3s.
        for (int i = 0; i < 20; i++)
        {
            if (i < AniList.Count)
            {
                AniList[i].SetActive(true);

                // Each icon is moved back to the start, because a reused one still sits at the end
                // point of its last path.
                AniList[i].transform.position = beginpos;
                // obj is declared inside the loop, so each OnComplete closure hides its own icon.
                GameObject obj = AniList[i];
                float RandomToX = Random.Range(-0.1f, 0.1f);
                // The middle point is halfway between start and end, moved sideways by up to 0.1
                // at random, so each icon bends slightly differently along the CatmullRom curve.
                // Its z is fixed at 0.
                Vector3 middlePos = new Vector3(RandomToX + (beginpos.x + endpos.x) / 2, (endpos.y + beginpos.y) / 2, 0);
                Vector3[] paths = new Vector3[3] { beginpos, middlePos, endpos };
                AniList[i].transform.DOPath(paths, 0.5f, PathType.CatmullRom).OnComplete(delegate ()
                {
                    obj.SetActive(false);
                }
                );
                AniList[i].name = i.ToString();
            }
            else
            {
                // Random.Range with ints excludes the max, so Number is 0 or 1, giving an even
                // chance of a coin or a money clone.
                int Number = Random.Range(0,2);
                GameObject obj;
                if(Number == 0)
                {
                    obj = Object.Instantiate(CloneCoin);
                }
                else
                {
                    obj = Object.Instantiate(CloneMoney);
                }
                 
                // A clone is parented under Father and its local scale is reset to one, so it
                // matches the templates inside the scaled root.
                obj.transform.parent = Father.transform;
                obj.transform.localScale = Vector3.one;
                AniList.Add(obj);

                AniList[i].SetActive(true);

                AniList[i].transform.position = beginpos;

                float RandomToX = Random.Range(-0.1f, 0.1f);
                Vector3 middlePos = new Vector3(RandomToX + (beginpos.x + endpos.x) / 2, (endpos.y + beginpos.y) / 2, 0);
                Vector3[] paths = new Vector3[3] { beginpos, middlePos, endpos };
                AniList[i].transform.DOPath(paths, 0.5f, PathType.CatmullRom).OnComplete(delegate ()
                {
                    obj.SetActive(false);
                }
                );
                AniList[i].name = i.ToString();
            }
            if (i % 3 == 0)
            {
                yield return new WaitForSeconds(0.1f);
            }
        }
        yield return new WaitForSeconds(0.1f);

        // The label rises 0.5 and fades to zero alpha over the same 0.5s. The wait that follows
        // lets both tweens finish before MoneyAni runs.
        LbMoney.transform.DOMoveY(beginpos.y + 0.5f, 0.5f).SetEase(Ease.Linear);
        DOTween.To(() =>
        {
            return LbMoney.alpha;
        }
        , (a) =>
        {
            LbMoney.alpha = a;
        }
        , 0.0f, 0.5f
        );

        yield return new WaitForSeconds(0.5f);
        UiRolePanel.Self.MoneyAni();
        // The flag is cleared only here, so a burst that never reaches this line blocks every
        // later SetShow.
        isplaying = false;
    }

    IEnumerator DimAni(Vector3 beginpos, Vector3 endpos, BigInt money)
    {
        // Only the displayed amount is scaled by 100, so an input of 5 shows as 500. Nothing is
        // credited here.
        money *= 100;
        if (money > new BigInt(0) )
        {
            LbMoney.text = money.GetUnitText();
            LbMoney.alpha = 1;
            LbMoney.transform.position = beginpos;
        }
        else
        {
            LbMoney.alpha = 0;
        }
        for (int i = 0; i < 20; i++)
        {
            // The list grows only when i reaches its count, so the first burst creates 20 CloneDim
            // copies and later bursts reuse them.
            if (i < dimalist.Count)
            {
                dimalist[i].SetActive(true);

                dimalist[i].transform.position = beginpos;
                GameObject obj = dimalist[i];
                float RandomToX = Random.Range(-0.1f, 0.1f);
                Vector3 middlePos = new Vector3(RandomToX + (beginpos.x + endpos.x) / 2, (endpos.y + beginpos.y) / 2, 0);
                Vector3[] paths = new Vector3[3] { beginpos, middlePos, endpos };
                dimalist[i].transform.DOPath(paths, 0.5f, PathType.CatmullRom).OnComplete(delegate ()
                {
                    obj.SetActive(false);
                }
                );
                dimalist[i].name = i.ToString();
            }
            else
            {
                GameObject obj;
                    obj = Object.Instantiate(CloneDim);

                obj.transform.parent = Father.transform;
                obj.transform.localScale = Vector3.one;
                dimalist.Add(obj);

                dimalist[i].SetActive(true);

                dimalist[i].transform.position = beginpos;

                float RandomToX = Random.Range(-0.1f, 0.1f);
                Vector3 middlePos = new Vector3(RandomToX + (beginpos.x + endpos.x) / 2, (endpos.y + beginpos.y) / 2, 0);
                Vector3[] paths = new Vector3[3] { beginpos, middlePos, endpos };
                dimalist[i].transform.DOPath(paths, 0.5f, PathType.CatmullRom).OnComplete(delegate ()
                {
                    obj.SetActive(false);
                }
                );
                dimalist[i].name = i.ToString();
            }
            if (i % 3 == 0)
            {
                yield return new WaitForSeconds(0.1f);
            }
        }
        yield return new WaitForSeconds(0.1f);
        LbMoney.transform.DOMoveY(beginpos.y + 0.5f, 0.5f).SetEase(Ease.Linear);
        DOTween.To(() =>
        {
            return LbMoney.alpha;
        }
        , (a) =>
        {
            LbMoney.alpha = a;
        }
        , 0.0f, 0.5f
        );

        yield return new WaitForSeconds(0.5f);
        UiRolePanel.Self.MoneyAni();
        isplaying = false;
    }

    IEnumerator CoinAni(Vector3 beginpos, Vector3 endpos, BigInt money)
    {
        // As in DimAni, the label shows 100 times the amount passed in.
        money *= 100;
        if (money > new BigInt(0) )
        {
            LbMoney.text = money.GetUnitText();
            LbMoney.alpha = 1;
            LbMoney.transform.position = beginpos;
        }
        else
        {
            LbMoney.alpha = 0;
        }
        for (int i = 0; i < 20; i++)
        {
            if (i < CoinList.Count)
            {
                CoinList[i].SetActive(true);

                CoinList[i].transform.position = beginpos;
                GameObject obj = CoinList[i];
                float RandomToX = Random.Range(-0.1f, 0.1f);
                Vector3 middlePos = new Vector3(RandomToX + (beginpos.x + endpos.x) / 2, (endpos.y + beginpos.y) / 2, 0);
                Vector3[] paths = new Vector3[3] { beginpos, middlePos, endpos };
                CoinList[i].transform.DOPath(paths, 0.5f, PathType.CatmullRom).OnComplete(delegate ()
                {
                    obj.SetActive(false);
                }
                );
                CoinList[i].name = i.ToString();
            }
            else
            {
                GameObject obj;
                // Every icon in this burst is a copy of CloneMoney, unlike the random mix in Ani.
                obj = Object.Instantiate(CloneMoney);

                obj.transform.parent = Father.transform;
                obj.transform.localScale = Vector3.one;
                CoinList.Add(obj);

                CoinList[i].SetActive(true);

                CoinList[i].transform.position = beginpos;

                float RandomToX = Random.Range(-0.1f, 0.1f);
                Vector3 middlePos = new Vector3(RandomToX + (beginpos.x + endpos.x) / 2, (endpos.y + beginpos.y) / 2, 0);
                Vector3[] paths = new Vector3[3] { beginpos, middlePos, endpos };
                CoinList[i].transform.DOPath(paths, 0.5f, PathType.CatmullRom).OnComplete(delegate ()
                {
                    obj.SetActive(false);
                }
                );
                CoinList[i].name = i.ToString();
            }
            if (i % 3 == 0)
            {
                yield return new WaitForSeconds(0.1f);
            }
        }
        yield return new WaitForSeconds(0.1f);
        LbMoney.transform.DOMoveY(beginpos.y + 0.5f, 0.5f).SetEase(Ease.Linear);
        DOTween.To(() =>
        {
            return LbMoney.alpha;
        }
        , (a) =>
        {
            LbMoney.alpha = a;
        }
        , 0.0f, 0.5f
        );

        yield return new WaitForSeconds(0.5f);
        // The role panel's MoneyAni runs after the icons have arrived and the label has faded.
        UiRolePanel.Self.MoneyAni();
        isplaying = false;
    }

}
