/*
 * Drives a two-tab upgrade panel: tab 1 sells upgrades paid with the current land's build coin,
 * and tab 2 sells upgrades paid with the angel currency. Set(type) reads the ids already bought
 * from PlayerPrefs and fills up to ten CurItem rows with the first unbought config entries. Each
 * row adds itself to CurIndexlist when its price is covered and its build switch is on. A
 * purchase, whether from one row's button or from the auto button over CurIndexlist, deducts the
 * price, adds costnumber to a land or building field chosen by additiontype, appends the id to
 * PlayerPrefs and calls Set again. SetUpgradeAndAngelNub counts the same buyable entries into
 * UiRolePanel's Need indexes, which Set copies into the Cur indexes that each purchase decrements.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class UiUpgrade : ItemBase
{
	/// <summary>
	/// One row of the grid, bound to a ScrollView/Grid child; SetShow loads a config entry into it
	/// and ClickBuy spends on that entry.
	/// </summary>
	public class CurItem : ItemBase
	{
		public UISprite Icon;

		public UISprite Money;

		private UILabel LbHave;

		private UILabel LbNeed;

		private UILabel LbTitle;

		public GameObject Bt_CanBuy;

		private GameObject Bt_NotBuy;

		/// <summary>
		/// Entry last passed to SetShow; ClickBuy acts on whatever this holds when the button is
		/// pressed.
		/// </summary>
		private UpGradeConfigItem Curconfig;

		private UILabel LbBuyTip;

		private UILabel LbCantBuyTip;

		public CurItem(Transform ts)
		{
			InitTrans(ts);
			Icon = ts.Find("Manager_frame").GetComponent<UISprite>();
			Money = ts.Find("BgUpBlack/Sprite").GetComponent<UISprite>();
			LbHave = ts.Find("Label_zuo").GetComponent<UILabel>();
			LbNeed = ts.Find("Label_you").GetComponent<UILabel>();
			LbTitle = ts.Find("Label_miaoshu").GetComponent<UILabel>();
			Bt_CanBuy = ts.Find("button_yellow").gameObject;
			Bt_NotBuy = ts.Find("button_gray").gameObject;
			LbBuyTip = ts.Find("button_yellow/Label").GetComponent<UILabel>();
			LbCantBuyTip = ts.Find("button_gray/Label").GetComponent<UILabel>();
			// Only the yellow button gets a click handler, so a row shown with the gray button
			// does nothing when clicked.
			UIEventListener.Get(Bt_CanBuy).onClick += ClickBuy;
		}

		private void ClickBuy(GameObject go)
		{
			SoundHelper.Self.PlaySound("level", 2);
			// The guide is advanced only when the UpGradeGuide pref exists and equals 3, and this
			// happens before the balance check, so it also runs when the purchase is refused.
			if (PlayerPrefs.HasKey("UpGradeGuide") && PlayerPrefs.GetInt("UpGradeGuide")== 3)
			{
				UiGuide.Self.SetUpGradeGuide();
			}
			
			if (Curconfig.type == 1)
			{
				GA_Ctrl.GA_EVENT("UiUpgrade", "Bt_UpGrade", "button_yellow");
				// On a shortfall a tip is shown whose second callback opens shop page 5 and closes
				// this panel; the method returns before anything is spent, counted or recorded.
				if (ConfigManager.GetCurLandBuildCoin() < new BigInt(Curconfig.coinnumber))
				{
					UiAdvancedTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[8].describe, ConfigManager.ClinetLanguageConfig[4].describe, ConfigManager.ClinetLanguageConfig[3].describe, delegate
					{
					}, delegate
					{
						UiShop.Self.SetShow(5);
						UiUpgrade.Self.Hide();
					});
					return;
				}
				// The Cur index counts the buyable entries still waiting; Set resets it from the
				// Need index, and each purchase takes one off.
				UiRolePanel.Self.CurUpGradeIndex--;
				ConfigManager.UpdateCurLandBuildCoin(new BigInt(Curconfig.coinnumber), false);
				// additiontype 9 adds costnumber to the land's UnlockingPrice, 5 adds it to the
				// land's Angelmod, and 3 adds it to the UnlockingPrice of the first building whose
				// BuildId equals the entry's build. Any other value changes no stat, but the price
				// is still spent and the id recorded.
				if (Curconfig.additiontype == 9)
				{
					ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.UnlockingPrice = ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.UnlockingPrice + Curconfig.costnumber;
					GameManager.Self.UpdateAllBuildEarn();
				}
				else if (Curconfig.additiontype == 5)
				{
					ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Angelmod = ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Angelmod + Curconfig.costnumber;
					GameManager.Self.UpdateAllBuildEarn();
				}
				else if (Curconfig.additiontype == 3)
				{
					int index = 0;
					// If no building on the land matches, the loop ends with nothing changed, yet
					// earnings are still recomputed.
					while (index < ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list.Count)
					{
						if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[index].BuildId == Curconfig.build)
						{
							ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[index].UnlockingPrice = ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[index].UnlockingPrice + Curconfig.costnumber;
							break;
						}
						index++;
					}
					GameManager.Self.UpdateAllBuildEarn();
				}
				// The record starts as "-1#id" and later purchases append "#id"; buying ids 4 then
				// 7 gives "-1#4#7", which Set parses back into {-1, 4, 7}.
				if (PlayerPrefs.HasKey("UpGradeConfigIndex"))
				{
					string savedIds = PlayerPrefs.GetString("UpGradeConfigIndex");
					savedIds = savedIds + "#" + Curconfig.id;
					PlayerPrefs.SetString("UpGradeConfigIndex", savedIds);
				}
				else
				{
					PlayerPrefs.SetString("UpGradeConfigIndex", "-1#" + Curconfig.id);
				}
				// Refilling the tab rebuilds CurIndexlist, and this row then shows another entry
				// or stays hidden.
				UiUpgrade.Self.Set(1);
			}
			else if (Curconfig.type == 2)
			{
				GA_Ctrl.GA_EVENT("UiUpgrade", "Bt_Angel", "button_yellow");
				if (ConfigManager.GetCurLandAngle() < new BigInt(Curconfig.coinnumber))
				{
					UiAdvancedTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[9].describe, ConfigManager.ClinetLanguageConfig[4].describe, ConfigManager.ClinetLanguageConfig[3].describe, delegate
					{
					}, delegate
					{
						UiShop.Self.SetShow(5);
						UiUpgrade.Self.Hide();
					});
					return;
				}
				UiRolePanel.Self.CurAngelIndex--;
				ConfigManager.UpdateAngle(new BigInt(Curconfig.coinnumber), false);
				if (Curconfig.additiontype == 9)
				{
					ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.UnlockingPrice = ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.UnlockingPrice + Curconfig.costnumber;
					GameManager.Self.UpdateAllBuildEarn();
				}
				else if (Curconfig.additiontype == 5)
				{
					ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Angelmod = ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Angelmod + Curconfig.costnumber;
					GameManager.Self.UpdateAllBuildEarn();
				}
				else if (Curconfig.additiontype == 3)
				{
					int index = 0;
					while (index < ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list.Count)
					{
						if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[index].BuildId == Curconfig.build)
						{
							ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[index].UnlockingPrice = ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[index].UnlockingPrice + Curconfig.costnumber;
							break;
						}
						index++;
					}
					GameManager.Self.UpdateAllBuildEarn();
				}
				if (PlayerPrefs.HasKey("UpGradeAngelConfigIndex"))
				{
					string savedIds = PlayerPrefs.GetString("UpGradeAngelConfigIndex");
					savedIds = savedIds + "#" + Curconfig.id;
					PlayerPrefs.SetString("UpGradeAngelConfigIndex", savedIds);
				}
				else
				{
					PlayerPrefs.SetString("UpGradeAngelConfigIndex", "-1#" + Curconfig.id);
				}
				UiUpgrade.Self.Set(2);
			}
			GameManager.Self.UpdateEarns(Curconfig.build);
		}

		/// <summary>
		/// A row counts as buyable only when the balance is at least the price and
		/// GetCurUseBuildConfigSwitch(build) is true. Buyable rows are appended to the panel's
		/// CurIndexlist in display order, which ClickAuto follows. For example, with a balance of
		/// 500, a price of 300 and the switch on, the yellow button shows and the entry is added;
		/// with a price of 800 the gray one shows.
		/// </summary>
		public void SetShow(UpGradeConfigItem item)
		{
			Curconfig = item;
			Icon.spriteName = item.spriteName;
			LbTitle.text = item.title;
			LbBuyTip.text = ConfigManager.ClinetLanguageConfig[133].describe;
			LbCantBuyTip.text = ConfigManager.ClinetLanguageConfig[133].describe;
			if (item.type == 1)
			{
				// The currency icon follows the land index, so land 2 uses "icon_mainland_2".
				Money.spriteName = "icon_mainland_" + ConfigManager.CurUseConfig.CurLandIndex;
				BigInt curLandBuildCoin = ConfigManager.GetCurLandBuildCoin();
				BigInt price = new BigInt(item.coinnumber);
				LbHave.text = curLandBuildCoin.GetUnitText();
				LbNeed.text = price.GetUnitText();
				if (curLandBuildCoin >= price && ConfigManager.GetCurUseBuildConfigSwitch(item.build))
				{
					UiUpgrade.self.CurIndexlist.Add(item);
					// The button is switched off before being switched on, so it always goes
					// through a fresh enable, even if it was already active.
					Bt_CanBuy.SetActive(false);
					Bt_CanBuy.SetActive(true);
					Bt_NotBuy.SetActive(false);
				}
				else
				{
					Bt_CanBuy.SetActive(false);
					Bt_NotBuy.SetActive(false);
					Bt_NotBuy.SetActive(true);
				}
			}
			else
			{
				Money.spriteName = "icon_angel";
				BigInt curLandAngle = ConfigManager.GetCurLandAngle();
				BigInt price = new BigInt(item.coinnumber);
				LbHave.text = curLandAngle.GetUnitText();
				LbNeed.text = price.GetUnitText();
				if (curLandAngle >= price && ConfigManager.GetCurUseBuildConfigSwitch(item.build))
				{
					UiUpgrade.self.CurIndexlist.Add(item);
					Bt_CanBuy.SetActive(true);
					Bt_NotBuy.SetActive(false);
				}
				else
				{
					Bt_CanBuy.SetActive(false);
					Bt_NotBuy.SetActive(true);
				}
			}

			// The row itself is hidden and shown again, and Rest then toggles the yellow button
			// once more over the next frames.
			Hide();
			Show();
			GameIe.Self.StartCoroutine(Rest());
		}

		/// <summary>
		/// Waits one frame; if the yellow button is still active, it turns it off for one frame and
		/// back on.
		/// </summary>
		private IEnumerator Rest()
		{
			yield return 1;
			if (Bt_CanBuy.activeSelf)
			{
				Bt_CanBuy.SetActive(false);
				yield return 1;
				Bt_CanBuy.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Backing field for Self; the nested CurItem uses it directly to append to CurIndexlist.
	/// </summary>
	private static UiUpgrade self;

	/// <summary>
	/// The "0" children of each tab are the selected-state buttons; only the "1" children, the
	/// unselected ones, get click listeners.
	/// </summary>
	private GameObject Bt_Upgrade;

	private GameObject Bt_Angel;

	private GameObject Bt_UnUpgrad;

	private GameObject Bt_UnAngel;

	private GameObject Bt_Close;

	private UIScrollView scroll;

	/// <summary>
	/// Marker under the unselected angel tab, shown from Set(1) when CurAngelIndex is below
	/// NeedAngelIndex.
	/// </summary>
	private GameObject redAngel;

	private GameObject bgblack;

	/// <summary>
	/// Auto-buy button; Set paints it gray when CurIndexlist is empty, but its click handler stays
	/// attached.
	/// </summary>
	private GameObject bt_Auto;

	private UIScrollView scrollview;

	public static string UiName = "UiManager/UiUpgrade";

	/// <summary>
	/// Holds the ten grid rows in order; Set fills them from index 0 and stops at ten, so no index
	/// above 9 is used.
	/// </summary>
	public List<CurItem> CurList = new List<CurItem>();

	/// <summary>
	/// Tab last passed to Set; ClickAuto uses it to refresh the same tab.
	/// </summary>
	private int curcentertype;


	private List<UILabel> Lblist = new List<UILabel>();

	/// <summary>
	/// Cleared at the start of every Set and then filled by the rows' SetShow calls.
	/// </summary>
	private List<UpGradeConfigItem> CurIndexlist = new List<UpGradeConfigItem>();

	/// <summary>
	/// Index order matters: title, upgrade tab text, angel tab text, auto tip and auto button
	/// label, as SetShow assigns them.
	/// </summary>
	private List<UILabel> LbList = new List<UILabel>();

	private UiUpgrade()
	{
	}

	/// <summary>
	/// Every path below must exist under the loaded prefab; if a child is missing, Find returns
	/// null and the next member access throws.
	/// </summary>
	public UiUpgrade(Transform transform)
	{
		InitTrans(transform);
		Bt_Upgrade = transform.Find("Bt_Upgrad/0").gameObject;
		Bt_UnUpgrad = transform.Find("Bt_Upgrad/1").gameObject;
		Bt_Angel = transform.Find("Bt_Angel/0").gameObject;
		Bt_UnAngel = transform.Find("Bt_Angel/1").gameObject;
		Bt_Close = transform.Find("Bt_Close").gameObject;
		bgblack = transform.Find("Bg/Bg_Black").gameObject;
		bt_Auto = transform.Find("AutoRoot/Bt_Buy").gameObject;
		redAngel = transform.Find("Bt_Angel/1/redp").gameObject;
		scrollview = transform.Find("ScrollView").GetComponent<UIScrollView>();
		// Ten rows, Grid/0 to Grid/9, which matches the cap of ten used by Set and
		// SetUpgradeAndAngelNub.
		for (int i = 0; i < 10; i++)
		{
			CurList.Add(new CurItem(transform.Find("ScrollView/Grid/" + i)));
		}
		scroll = transform.Find("ScrollView").GetComponent<UIScrollView>();
		LbList.Add(transform.Find("Lb_Title").GetComponent<UILabel>());
		LbList.Add(transform.Find("Bt_Upgrad/Text").GetComponent<UILabel>());
		LbList.Add(transform.Find("Bt_Angel/Text").GetComponent<UILabel>());
		LbList.Add(transform.Find("AutoRoot/Tip").GetComponent<UILabel>());
		LbList.Add(transform.Find("AutoRoot/Bt_Buy/Label").GetComponent<UILabel>());
		UIEventListener.Get(bt_Auto).onClick += ClickAuto;
		UIEventListener.Get(Bt_UnAngel).onClick += ClickAngel;
		UIEventListener.Get(Bt_UnUpgrad).onClick += ClickUpGrade;
		UIEventListener.Get(Bt_Close).onClick += ClickHide;
		// The panel starts with the upgrade tab selected.
		Bt_Angel.SetActive(false);
		Bt_UnAngel.SetActive(true);
		Bt_UnUpgrad.SetActive(false);
		Bt_Upgrade.SetActive(true);
		Father.transform.localScale = new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient);
	}

	[HideInInspector]
	public static UiUpgrade Self
	{
		get
		{
			// Created lazily on first access, which loads the UI prefab, so even a call that only
			// counts entries creates the panel.
			if (self == null)
			{
				self = new UiUpgrade(ToolManager.Self.LoadUi(UiName).transform);
			}
			return self;
		}
	}

	/// <summary>
	/// Walks CurIndexlist in display order and re-reads the live balance for each entry, since
	/// earlier buys have lowered it. It stops at the first entry it cannot afford, whatever
	/// currency the later entries use. For example, with 1000 coins and prices 400, 500 and 300, it
	/// buys the first two (1000 to 600 to 100) and stops at the third. The build switch is not
	/// checked again; it relies on the filter in SetShow.
	/// </summary>
	private void ClickAuto(GameObject go)
	{
		for (int i = 0; i < CurIndexlist.Count; i++)
		{
			if (CurIndexlist[i].type == 1)
			{
				BigInt curLandBuildCoin = ConfigManager.GetCurLandBuildCoin();
				BigInt price = new BigInt(CurIndexlist[i].coinnumber);
				if (curLandBuildCoin >= price)
				{
					UiRolePanel.Self.CurUpGradeIndex--;
					ConfigManager.UpdateCurLandBuildCoin(new BigInt(CurIndexlist[i].coinnumber), false);
					if (CurIndexlist[i].additiontype == 9)
					{
						ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.UnlockingPrice = ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.UnlockingPrice + CurIndexlist[i].costnumber;
						GameManager.Self.UpdateAllBuildEarn();
					}
					else if (CurIndexlist[i].additiontype == 5)
					{
						ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Angelmod = ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Angelmod + CurIndexlist[i].costnumber;
						GameManager.Self.UpdateAllBuildEarn();
					}
					else if (CurIndexlist[i].additiontype == 3)
					{
						for (int j = 0; j < ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list.Count; j++)
						{
							if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[j].BuildId == CurIndexlist[i].build)
							{
								ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[j].UnlockingPrice = ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[j].UnlockingPrice + CurIndexlist[i].costnumber;
								break;
							}
						}
					}
				}
				else
				{
					break;
				}
				if (PlayerPrefs.HasKey("UpGradeConfigIndex"))
				{
					string savedIds = PlayerPrefs.GetString("UpGradeConfigIndex");
					savedIds = savedIds + "#" + CurIndexlist[i].id;
					PlayerPrefs.SetString("UpGradeConfigIndex", savedIds);
				}
				else
				{
					PlayerPrefs.SetString("UpGradeConfigIndex", "-1#" + CurIndexlist[i].id);
				}
			}
			else
			{
				BigInt curLandAngle = ConfigManager.GetCurLandAngle();
				BigInt price = new BigInt(CurIndexlist[i].coinnumber);
				if (curLandAngle >= price)
				{
					UiRolePanel.Self.CurAngelIndex--;
					ConfigManager.UpdateAngle(new BigInt(CurIndexlist[i].coinnumber), false);
					if (CurIndexlist[i].additiontype == 9)
					{
						ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.UnlockingPrice = ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.UnlockingPrice + CurIndexlist[i].costnumber;
						GameManager.Self.UpdateAllBuildEarn();
					}
					else if (CurIndexlist[i].additiontype == 5)
					{
						ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Angelmod = ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].land.Angelmod + CurIndexlist[i].costnumber;
						GameManager.Self.UpdateAllBuildEarn();
					}
					else if (CurIndexlist[i].additiontype == 3)
					{
						for (int k = 0; k < ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list.Count; k++)
						{
							if (ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[k].BuildId == CurIndexlist[i].build)
							{
								ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[k].UnlockingPrice = ConfigManager.CurUseConfig.LandList[ConfigManager.CurUseConfig.CurLandIndex].list[k].UnlockingPrice + CurIndexlist[i].costnumber;
								break;
							}
						}
					}
				}
				else
				{
					break;
				}
				if (PlayerPrefs.HasKey("UpGradeAngelConfigIndex"))
				{
					string savedIds = PlayerPrefs.GetString("UpGradeAngelConfigIndex");
					savedIds = savedIds + "#" + CurIndexlist[i].id;
					PlayerPrefs.SetString("UpGradeAngelConfigIndex", savedIds);
				}
				else
				{
					PlayerPrefs.SetString("UpGradeAngelConfigIndex", "-1#" + CurIndexlist[i].id);
				}
			}
			// Earnings are recomputed after each purchase, so the next entry sees the updated
			// state.
			GameManager.Self.UpdateAllBuildEarn();
		}
		// One UpdateEarns(-1) call runs after the whole batch.
		GameManager.Self.UpdateEarns(-1);
		// The tab is refilled only when there was something to buy; with an empty list, nothing
		// changed.
		if (CurIndexlist.Count != 0)
		{
			self.Set(curcentertype);
		}
	}

	/// <summary>
	/// Re-enables dragging, which Show turned off.
	/// </summary>
	public override void Hide()
	{
		SoundHelper.Self.PlaySound("panelclose");
		GameManager.Self.candrag = true;
		base.Hide();
	}

	/// <summary>
	/// Hides the dark overlay first, then grows the panel by 0.1 on each axis over 0.05 s, shrinks
	/// it to 0.01 over 0.15 s, and calls Hide at the end, about 0.2 s in all.
	/// </summary>
	public void AniHide()
	{
		bgblack.SetActive(false);
		Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient +0.1f, GameManager.Self.YBigCoefficient + 0.1f, GameManager.Self.ZBigCoefficient+0.1f), 0.05f).SetEase(Ease.Linear).OnComplete(delegate
			{
				Father.transform.DOScale(new Vector3(0.01f, 0.01f, 0.01f), 0.15f).SetEase(Ease.Linear).OnComplete(Hide);
			});
	}

	/// <summary>
	/// Blocks dragging while open, then scales the panel from 0.1 to the screen coefficients over
	/// 0.3 s with an overshoot, and runs MoveRest once that finishes.
	/// </summary>
	public override void Show()
	{
		SoundHelper.Self.PlaySound("panelopen");
		GameManager.Self.candrag = false;
		base.Show();
		bgblack.SetActive(true);
		Father.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient), 0.3f).SetEase(Ease.OutBack).OnComplete(delegate
		{
			GameIe.Self.StartCoroutine(MoveRest());
		});
	}

	/// <summary>
	/// Shifts the panel 5 units for one frame and then sets it back to the local origin, so it
	/// always ends at (0, 0, 0).
	/// </summary>
	private IEnumerator MoveRest()
	{
		yield return 1;
		Father.transform.localPosition = new Vector3(5f, 0f, 0f);
		yield return 1;
		Father.transform.localPosition = new Vector3(0f, 0f, 0f);
	}

	private void ClickHide(GameObject go)
	{
		AniHide();
	}

	/// <summary>
	/// Only row 0 is affected: its buy button gets its own UIPanel at the given depth, reusing one
	/// already present; DeleteOneBuyPanel removes it again.
	/// </summary>
	public void SetOneBuyBt(int depth)
	{
		if (CurList[0].Bt_CanBuy.GetComponent<UIPanel>() == null)
		{
			CurList[0].Bt_CanBuy.AddComponent<UIPanel>().depth = depth;
		}
		else
		{
			CurList[0].Bt_CanBuy.GetComponent<UIPanel>().depth = depth;
		}
		CurList[0].Bt_CanBuy.gameObject.SetActive(false);
		CurList[0].Bt_CanBuy.gameObject.SetActive(true);
	}

	public void DeleteOneBuyPanel()
	{
		if (CurList[0].Bt_CanBuy.GetComponent<UIPanel>() != null)
		{
			// Unity's Object.Destroy removes the component at the end of the frame, not
			// immediately.
			Object.Destroy(CurList[0].Bt_CanBuy.GetComponent<UIPanel>());
		}
	}

	/// <summary>
	/// Set already applies the same tab button states, so the four calls after it leave them
	/// unchanged.
	/// </summary>
	private void ClickUpGrade(GameObject go)
	{
		Set(1);
		Bt_Angel.SetActive(false);
		Bt_UnAngel.SetActive(true);
		Bt_UnUpgrad.SetActive(false);
		Bt_Upgrade.SetActive(true);
	}

	private void ClickAngel(GameObject go)
	{
		Set(2);
		Bt_Angel.SetActive(true);
		Bt_UnAngel.SetActive(false);
		Bt_UnUpgrad.SetActive(true);
		Bt_Upgrade.SetActive(false);
	}

	/// <summary>
	/// Records the tab, empties CurIndexlist and hides every row before refilling, so rows left
	/// over from the other tab never stay visible.
	/// </summary>
	private void Set(int type)
	{
		curcentertype = type;
		CurIndexlist.Clear();
		for (int i = 0; i < CurList.Count; i++)
		{
			CurList[i].Hide();
		}
		if (type == 1)
		{
			Bt_Angel.SetActive(false);
			Bt_UnAngel.SetActive(true);
			Bt_UnUpgrad.SetActive(false);
			Bt_Upgrade.SetActive(true);
			redAngel.SetActive(false);
			// The angel marker is only updated on the upgrade tab; Set(2) leaves it as it was.
			if (UiRolePanel.Self.CurAngelIndex < UiRolePanel.Self.NeedAngelIndex)
			{
				redAngel.SetActive(true);
			}
			else
			{
				redAngel.SetActive(false);
			}
			// The Cur count is copied from the Need count produced by the last
			// SetUpgradeAndAngelNub run, so it is only as current as that run.
			UiRolePanel.Self.CurUpGradeIndex = UiRolePanel.Self.NeedUpGradeIndex;
			string savedIds;
			if (PlayerPrefs.HasKey("UpGradeConfigIndex"))
			{
				savedIds = PlayerPrefs.GetString("UpGradeConfigIndex");
			}
			else
			{
				// With no record yet, the default "-1#0" makes id 0 count as bought, so a config
				// entry with id 0 is never shown.
				savedIds = "-1#0";
			}
			// int.Parse throws a FormatException on any token that is not an integer, such as the
			// empty token in "-1##4".
			string[] ids = savedIds.Split('#');
			Dictionary<int, int> boughtIds = new Dictionary<int, int>();
			for (int j = 0; j < ids.Length; j++)
			{
				if (!boughtIds.ContainsKey(int.Parse(ids[j])))
				{
					boughtIds.Add(int.Parse(ids[j]), 0);
				}
			}
			int shown = 0;
			// Config order decides the rows. For example, with ids 1 to 20 and {4, 7} bought, the
			// rows show 1, 2, 3, 5, 6, 8, 9, 10, 11 and 12.
			for (int k = 0; k < ConfigManager.UpGradeConfig.list.Count; k++)
			{
				if (!boughtIds.ContainsKey(ConfigManager.UpGradeConfig.list[k].id))
				{
					CurList[shown].SetShow(ConfigManager.UpGradeConfig.list[k]);
					shown++;
				}
				// This check runs after the increment, so the loop stops as soon as slot 9 is
				// filled and CurList[shown] never goes past index 9.
				if (shown == 10)
				{
					break;
				}
			}
		}
		else
		{
			Bt_Angel.SetActive(true);
			Bt_UnAngel.SetActive(false);
			Bt_UnUpgrad.SetActive(true);
			Bt_Upgrade.SetActive(false);
			// The angel tab resets both Cur counts, while the upgrade tab resets only the upgrade
			// one.
			UiRolePanel.Self.CurAngelIndex = UiRolePanel.Self.NeedAngelIndex;
			UiRolePanel.Self.CurUpGradeIndex = UiRolePanel.Self.NeedUpGradeIndex;
			string savedAngelIds;
			if (PlayerPrefs.HasKey("UpGradeAngelConfigIndex"))
			{
				savedAngelIds = PlayerPrefs.GetString("UpGradeAngelConfigIndex");
			}
			else
			{
				savedAngelIds = "-1#0";
			}
			string[] angelIds = savedAngelIds.Split('#');
			Dictionary<int, int> boughtAngelIds = new Dictionary<int, int>();
			for (int l = 0; l < angelIds.Length; l++)
			{
				if (!boughtAngelIds.ContainsKey(int.Parse(angelIds[l])))
				{
					boughtAngelIds.Add(int.Parse(angelIds[l]), 0);
				}
			}
			int angelShown = 0;
			for (int m = 0; m < ConfigManager.UpGradeAngelConfig.list.Count; m++)
			{
				if (!boughtAngelIds.ContainsKey(ConfigManager.UpGradeAngelConfig.list[m].id))
				{
					CurList[angelShown].SetShow(ConfigManager.UpGradeAngelConfig.list[m]);
					angelShown++;
				}
				if (angelShown == 10)
				{
					break;
				}
			}
		}
		// After filling, scrolling returns to the top, the role panel's red dots refresh, and the
		// auto button turns gray when nothing is buyable.
		scroll.ResetPosition();
		UiRolePanel.Self.SetRedsActive();
		if (CurIndexlist.Count == 0)
		{
			bt_Auto.GetComponent<UISprite>().spriteName = "button_gray";
		}
		else
		{
			bt_Auto.GetComponent<UISprite>().spriteName = "button_menu_huang";
		}
	}

	/// <summary>
	/// Applies the same bought-id parsing and ten-entry cap as Set, but only counts the entries
	/// that are affordable and switched on, without touching any rows. The counts match the buyable
	/// rows Set would mark, as long as balances and switches do not change in between.
	/// </summary>
	public void SetUpgradeAndAngelNub()
	{
		UiRolePanel.Self.NeedUpGradeIndex = 0;
		UiRolePanel.Self.NeedAngelIndex = 0;
		string savedIds;
		if (PlayerPrefs.HasKey("UpGradeConfigIndex"))
		{
			savedIds = PlayerPrefs.GetString("UpGradeConfigIndex");
		}
		else
		{
			savedIds = "-1#0";
		}
		string[] ids = savedIds.Split('#');
		Dictionary<int, int> boughtIds = new Dictionary<int, int>();
		for (int i = 0; i < ids.Length; i++)
		{
			if (!boughtIds.ContainsKey(int.Parse(ids[i])))
			{
				boughtIds.Add(int.Parse(ids[i]), 0);
			}
		}
		int shown = 0;
		for (int j = 0; j < ConfigManager.UpGradeConfig.list.Count; j++)
		{
			if (!boughtIds.ContainsKey(ConfigManager.UpGradeConfig.list[j].id))
			{
				BigInt curLandBuildCoin = ConfigManager.GetCurLandBuildCoin();
				BigInt price = new BigInt(ConfigManager.UpGradeConfig.list[j].coinnumber);
				if (curLandBuildCoin >= price && ConfigManager.GetCurUseBuildConfigSwitch(ConfigManager.UpGradeConfig.list[j].build))
				{
					UiRolePanel.Self.NeedUpGradeIndex++;
				}
				// Every unbought entry counts toward the cap, buyable or not, so only the same ten
				// entries Set would display are considered.
				shown++;
			}
			if (shown == 10)
			{
				break;
			}
		}
		string savedAngelIds;
		if (PlayerPrefs.HasKey("UpGradeAngelConfigIndex"))
		{
			savedAngelIds = PlayerPrefs.GetString("UpGradeAngelConfigIndex");
		}
		else
		{
			savedAngelIds = "-1#0";
		}
		string[] angelIds = savedAngelIds.Split('#');
		Dictionary<int, int> boughtAngelIds = new Dictionary<int, int>();
		for (int k = 0; k < angelIds.Length; k++)
		{
			if (!boughtAngelIds.ContainsKey(int.Parse(angelIds[k])))
			{
				boughtAngelIds.Add(int.Parse(angelIds[k]), 0);
			}
		}
		int angelShown = 0;
		for (int l = 0; l < ConfigManager.UpGradeAngelConfig.list.Count; l++)
		{
			if (!boughtAngelIds.ContainsKey(ConfigManager.UpGradeAngelConfig.list[l].id))
			{
				BigInt curLandAngle = ConfigManager.GetCurLandAngle();
				BigInt price = new BigInt(ConfigManager.UpGradeAngelConfig.list[l].coinnumber);
				if (curLandAngle >= price && ConfigManager.GetCurUseBuildConfigSwitch(ConfigManager.UpGradeAngelConfig.list[l].build))
				{
					UiRolePanel.Self.NeedAngelIndex++;
				}
				angelShown++;
			}
			if (angelShown == 10)
			{
				break;
			}
		}
	}

	/// <summary>
	/// The panel is shown before the rows are filled; the labels then get their language texts, and
	/// Invalidate(true) marks the scroll view's panel and its children for rebuild after the rows
	/// changed.
	/// </summary>
	public void SetShow(int type)
	{
		Show();
		Set(type);
		LbList[0].text = ConfigManager.ClinetLanguageConfig[75].describe;
		LbList[1].text = ConfigManager.ClinetLanguageConfig[75].describe;
		LbList[2].text = ConfigManager.ClinetLanguageConfig[86].describe;
		LbList[3].text = ConfigManager.ClinetLanguageConfig[131].describe;
		LbList[4].text = ConfigManager.ClinetLanguageConfig[132].describe;
		scrollview.GetComponent<UIPanel>().Invalidate(true);
	}
}
