/*
 * Drives whole game runs through GameRun commands (waits, taps, holds, pause, resume) and checks
 * the economy in both the save and the UI labels: building cycles and stored coin, unlocks and
 * level upgrades, managers, the upgrades panel's coin and angel tabs, offline pay, the cash claim
 * and refused purchases. Coin is compared in hundredths, with a "mantissa#unit" string read as
 * mantissa × 10^unit and Paid taking the change in the land's BuildCoin across a list of commands.
 * Coin is set by writing BuildCoin and calling UpdateCoin so that the panels show it. Time away is
 * faked by rewriting the saved Leavetime and starting a new run on the same prefs file.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>J3-J8, J12, J13: tick, buildings, managers, upgrades, offline pay, cash claim.</summary>
public class EconomyTests
{
    const string Coin = "UI Root/UiRolePanel/TopAnc/NeedMoveRoot/MoneyBg/Label";
    /// <summary>
    /// Folder 0 under UiFollowPanel is the view of GameRun.Land.list[0] and folder 1 the view of
    /// list[1], as the level and AutoPick asserts below pair them.
    /// </summary>
    const string One = "UI Root/UiFollowPanel/0/DragRoot/Upgrade/";
    const string Two = "UI Root/UiFollowPanel/1/DragRoot/Upgrade/";
    const string Rate = "UI Root/UiRolePanel/TopAnc/NeedMoveRoot/Moneys/Labels";

    static GameRun Started()
    {
        // No prefs path is passed, so each test starts on a new temporary prefs file, with the
        // game's statics reset by the GameRun constructor.
        return new GameRun().Do("wait 1", "tap UI Root/UiGuide/Anchor/Bt_Next");
    }

    /// <summary>Coin as a purchase leaves it, as the coin delegates tell the panels.</summary>
    static void SetCoin(string coin)
    {
        GameRun.Save.LandCoinList[1].Landmoney.BuildCoin = coin;
        GameManager.Self.UpdateCoin();
    }

    static string BuildCoin { get { return GameRun.Save.LandCoinList[1].Landmoney.BuildCoin; } }

    /// <summary>What the commands add to the land's coin, in hundredths.</summary>
    static long Paid(GameRun run, params string[] commands)
    {
        long before = Hundredths(BuildCoin);
        run.Do(commands);
        return Hundredths(BuildCoin) - before;
    }

    static long Hundredths(string coin)
    {
        string[] parts = coin.Split('#');
        // For example, "130100#0" gives 130100 and "2000", which has no '#', gives 2000, shown in
        // the labels as 1301.00 and 20.00.
        return long.Parse(parts[0]) * (long)System.Math.Pow(10, parts.Length > 1 ? int.Parse(parts[1]) : 0);
    }

    /// <summary>Saves, moves the land's Leavetime back by the given seconds, and starts again.</summary>
    static GameRun Returned(GameRun run, int secondsAway)
    {
        run.Do("pause");
        string save = PlayerPrefs.GetString("LocalConfig");
        long left = ConfigManager.GetCurrentTimeUnix() - secondsAway;
        // The pattern replaces every Leavetime in the save, so all lands, not just the current
        // one, look as if they were left secondsAway seconds ago.
        PlayerPrefs.SetString("LocalConfig", Regex.Replace(save, "\"Leavetime\":\"[0-9]+\"", "\"Leavetime\":\"" + left + "\""));
        PlayerPrefs.Save();
        // Reusing the path makes the new run load the edited save after the statics are reset, as
        // a fresh launch would.
        return new GameRun(run.PrefsPath);
    }

    [Fact]
    public void TickRunsCyclesAndBuffTimersIntoThePanels()
    {
        var run = Started().Do("wait 2.2");
        // Building 1 stores 1.00 per 2-second cycle: one cycle has run since the guide tap here,
        // two after 4.2 s in the collecting test, and it earns 0.50/s in the rate asserts.
        Assert.Equal("1.00", run.Label(One + "LbHave"));
        GameRun.Land.land.Buflist.Add(new BufItem(1, 300, 3, 1, 0, 2, 0));
        // The buff's 300 is hundredths, or 3 s: one second in, the timer label reads 00:02, and
        // 2.5 s later the buff has left the list.
        run.Do("wait 1");
        Assert.Equal("00:02", run.Label("UI Root/UiRolePanel/TopAnc/NeedMoveRoot/Bt_Adv/Icon2/Label"));
        run.Do("wait 2.5");
        Assert.Empty(GameRun.Land.land.Buflist);
        Assert.Equal(ConfigManager.ClinetLanguageConfig[23].describe, run.Label("UI Root/UiRolePanel/TopAnc/NeedMoveRoot/Bt_Adv/Icon2/Label"));
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void UnlockingBuildingTwoPaysItsPriceAndShowsItsUpgradeView()
    {
        var run = Started();
        SetCoin("2000");
        run.Do("tap UI Root/UiFollowPanel/1/DragRoot/UnLock/Bt_Yes", "wait 0.5");
        // 2000 less the unlock price leaves 800 hundredths, shown as 8.00, so unlocking building 2
        // cost 12.00.
        Assert.Equal("800#0", BuildCoin);
        Assert.Equal("8.00", run.Label(Coin));
        Assert.Equal(2, GameRun.Land.list[1].BuildId);
        Assert.True(run.Shown(Two + "MoveAniRoot/EarnLb"));
        Assert.Equal("8.00", run.Label(Two + "MoveAniRoot/EarnLb"));
        Assert.False(run.Shown("UI Root/UiFollowPanel/1/DragRoot/UnLock/Bt_Yes"));
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void HoldingUpgradeRaisesLevelWhileCoinLastsAndShowsTheLevelBonus()
    {
        var run = Started();
        SetCoin("5200");
        run.Do("hold " + One + "MoveAniRoot/BtUpgradeAble 3", "wait 0.6");
        Assert.Equal(10, GameRun.Land.list[0].Lv);
        Assert.Equal("10", run.Label(One + "LvLb"));
        Assert.Equal("20.00", run.Label(One + "MoveAniRoot/EarnLb"));
        Assert.Equal("Fruit Stall profit x2", run.Label("UI Root/UiGetBuildLv/Anchor/Item/Tip"));
        Assert.True(run.Shown("UI Root/UiGetBuildLv/Anchor/Item"));
        Assert.True(run.Shown(One + "MoveAniRoot/BtUpgradeUnAble"));
        // The coin label has to match BuildCoin formatted by GetUnitText, which shows that the
        // spending reached the panels as well as the save.
        Assert.Equal(run.Label(Coin), new BigInt(BuildCoin).GetUnitText());
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void CycleEarningsPileUpAndATapCollectsThem()
    {
        var run = Started().Do("wait 4.2");
        Assert.Equal("2.00", run.Label(One + "LbHave"));
        run.Do("tap " + One + "Coin");
        // The land starts with no coin here, so the two stored cycles arrive as exactly 200
        // hundredths.
        Assert.Equal("200#0", BuildCoin);
        Assert.Equal("2.00", run.Label(Coin));
        Assert.False(run.Shown(One + "Coin"));
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void ManagerPanelHiresOneThenAllAndTheBuildingsCollectByThemselves()
    {
        var run = Started();
        SetCoin("2000");
        run.Do("tap UI Root/UiFollowPanel/1/DragRoot/UnLock/Bt_Yes");
        SetCoin("230100");
        // Building 1 is left full (10 cycles stored) before its manager is hired.
        run.Do("wait 21", "tap UI Root/UiRolePanel/ButtonAnc/Bt_Manager", "wait 0.5",
            "tap UI Root/UiManager/ScrollView/Grid/0/button_yellow");
        Assert.True(GameRun.Land.list[0].AutoPick);
        Assert.False(GameRun.Land.list[1].AutoPick);
        // Hiring took 100000 of the 230100 and did not pay out building 1's ten stored cycles,
        // which would have raised the coin above 130100.
        Assert.Equal("130100#0", BuildCoin);
        run.Do("tap UI Root/UiManager/AutoRoot/Bt_Buy");
        Assert.True(GameRun.Land.list[1].AutoPick);
        // Buy-all then hires building 2's manager for the other 120000.
        Assert.Equal("10100#0", BuildCoin);
        run.Do("wait 4.5");
        Assert.False(run.Shown(One + "Coin"));
        Assert.Equal(new BigInt(BuildCoin).GetUnitText(), run.Label(Coin));
        Assert.True(new BigInt(BuildCoin) > new BigInt(10100));
        // 2.50/s is 0.50 from building 1 and 2.00 from building 2: doubling only building 2's
        // share below adds exactly 2.00.
        Assert.Equal("2.50/s", run.Label(Rate));
        // A level bonus halves building 2's cycle: only its own share doubles.
        ConfigManager.UpdateBuildProfit(2, 2, 2);
        GameManager.Self.UpdateEarns(-1);
        Assert.Equal("4.50/s", run.Label(Rate));
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void UpgradesPanelBuysOneAndAllOnCoinAndAngelTabs()
    {
        var run = Started();
        SetCoin("2000");
        run.Do("tap UI Root/UiFollowPanel/1/DragRoot/UnLock/Bt_Yes");
        GameRun.Land.list[0].AutoPick = GameRun.Land.list[1].AutoPick = true;
        SetCoin("1000000");
        run.Do("tap UI Root/UiRolePanel/ButtonAnc/Bt_UpGrade", "wait 0.3");
        // Paid is negative for spending: the first coin upgrade costs 250000 and triples building
        // 1's 1.00 to 3.00.
        Assert.Equal(-250000, Paid(run, "tap UI Root/UiUpgrade/ScrollView/Grid/0/button_yellow"));
        Assert.Equal("3.00", run.Label(One + "MoveAniRoot/EarnLb"));
        Assert.Equal(-750000, Paid(run, "tap UI Root/UiUpgrade/AutoRoot/Bt_Buy"));
        Assert.Equal("24.00", run.Label(Two + "MoveAniRoot/EarnLb"));
        // Buy-all spends the remaining 750000 and also triples building 2's 8.00 to 24.00, so the
        // 2.50/s of both managed buildings becomes 7.50/s.
        Assert.Equal("7.50/s", run.Label(Rate));
        Assert.Equal("-1#1#2", PlayerPrefs.GetString("UpGradeConfigIndex"));

        GameRun.Save.LandCoinList[1].Landmoney.AngelCoin = "30000";
        run.Do("tap UI Root/UiUpgrade/Bt_Angel/1", "wait 0.1", "tap UI Root/UiUpgrade/ScrollView/Grid/0/button_yellow");
        Assert.Equal("6.00", run.Label(One + "MoveAniRoot/EarnLb"));
        run.Do("wait 0.1", "tap UI Root/UiUpgrade/AutoRoot/Bt_Buy");
        Assert.Equal("0", new BigInt(GameRun.Save.LandCoinList[1].Landmoney.AngelCoin).GetUnitText());
        Assert.Equal("10.00", run.Label(One + "MoveAniRoot/EarnLb"));
        // 17.00/s is building 1's 10.00 every 2 s, which is 5.00/s, plus 12.00/s from building 2,
        // twice its 6.00/s before the angel tab.
        Assert.Equal("17.00/s", run.Label(Rate));
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void OfflinePopupPaysOnceOnCloseTwiceAfterAdThriceForDiamonds()
    {
        var run = Started();
        GameRun.Land.list[0].AutoPick = true;
        run = Returned(run, 3 * 3600).Do("wait 1.1");
        // 2:50:00 is 10200 s at building 1's 0.50/s, which makes 5100.00, halved to 2550.00: it is
        // shown as 2.55K and paid as 255000 hundredths.
        Assert.Equal("2.55K", run.Label("UI Root/UiOffline/Bg/Bg_qian/Label2"));
        Assert.Equal("2:50:00", run.Label("UI Root/UiOffline/Bg/Label2"));
        // Close is tapped twice, yet 255000 is paid only once.
        Assert.Equal(255000, Paid(run, "tap UI Root/UiOffline/Bt_Close", "tap UI Root/UiOffline/Bt_Close", "wait 0.3"));
        Assert.False(run.Shown("UI Root/UiOffline"));

        run = Returned(run, 3 * 3600).Do("wait 1.1");
        Assert.Equal(510000, Paid(run, "tap UI Root/UiOffline/Button_green"));
        Assert.False(run.Shown("UI Root/UiOffline"));

        run = Returned(run, 3 * 3600).Do("wait 1.1");
        GameRun.Save.Diamond = 12;
        Assert.Equal(765000, Paid(run, "tap UI Root/UiOffline/Button_Next"));
        // Tripling the pay to 765000 cost 10 of the 12 diamonds set above.
        Assert.Equal(2, GameRun.Save.Diamond);
        Assert.Equal("2", run.Label("UI Root/UiRolePanel/TopAnc/NeedMoveRoot/DiamBg/Label"));
        Assert.Equal(new BigInt(BuildCoin).GetUnitText(), run.Label(Coin));
        Assert.Empty(EngineLoop.Errors);
        // Returned kept one prefs path through all three runs, so one file is removed.
        File.Delete(run.PrefsPath);
    }

    [Fact]
    public void OfflinePayCountsATypeThreeBoostOnlyForTheTimeItHadLeft()
    {
        var run = Started();
        GameRun.Land.list[0].AutoPick = true;
        // x2 for one more hour of the 2:50:00 paid: 3600 s at 1.00/s and 6600 s at 0.50/s, halved.
        GameRun.Land.land.Buflist.Add(new BufItem(1, 4320000, 3, 1, 0, 2, 4320000 - 360000));
        run = Returned(run, 3 * 3600).Do("wait 1.1");
        // 3600 × 1.00 + 6600 × 0.50 = 6900.00, halved to 3450.00 and shown as 3.45K.
        Assert.Equal("3.45K", run.Label("UI Root/UiOffline/Bg/Bg_qian/Label2"));
        // Two x2 boosts with 4 hours left: x4 all the time away, paid once.
        GameRun.Land.land.Buflist.Add(new BufItem(1, 4320000, 3, 1, 0, 2, 2880000));
        GameRun.Land.land.Buflist.Add(new BufItem(1, 4320000, 3, 1, 0, 2, 2880000));
        run = Returned(run, 3 * 3600).Do("wait 1.1");
        // 10200 s at 0.50/s times 4 is 20400.00, halved to 10200.00, or 10.20K; the first boost,
        // whose hour is already used, adds nothing.
        Assert.Equal("10.20K", run.Label("UI Root/UiOffline/Bg/Bg_qian/Label2"));
        File.Delete(run.PrefsPath);
    }

    [Fact]
    public void OfflineReturnAdvancesEachBuffOnceAndKeepsOneCashTimer()
    {
        var run = Started();
        // First in the list, the cash claim's 1.5-hour timer; then a 12-hour speed boost.
        GameRun.Land.land.Buflist.Add(new BufItem(99, 15 * 60 * 600, 5, 1, 1, 0, 0));
        GameRun.Land.land.Buflist.Add(new BufItem(2, 4320000, 4, 2, 0, 2, 0));
        run = Returned(run, 7 * 3600).Do("wait 1.1");
        var speed = GameRun.Land.land.Buflist.Find(b => b.BufIndex == 2);
        // Seven hours is 2520000 hundredths; the 300 of slack covers the 1.1 s waited after the
        // start, and counting the absence twice would give about 5040000.
        Assert.InRange(speed.HaveRunTime, 7 * 360000, 7 * 360000 + 300);
        Assert.DoesNotContain(GameRun.Land.land.Buflist, b => b.BufIndex == 99);
        // An hour in the background: the focus and the pause callbacks both compute the return.
        int before = speed.HaveRunTime;
        run.Do("pause");
        // The run is resumed, not started again, so Leavetime is set on the live land rather than
        // in the saved prefs.
        GameRun.Land.land.Leavetime = (ConfigManager.GetCurrentTimeUnix() - 3600).ToString();
        run.Do("resume", "wait 0.1");
        // One hour is 360000 hundredths; if both callbacks counted it, about 720000 would be
        // added.
        Assert.InRange(speed.HaveRunTime - before, 360000, 360000 + 300);
        File.Delete(run.PrefsPath);
    }

    [Fact]
    public void PerSecondRateCountsLevelBonusesAndAngelsAsTheBuildingEarnsThem()
    {
        var run = Started();
        SetCoin("5200");
        run.Do("hold " + One + "MoveAniRoot/BtUpgradeAble 3");
        GameRun.Land.list[0].AutoPick = true;
        GameManager.Self.UpdateEarns(-1);
        Assert.Equal("20.00", run.Label(One + "MoveAniRoot/EarnLb"));
        // 10.00/s is building 1's 20.00 per 2-second cycle.
        Assert.Equal("10.00/s", run.Label(Rate));
        GameRun.Land.land.AngelcoinNub = "5000";
        GameManager.Self.UpdateEarns(-1);
        Assert.Equal("40.00", run.Label(One + "MoveAniRoot/EarnLb"));
        Assert.Equal("20.00/s", run.Label(Rate));
    }

    [Fact]
    public void CashClaimPaysThreeHoursFreeThenByAdThenForDiamonds()
    {
        var run = Started();
        GameRun.Land.list[0].AutoPick = true;
        run = Returned(run, 7 * 3600).Do("wait 1.1", "tap UI Root/UiOffline/Bt_Close", "wait 0.3", "pause");
        // Started again while the claim waits: its button is still there.
        run = new GameRun(run.PrefsPath).Do("wait 1.1");
        const string Cash = "tap UI Root/UiRolePanel/ButtonAnc/Bt_BuildForCoin";
        run.Do(Cash, "wait 0.4");
        // 5.40K is three hours, 10800 s, at 0.50/s with no halving, unlike the offline popup's
        // pay.
        Assert.Equal("5.40K", run.Label("UI Root/UiCash/BtBg0/Money"));
        Assert.Equal("0", run.Label("UI Root/UiCash/BtBg0/CoinLb"));
        var effects = GameObject.FindPath("SoundHelper").GetComponentsInChildren<AudioSource>()[1];
        // Clearing what the second AudioSource under SoundHelper has played leaves only the Get
        // tap's clips for the panelclose check.
        effects.played.Clear();
        Assert.Equal(540000, Paid(run, "tap UI Root/UiCash/Bt_Get"));
        Assert.Contains(effects.played, c => c.name == "panelclose");
        // CashIndex counts the claims made: 1 now, 2 after the ad claim and 3 after the diamond
        // one.
        Assert.Equal(1, PlayerPrefs.GetInt("CashIndex"));

        run.Do(Cash, "wait 0.4");
        Assert.False(run.Shown("UI Root/UiCash/BtBg0/CoinLb"));
        Assert.Equal(540000, Paid(run, "tap UI Root/UiCash/Bt_Get"));
        Assert.Equal(2, PlayerPrefs.GetInt("CashIndex"));

        GameRun.Save.Diamond = 10;
        run.Do(Cash, "wait 0.4");
        // The third claim costs 10 diamonds, all of the 10 set above.
        Assert.Equal("10", run.Label("UI Root/UiCash/BtBg0/CoinLb"));
        Assert.Equal(540000, Paid(run, "tap UI Root/UiCash/Bt_Get"));
        Assert.Equal(0, GameRun.Save.Diamond);
        Assert.Equal(3, PlayerPrefs.GetInt("CashIndex"));
        Assert.Equal(new BigInt(BuildCoin).GetUnitText(), run.Label(Coin));
        Assert.Empty(EngineLoop.Errors);
        File.Delete(run.PrefsPath);
    }

    [Fact]
    public void PurchasesTheCoinOrDiamondsCannotPayAreRefused()
    {
        var run = Started();
        SetCoin("250000");
        run.Do("tap UI Root/UiRolePanel/ButtonAnc/Bt_UpGrade", "wait 0.5");
        // The panel opens with 250000, the first upgrade's price in the upgrades test, and the
        // coin drops to 100 only afterwards, so the tap meets too little coin.
        SetCoin("100");
        run.Do("tap UI Root/UiUpgrade/ScrollView/Grid/0/button_yellow");
        Assert.Equal(100, Hundredths(BuildCoin));
        Assert.Equal(1, GameRun.Land.list[0].UnlockingPrice);
        Assert.Equal(ConfigManager.ClinetLanguageConfig[8].describe, run.Label("UI Root/UiAdvancedTip/Lb_Tip"));

        GameRun.Land.list[0].AutoPick = true;
        run = Returned(run, 3 * 3600).Do("wait 1.1");
        // No diamonds are set in this run, and Button_Next pays nothing and leaves the popup open.
        Assert.Equal(0, Paid(run, "tap UI Root/UiOffline/Button_Next"));
        Assert.True(run.Shown("UI Root/UiOffline"));
        Assert.Equal(ConfigManager.ClinetLanguageConfig[229].describe, run.Label("UI Root/UiTip/0/Label"));
        File.Delete(run.PrefsPath);
    }
}
