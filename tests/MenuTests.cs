/*
 * Runs xUnit tests that drive the booted game through World's Run commands (wait, press, release,
 * click, load) and then check the printed Output, the drawn screen lines and static game state.
 * Every test calls Program.Boot first, so each one starts from the menu. The tests cover the Play
 * and Help buttons, music and sound calls, objects that persist across level loads, how Monitor's
 * status values choose the panels shown, and the leaderboard button's native requests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : World
{
    [Fact]
    public void PlayGlowsThenDoorsCloseAndLevelOneLoads()
    {
        Program.Boot();
        Assert.Equal("menu", MusicPlayingScript.targetMusicFlag);
        // The point 480,320 falls inside the Play rectangle (380, 280, 200, 90), which spans x
        // 380–580 and y 280–370.
        Run("wait 0.1", "press 480 320");
        Assert.Contains("native: interstitial ad", Output);
        Assert.Contains("texture Play play_glow (380, 280, 200, 90)", Engine.ScreenLines());
        // After 0.4 s the doors are already shown but the level is still the menu; the load to
        // level_1 only happens in the next 0.1 s.
        Run("release", "wait 0.4");
        Assert.True(Shown("top door") && Shown("bottom door"));
        Assert.Equal("menu", Application.loadedLevelName);
        Run("wait 0.1");
        Assert.Equal("level_1", Application.loadedLevelName);
    }

    [Fact]
    public void MusicFollowsTheFlagAndSoundsPlay()
    {
        Program.Boot();
        Run("wait 0.1");
        Assert.Contains("audio: MusicPlayingScript plays menu_music", Output);
        MusicPlayingScript.@delegate.playButtonSound();
        MusicPlayingScript.@delegate.playCashSound();
        MusicPlayer.@delegate.PlaySound(2);
        MusicPlayer.@delegate.PlaySound(1);
        Assert.EndsWith("plays button\naudio: MusicPlayingScript plays cash\naudio: MusicPlayer plays shoot\n", Output.Replace("\r", ""));
        Run("load level_1", "wait 0.1");
        Assert.Contains("audio: MusicPlayingScript stops", Output);
    }

    [Fact]
    public void PersistentObjectsSurviveAndSecondCopiesGo()
    {
        Program.Boot();
        // These are the instances from the first boot, kept so they can be compared after two
        // level loads.
        var first = new Component[] { MusicPlayingScript.@delegate, MusicPlayer.@delegate, Monitor.delegateObject, Live<LiveScript>().Single() };
        Run("load level_1", "wait 0.1");
        Assert.All(first, c => Assert.True(c != null));
        Run("load menu", "wait 0.1");
        Assert.All(first, c => Assert.True(c != null));
        // Same proves that the original MusicPlayer is still the delegate rather than being
        // replaced by a second copy.
        Assert.Same(first[1], MusicPlayer.@delegate);
        Assert.Single(Live<Monitor>());
        Assert.Single(Live<LiveScript>());
        Assert.Single(Live<MusicPlayer>());
        Assert.Single(Live<MusicPlayingScript>());
        // Only the Output lines that are exactly True or False are kept, and they must read one
        // False followed by one True, in that order.
        Assert.Equal("False\nTrue\n", string.Concat(Output.Replace("\r", "").Split('\n').Where(l => l == "True" || l == "False").Select(l => l + "\n")));
    }

    [Fact]
    public void MonitorOpensDoorsAndFollowsStatuses()
    {
        // This is set before Boot so the value is already stored when startup reads it.
        PlayerPrefs.SetInt("remainingLives", 4);
        Program.Boot();
        Assert.Equal(4, Monitor.availableKeys);
        Assert.Equal(12, Monitor.inAppGemsGiven[3]);
        Assert.Equal(2.99f, Monitor.inAppGemsPrice[3]);
        Run("wait 0.6");
        // A default of 9 distinguishes a stored 0 from a missing key.
        Assert.Equal(0, PlayerPrefs.GetInt("remainingLives", 9));
        Assert.Equal(-960, Monitor.delegateObject.leftFrame.position.x, 2);
        Assert.Equal(960, Monitor.delegateObject.rightFrame.position.x, 2);
        var panels = new (int status, string shown)[] { (2, "gameplayInterface"), (10, "pauseMenu"), (21, "gameWinMenu"), (23, "gameLooseMenu") };
        foreach (var (status, shown) in panels)
        {
            Monitor.gameStatus = status;
            Run("wait 0.02");
            // For each status exactly one of the four panels is shown.
            Assert.Equal(new[] { shown }, new[] { "gameplayInterface", "pauseMenu", "gameWinMenu", "gameLooseMenu" }.Where(Shown));
        }
        Monitor.alertStatus = 1;
        Run("wait 0.02");
        Assert.True(Shown("loadingBg"));
        foreach (var (status, shown) in new[] { (2, "responseAlert"), (4, "responseAlert222"), (6, "responseAlert333") })
        {
            Monitor.alertStatus = status;
            Run("wait 0.02");
            // One frame after being set, the alert status has advanced by one. Only blackBg and
            // the matching alert stay visible.
            Assert.Equal(status + 1, Monitor.alertStatus);
            Assert.Equal(new[] { "blackBg", shown }, new[] { "loadingBg", "blackBg", "responseAlert", "responseAlert222", "responseAlert333" }.Where(Shown));
        }
    }

    [Fact]
    public void LeaderboardButtonShrinksAndNativeRequestsArrive()
    {
        Program.Boot();
        JCBridge.interstitialLaunch = false;
        Run("wait 0.1");
        Assert.Contains("native: interstitial ad", Output);
        Run("press 880 50");
        // The pressed button shrinks about its centre: 120×60 scales to 113.4×56.7, so x = 820 +
        // 3.3 = 823.3 and y = 20 + 1.65 ≈ 21.7.
        Assert.Contains("texture GameCenterButton leaderboards (823.3, 21.7, 113.4, 56.7)", Engine.ScreenLines());
        // Pressing elsewhere restores the full size and sends no leaderboard request.
        Run("press 10 300");
        Assert.Contains("texture GameCenterButton leaderboards (820, 20, 120, 60)", Engine.ScreenLines());
        Assert.DoesNotContain("native: leaderboards", Output);
        JCBridge.SubmitScore(2, 150);
        // A full click on the button after SubmitScore brings the submitted leaderboard and score
        // into the native request.
        Run("release", "click 880 50");
        Assert.Contains("texture GameCenterButton leaderboards (820, 20, 120, 60)", Engine.ScreenLines());
        Assert.Contains("native: leaderboards (leaderboard 2, score 150)", Output);
        JCBridge.LaunchAchievements();
        Run("wait 0.02");
        Assert.Contains("native: achievements", Output);
    }

    [Fact]
    public void HelpGlowsWhilePressedAndClicks()
    {
        Program.Boot();
        // The point 50,590 lies inside the Help rectangle, which spans x 20–84 and y 560–624.
        Run("press 50 590");
        Assert.Contains("texture Help help_glow (20, 560, 64, 64)", Engine.ScreenLines());
        Run("release");
        Assert.Contains("texture Help help_normal (20, 560, 64, 64)", Engine.ScreenLines());
        Assert.Contains("audio: Help plays click", Output);
    }
}
