/*
 * Drives the game through scripted taps and waits, then checks prestige, travel between lands, the
 * fourth land and its sale, and the land task panels by reading labels, visibility and the shared
 * save state. Most tests build their save with Prepared. Prepared runs one game to write guide
 * flags, owned buildings, levels, angel coin and diamonds, saves config and prefs, then starts a
 * second GameRun on the same prefs path, so the checks run on a loaded save. OnLandFour instead
 * starts fresh with the new-land button enabled and taps it. Assertions read GameRun.Save and
 * GameRun.Land, and several tests also require EngineLoop.Errors to be empty.
 */
using UnityEngine;
using Xunit;

/// <summary>J15 prestige, J16 travel and land 4, J17 land tasks.</summary>
public class LandTests
{
    /// <summary>
    /// Path prefixes for the gold and diamond labels on the top bar. Table ends in a slash so that
    /// button names can be appended to it.
    /// </summary>
    const string Coin = "UI Root/UiRolePanel/TopAnc/NeedMoveRoot/MoneyBg/Label";
    const string Diamonds = "UI Root/UiRolePanel/TopAnc/NeedMoveRoot/DiamBg/Label";
    const string Table = "UI Root/UiRolePanel/TopAnc/NeedMoveRoot/Table/";

    /// <summary>Guides done (the coin guide shows the gold label); land 1 owns buildings 1..last at level lv, as the game saves it, restored at a new start.</summary>
    static GameRun Prepared(int last, int lv, string angel = "0", int diamond = 0)
    {
        // The setup callback writes guide flags before the first run starts, so that run begins
        // past the opening guide and the coin guide.
        var first = new GameRun(null, p => { PlayerPrefs.SetInt("GuideIndex", 1); PlayerPrefs.SetInt("CoinGuide", 5); });
        // Building 1 is not released here; only ids 2 through last are. So Prepared(9, ...) owns
        // nine buildings and Prepared(2, ...) owns two.
        for (int id = 2; id <= last; id++) ConfigManager.ReleaseBuild(id);
        // Every owned building gets the same level, so Prepared(3, 10) gives land 1 three
        // buildings at level 10.
        foreach (var b in GameRun.Land.list) b.Lv = lv;
        GameRun.Save.LandCoinList[1].Landmoney.AngelCoin = angel;
        GameRun.Save.Diamond = diamond;
        // Config and prefs are both written before the restart; without this the second GameRun
        // would not see these buildings, levels, angels or diamonds.
        ConfigManager.SaveGameConfig();
        PlayerPrefs.Save();
        return new GameRun(first.PrefsPath);
    }

    static GameRun OnLandFour()
    {
        // Setting canshownewland makes the new-land button tappable on land 1. Tapping it moves
        // the run to land 4 before any test step.
        return new GameRun(null, p => { PlayerPrefs.SetInt("GuideIndex", 1); PlayerPrefs.SetInt("canshownewland", 1); })
            .Do("wait 1", "tap " + Table + "Bt_Newland", "wait 1");
    }

