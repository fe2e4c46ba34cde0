using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>J20-J23, J25, J28, J29: guides, level bonuses, turntable, settings, drag, scene helpers, shared panels.</summary>
public class PanelTests
{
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
            foreach (var k in keys) PlayerPrefs.SetInt(k.Split('=')[0], int.Parse(k.Split('=')[1]));
        }).Do("wait 1");
    }

    static readonly string[] OtherGuidesDone = { "GuideIndex=1", "CashGuide=3", "ShopMvGuide=3", "CoinGuide=5", "UpGradeGuide=5", "TravelGuide=4" };

    static string[] Except(string key, string value = null)
    {
        var keys = OtherGuidesDone.Where(k => !k.StartsWith(key + "=")).ToList();
        if (value != null) keys.Add(key + "=" + value);
        return keys.ToArray();
    }

    /// <summary>Gives plenty of coin and unlocks the land's buildings 2..last by their buttons.</summary>
    static void Unlock(GameRun run, int last)
    {
        ConfigManager.UpdateCurLandBuildCoin(new BigInt("99999999#9"), true);
        for (int i = 1; i < last; i++) run.Do("tap UI Root/UiFollowPanel/" + i + "/DragRoot/UnLock/Bt_Yes");
    }

    static string Text(int id) { return ConfigManager.ClinetLanguageConfig[id].describe; }

    // J20
    [Fact]
    public void FirstPlayGuideLeadsThroughCollectUpgradeManagerAndUnlock()
    {
        var run = new GameRun().Do("wait 3", Coin, "wait 2", Coin, "wait 2", Coin, "wait 2", Coin, "wait 2", Coin,
            "hold UI Root/UiFollowPanel/0/DragRoot/Upgrade/MoveAniRoot/BtUpgradeAble 0.1",
            "wait 2", Coin, "wait 2", Coin, "wait 2", Coin);
        Assert.Equal(Text(17), run.Label(Guide + "Root2/Bg/Label"));
        run.Do("tap " + Guide + "Root2/PoePle/Bt_Buy", "wait 20");
        Assert.Equal(Text(19), run.Label(Guide + "TipTwo/Label"));
        Assert.False(PlayerPrefs.HasKey("GuideIndex"));
        run.Do("tap UI Root/UiFollowPanel/1/DragRoot/UnLock/Bt_Yes");
        Assert.Equal(0, PlayerPrefs.GetInt("GuideIndex"));
        Assert.False(run.Shown("UI Root/UiGuide"));
        Assert.True(GameManager.Self.candrag);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void EachGuideStartsWhereTheCodeStartsItAndEndsWithItsKey()
    {
        var run = Played(Except("CashGuide"));
        Unlock(run, 5);
        run.Do("tap " + Top + "Bt_Adv", "tap " + Guide + "Root6/Bt_Ok");
        Assert.Equal(3, PlayerPrefs.GetInt("CashGuide"));

        run = Played(Except("ShopMvGuide"));
        Unlock(run, 4);
        run.Do("tap " + Guide + "Root10/Bt_Ok", "tap " + Buttons + "Bt_Shop", "wait 1", "tap UI Root/UiShop/ScrollView/Grid/0/Bt_Buy");
        Assert.Equal(3, PlayerPrefs.GetInt("ShopMvGuide"));

        run = Played(Except("CoinGuide"));
        Unlock(run, 8);
        run.Do("tap " + Guide + "Root7/Bt_Ok", "tap " + Top + "CoinBg/Coin_jia", "wait 1");
        var finger = GameObject.FindPath(Guide + "finger2").transform.position;
        Assert.Equal(GameObject.FindPath("UI Root/UiGoldInfo/ScrollView/Grid/0/Bt_Buy").transform.position.x - 0.3f, finger.x, 3);
        run.Do("tap UI Root/UiGoldInfo/ScrollView/Grid/0/Bt_Buy", "tap UI Root/UiGoldInfo/Bt_Use", "tap " + Guide + "Root7/Bt_Ok");
        Assert.Equal(5, PlayerPrefs.GetInt("CoinGuide"));

        run = Played(Except("UpGradeGuide"));
        Unlock(run, 3);
        ConfigManager.UpdateCurLandBuildCoin(new BigInt(100), true);
        run.Do("tap " + Buttons + "Bt_UpGrade", "wait 1", "tap UI Root/UiUpgrade/ScrollView/Grid/0/button_yellow", "tap " + Guide + "Root5/Bt_Ok");
        Assert.Equal(5, PlayerPrefs.GetInt("UpGradeGuide"));

        run = Played(Except("GuideIndex", "0"));
        Unlock(run, 9);
        run.Do("tap " + Buttons + "Bt_angel", "wait 1", "tap " + Guide + "Root4/Bt_Ok");
        Assert.Equal(1, PlayerPrefs.GetInt("GuideIndex"));

        run = Played(Except("TravelGuide"));
        Unlock(run, 10);
        run.Do("tap " + Buttons + "Bt_travel", "wait 1", "tap UI Root/UiTravel/Item1/0", "tap " + Guide + "Root8/Bt_Ok");
        Assert.Equal(4, PlayerPrefs.GetInt("TravelGuide"));
        run.Do("tap UI Root/UiTravel/Bt_Go", "wait 1");
        Unlock(run, 6);
        Assert.Equal(1, PlayerPrefs.GetInt("NewLandGuide"));
        run.Do("tap " + Top + "Table/Bt_Newland", "tap " + Top + "Table/Bt_Rule", "tap " + Guide + "Root9/Bt_Ok", "tap " + Guide + "Root9/Bt_Ok");
        Assert.Equal(5, PlayerPrefs.GetInt("NewLandGuide"));
        Assert.Equal(4, GameRun.Save.CurLandIndex);
        Assert.False(run.Shown("UI Root/UiGuide"));
        Assert.Empty(EngineLoop.Errors);
    }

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
}
