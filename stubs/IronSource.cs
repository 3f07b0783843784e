// Stand-in for the IronSource ad service: no ad server is asked and no ad is shown. Init with the
// rewarded-video unit makes a video available, loadInterstitial makes an interstitial ready, and
// each show raises the events a real show would; after SetNoAds(true) there is nothing to show.
using System;
using System.Linq;
using UnityEngine;

public static class IronSourceAdUnits
{
    public const string REWARDED_VIDEO = "rewardedVideo";
    public const string INTERSTITIAL = "interstitial";
}

public class IronSourceError
{
    readonly int code;
    readonly string description;

    public IronSourceError(int code, string description) { this.code = code; this.description = description; }

    public int getCode() { return code; }
    public string getDescription() { return description; }
    public override string ToString() { return code + " : " + description; }
}

public class IronSourcePlacement
{
    public readonly string placementName, rewardName;
    public readonly int rewardAmount;

    public IronSourcePlacement(string placementName, string rewardName, int rewardAmount)
    {
        this.placementName = placementName; this.rewardName = rewardName; this.rewardAmount = rewardAmount;
    }
}

public static class IronSourceEvents
{
    public static Action onInterstitialAdReadyEvent, onInterstitialAdShowSucceededEvent, onInterstitialAdClickedEvent,
        onInterstitialAdOpenedEvent, onInterstitialAdClosedEvent;
    public static Action<IronSourceError> onInterstitialAdLoadFailedEvent, onInterstitialAdShowFailedEvent, onRewardedVideoAdShowFailedEvent;
    public static Action onRewardedVideoAdOpenedEvent, onRewardedVideoAdClosedEvent, onRewardedVideoAdStartedEvent, onRewardedVideoAdEndedEvent;
    public static Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static Action<bool> onRewardedVideoAvailabilityChangedEvent;
}

public class IronSource
{
    public static IronSource Agent { get; } = new IronSource();

    bool noAds, rewardedVideoUnit, interstitialReady;

    /// <summary>For a test's own call: with no ads, nothing loads and every show fails.</summary>
    public void SetNoAds(bool none)
    {
        noAds = none;
        if (none) interstitialReady = false;
    }

    /// <summary>
    /// The id is dropped here, while the IronSource SDK keeps it to identify the user.
    /// </summary>
    public void setUserId(string id) { }

    /// <summary>
    /// The app key is ignored here, whereas the SDK uses it to identify the app.
    /// </summary>
    public void init(string appKey, params string[] adUnits)
    {
        Debug.Log("IronSource init " + string.Join(", ", adUnits));
        rewardedVideoUnit = adUnits.Contains(IronSourceAdUnits.REWARDED_VIDEO);
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent?.Invoke(isRewardedVideoAvailable());
    }

    public void validateIntegration() { }

    /// <summary>
    /// This does nothing here, while the SDK uses the pause state of the app.
    /// </summary>
    public void onApplicationPause(bool isPaused) { }

    public bool isRewardedVideoAvailable() { return rewardedVideoUnit && !noAds; }

    public bool isInterstitialReady() { return interstitialReady; }

    public void loadInterstitial()
    {
        interstitialReady = !noAds;
        if (interstitialReady) IronSourceEvents.onInterstitialAdReadyEvent?.Invoke();
        else IronSourceEvents.onInterstitialAdLoadFailedEvent?.Invoke(new IronSourceError(509, "No ads to show"));
    }

    public void showInterstitial()
    {
        if (!interstitialReady)
        {
            IronSourceEvents.onInterstitialAdShowFailedEvent?.Invoke(new IronSourceError(509, "No interstitial is ready"));
            return;
        }
        interstitialReady = false;
        IronSourceEvents.onInterstitialAdOpenedEvent?.Invoke();
        IronSourceEvents.onInterstitialAdShowSucceededEvent?.Invoke();
        IronSourceEvents.onInterstitialAdClosedEvent?.Invoke();
    }

    public void showRewardedVideo()
    {
        if (!isRewardedVideoAvailable())
        {
            IronSourceEvents.onRewardedVideoAdShowFailedEvent?.Invoke(new IronSourceError(509, "No rewarded video is available"));
            return;
        }
        IronSourceEvents.onRewardedVideoAdOpenedEvent?.Invoke();
        IronSourceEvents.onRewardedVideoAdStartedEvent?.Invoke();
        IronSourceEvents.onRewardedVideoAdEndedEvent?.Invoke();
        // The reward is fixed here, whereas the SDK takes it from the placement set up for the
        // app.
        IronSourceEvents.onRewardedVideoAdRewardedEvent?.Invoke(new IronSourcePlacement("DefaultRewardedVideo", "Reward", 1));
        IronSourceEvents.onRewardedVideoAdClosedEvent?.Invoke();
    }
}