    /// <summary>
    /// Prestige paid in building coin: nine buildings at level 100 with 60000 saved angel coin,
    /// confirmed from the angel button through the info panel.
    /// </summary>
    [Fact]
    public void PrestigeOnBuildingCoinResetsLandAndGrantsAngelsAndGold()
    {
        var run = Prepared(9, 100, "60000").Do("wait 1", "tap UI Root/UiRolePanel/ButtonAnc/Bt_angel", "wait 1",
            "tap UI Root/UiReincarnation/Bt_Ok", "wait 1");
        // Nub2 and Nub3 are read before a choice is made, as the info panel first shows them.
        Assert.Equal("X13.00", run.Label("UI Root/UiReincarnationInfo/Nub2"));
        Assert.Equal("1", run.Label("UI Root/UiReincarnationInfo/Nub3"));
        run.Do("tap UI Root/UiReincarnationInfo/Bt_BuildCoin", "wait 1", "tap UI Root/UiAdvancedTip/Bt_Ok", "wait 3");
        // Each building is packed as BuildId * 1000 + Lv, so the single expected value 1001 means
        // only building 1 remains, at level 1.
        Assert.Equal(new[] { 1001 }, GameRun.Land.list.ConvertAll(b => b.BuildId * 1000 + b.Lv).ToArray());
        // The saved angel coin moves into the land's AngelcoinNub, the per-land saved value is
        // cleared, and one gold is granted.
        Assert.Equal("60000#0", GameRun.Land.land.AngelcoinNub);
        Assert.Equal("0#0", GameRun.Save.LandCoinList[1].Landmoney.AngelCoin);
        Assert.Equal(1, GameRun.Save.Gold);
        Assert.Equal("1", run.Label("UI Root/UiRolePanel/TopAnc/NeedMoveRoot/CoinBg/Label"));
        // Building coin is back at zero after the reset.
        Assert.Equal("0", run.Label(Coin));
        Assert.Equal("600.00", run.Label("UI Root/UiUpAni/Bg_Border/Lb2"));
        Assert.Equal("13.00", run.Label("UI Root/UiFollowPanel/0/DragRoot/Upgrade/MoveAniRoot/EarnLb"));
        Assert.Empty(EngineLoop.Errors);
    }

    /// <summary>
    /// Every row starts from 150 diamonds. The diamond rows expect 50 left, so that choice costs
    /// 100. The rows that close the dialog expect 72000 angels and one gold instead of 60000 and
    /// none.
    /// </summary>
    [Theory]
    // button, then the dialog's button (Bt_Close plays the video): buildings kept, angels, diamonds, gold
    [InlineData("Bt_BuildCoin", "Bt_Close", 1, "72000#0", 150, 1)]
    [InlineData("Bt_Dim", "Bt_Ok", 9, "60000#0", 50, 0)]
    [InlineData("Bt_Dim", "Bt_Close", 9, "72000#0", 50, 1)]
    public void PrestigeChoicesKeepBuildingsAndPayAsEachSays(string choice, string confirm, int buildings, string angels, int diamonds, int gold)
    {
        // Same path as the first test up to the choice; choice and confirm are spliced into the
        // dialog paths.
        var run = Prepared(9, 100, "60000", 150).Do("wait 1", "tap UI Root/UiRolePanel/ButtonAnc/Bt_angel", "wait 1",
            "tap UI Root/UiReincarnation/Bt_Ok", "wait 1", "tap UI Root/UiReincarnationInfo/" + choice, "wait 1",
            "tap UI Root/UiAdvancedTip/" + confirm, "wait 3");
        Assert.Equal(buildings, GameRun.Land.list.Count);
        Assert.Equal(angels, GameRun.Land.land.AngelcoinNub);
        Assert.Equal(diamonds, GameRun.Save.Diamond);
        Assert.Equal(gold, GameRun.Save.Gold);
        Assert.Equal(diamonds.ToString(), run.Label(Diamonds));
        // Every choice ends with the next button of the level-up animation shown.
        Assert.True(run.Shown("UI Root/UiUpAni/Bt_Next"));
    }

    /// <summary>
    /// With 100 diamonds the diamond choice opens no dialog. With VideoWatched false the video
    /// choice grants nothing.
    /// </summary>
    [Fact]
    public void PrestigeRefusedWithoutEnoughDiamondsOrUnwatchedVideo()
    {
        var run = Prepared(9, 100, "60000", 100).Do("wait 1", "tap UI Root/UiRolePanel/ButtonAnc/Bt_angel", "wait 1",
            "tap UI Root/UiReincarnation/Bt_Ok", "wait 1", "tap UI Root/UiReincarnationInfo/Bt_Dim", "wait 1");
        Assert.False(run.Shown("UI Root/UiAdvancedTip"));
        // VideoWatched is false only around the video tap and is set back before the asserts, so
        // later code sees videos as watched again.
        NativeConnect.Connect.VideoWatched = false;
        run.Do("tap UI Root/UiReincarnationInfo/Bt_BuildCoin", "wait 1", "tap UI Root/UiAdvancedTip/Bt_Close", "wait 1");
        NativeConnect.Connect.VideoWatched = true;
        // Nothing changed: all nine buildings remain, there is no angel coin and the original 100
        // diamonds are kept.
        Assert.Equal(9, GameRun.Land.list.Count);
        Assert.Equal("0#0", GameRun.Land.land.AngelcoinNub);
        Assert.Equal(100, GameRun.Save.Diamond);
    }

