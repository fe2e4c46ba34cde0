/*
 * Wraps a loaded settings prefab as a lazily created singleton: the constructor looks up child
 * objects, wires click handlers for exit, close, sound, music and reset, and hooks the language
 * popup's change event. SetShow fills the labels and toggle states from PlayerPrefs and the
 * language config, then calls Show, which disables dragging and scales the panel in. A coroutine
 * unlocks language changes 0.1 seconds later, and Hide locks them again. Sound, music, language
 * and the one-time reset are all persisted as PlayerPrefs keys.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Collections;
using DG.Tweening;
public class UiSetting : ItemBase
{
	public static string UiName = "UiManager/UiSetting";
	
	private static UiSetting self;
    GameObject Bt_Close;
	GameObject Sound_On;
	GameObject Sound_Off;
	GameObject Music_On;
	GameObject Music_Off;
	GameObject Bt_Exit;
	GameObject Bt_Reset;
	GameObject bgblack;

	UIPopupList ListLanguage;

	private UiSetting()
	{
	}

	public UiSetting(Transform transform)
	{
		InitTrans(transform);
        Bt_Close = transform.Find("Bt_Close").gameObject;
		bgblack = transform.Find("Bg_Black").gameObject;
		Bt_Exit = transform.Find("Bt_Exit").gameObject;
		Sound_On = transform.Find("BtBg0/Bt_On").gameObject;
		Sound_Off = transform.Find("BtBg0/Bt_Off").gameObject;
		Music_On = transform.Find("BtBg1/Bt_On").gameObject;
        Music_Off = transform.Find("BtBg1/Bt_Off").gameObject;
		Bt_Reset = transform.Find("Bt_Reset").gameObject;

		UIEventListener.Get(Bt_Exit ).onClick += ClickExit;
		UIEventListener.Get(Bt_Close).onClick += ClickHide;

		ListLanguage = transform.Find("PopupList").GetComponent<UIPopupList>();
		UIEventListener.Get(Sound_On).onClick += ClickSoundOn;
		UIEventListener.Get(Sound_Off).onClick += ClickSoundOff;
        UIEventListener.Get(Music_On).onClick += ClickMusicOn;
		UIEventListener.Get(Music_Off).onClick += ClickMusicOff;
		UIEventListener.Get(Bt_Reset).onClick += ClickResetConfig;
		EventDelegate.Add(ListLanguage.onChange, OnChange);
		// Sets the resting scale from the GameManager coefficients, the same scale Show tweens
		// back to.
		Father.transform.localScale = new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient);
		// SetShow writes label texts by index 0 to 5, so these must be appended in this order;
		// index 5 (Lb1) is hidden here.
		LbList.Add(transform.Find("LbHead").GetComponent<UILabel>());
		LbList.Add(transform.Find("BtBg0/Label").GetComponent<UILabel>());
		LbList.Add(transform.Find("BtBg1/Label").GetComponent<UILabel>());
		LbList.Add(transform.Find("Lb_Tip").GetComponent<UILabel>());
		LbList.Add(transform.Find("Bt_Reset/Label").GetComponent<UILabel>());
		LbList.Add(transform.Find("Lb1").GetComponent<UILabel>());
		LbList[5].gameObject.SetActive(false);
	}
	[HideInInspector]
	public static UiSetting Self 
	{
		get 
		{
			// On first access this loads the prefab by UiName and builds the instance from it;
			// later calls reuse it.
			if(self == null ) self = new UiSetting(ToolManager.Self.LoadUi(UiName).transform);
            return self;
		}
	}

	void ClickExit(GameObject go)
	{
		NativeConnect.Connect.callExit();
		
	}


	/// <summary>
	/// Holds the popup value captured in SetShow, so OnChange can ignore a repeated pick and put
	/// the popup back afterwards.
	/// </summary>
	string val = string.Empty;
	void OnChange()
	{
		string chosen = ListLanguage.value;
		if (val==chosen)
		{
			return;
		}
		Debug.Log(ListLanguage.value);
		// SetShow assigns the popup value before canchange becomes true, so a change event raised
		// by that assignment stops here instead of opening the confirmation.
		if (!canchange)
		{
			return;
		}

		// If the choice matches neither entry 179 nor 180, the index stays at 1.
		int lanindex=1;
		if (chosen==ConfigManager.ClinetLanguageConfig[179].describe)
		{
			lanindex=1;
		}
		else if (chosen==ConfigManager.ClinetLanguageConfig[180].describe)
		{
			lanindex = 2;
		}
		
		// The language is only applied in the confirm callback; the popup is reset to val right
		// after the dialog opens, so on cancel the display keeps the old language.
		string str = string.Format(ConfigManager.ClinetLanguageConfig[181].describe, ListLanguage.value);
		UiAdvancedTip.Self.SetShow(str, ConfigManager.ClinetLanguageConfig[183].describe, ConfigManager.ClinetLanguageConfig[182].describe, () => { }, () =>
		{
			// Stores the index first, then reloads the language config and refreshes the role
			// panel labels.
			PlayerPrefs.SetInt("languagekey", lanindex);
			ConfigManager.InitLanConfig(lanindex);
			UiRolePanel.Self.SetLbVal();
			Hide();
		}, false);
		// Setting the value back raises OnChange again, which returns at once because it now
		// equals val.
		ListLanguage.value = val;

	}

   void ClickResetConfig(GameObject go)
	{
		// The reset can be used once; after "usereset" is stored, only tip 46 is shown.
		if (PlayerPrefs.HasKey("usereset")==false)
		{
		    UiAdvancedTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[43].describe, ConfigManager.ClinetLanguageConfig[45].describe, ConfigManager.ClinetLanguageConfig[44].describe, null, () =>
			{
				int SaveLandAddNub1 = HwSaveRestoreData.restoreData(1);
				int SaveLandAddNub2 = HwSaveRestoreData.restoreData(2);
				int SaveLandAddNub3 = HwSaveRestoreData.restoreData(3);
				// The reset counts as done if any of lands 1 to 3 returns something other than 1;
				// if all three return 1, nothing is stored and the reset can be tried again.
				if (SaveLandAddNub1!=1 || SaveLandAddNub2!=1 || SaveLandAddNub3!=1)
				{
					PlayerPrefs.SetInt("usereset", 1);
					PlayerPrefs.SetInt("SaveLandAddNub1", SaveLandAddNub1);
					PlayerPrefs.SetInt("SaveLandAddNub2", SaveLandAddNub2);
					PlayerPrefs.SetInt("SaveLandAddNub3",SaveLandAddNub3);
					// Only lands present in LandList get their unlocking price changed; the
					// restored values are still saved for all three.
					if (ConfigManager.CurUseConfig.LandList.ContainsKey(1))
					{
						ConfigManager.CurUseConfig.LandList[1].land.UnlockingPrice = SaveLandAddNub1;
					}
					if (ConfigManager.CurUseConfig.LandList.ContainsKey(2))
					{
						ConfigManager.CurUseConfig.LandList[2].land.UnlockingPrice = SaveLandAddNub2;
					}
					if (ConfigManager.CurUseConfig.LandList.ContainsKey(3))
					{
						ConfigManager.CurUseConfig.LandList[3].land.UnlockingPrice = SaveLandAddNub3;
					}
					GameManager.Self.UpdateAllBuildEarn();
					UiTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[47].describe);
				}
				else
				{
					UiTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[48].describe);
				}
				
			}, false);
			// Runs as soon as the dialog is shown, before the user answers.
			Hide();
		}
		else
		{
			UiTip.Self.SetShow(ConfigManager.ClinetLanguageConfig[46].describe);

		}
		
		
	}
	//列表
	List<UILabel> LbList = new List<UILabel>();

	
	//刷新选择界面
	public void SetShow()
	{
		ListLanguage.items.Clear();
		ListLanguage.items.Add(ConfigManager.ClinetLanguageConfig[179].describe);
		ListLanguage.items.Add(ConfigManager.ClinetLanguageConfig[180].describe);
		// A stored index other than 1 or 2 leaves the popup value as it was.
		int lanindex = 1; if (PlayerPrefs.HasKey("languagekey")) { lanindex = PlayerPrefs.GetInt("languagekey"); }
		if (lanindex == 1)
		{
			ListLanguage.value = ConfigManager.ClinetLanguageConfig[179].describe;
		}
		if (lanindex == 2)
		{
			ListLanguage.value = ConfigManager.ClinetLanguageConfig[180].describe;
		}
        // Captured after the value is set, so it matches the language shown when the panel opens.
        val = ListLanguage.value;
		LbList[0].text = ConfigManager.ClinetLanguageConfig[84].describe;
		LbList[1].text= ConfigManager.ClinetLanguageConfig[102].describe;
		LbList[2].text = ConfigManager.ClinetLanguageConfig[103].describe;
		LbList[3].text = ConfigManager.ClinetLanguageConfig[101].describe;
		LbList[4].text = ConfigManager.ClinetLanguageConfig[104].describe;
		LbList[5].text = ConfigManager.ClinetLanguageConfig[184].describe;

		// A missing key or 0 means enabled and shows the On button; any other value shows Off.
		if (PlayerPrefs.HasKey("SoundSwitch") == true)
		{
			int soundvalue = PlayerPrefs.GetInt("SoundSwitch");
			if (soundvalue == 0)
			{
				Sound_On.SetActive(true);
				Sound_Off.SetActive(false);
			}
			else
			{
				Sound_On.SetActive(false);
				Sound_Off.SetActive(true);
			}
		}
		else
		{
			Sound_On.SetActive(true);
			Sound_Off.SetActive(false);
		}

		if (PlayerPrefs.HasKey("MusicSwitch") == true)
		{
			int musicvalue = PlayerPrefs.GetInt("MusicSwitch");
			if (musicvalue == 0)
			{
				Music_On.SetActive(true);
				Music_Off.SetActive(false);
			}
			else
			{
				Music_On.SetActive(false);
				Music_Off.SetActive(true);
			}
		}
		else
		{
			Music_On.SetActive(true);
			Music_Off.SetActive(false);
		}
		this.Show();

		// Starts the 0.1 second delay that sets canchange.
		GameIe.Self.StartCoroutine(SetShowChange());
	}
	//设置界面0.1秒之后
	bool canchange = false;
	IEnumerator SetShowChange()
	{
		yield return new WaitForSeconds(0.1f);
		canchange = true;
	}

	void ClickMusicOn(GameObject go)
	{
		// Clicking the On button turns music off: it stores 1 and shows the Off button.
		// ClickMusicOff does the reverse with 0.
		Music_On.SetActive(false);
		Music_Off.SetActive(true);
		//音乐开关
		PlayerPrefs.SetInt("MusicSwitch", 1);
		SoundHelper.Self.SetBackSound(false);
	}

	void ClickMusicOff(GameObject go)
	{
		Music_On.SetActive(true);
		Music_Off.SetActive(false);
		//音乐开关
		PlayerPrefs.SetInt("MusicSwitch", 0);
		SoundHelper.Self.SetBackSound(true);
	}

	//点击音效开
	void ClickSoundOn(GameObject go)
	{
		// Same pattern as music: 1 means sound effects are off.
		Sound_On.SetActive(false);
		Sound_Off.SetActive(true);
		PlayerPrefs.SetInt("SoundSwitch", 1);
		SoundHelper.Self.SetPlayerAndOtherSound(false);
	}

	//点击音效关
	void ClickSoundOff(GameObject go)
	{
		Sound_On.SetActive(true);
		Sound_Off.SetActive(false);
		PlayerPrefs.SetInt("SoundSwitch", 0);
		SoundHelper.Self.SetPlayerAndOtherSound(true);
	}



	public override void Hide()
	{
        // Resetting canchange makes the next SetShow wait 0.1 seconds again; dragging, disabled in
        // Show, is turned back on.
        canchange = false;
		SoundHelper.Self.PlaySound("panelclose",2, 1);
        GameManager.Self.candrag = true;
		base.Hide();
	}

	public void AniHide()
	{
		bgblack.SetActive(false);
		// Grows 0.1 past the resting scale over 0.05 seconds, then shrinks to 0.01 over 0.15
		// seconds before Hide; with coefficient 1 the scale goes 1 to 1.1 to 0.01.
		Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient + 0.1f, GameManager.Self.YBigCoefficient + 0.1f, GameManager.Self.ZBigCoefficient + 0.1f), 0.05f).SetEase(Ease.Linear).OnComplete(()=> {
			Father.transform.DOScale(new Vector3(0.01f, 0.01f, 0.01f), 0.15f).SetEase(Ease.Linear).OnComplete(()=> {
				this.Hide();
			});
		});
	}

	public override void Show()
	{
		SoundHelper.Self.PlaySound("panelopen",2,1);
        GameManager.Self.candrag = false;
        base.Show();
		bgblack.SetActive(true);
		// Starts at 0.1 and grows to the resting scale over 0.3 seconds, overshooting slightly
		// with OutBack.
		Father.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		Father.transform.DOScale(new Vector3(GameManager.Self.XBigCoefficient, GameManager.Self.YBigCoefficient, GameManager.Self.ZBigCoefficient), 0.3f).SetEase(Ease.OutBack).OnComplete(()=> {
		});
	}

	void ClickHide(GameObject go)
	{
		// The close button uses the animated hide; reset and language confirmation call Hide
		// directly.
		AniHide();
	}
}
