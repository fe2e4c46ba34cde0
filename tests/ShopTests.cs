/*
 * Tests the shop rows, the cash and speed boosts, buying and spending gold, the flying bonus, the
 * time-bag offer, billing and the native services, each on a restarted save from Prepared.
 * Prepared writes every guide's finished step and the advert flag, releases buildings, switches
 * building 1's manager on and sets diamonds. It then uses "pause" and PlayerPrefs.Save so that the
 * second GameRun loads them. Assertions compare top-bar labels, panel visibility, the land's buff
 * list and the request lists kept by Billing and Connect. Tests that flip Connect.VideoWatched or
 * Billing's answer restore them in finally.
 */
using System;
using NativeConnect;
using UnityEngine;
using Xunit;

/// <summary>J9-J11, J14, J18, J19, J27: shop, boosts, gold, flying bonus, time bag, services.</summary>
public class ShopTests
{
    /// <summary>
    /// Top-bar label paths for coin, diamonds and per-second income. Row is the first shop row;
    /// further rows are reached with suffixes such as "#4".
    /// </summary>
    const string Top = "UI Root/UiRolePanel/TopAnc/NeedMoveRoot/";
    const string Coin = Top + "MoneyBg/Label", Diamonds = Top + "DiamBg/Label", PerSecond = Top + "Moneys/Labels";
    const string Row = "UI Root/UiShop/ScrollView/Grid/0";
    const string Notice = "UI Root/UiAdvancedTip/Lb_Tip";

    /// <summary>
    /// A save with buildings 1..buildings (building 1 managed: 0.50/s) and the diamonds, every guide
    /// finished, the free shop row offered; the game restarted on it.
    /// </summary>
    static GameRun Prepared(int buildings, int diamonds)
    {
        var first = new GameRun(null, p =>
        {
            // Each "Name:step" entry is split on ':' into a prefs key and its finished step.
            foreach (var guide in new[] { "GuideIndex:1", "CashGuide:3", "UpGradeGuide:5", "CoinGuide:5", "NewLandGuide:5", "ShopMvGuide:3", "TravelGuide:4" })
                PlayerPrefs.SetInt(guide.Split(':')[0], int.Parse(guide.Split(':')[1]));
            // canshowadvmv is stored as the string "true", not as an int.
            PlayerPrefs.SetString("canshowadvmv", "true");
        });
        for (int b = 2; b <= buildings; b++) ConfigManager.ReleaseBuild(b);
        // Building 1's manager is switched on, which gives the 0.50/s income the tests start from.
        ConfigManager.UpdateBuildAuto(1, true, 0);
        ConfigManager.UpdateDiamond(diamonds, true);
        // "pause" writes the save, as ShopRowsPayFreeAndForDiamonds shows by reading LocalConfig
        // after it; PlayerPrefs.Save then keeps it for the restart.
        first.Do("pause");
        PlayerPrefs.Save();
        return new GameRun(first.PrefsPath).Do("wait 1");
    }