    /// <summary>
    /// Travel to land 2 and back: the arrival prize is paid there, and each land keeps its own coin
    /// and view.
    /// </summary>
    [Fact]
    public void TravelToLandTwoPaysItsPrizeAndBack()
    {
        var run = new GameRun(null, p => PlayerPrefs.SetInt("GuideIndex", 1)).Do("wait 1");
        // The coin is written into land 1's saved record after the run starts, so it shows only
        // once the run comes back to land 1.
        GameRun.Save.LandCoinList[1].Landmoney.BuildCoin = "20000000#9";
        run.Do("tap UI Root/UiRolePanel/ButtonAnc/Bt_travel", "tap UI Root/UiTravel/Item1/0", "tap UI Root/UiTravel/Bt_Go", "wait 1");
        Assert.Equal(2, GameRun.Save.CurLandIndex);
        // Land 2's buildings start at id 11, and the manager config path follows the current land.
        Assert.Equal(11, GameRun.Land.list[0].BuildId);
        Assert.True(run.Shown("3D Root/3DBuildRootTwo"));
        Assert.False(run.Shown("3D Root/3DBuildRootOne"));
        Assert.Equal("config/type_2_manager", ConfigManager.ManagerPath);
        Assert.Equal("150.00", run.Label("UI Root/UiFollowPanel/1/DragRoot/UnLock/LockLb"));
        // Land 2 starts with no coin even though land 1 holds a large amount.
        Assert.Equal("0", run.Label(Coin));
        Assert.Equal("5 Diamonds", run.Label("UI Root/UiTravelPrize/DimLb"));
        run.Do("tap UI Root/UiTravelPrize/Bt_Get", "wait 1");
        Assert.Equal(5, GameRun.Save.Diamond);
        Assert.Equal("5", run.Label(Diamonds));

        // Going back selects Item0, which is land 1, through the same travel panel.
        run.Do("tap UI Root/UiRolePanel/ButtonAnc/Bt_travel", "tap UI Root/UiTravel/Item0/0", "tap UI Root/UiTravel/Bt_Go", "wait 1");
        Assert.Equal(1, GameRun.Save.CurLandIndex);
        Assert.True(run.Shown("3D Root/3DBuildRootOne"));
        Assert.False(run.Shown("3D Root/3DBuildRootTwo"));
        // The coin written into land 1 before leaving appears again, and the unlock price label
        // returns to land 1's value.
        Assert.Equal("200.00T", run.Label(Coin));
        Assert.Equal("12.00", run.Label("UI Root/UiFollowPanel/1/DragRoot/UnLock/LockLb"));
        // No prize is offered on land 1, and the diamonds stay at the 5 paid on land 2.
        Assert.False(run.Shown("UI Root/UiTravelPrize"));
        Assert.Equal(5, GameRun.Save.Diamond);
        Assert.Empty(EngineLoop.Errors);
    }

