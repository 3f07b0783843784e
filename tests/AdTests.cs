/*
 * Checks the ad adapter and the plugin wrapper through the log and the user settings. A rewarded
 * video is preloaded when the menu starts, interstitials show when cached and log failure events
 * when no ads are available, and a rewarded video mutes sound, voice and menu music while it
 * plays, then gives back the user's own settings. IronSource.Agent.SetNoAds(true) switches a test
 * to the failing path partway through.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class AdTests : GameTest
{
    [Fact]
    public void MenuPreloadReportsWhetherAVideoIsAvailable()
    {
        Start();
        Assert.Contains("AdvertManager ok LoadRewardVideo", log.ToString());
        // Once no ads are available, the next start must log the preload as failed.
        IronSource.Agent.SetNoAds(true);
        Start();
        Assert.Contains("AdvertManager fail LoadRewardVideo", log.ToString());
    }

    [Fact]
    public void InterstitialsShowWhenReadyAndFailWithout()
    {
        var adapter = new AdAdapterIronSource();
        adapter.Init();
        Assert.True(adapter.CacheFullscreenAd());
        Assert.True(adapter.IsFullscreenAdAvailable());
        adapter.ShowFullscreenAd();
        Assert.Contains("InterstitialShowSuccessEvent", log.ToString());
        // Availability still holds after a show, so showing does not use up the cached
        // interstitial.
        Assert.True(adapter.IsFullscreenAdAvailable());

        IronSource.Agent.SetNoAds(true);
        adapter.CacheFullscreenAd();
        Assert.False(adapter.IsFullscreenAdAvailable());
        adapter.ShowFullscreenAd();
        Assert.Contains("InterstitialLoadFailedEvent", log.ToString());
        Assert.Contains("InterstitialShowFailEvent", log.ToString());
    }

    [Fact]
    public void RewardedVideoSilencesTheGameWhilePlayingThenRestoresIt()
    {
        Start();
        var adapter = new AdAdapterIronSource();
        adapter.Init();
        int opened = 0;
        // The callback runs while the video is open, so it checks the muted state from inside; it
        // must run once, with true.
        adapter.ShowVideoAd(result => {
            Assert.True(result);
            opened++;
            Assert.False(User.IsSoundEnabled || User.IsVoiceEnabled);
            Assert.True(PluginManager.videoShow);
            Assert.Null(CGame.Instance.audio_menumusic);
        });
        Assert.Equal(1, opened);
        Assert.True(User.IsSoundEnabled && User.IsVoiceEnabled);
        Assert.False(PluginManager.videoShow);
        Assert.Contains("Rewarded video ad", log.ToString());

        // In a level the music is the game track, so the second video must stop and then replay
        // that event; no callback is passed, so opened stays 1.
        Run("tap btn_tutorial", "wait 0.1");
        int before = log.ToString().Length;
        adapter.ShowVideoAd();
        Assert.Matches("(?s)FMOD stop event:/music/game.*FMOD play event:/music/game", log.ToString().Substring(before));
        Assert.Equal(1, opened);
    }

    [Fact]
    public void RewardedVideoGivesBackTheUsersSettingsAndReportsAFailedShow()
    {
        Start();
        var adapter = new AdAdapterIronSource();
        adapter.Init();
        // Sound turned off before the video must still be off afterwards, not forced back on.
        User.IsSoundEnabled = false;
        adapter.ShowVideoAd();
        Assert.False(User.IsSoundEnabled);
        Assert.True(User.IsVoiceEnabled);

        IronSource.Agent.SetNoAds(true);
        bool? shown = null;
        // A failed show reports false through the callback and leaves videoShow off and both
        // settings as the user had them.
        adapter.ShowVideoAd(result => shown = result);
        Assert.False(shown);
        Assert.False(PluginManager.videoShow);
        Assert.False(User.IsSoundEnabled);
        Assert.True(User.IsVoiceEnabled);
    }

    [Fact]
    public void OnlyTheFirstIsOldInstallAsksThePlugin()
    {
        // Clears the static bridge field so the first call starts without one; after the Java
        // static is set to 1, both calls must return true.
        typeof(ZalderexPlugin).GetField("bridge", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        new AndroidJavaClass("com.zalderex.zalderexplugin.Bridge").SetStatic("IsOldInstall", 1);
        Assert.True(ZalderexPlugin.IsOldInstall());
        Assert.True(ZalderexPlugin.IsOldInstall());
    }
}