    /// <summary>
    /// Each shop row pays. The free row adds 900 coins to the 1 held, giving 901.00, and then
    /// disappears.
    /// </summary>
    [Fact]
    public void ShopRowsPayFreeAndForDiamonds()
    {
        var run = Prepared(3, 1000).Do("tap UI Root/UiRolePanel/ButtonAnc/Bt_Shop", "wait 1");
        Assert.Equal("Free Coins", run.Label(Row + "/LbHead"));
        Assert.Equal("Get 900.00 coins for free!", run.Label(Row + "/LbTip"));
        Assert.Equal("800", run.Label(Row + "#5/Bt_Buy/Label"));
        Assert.False(GameManager.Self.candrag);

        run.Do("tap " + Row + "/Bt_Buy");
        Assert.Equal("901.00", run.Label(Coin));
        Assert.False(run.Shown(Row));
        run.Do("tap " + Row + "#1/Bt_Buy");
        // Row 1 brings coin to 2.70K. Row 4 raises the unlock price to 2 and doubles income from
        // 0.50/s to 1.00/s. Row 6 sets Angelmod to 3.
        Assert.Equal("2.70K", run.Label(Coin));
        run.Do("tap " + Row + "#4/Bt_Buy");
        Assert.Equal(2, GameRun.Land.land.UnlockingPrice);
        Assert.Equal("1.00/s", run.Label(PerSecond));
        Assert.Equal("1", run.Label("UI Root/UiShop/Tip3"));
        run.Do("tap " + Row + "#6/Bt_Buy");
        Assert.Equal(3, GameRun.Land.land.Angelmod);
        // The diamond rows together take 720 of the 1000 diamonds, leaving 280, and the save
        // written on "pause" holds 280 too.
        Assert.Equal("280", run.Label(Diamonds));

        run.Do("pause");
        Assert.Contains("\"Diamond\":280", PlayerPrefs.GetString("LocalConfig"));
        Assert.Empty(EngineLoop.Errors);
    }

    /// <summary>
    /// Cash boost: a video starts it, a second video and a diamond buy extend and raise it, and it
    /// ends when its run time is used up.
    /// </summary>
    [Fact]
    public void CashBoostStartsExtendsRaisesAndEnds()
    {
        var run = Prepared(5, 1000).Do("tap " + Top + "Bt_Adv", "tap UI Root/UiDoubleCash/Root0/Button_green", "wait 1");
        // Four hours less the one second waited. Income and building 1's earnings both double,
        // from 0.50/s to 1.00/s and from 1.00 to 2.00.
        Assert.Equal("3:59:59", run.Label("UI Root/UiDoubleCash/Root1/LbTime"));
        Assert.Equal("1.00/s", run.Label(PerSecond));
        Assert.Equal("2.00", run.Label("UI Root/UiFollowPanel/0/DragRoot/Upgrade/MoveAniRoot/EarnLb"));

        run.Do("tap UI Root/UiDoubleCash/Root1/Button_green", "tap UI Root/UiDoubleCash/Root1/Button_buy", "wait 1");
        // Four more hours are added and 3 seconds have passed in all, giving 7:59:57. The buy
        // costs 100 of the 1000 diamonds.
        Assert.Equal("7:59:57", run.Label("UI Root/UiDoubleCash/Root1/LbTime"));
        Assert.Equal("7:59:57", run.Label(Top + "Bt_Adv/Icon2/Label"));
        Assert.Equal("Current boost: x3", run.Label("UI Root/UiDoubleCash/Root1/Label3"));
        Assert.Equal("900", run.Label(Diamonds));
        // At x3, income is 1.50/s, three times the 0.50/s base.
        Assert.Equal("1.50/s", run.Label(PerSecond));

        // The first buff's run time is moved to 100 short of its total. The test expects the
        // two-second wait to end the boost, empty the buff list and restore base income and
        // earnings.
        GameRun.Land.land.Buflist[0].HaveRunTime = GameRun.Land.land.Buflist[0].TotalTime - 100;
        run.Do("wait 2");
        Assert.Empty(GameRun.Land.land.Buflist);
        Assert.True(run.Shown("UI Root/UiDoubleCash/Root0"));
        Assert.Equal("0.50/s", run.Label(PerSecond));
        Assert.Equal("1.00", run.Label("UI Root/UiFollowPanel/0/DragRoot/Upgrade/MoveAniRoot/EarnLb"));
        Assert.Empty(EngineLoop.Errors);
    }

