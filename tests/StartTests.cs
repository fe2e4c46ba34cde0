/*
 * Drives the game through GameRun with scripted wait, tap and pause steps, then checks saved
 * state, scene objects, UI label text, music and EngineLoop.Errors. The first test covers a fresh
 * start; the second ends one run with a pause and starts another from the same prefs file.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>J1, J2, J24: start, sign-in and HUD, save and restore.</summary>
public class StartTests
{
    /// <summary>
    /// Path of the money label, read by both tests through Label.
    /// </summary>
    const string Coin = "UI Root/UiRolePanel/TopAnc/NeedMoveRoot/MoneyBg/Label";

    [Fact]
    public void FirstStartWritesNewSaveAndShowsLandOne()
    {
        var run = new GameRun().Do("wait 3");
        Assert.Equal(1, GameRun.Save.CurLandIndex);
        Assert.True(PlayerPrefs.HasKey("LocalConfig"));
        Assert.True(GameObject.FindPath("3D Root/3DBuildRootOne").activeSelf);
        Assert.Equal("0", run.Label(Coin));
        Assert.Equal("12.00", run.Label("UI Root/UiFollowPanel/1/DragRoot/UnLock/LockLb"));
        Assert.Equal("Next", run.Label("UI Root/UiGuide/Anchor/Bt_Next/Label"));
        var music = GameObject.FindPath("SoundHelper").GetComponent<AudioSource>();
        Assert.True(music.isPlaying && music.clip.name == "bg" && music.loop);
        DBuildManagerOne.Self.list[0].Set();
        Assert.Empty(EngineLoop.Errors);
    }

    [Fact]
    public void SecondStartRestoresWhatThePauseSaved()
    {
        var first = new GameRun().Do("wait 1", "tap UI Root/UiGuide/Anchor/Bt_Next",
            "wait 20", "tap UI Root/UiFollowPanel/0/DragRoot/Upgrade/Coin",
            "wait 8", "tap UI Root/UiFollowPanel/0/DragRoot/Upgrade/Coin",
            "tap UI Root/UiFollowPanel/1/DragRoot/UnLock/Bt_Yes", "pause");
        Assert.Equal(2, GameRun.Land.list.Count);
        string coin = first.Label(Coin);

        // Passing the first run's PrefsPath makes this run load what the pause wrote.
        var second = new GameRun(first.PrefsPath).Do("wait 1");
        Assert.Equal(2, GameRun.Land.list.Count);
        Assert.Equal(coin, second.Label(Coin));
        // The unlock button tapped before the pause must stay hidden after the restore.
        Assert.False(second.Shown("UI Root/UiFollowPanel/1/DragRoot/UnLock/Bt_Yes"));
        Assert.Empty(EngineLoop.Errors);
        File.Delete(first.PrefsPath);
    }
}
