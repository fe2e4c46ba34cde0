/*
 * Tests the guides, the building level-bonus lists, the turntable button, settings, dragging of
 * the land view, a few scene components and the shared dialog, tip and animation panels. Played
 * starts a GameRun with guide prefs parsed from "Key=value" strings. Except builds those strings
 * from OtherGuidesDone so that one guide is left unfinished or set to a chosen step. Unlock gives
 * ample building coin and taps unlock buttons, because most guides start only once a given
 * building is open. Several tests save with "pause" or PlayerPrefs.Save and start a new GameRun on
 * the same prefs path to check what survives a restart.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>J20-J23, J25, J28, J29: guides, level bonuses, turntable, settings, drag, scene helpers, shared panels.</summary>
public class PanelTests
{
    /// <summary>
    /// Path prefixes for the guide panel, top bar, bottom buttons, settings and the shared dialog.
    /// Coin is a complete tap command for building 1's collect button, passed straight to Do.
    /// </summary>
    const string Guide = "UI Root/UiGuide/";
    const string Top = "UI Root/UiRolePanel/TopAnc/NeedMoveRoot/";
    const string Buttons = "UI Root/UiRolePanel/ButtonAnc/";
    const string Setting = "UI Root/UiSetting/";
    const string Dialog = "UI Root/UiAdvancedTip/";
    const string Coin = "tap UI Root/UiFollowPanel/0/DragRoot/Upgrade/Coin";

    /// <summary>A game whose guides named "Key=value" are already at that step.</summary>
    static GameRun Played(params string[] keys)
    {
        return new GameRun(null, p =>
        {
            // Each entry is split on '='. The right side must parse as an int, or int.Parse throws
            // before the run starts.
            foreach (var k in keys) PlayerPrefs.SetInt(k.Split('=')[0], int.Parse(k.Split('=')[1]));
        }).Do("wait 1");
    }

    /// <summary>
    /// Finished steps of every guide except NewLandGuide, used as the baseline for a game with its
    /// guides done.
    /// </summary>
    static readonly string[] OtherGuidesDone = { "GuideIndex=1", "CashGuide=3", "ShopMvGuide=3", "CoinGuide=5", "UpGradeGuide=5", "TravelGuide=4" };

    static string[] Except(string key, string value = null)
    {
        // Matching on the key plus '=' removes only that guide. So Except("GuideIndex", "0")
        // yields the five other entries plus "GuideIndex=0", and with no value the guide is absent
        // from prefs.
        var keys = OtherGuidesDone.Where(k => !k.StartsWith(key + "=")).ToList();
        if (value != null) keys.Add(key + "=" + value);
        return keys.ToArray();
    }

    /// <summary>Gives plenty of coin and unlocks the land's buildings 2..last by their buttons.</summary>
    static void Unlock(GameRun run, int last)
    {
        // Coin is granted first so that every unlock in the loop can be paid.
        ConfigManager.UpdateCurLandBuildCoin(new BigInt("99999999#9"), true);
        // Follow panels are numbered from 0 for building 1, so i from 1 to last - 1 opens
        // buildings 2 through last; Unlock(run, 5) taps four buttons.
        for (int i = 1; i < last; i++) run.Do("tap UI Root/UiFollowPanel/" + i + "/DragRoot/UnLock/Bt_Yes");
    }

    /// <summary>
    /// Looks up a client language string by id, so assertions follow whichever language is loaded.
    /// </summary>
    static string Text(int id) { return ConfigManager.ClinetLanguageConfig[id].describe; }

    // J20
    [Fact]
    public void FirstPlayGuideLeadsThroughCollectUpgradeManagerAndUnlock()
    {
        // With no prefs, the first-play guide runs. Five collects, a short hold on upgrade, then
        // three more collects bring up the manager guide text.
        var run = new GameRun().Do("wait 3", Coin, "wait 2", Coin, "wait 2", Coin, "wait 2", Coin, "wait 2", Coin,
            "hold UI Root/UiFollowPanel/0/DragRoot/Upgrade/MoveAniRoot/BtUpgradeAble 0.1",
            "wait 2", Coin, "wait 2", Coin, "wait 2", Coin);
        Assert.Equal(Text(17), run.Label(Guide + "Root2/Bg/Label"));
        // Buying the manager and waiting lets the guide move on to the unlock tip; GuideIndex is
        // still unset at that point.
        run.Do("tap " + Guide + "Root2/PoePle/Bt_Buy", "wait 20");
        Assert.Equal(Text(19), run.Label(Guide + "TipTwo/Label"));
        Assert.False(PlayerPrefs.HasKey("GuideIndex"));
        // Unlocking building 2 ends the guide: GuideIndex is written as 0, the guide panel closes
        // and dragging is allowed again.
        run.Do("tap UI Root/UiFollowPanel/1/DragRoot/UnLock/Bt_Yes");
        Assert.Equal(0, PlayerPrefs.GetInt("GuideIndex"));
        Assert.False(run.Shown("UI Root/UiGuide"));
        Assert.True(GameManager.Self.candrag);
        Assert.Empty(EngineLoop.Errors);
    }

    /// <summary>
    /// Each guide in turn starts from a game where only that guide is unfinished, is stepped to its
    /// end, and must leave its finished value in prefs.
    /// </summary>
    [Fact]
    public void EachGuideStartsWhereTheCodeStartsItAndEndsWithItsKey()
    {
        // The cash guide needs building 5 open before the double-cash button leads to it.
        var run = Played(Except("CashGuide"));
        Unlock(run, 5);
        run.Do("tap " + Top + "Bt_Adv", "tap " + Guide + "Root6/Bt_Ok");
        Assert.Equal(3, PlayerPrefs.GetInt("CashGuide"));

        run = Played(Except("ShopMvGuide"));
        // The shop guide shows Root10 once building 4 is open and ends with buying shop row 0.
        Unlock(run, 4);
        run.Do("tap " + Guide + "Root10/Bt_Ok", "tap " + Buttons + "Bt_Shop", "wait 1", "tap UI Root/UiShop/ScrollView/Grid/0/Bt_Buy");
        Assert.Equal(3, PlayerPrefs.GetInt("ShopMvGuide"));

        run = Played(Except("CoinGuide"));
        // The coin guide starts once building 8 is open.
        Unlock(run, 8);
        run.Do("tap " + Guide + "Root7/Bt_Ok", "tap " + Top + "CoinBg/Coin_jia");
        // The row's buy button is moved and a second is waited. The guide's finger2 must then sit
        // 0.3 to the left of the button rather than on UiGold's Bt_Go.
        var rowBuy = GameObject.FindPath("UI Root/UiGoldInfo/ScrollView/Grid/0/Bt_Buy").transform;
        rowBuy.localPosition = new Vector3(100, 200, 0);
        run.Do("wait 1");
        Assert.Equal(rowBuy.position - new Vector3(0.3f, 0, 0), GameObject.FindPath(Guide + "finger2").transform.position);
        Assert.NotEqual(UiGold.Self.Bt_Go.transform.position, rowBuy.position);
        // Started again here, the guide goes on where it was: its 10 gold bars came once.
        run.Do("pause");
        // After "pause" saved the state, the restarted run resumes the coin guide in the gold info
        // panel.
        run = new GameRun(run.PrefsPath).Do("wait 1", "tap " + Top + "CoinBg/Coin_jia", "wait 1");
        run.Do("tap UI Root/UiGoldInfo/ScrollView/Grid/0/Bt_Buy", "tap UI Root/UiGoldInfo/Bt_Use", "tap " + Guide + "Root7/Bt_Ok");
        Assert.Equal(5, PlayerPrefs.GetInt("CoinGuide"));
        Assert.Equal(0, GameRun.Save.Gold);

        run = Played(Except("UpGradeGuide"));
        Unlock(run, 3);
        // The upgrade guide is given 100 coin so that the first upgrade row can be bought.
        ConfigManager.UpdateCurLandBuildCoin(new BigInt(100), true);
        run.Do("tap " + Buttons + "Bt_UpGrade", "wait 1", "tap UI Root/UiUpgrade/ScrollView/Grid/0/button_yellow", "tap " + Guide + "Root5/Bt_Ok");
        Assert.Equal(5, PlayerPrefs.GetInt("UpGradeGuide"));

        // GuideIndex at 0 with building 9 open leads from the angel button to Root4, which sets
        // GuideIndex to 1.
        run = Played(Except("GuideIndex", "0"));
        Unlock(run, 9);
        run.Do("tap " + Buttons + "Bt_angel", "wait 1", "tap " + Guide + "Root4/Bt_Ok");
        Assert.Equal(1, PlayerPrefs.GetInt("GuideIndex"));

        run = Played(Except("TravelGuide"));
        Unlock(run, 10);
        // The travel guide points at land 2 in the travel list and reaches 4 before Bt_Go is
        // tapped.
        run.Do("tap " + Buttons + "Bt_travel", "wait 1", "tap UI Root/UiTravel/Item1/0", "tap " + Guide + "Root8/Bt_Ok");
        Assert.Equal(4, PlayerPrefs.GetInt("TravelGuide"));
        run.Do("tap UI Root/UiTravel/Bt_Go", "wait 1");
        // On land 2, opening building 6 starts the new-land guide at 1. After a restart,
        // Bt_Newland, Bt_Rule and two Root9 taps finish it at 5 on land 4.
        Unlock(run, 6);
        Assert.Equal(1, PlayerPrefs.GetInt("NewLandGuide"));
        run.Do("pause");
        run = new GameRun(run.PrefsPath).Do("wait 1", "tap " + Top + "Table/Bt_Newland", "tap " + Top + "Table/Bt_Rule", "tap " + Guide + "Root9/Bt_Ok", "tap " + Guide + "Root9/Bt_Ok");
        Assert.Equal(5, PlayerPrefs.GetInt("NewLandGuide"));
        Assert.Equal(4, GameRun.Save.CurLandIndex);
        Assert.False(run.Shown("UI Root/UiGuide"));
        Assert.Empty(EngineLoop.Errors);
    }

    /// <summary>
    /// Bt_Next ends the coin guide at once and writes its finished value 5. The guide does not come
    /// back when the gold panel is opened.
    /// </summary>
    [Fact]
    public void NextSkipsTheGuideShowingAndWritesItsFinishedValue()
    {
        var run = Played(Except("CoinGuide"));
        Unlock(run, 8);
        run.Do("tap " + Guide + "Root7/Bt_Ok", "tap " + Guide + "Anchor/Bt_Next");
        Assert.Equal(5, PlayerPrefs.GetInt("CoinGuide"));
        Assert.False(run.Shown("UI Root/UiGuide"));
        Assert.True(run.Shown(Top + "CoinBg"));
        run.Do("tap " + Top + "CoinBg/Coin_jia", "wait 1");
        Assert.False(run.Shown("UI Root/UiGuide"));
    }

    // J23
    [Fact]
    public void SettingsSwitchSoundMusicAndLanguageRestoreAndExit()
    {
        // Tapping Bt_On for sound and for music stores 1 for each and shows Bt_Off, muting both
        // sources under SoundHelper.
        var run = Played(OtherGuidesDone).Do("tap " + Top + "Set", "wait 1",
            "tap " + Setting + "BtBg0/Bt_On", "tap " + Setting + "BtBg1/Bt_On");
        Assert.Equal(1, PlayerPrefs.GetInt("SoundSwitch"));
        Assert.Equal(1, PlayerPrefs.GetInt("MusicSwitch"));
        Assert.True(run.Shown(Setting + "BtBg0/Bt_Off") && !run.Shown(Setting + "BtBg0/Bt_On"));
        var sound = GameObject.FindPath("SoundHelper").GetComponentsInChildren<AudioSource>();
        Assert.True(sound[0].mute && sound[1].mute);
        // Prefs are saved so that the restart below loads the muted state.
        PlayerPrefs.Save();

        run = new GameRun(run.PrefsPath).Do("wait 1");
        sound = GameObject.FindPath("SoundHelper").GetComponentsInChildren<AudioSource>();
        Assert.True(sound[0].mute && sound[1].mute);
        run.Do("tap " + Top + "Set", "wait 1", "tap " + Setting + "BtBg1/Bt_Off");
        Assert.Equal(0, PlayerPrefs.GetInt("MusicSwitch"));
        // Turning music back on stores 0 and unmutes the first source, so that source follows the
        // music switch.
        Assert.False(sound[0].mute);

        // The popup is fetched before it is opened so its value can be compared after the panel
        // reopens.
        var list = GameObject.FindPath(Setting + "PopupList").GetComponent<UIPopupList>();
        run.Do("tap " + Setting + "PopupList");
        // Picking a language first shows a confirm dialog whose text formats Text(181) with
        // Text(180); Bt_Close accepts it.
        Assert.Equal(string.Format(Text(181), Text(180)), run.Label(Dialog + "Lb_Tip"));
        run.Do("tap " + Dialog + "Bt_Close");
        // Accepting stores language key 2, switches the path suffix to "_ft" and reloads the
        // strings, so Text(84) returns the new text; the settings panel also closes.
        Assert.Equal(2, PlayerPrefs.GetInt("languagekey"));
        Assert.Equal("_ft", ConfigManager.languagepath);
        Assert.Equal("設定", Text(84));
        Assert.False(run.Shown("UI Root/UiSetting"));
        run.Do("tap " + Top + "Set", "wait 1");
        Assert.Equal("設定", run.Label(Setting + "LbHead"));
        Assert.Equal(Text(180), list.value);
        // The same two taps switch the language back to "_en".
        run.Do("tap " + Setting + "PopupList", "tap " + Dialog + "Bt_Close");
        Assert.Equal("_en", ConfigManager.languagepath);
        Assert.Equal("Settings", Text(84));

        // CloudSave.Store(1, 3) puts 3 in slot 1. Reset then loads it as the unlocking price and
        // marks usereset.
        CloudSave.Store(1, 3);
        run.Do("tap " + Top + "Set", "wait 1", "tap " + Setting + "Bt_Reset", "tap " + Dialog + "Bt_Close");
        Assert.Equal(3, GameRun.Land.land.UnlockingPrice);
        Assert.Equal(1, PlayerPrefs.GetInt("usereset"));
        Assert.Equal(Text(47), run.Label("UI Root/UiTip/0/Label"));

        // Bt_Exit sets EngineLoop.HasQuit. A new run on the same prefs still has price 3, so the
        // restored value was saved.
        run.Do("tap " + Top + "Set", "wait 1", "tap " + Setting + "Bt_Exit");
        Assert.True(EngineLoop.HasQuit);
        new GameRun(run.PrefsPath).Do("wait 1");
        Assert.Equal(3, GameRun.Land.land.UnlockingPrice);
        Assert.Empty(EngineLoop.Errors);
    }

    // J21
    [Fact]
    public void UnlockListOpensEachBuildingsLevelBonusesReachedAndNot()
    {
        // Level bonuses in the unlock list: for building 1 after an upgrade hold, and for building
        // 2 with none reached.
        var run = Played(OtherGuidesDone);
        Unlock(run, 2);
        run.Do("hold UI Root/UiFollowPanel/0/DragRoot/Upgrade/MoveAniRoot/BtUpgradeAble 3", "wait 3");
        // The hold raises building 1's level. Build_Effect_1Landid_1 counts the bonuses reached
        // and is expected to be between 1 and 7.
        int reached = PlayerPrefs.GetInt("Build_Effect_1Landid_1");
        Assert.InRange(reached, 1, 7);
        const string Info = "UI Root/UiUnlocksInfo/ScrollView/Grid/";
        run.Do("tap " + Buttons + "Bt_Unlock");
        Assert.Equal(Text(2002), run.Label("UI Root/UiUnlocks/ScrollView/Grid/1/LbName"));
        // Dragging is blocked while the unlock list is open.
        Assert.False(GameManager.Self.candrag);
        run.Do("tap UI Root/UiUnlocks/ScrollView/Grid/0", "wait 1");
        Assert.Equal("10", run.Label(Info + "0/Sp/Lv1"));
        // Row reached - 1 is the last reached bonus and is green; row reached is the first
        // unreached one and is gray. For example, with 3 reached, row 2 is green and row 3 gray.
        Assert.Equal("shop_button_green_small", GameObject.FindPath(Info + (reached - 1) + "/Sp").GetComponent<UISprite>().spriteName);
        Assert.Equal("unlock_gray_bg", GameObject.FindPath(Info + reached + "/Sp").GetComponent<UISprite>().spriteName);
        // Building 1 lists eight bonus rows, 0 to 7.
        Assert.True(run.Shown(Info + "7") && !run.Shown(Info + "8"));
        run.Do("tap " + Info + "3/Sp");
        // Row 3 shows bonus id 4 of building 1, so for building 1 each row index is one below its
        // bonus id.
        Assert.Equal(ConfigManager.LvUpEffectClinetConfig[1][4].info, run.Label("UI Root/UiUnlocksInfo/Yellow_bg/Text"));
        run.Do("tap UI Root/UiUnlocksInfo/Bt_Close", "wait 1", "tap UI Root/UiUnlocks/ScrollView/Grid/1", "wait 1");
        Assert.Equal("unlock_gray_bg", GameObject.FindPath(Info + "0/Sp").GetComponent<UISprite>().spriteName);
        // Building 2's first row is gray and shows the unlock level of bonus 201.
        Assert.Equal(ConfigManager.LvUpEffectClinetConfig[2][201].unlockinglv.ToString(), run.Label(Info + "0/Sp/Lv1"));
        Assert.Empty(EngineLoop.Errors);
    }

    // J22
    [Fact]
    public void TurntableButtonShowsOnBuildingFiveAndOpensThePanel()
    {
        // The turntable button shows only after building 5 is open. Its panel blocks dragging
        // while open, and the button is still shown after a restart.
        var run = Played(OtherGuidesDone);
        Unlock(run, 4);
        Assert.False(run.Shown(Top + "Bt_table"));
        Unlock(run, 5);
        Assert.True(run.Shown(Top + "Bt_table"));
        run.Do("wait 1");
        // After a second the button sits at x 440, compared to one decimal place.
        Assert.Equal(440f, GameObject.FindPath(Top + "Bt_table").transform.localPosition.x, 1);
        run.Do("tap " + Top + "Bt_table");
        Assert.True(run.Shown("UI Root/UiTurntable"));
        Assert.False(GameManager.Self.candrag);
        run.Do("tap UI Root/UiTurntable/Bt_Close");
        Assert.False(run.Shown("UI Root/UiTurntable"));
        Assert.True(GameManager.Self.candrag);
        PlayerPrefs.Save();
        run = new GameRun(run.PrefsPath).Do("wait 1");
        Assert.True(run.Shown(Top + "Bt_table"));
    }

    // J25
    [Fact]
    public void DragMovesTheLandViewCoastsAndSpringsBackIntoRange()
    {
        // Dragging moves the four land views together; they keep moving after release and settle
        // between 0 and 9.
        var run = Played(OtherGuidesDone);
        var views = new[] { "DragPosOne", "DragPosTwo", "DragPosThree", "DragPosFour" }.Select(n => GameObject.FindPath(n).transform).ToArray();
        run.Do("drag -600");
        // A drag of -600 moves the views up, and during the next second they keep rising past the
        // release point.
        float released = views[0].position.y;
        Assert.True(released > 0);
        run.Do("wait 1");
        Assert.True(views[0].position.y > released);
        // All four views share the same height to four decimal places.
        Assert.All(views, v => Assert.Equal(views[0].position.y, v.position.y, 4));
        run.Do("drag -3000", "wait 3");
        // After the waits, a large drag up stops at 9 and a large drag down stops at 0.
        Assert.Equal(9f, views[0].position.y);
        run.Do("drag 5000", "wait 3");
        Assert.Equal(0f, views[0].position.y);
        // With the settings panel open, the drag does nothing.
        run.Do("tap " + Top + "Set", "drag -600", "wait 1");
        Assert.Equal(0f, views[0].position.y);
    }

    // J28
    [Fact]
    public void SceneHelpersTurnRotateFlickerAndSpawnFollowText()
    {
        // new GameRun() sets up the engine; the components below are created directly and driven
        // by EngineLoop.RunFrame.
        new GameRun();
        var target = new GameObject("Target").transform;
        // The target sits on the x axis, so the looker is expected to turn to 90 degrees of yaw.
        target.position = new Vector3(10, 0, 0);
        var looker = new GameObject("Looker").AddComponent<LookAtTarget>();
        looker.target = target;
        var spinner = new GameObject("Spinner").AddComponent<Rotate>();
        spinner.axis = new Vector3(0, 0, 1);
        // After the 50 frames, the spinner with rate 45 around z is expected at 45 degrees.
        spinner.rate = 45;
        var light = new GameObject("Lamp");
        light.AddComponent<Light>();
        light.AddComponent<LightFlicker>();
        var intensities = new System.Collections.Generic.List<float>();
        // Light intensity is sampled every frame. All samples must lie between 1.5 and 1.85, and
        // more than ten must differ, so the light does not hold one value.
        for (int i = 0; i < 50; i++)
        {
            EngineLoop.RunFrame();
            intensities.Add(light.GetComponent<Light>().intensity);
        }
        Assert.Equal(90f, looker.transform.eulerAngles.y, 1);
        Assert.Equal(45f, spinner.transform.eulerAngles.z, 1);
        Assert.All(intensities, v => Assert.InRange(v, 1.5f, 1.85f));
        Assert.True(intensities.Distinct().Count() > 10);

        var chat = new GameObject("Chat").AddComponent<ChatManager>();
        var hud = new GameObject("HUD").AddComponent<HUDRoot>();
        var prefab = new GameObject("FollowText");
        // The prefab holds a HUDText child, which the spawned copy is expected to carry.
        new GameObject("Text").AddComponent<HUDText>().transform.parent = prefab.transform;
        var speaker = new GameObject("Speaker").AddComponent<ChatParticipant>();
        speaker.prefab = prefab;
        // After one frame the speaker has a follow text under the HUD root that targets the
        // speaker. Its hudText points at that text, and the chat lists the speaker.
        EngineLoop.RunFrame();
        var spawned = hud.transform.GetChild(0);
        Assert.Same(speaker.transform, spawned.GetComponent<UIFollowTarget>().target);
        Assert.Same(spawned.GetComponentInChildren<HUDText>(), speaker.hudText);
        Assert.Equal(new[] { speaker }, chat.participants);
        var pointer = new GameObject("Pointer").AddComponent<ChatParticipant>();
        pointer.prefab = prefab;
        // With lookAt set, the spawned follow text targets that transform instead of the
        // participant.
        pointer.lookAt = new GameObject("Head").transform;
        EngineLoop.RunFrame();
        Assert.Same(pointer.lookAt, hud.transform.GetChild(1).GetComponent<UIFollowTarget>().target);

        // With no HUD root, the new participant destroys itself, which the bool cast shows as
        // false. It is not added, so the chat still lists two.
        HUDRoot.go = null;
        var lone = new GameObject("Lone").AddComponent<ChatParticipant>();
        EngineLoop.RunFrame();
        Assert.False((bool)lone);
        Assert.Equal(2, chat.participants.Count);
        Assert.Empty(EngineLoop.Errors);
    }

    // J29
    [Fact]
    public void SharedPanelsShowAndHideAsTheirCallersExpect()
    {
        // Shared panels: the confirm dialog, stacked tips, the wait label, and the money, coin and
        // level-up animations, each checked for showing and hiding.
        var run = Played(OtherGuidesDone);
        CloudSave.Store(1, 3);
        string reset = "tap " + Setting + "Bt_Reset";
        run.Do("tap " + Top + "Set", "wait 1", reset);
        Assert.Equal(Text(43), run.Label(Dialog + "Lb_Tip"));
        Assert.Equal(Text(45), run.Label(Dialog + "Bt_Ok/Label"));
        // Bt_Hide closes the dialog with no effect. Bt_Ok closes it without resetting, as usereset
        // stays unset. Bt_Close performs the reset.
        run.Do("tap " + Dialog + "Bt_Hide", "wait 1");
        Assert.False(run.Shown("UI Root/UiAdvancedTip"));
        run.Do("tap " + Top + "Set", "wait 1", reset, "tap " + Dialog + "Bt_Ok");
        Assert.False(run.Shown("UI Root/UiAdvancedTip"));
        Assert.False(PlayerPrefs.HasKey("usereset"));
        run.Do("tap " + Top + "Set", "wait 1", reset, "tap " + Dialog + "Bt_Close");
        Assert.Equal(1, PlayerPrefs.GetInt("usereset"));
        // A reset after one has been used shows two tips at once, Text(47) and Text(46), and both
        // are gone after three seconds.
        run.Do("tap " + Top + "Set", "wait 1", reset);
        Assert.Equal(Text(47), run.Label("UI Root/UiTip/0/Label"));
        Assert.Equal(Text(46), run.Label("UI Root/UiTip/1/Label"));
        run.Do("wait 3");
        Assert.False(run.Shown("UI Root/UiTip/0") || run.Shown("UI Root/UiTip/1"));

        // Building 6 is opened so that the speed boost button is offered.
        Unlock(run, 6);
        run.Do("tap " + Setting + "Bt_Close", "wait 1", "tap " + Top + "Bt_Advspeed", "wait 1", "tap UI Root/UiSpeedup/Root0/Button_green");
        // The wait panel's label holds Text(191), yet the panel is hidden by the time the tap
        // returns.
        Assert.Equal(Text(191), run.Label("UI Root/UiWait/WaitLb"));
        Assert.False(run.Shown("UI Root/UiWait"));

        run.Do("tap " + Buttons + "Bt_Shop", "wait 1", "tap UI Root/UiShop/ScrollView/Grid/0/Bt_Buy");
        // The money animation is up right after the free row is bought and gone 2.1 seconds later.
        Assert.True(run.Shown("UI Root/UiBuildMoneyAni"));
        run.Do("wait 2.1");
        Assert.False(run.Shown("UI Root/UiBuildMoneyAni"));

        // 5000 diamonds pay for the diamond rows. The coin particle animation plays and has
        // finished after three seconds.
        ConfigManager.UpdateDiamond(5000, true);
        run.Do("tap UI Root/UiShop/ScrollView/Grid/0#1/Bt_Buy");
        Assert.True(UiCoinParAni.Self.isplaying);
        Assert.True(run.Shown("UI Root/UiCoinParAni/0"));
        run.Do("wait 3");
        Assert.False(UiCoinParAni.Self.isplaying);
        Assert.False(run.Shown("UI Root/UiCoinParAni/0"));

        // Row 4 opens the level-up animation with its next button hidden during the first seconds.
        run.Do("tap UI Root/UiShop/ScrollView/Grid/0#4/Bt_Buy", "wait 1");
        Assert.True(run.Shown("UI Root/UiUpAni"));
        Assert.False(run.Shown("UI Root/UiUpAni/Bt_Next"));
        run.Do("wait 2");
        Assert.Equal("2.00", run.Label("UI Root/UiUpAni/Bg_Border/Lb1"));
        // Lb2 expects (UnlockingPrice - 1) * 100 in unit text, so a price of 4 shows the text for
        // 300.
        Assert.Equal(new BigInt((GameRun.Land.land.UnlockingPrice - 1) * 100).GetUnitText(), run.Label("UI Root/UiUpAni/Bg_Border/Lb2"));
        run.Do("tap UI Root/UiUpAni/Bt_Next");
        Assert.False(run.Shown("UI Root/UiUpAni"));
        Assert.Empty(EngineLoop.Errors);
    }
}