    /// <summary>
    /// Speed boost: the same start and extend path. After it ends, the offer panel and base income
    /// return.
    /// </summary>
    [Fact]
    public void SpeedBoostStartsExtendsAndEnds()
    {
        var run = Prepared(6, 1000).Do("tap " + Top + "Bt_Advspeed", "tap UI Root/UiSpeedup/Root0/Button_green", "wait 1");
        Assert.Equal("3:59:59", run.Label("UI Root/UiSpeedup/Root1/LbTime"));
        Assert.Equal("1.00/s", run.Label(PerSecond));

        run.Do("tap UI Root/UiSpeedup/Root1/Button_buy", "tap UI Root/UiSpeedup/Root1/Button_green", "wait 1");
        // Video and buy give 12 hours in total less the 3 seconds waited, and the buy costs 100
        // diamonds.
        Assert.Equal("11:59:57", run.Label(Top + "Bt_Advspeed/Icon2/Label"));
        Assert.Equal("900", run.Label(Diamonds));

        GameRun.Land.land.Buflist[0].HaveRunTime = GameRun.Land.land.Buflist[0].TotalTime - 100;
        run.Do("wait 2");
        Assert.True(run.Shown("UI Root/UiSpeedup/Root0"));
        Assert.Equal("0.50/s", run.Label(PerSecond));
        Assert.True(run.Shown(Top + "Bt_Advspeed/Icon1"));
        Assert.Empty(EngineLoop.Errors);
    }