    /// <summary>
    /// Land 4 is opened by the new-land button; its task list is checked, then the return button
    /// goes back to land 1.
    /// </summary>
    [Fact]
    public void NewLandOpensLandFourWithItsTasksAndReturnBringsBack()
    {
        var run = OnLandFour();
        Assert.Equal(4, GameRun.Save.CurLandIndex);
        Assert.Equal(41, GameRun.Land.list[0].BuildId);
        Assert.True(run.Shown("3D Root/3DBuildRootFour"));
        Assert.False(run.Shown("3D Root/3DBuildRootOne"));
        // Bt_Rule opens the land 4 task panel. Row 5 asks for three buildings and none are open
        // yet, so it reads 0/3 and Bt_NotSell shows.
        run.Do("tap " + Table + "Bt_Rule", "wait 1");
        Assert.Equal("Open Balloon Stand", run.Label("UI Root/UiActiveRule/ScrollView/Grid/0/Tip"));
        Assert.Equal("Open Roller Coaster, Concert Stage, Fireworks Show", run.Label("UI Root/UiActiveRule/ScrollView/Grid/5/Tip"));
        Assert.Equal("0/3", run.Label("UI Root/UiActiveRule/ScrollView/Grid/5/Nub"));
        Assert.True(run.Shown("UI Root/UiActiveRule/Bt_NotSell"));
        // Land 1 left an hour ago: its pay for that hour does not run the festival's timer again.
        GameRun.Save.LandList[1].land.Leavetime = (ConfigManager.GetCurrentTimeUnix() - 3600).ToString();
        run.Do("tap UI Root/UiActiveRule/Bt_Close", "wait 1", "tap " + Table + "Bt_Return", "wait 1");
        Assert.Equal(1, GameRun.Save.CurLandIndex);
        // The range 1 to 1000 rules out the 3600 seconds of absence being added to buff 100's run
        // time. Find returns null if buff 100 is missing, and reading HaveRunTime would then
        // throw.
        Assert.InRange(GameRun.Land.land.Buflist.Find(b => b.BufIndex == 100).HaveRunTime, 1, 1000);
        Assert.True(run.Shown("3D Root/3DBuildRootOne"));
        Assert.False(run.Shown("3D Root/3DBuildRootFour"));
        // Back on land 1, the new-land button shows again.
        Assert.True(run.Shown(Table + "Bt_Newland"));
        Assert.Empty(EngineLoop.Errors);
    }

    /// <summary>
    /// After land 2 has been visited, returning from land 4 goes to land 2, and land 2's prize is
    /// not offered a second time.
    /// </summary>
    [Fact]
    public void ReturnGoesToTheHighestLandOwnedAndLandTwoPaysOnlyOnce()
    {
        var run = new GameRun(null, p => { PlayerPrefs.SetInt("GuideIndex", 1); PlayerPrefs.SetInt("canshownewland", 1); }).Do("wait 1");
        GameRun.Save.LandCoinList[1].Landmoney.BuildCoin = "20000000#9";
        // One script: travel to land 2 and take its prize, travel back to land 1, open land 4,
        // then return.
        run.Do("tap UI Root/UiRolePanel/ButtonAnc/Bt_travel", "tap UI Root/UiTravel/Item1/0", "tap UI Root/UiTravel/Bt_Go", "wait 1",
            "tap UI Root/UiTravelPrize/Bt_Get", "wait 1", "tap UI Root/UiRolePanel/ButtonAnc/Bt_travel", "tap UI Root/UiTravel/Item0/0",
            "tap UI Root/UiTravel/Bt_Go", "wait 1", "tap " + Table + "Bt_Newland", "wait 1", "tap " + Table + "Bt_Return", "wait 1");
        Assert.Equal(2, GameRun.Save.CurLandIndex);
        Assert.True(run.Shown("3D Root/3DBuildRootTwo"));
        Assert.False(run.Shown("UI Root/UiTravelPrize"));
        // Diamonds stay at the 5 from the first prize.
        Assert.Equal(5, GameRun.Save.Diamond);
    }

