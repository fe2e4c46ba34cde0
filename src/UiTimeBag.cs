/*
 * Shows a purchase offer of type 1 or 2, chosen through SetShow, and completes it through
 * IAPCtrl.BuyProduct. A successful purchase records the type in PlayerPrefs, hides the matching
 * UiRolePanel buttons and repositions its left table, and adds Diamond with a particle animation.
 * It also credits offline earnings to the current land and removes the first Buflist entry with
 * BufIndex 97 or 96 from every land before closing with a scale tween. A failed purchase shows
 * language entry 10.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class UiTimeBag : ItemBase
{
    public static string UiName = "UiManager/UiTimeBag";
    private static UiTimeBag self;

    /// <summary>
    /// Offer type set by SetShow and read by ClickBuy and ClickHide; values other than 1 and 2 make
    /// the buy button do nothing.
    /// </summary>
    int CurType;
    UILabel LbZhekou;
    UILabel LbPrice;
    UILabel LbOldPrice;
    UILabel BtLb;
    GameObject Bt_Buy;
    GameObject Bt_Close;
    UILabel LbDim;
	
	List<UILabel> LbList = new List<UILabel>();

    #region public

    private UiTimeBag() { }

    public UiTimeBag(Transform transform)
    {
        InitTrans(transform);
		
		LbList.Add(transform.Find("Lb_Head").GetComponent<UILabel>());
		LbList.Add(transform.Find("BodyTip").GetComponent<UILabel>());
        LbDim = transform.Find("Icon/Label").GetComponent<UILabel>();
        LbZhekou = transform.Find("LbZhekou").GetComponent<UILabel>();
        LbPrice = transform.Find("LbPrice").GetComponent<UILabel>();
        LbOldPrice = transform.Find("LbOldPrice").GetComponent<UILabel>();
        BtLb = transform.Find("Bt_Buy/Label").GetComponent<UILabel>();
        Bt_Buy = transform.Find("Bt_Buy").gameObject;
        Bt_Close = transform.Find("Bt_Close").gameObject;

        UIEventListener.Get(Bt_Buy).onClick += ClickBuy;
        UIEventListener.Get(Bt_Close).onClick += ClickHide;

        Father.transform.localScale = new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient);

        // base.Hide is used instead of the override, so building the panel plays no close sound
        // and leaves candrag unchanged.
        base.Hide();
    }

    [HideInInspector]

    public static UiTimeBag Self
    {
        get
        {
            if (self == null)
            {
                self = new UiTimeBag(ToolManager.Self.LoadUi(UiName).transform);
            }
            return UiTimeBag.self;
        }
    }

    /// <summary>
    /// The product passed to BuyProduct is the describe text of language entry 151 or 152, and the
    /// rewards run only when the callback's state is true.
    /// </summary>
    void ClickBuy(GameObject go)
    {
        if (CurType == 1)
        {
            IAPCtrl.BuyProduct(ConfigManager.ClinetLanguageConfig[151].describe, (state) =>
            {
                if (state)
                {
                    PlayerPrefs.SetInt("Timebag1index", 1);

				 // A missing Timebag2index key counts as 2, not 0, so the second offer button is
				 // hidden unless the key is stored as 0.
				 int timebag2index = 2;
				 if(PlayerPrefs.HasKey("Timebag2index")) {
				      timebag2index = PlayerPrefs.GetInt("Timebag2index");
				 }

				if(timebag2index==0) {
					UiRolePanel.Self.UiLeftTable.Reposition();
				} else {
					UiRolePanel.Self.Bt_TimeBag2.SetActive(false);
					UiRolePanel.Self.UiLeftTable.Reposition();
				}
					
					
                    GA_Ctrl.GA_EVENT("UiRolePanel", "TimeBagBuy" + CurType, true);


                    // go is the clicked buy button, so the particles fly from it to UiRolePanel's
                    // moveroot[3]; the 380 shown matches the amount passed to UpdateDiamond.
                    UiCoinParAni.Self.SetShow(go.transform.position, UiRolePanel.Self.moveroot[3].position, new BigInt(380),
                        2);
                    ConfigManager.UpdateDiamond(380, true);
                    string tip = string.Format(ConfigManager.ClinetLanguageConfig[33].describe, 130);
                    UiTip.Self.SetShow(tip);
                    // 86400 goes to GetOfflineEarningsMath, and the resulting BigInt is added to
                    // the current land's building coin.
                    BigInt cointime = ConfigManager.GetOfflineEarningsMath(86400, false);

                    ConfigManager.UpdateCurLandBuildCoin(cointime, true);
                    foreach (var land in ConfigManager.CurUseConfig.LandList)
                    {
                        // Only the first matching entry per land is removed; breaking right after
                        // RemoveAt also keeps the loop from running on shifted indices.
                        for (int i = 0; i < land.Value.land.Buflist.Count; i++)
                        {
                            if (land.Value.land.Buflist[i].BufIndex == 97)
                            {
                                land.Value.land.Buflist.RemoveAt(i);
                                break;
                            }
                        }
                    }
                    UiRolePanel.Self.Bt_TimeBag1.SetActive(false);
                    AniHide();
                }
                else
                {
                    GA_Ctrl.GA_EVENT("UiRolePanel", "TimeBagBuy" + CurType, false);

                    UiAdvancedTip.Self.SetShow(
                        ConfigManager.ClinetLanguageConfig[10].describe,
                        "Ok", "Ok", null, null, true, string.Empty);
                }

            });

        }
        else if (CurType == 2)
        {
            IAPCtrl.BuyProduct(ConfigManager.ClinetLanguageConfig[152].describe, (state) =>
            {
                if (state)
                {
                    // Type 2 stores Timebag2index = 1 and Timebag3index = 0, hides the second
                    // offer button and repositions the table before granting 627 Diamond.
                    PlayerPrefs.SetInt("Timebag2index", 1);
                    UiRolePanel.Self.Bt_TimeBag2.SetActive(false);

					PlayerPrefs.SetInt("Timebag3index", 0);
					UiRolePanel.Self.UiLeftTable.Reposition();

					GA_Ctrl.GA_EVENT("UiRolePanel", "TimeBagBuy" + CurType, true);

                    UiCoinParAni.Self.SetShow(go.transform.position, UiRolePanel.Self.moveroot[3].position, new BigInt(627),
                        2);
                    ConfigManager.UpdateDiamond(627,true);
                    string tip = string.Format(ConfigManager.ClinetLanguageConfig[33].describe, 230);
                    UiTip.Self.SetShow(tip);

                     BigInt cointime = ConfigManager.GetOfflineEarningsMath(86400, false);
                    ConfigManager.UpdateCurLandBuildCoin(cointime, true);
                    foreach (var land in ConfigManager.CurUseConfig.LandList)
                    {
                        for (int i = 0; i < land.Value.land.Buflist.Count; i++)
                        {
                            if (land.Value.land.Buflist[i].BufIndex == 96)
                            {
                                land.Value.land.Buflist.RemoveAt(i);
                                break;
                            }
                        }
                    }
                    UiRolePanel.Self.Bt_TimeBag2.SetActive(false);


					UiRolePanel.Self.UiLeftTable.Reposition();
					  
					AniHide();

                }
                else
                {
                    GA_Ctrl.GA_EVENT("UiRolePanel", "TimeBagBuy" + CurType, false);

                    UiAdvancedTip.Self.SetShow(
                        ConfigManager.ClinetLanguageConfig[10].describe,
                        "Ok", "Ok", null, null, true, string.Empty);
                }
            });
        }
    }
    /// <summary>
    /// Opens the offer of the given type.
    /// </summary>
    public void SetShow(int type)
    {
        // CurType has to be set before the panel can be clicked, because ClickBuy and ClickHide
        // branch on it.
        CurType = type;
        Show();
    }

    #endregion
    public override void Hide()
    {
        SoundHelper.Self.PlaySound("panelclose",2,1f);
        GameManager.Self.candrag = true;
        base.Hide();
    }
    /// <summary>
    /// Close tween: 0.05 s up by 0.1 over each scale factor, then 0.15 s down to 0.01, and only
    /// then Hide with its sound and candrag reset.
    /// </summary>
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

    public override void Show()
    {
        SoundHelper.Self.PlaySound("panelopen",2,1f);
        GameManager.Self.candrag = false;
        base.Show();
        // Resetting to 0.1 before the tween also clears the 0.01 scale left by AniHide.
        Father.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient), 0.3f).SetEase(Ease.OutBack).OnComplete(() =>
        {

        });
    }

    /// <summary>
    /// Both branches reposition UiRolePanel's left table before the close tween starts.
    /// </summary>
    void ClickHide(GameObject go)
    {
        if (CurType == 1)
        {
            UiRolePanel.Self.UiLeftTable.Reposition();
        }
        else
        {
            UiRolePanel.Self.UiLeftTable.Reposition();
        }
        AniHide();

    }
}