    /// <summary>
    /// Gold bought with diamonds, then spent to boost building 1.
    /// </summary>
    [Fact]
    public void GoldBoughtWithDiamondsBoostsABuilding()
    {
        var run = Prepared(3, 1000).Do("tap " + Top + "CoinBg/Coin_jia", "tap UI Root/UiGoldInfo/Bt_Use",
            "tap UI Root/UiGold/Bg/Icon_goldboosts/Bt_Add", "tap UI Root/UiGold/Bg/Icon_goldboosts/Bt_NubUp");
        // Add and NubUp choose the amount, priced at 220 diamonds. Buying leaves 11 gold and 780
        // of the 1000 diamonds.
        Assert.Equal("220", run.Label("UI Root/UiGold/Bg/Gold_frame_left/Label"));
        run.Do("tap UI Root/UiGold/Bg/Gold_frame_left/Button_yellow", "wait 1");
        Assert.Equal("11", run.Label(Top + "CoinBg/Label"));
        Assert.Equal("780", run.Label(Diamonds));
        Assert.False(GameManager.Self.candrag);

        run.Do("tap UI Root/UiGold/Bg/Godl_icon/Bt_Go", "wait 1", "tap " + "UI Root/UiGoldInfo/ScrollView/Grid/0/Bt_Buy");
        // Boosting building 1 spends 10 gold, leaving 1, and sets GoldMod to 77. Earnings go from
        // 1.00 to 7.70 and income from 0.50/s to 3.85/s, each times 7.7.
        Assert.Equal(77, ConfigManager.GetCurUseBuildConfig(1).GoldMod);
        Assert.Equal("1", run.Label("UI Root/UiGoldInfo/LbHaveMoney"));
        Assert.Equal("Boosted", run.Label("UI Root/UiGoldInfo/ScrollView/Grid/0/LbTip"));
        Assert.Equal("7.70", run.Label("UI Root/UiFollowPanel/0/DragRoot/Upgrade/MoveAniRoot/EarnLb"));
        Assert.Equal("3.85/s", run.Label(PerSecond));
        // Dragging stays off until the gold info panel is closed.
        Assert.False(GameManager.Self.candrag);
        run.Do("tap UI Root/UiGoldInfo/Bt_Close", "wait 1");
        Assert.True(GameManager.Self.candrag);
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void FlyingBonusAppearsOnTheTickAndPays()
    {
        // The flying bonus shows after 121 seconds.
        var run = Prepared(3, 0).Do("wait 121");
        Assert.True(run.Shown("UI Root/UiRolePanel/AniRoot/AniSp"));
        BigInt coins = ConfigManager.GetCurLandBuildCoin();
        string doubled = null;
        run.Do("tap UI Root/UiRolePanel/AniRoot/AniSp");
        // One tap in six pays at once; otherwise UiFlyChoose offers the amount doubled by an ad.
        if (run.Shown("UI Root/UiFlyChoose"))
        {
            doubled = run.Label("UI Root/UiFlyChoose/Info0/Bt_Get/Label");
            run.Do("tap UI Root/UiFlyChoose/Info0/Bt_Get", "tap UI Root/UiFlyChoose/Info0/Bt_Get");
        }
        // The game started with no diamonds, so any diamonds mean the bonus paid diamonds.
        // Otherwise the pay is the coin gained since the tap, in unit text.
        string paid = GameRun.Save.Diamond > 0 ? GameRun.Save.Diamond.ToString() : (ConfigManager.GetCurLandBuildCoin() - coins).GetUnitText();
        // A doubled offer must equal what was paid; an instant pay must appear in the tip.
        if (doubled != null) Assert.Equal(doubled, paid);
        else Assert.Contains(paid, run.Label("UI Root/UiTip/0/Label"));
        run.Do("wait 2");
        Assert.False(run.Shown("UI Root/UiRolePanel/AniRoot/AniSp"));
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void TimeBagIntroLeadsToItsOfferWhichBillingLeavesUnpaid()
    {
        // With enough coin given, a short hold on building 8's upgrade opens the time-bag intro.
        var run = Prepared(8, 0);
        ConfigManager.UpdateCurLandBuildCoin(new BigInt("1#20"), true);
        run.Do("hold UI Root/UiFollowPanel/7/DragRoot/Upgrade/MoveAniRoot/BtUpgradeAble 0.1", "wait 1");
        Assert.Equal("Boss, I have a special offer just for you!", run.Label("UI Root/UiTimeBagPeoPle/PeoPle/Bg/Label"));
        run.Do("tap UI Root/UiTimeBagPeoPle/Bg_Black", "wait 1");
        Assert.False(run.Shown("UI Root/UiTimeBagPeoPle"));
        Assert.False(GameManager.Self.candrag);

        // The buy sends the time-bag product to Billing. With no paid answer the purchase fails,
        // no diamonds come and the offer stays open.
        run.Do("tap UI Root/UiTimeBag/Bt_Buy");
        Assert.Equal(new[] { "pack.timebag.1" }, Billing.Requests);
        Assert.Equal("Purchase failed. Please try again later.", run.Label(Notice));
        Assert.Equal("0", run.Label(Diamonds));
        Assert.True(run.Shown("UI Root/UiTimeBag"));
        Assert.Empty(EngineLoop.Errors);
    }

    /// <summary>
    /// Native services receive their calls: the two boosts' adverts, an event for Bt_Advspeed, the
    /// cloud save of the unlock price and the Android bridge.
    /// </summary>
    [Fact]
    public void ServicesReachTheirStandIns()
    {
        var run = Prepared(6, 1000).Do("tap " + Top + "Bt_Adv", "tap UI Root/UiDoubleCash/Root0/Button_green",
            "tap UI Root/UiDoubleCash/Bt_Close", "wait 1", "tap " + Top + "Bt_Advspeed", "tap UI Root/UiSpeedup/Root0/Button_green");
        // Cash boost is buff 1 and speed boost is buff 2, and each video start records an
        // interstitial with 9.
        Assert.Equal(new[] { 1, 2 }, GameRun.Land.land.Buflist.ConvertAll(b => b.BufIndex));
        Assert.Equal(new[] { 9, 9 }, Connect.Interstitials);
        Assert.Contains(Connect.Events, e => e[0] == "UiRolePanel" && e[1] == "Bt_Advspeed");

        run.Do("tap UI Root/UiSpeedup/Bt_Close", "wait 1", "tap UI Root/UiRolePanel/ButtonAnc/Bt_Shop", "wait 1", "tap " + Row + "#4/Bt_Buy");
        // Row 4 sets the unlock price to 2, and both save readers return that 2 for slot 1.
        Assert.Equal(2, CloudSave.Load(1, 1));
        Assert.Equal(2, HwSaveRestoreData.restoreData(1));
        // The Android call is refused with NotSupportedException.
        Assert.Throws<NotSupportedException>(() => UnityCallAndroid.CallStaticFunction("com.unity3d.player.UnityPlayer", "exit"));
        Assert.Empty(EngineLoop.Errors);
    }

    /// <summary>
    /// Real-money purchases grant diamonds only after Billing.AnswerPaid(true).
    /// </summary>
    [Fact]
    public void BillingGrantsOnlyWhenATestMadeItPaid()
    {
        // The real-money rows (type 5), which the shop as opened no longer lists.
        var run = Prepared(3, 0).Do("tap UI Root/UiRolePanel/ButtonAnc/Bt_Shop", "wait 1");
        // SetItem(5) fills the shop with those rows. An unpaid request fails and gives nothing.
        UiShop.Self.SetItem(5);
        run.Do("tap " + Row + "/Bt_Buy");
        Assert.Equal("Purchase failed. Please try again later.", run.Label(Notice));
        Assert.Equal("0", run.Label(Diamonds));

        // Opening and closing the shop after that brings up the discount offer, which blocks
        // dragging.
        run.Do("tap UI Root/UiShop/Bt_Close", "wait 1", "tap UI Root/UiRolePanel/ButtonAnc/Bt_Shop", "tap UI Root/UiShop/Bt_Close", "wait 1");
        Assert.True(run.Shown("UI Root/UiShopZheKouPrize"));
        Assert.False(GameManager.Self.candrag);
        run.Do("tap UI Root/UiShopZheKouPrize/Bt_Buy");
        // Both product ids are recorded, and neither has paid.
        Assert.Equal(new[] { "pack.diamond.100", "pack.discount" }, Billing.Requests);
        Assert.Equal(0, GameRun.Save.Diamond);

        Billing.AnswerPaid(true);
        // AnswerPaid is reset in finally so that later tests see failed purchases again. The paid
        // offer gives 760 diamonds, closes and allows dragging.
        try { run.Do("tap UI Root/UiShopZheKouPrize/Bt_Buy", "wait 1"); }
        finally { Billing.AnswerPaid(false); }
        Assert.Equal("760", run.Label(Diamonds));
        Assert.False(run.Shown("UI Root/UiShopZheKouPrize"));
        Assert.True(GameManager.Self.candrag);
    }

    /// <summary>
    /// No reward without a watched video, and no extension without enough diamonds.
    /// </summary>
    [Fact]
    public void UnwatchedAdOrTooFewDiamondsGrantNothing()
    {
        var run = Prepared(6, 150).Do("tap " + Top + "Bt_Adv");
        Connect.VideoWatched = false;
        try { run.Do("tap UI Root/UiDoubleCash/Root0/Button_green"); }
        finally { Connect.VideoWatched = true; }
        // The unwatched video leaves the buff list empty and shows the notice.
        Assert.Empty(GameRun.Land.land.Buflist);
        Assert.Equal("The video did not finish, so no reward was given.", run.Label(Notice));

        run.Do("tap UI Root/UiDoubleCash/Root0/Button_green", "tap UI Root/UiDoubleCash/Root1/Button_buy",
            "tap UI Root/UiDoubleCash/Root1/Button_buy");
        Assert.Equal("Not enough diamonds.", run.Label("UI Root/UiTip/0/Label"));
        Assert.Equal(3, GameRun.Land.land.Buflist[0].BufUpClinet);
        Assert.Equal("50", run.Label(Diamonds));
        run.Do("tap UI Root/UiDoubleCash/Bt_Close", "wait 1", "tap UI Root/UiRolePanel/ButtonAnc/Bt_Shop", "wait 1", "tap " + Row + "#4/Bt_Buy");
        // Shop row 4 is expected to leave the 50 diamonds unchanged.
        Assert.Equal("50", run.Label(Diamonds));
    }
}