    /// <summary>
    /// Selling land 4 once some tasks are done pays their diamond total, moves the run to land 1
    /// and drops land 4 from the save.
    /// </summary>
    [Theory]
    // sold on land 4 from its task button, or from land 1 by the new-land button
    [InlineData("Bt_Rule")]
    [InlineData("Bt_Return", "Bt_Newland")]
    public void LandFourSellsForTheDoneTasksDiamonds(params string[] buttons)
    {
        var run = OnLandFour();
        // Releasing building 42 and raising building 41 to level 25 completes tasks, so row 2
        // reads 1/1 and the total in Lb3 is 40.
        ConfigManager.ReleaseBuild(42);
        GameRun.Land.list[0].Lv = 25;
        // hasselldimland starts at 1, and the sale moves it to 2.
        PlayerPrefs.SetInt("hasselldimland", 1);
        // Each button is tapped in order with a wait after it; params lets a data row pass one
        // button or two.
        foreach (var b in buttons) run.Do("tap " + Table + b, "wait 1");
        Assert.Equal("40", run.Label("UI Root/UiActiveRule/Lb3"));
        Assert.Equal("1/1", run.Label("UI Root/UiActiveRule/ScrollView/Grid/2/Nub"));
        // Sell and the dialog's Close are each tapped twice before the asserts. The test expects
        // the 40 diamonds to be paid once.
        run.Do("tap UI Root/UiActiveRule/Bt_Sell", "wait 1", "tap UI Root/UiAdvancedTip/Bt_Close",
            "tap UI Root/UiActiveRule/Bt_Sell", "wait 1", "tap UI Root/UiAdvancedTip/Bt_Close", "wait 1");
        Assert.Equal(40, GameRun.Save.Diamond);
        Assert.Equal("40", run.Label(Diamonds));
        Assert.Equal(1, GameRun.Save.CurLandIndex);
        Assert.False(GameRun.Save.LandList.ContainsKey(4));
        Assert.Equal(2, PlayerPrefs.GetInt("hasselldimland"));
        // After the sale, land 1 holds buff 95.
        Assert.Contains(GameRun.Land.land.Buflist, b => b.BufIndex == 95);
        Assert.Empty(EngineLoop.Errors);
    }

    /// <summary>
    /// Claiming tasks on land 1: items pay diamonds one by one, and the group prize moves the panel
    /// on to the next group.
    /// </summary>
    [Fact]
    public void DoneTasksPayAndTheGroupPrizeMovesToTheNextGroup()
    {
        // Three buildings at level 10, so the first three tasks are done; item 2 already reads
        // 2/2.
        var run = Prepared(3, 10).Do("wait 1", "tap " + Table + "Bt_Rule", "wait 1");
        Assert.Equal("Open Bakery", run.Label("UI Root/UiRule/Item0/Tip"));
        Assert.Equal("2/2", run.Label("UI Root/UiRule/Item2/Nub"));
        run.Do("tap UI Root/UiRule/Item0/Bt_Buy", "tap UI Root/UiRule/Item1/Bt_Buy", "wait 1");
        // Items 0 and 1 pay 10 diamonds together, and the group prize stays hidden until item 2 is
        // also claimed.
        Assert.Equal(10, GameRun.Save.Diamond);
        Assert.False(run.Shown("UI Root/UiRule/NubRoot/Icon2/GetPrize"));
        run.Do("tap UI Root/UiRule/Item2/Bt_Buy", "wait 1", "tap UI Root/UiRule/NubRoot/Icon2/GetPrize", "wait 1");
        // Item 2 and the group prize add 25 more, taking 10 to 35. RuleIndex1 becomes 1, and item
        // 0 then shows the next group's first task at 0/2.
        Assert.Equal(35, GameRun.Save.Diamond);
        Assert.Equal("35", run.Label(Diamonds));
        Assert.Equal(1, PlayerPrefs.GetInt("RuleIndex1"));
        Assert.Equal("Open Car Wash, Pizza Parlor", run.Label("UI Root/UiRule/Item0/Tip"));
        Assert.Equal("0/2", run.Label("UI Root/UiRule/Item0/Nub"));
        Assert.Empty(EngineLoop.Errors);
    }

    /// <summary>
    /// An unfinished task has no buy button, so the tap is reported in run.Output as not on screen
    /// instead of claiming anything.
    /// </summary>
    [Fact]
    public void TaskNotDoneCannotBeClaimed()
    {
        // Only two buildings at level 9, so item 1 stays at 0/1.
        var run = Prepared(2, 9).Do("wait 1", "tap " + Table + "Bt_Rule", "wait 1", "tap UI Root/UiRule/Item1/Bt_Buy");
        Assert.Contains("not on screen: UI Root/UiRule/Item1/Bt_Buy", run.Output.ToString());
        Assert.True(run.Shown("UI Root/UiRule/Item1/Bt_CantBuy"));
        Assert.Equal("0/1", run.Label("UI Root/UiRule/Item1/Nub"));
        Assert.Equal(0, GameRun.Save.Diamond);
        // No key is written for the unclaimed task, and no diamonds are paid.
        Assert.False(PlayerPrefs.HasKey("smallrulekey102"));
    }
}
