/*
 * Adapts the IronSource SDK to the IADAdapter base class for interstitial and rewarded video ads.
 * Init sets the user id, starts both ad units and subscribes private handlers to the SDK's static
 * events, and OnDestroy removes those same handlers. Interstitials are loaded through
 * RequestInterstitial and loaded again after each show, failed show or close. A rewarded video
 * starts in ShowVideoAd, which saves and mutes the audio settings and stores the caller's
 * callback. The SDK's opened, failed, closed and rewarded events then report the outcome, put back
 * the saved settings through the shared soundWasEnabled and voiceWasEnabled fields, and call the
 * base hooks OnVideoAdStart and OnVideoAdFinished.
 */
using System;
using UnityEngine;

using FMOD.Studio;
public class AdAdapterIronSource : IADAdapter
{
	/// <summary>
	/// App key passed to the SDK's init call in Init.
	/// </summary>
	private string appkey = "YOUR_IRONSOURCE_APP_KEY";

	/// <summary>
	/// Sent to the SDK as the user id in Init; it starts empty.
	/// </summary>
	private string uniqueuserid = string.Empty;

	/// <summary>
	/// Set by the interstitial init success and fail handlers below.
	/// </summary>
	private bool InterstitialInit = false;

	/// <summary>
	/// Set true by the SDK's ended event and false when a rewarded video fails to show.
	/// </summary>
	private bool RewardInit = false;

	/// <summary>
	/// Callback stored by ShowVideoAd; it receives true when the video opens and false when showing
	/// fails, and may be null.
	/// </summary>
	Action<bool> showRewardVideoResult;

	/// <summary>
	/// Audio settings saved by ShowVideoAd so the close handler can write them back after the
	/// video.
	/// </summary>
	bool soundWasEnabled, voiceWasEnabled;

	public AdAdapterIronSource()
	{
	}

	public override void Init()
	{
		// The user id is set before init so that the SDK has it from the start.
		IronSource.Agent.setUserId(uniqueuserid);
		IronSource.Agent.init (appkey, IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.INTERSTITIAL);
		IronSource.Agent.validateIntegration();
		IronSourceEvents.onInterstitialAdReadyEvent += InterstitialReadyEvent;
		IronSourceEvents.onInterstitialAdLoadFailedEvent += InterstitialLoadFailedEvent;
		IronSourceEvents.onInterstitialAdShowSucceededEvent += InterstitialShowSuccessEvent;
		IronSourceEvents.onInterstitialAdShowFailedEvent += InterstitialShowFailEvent;
		IronSourceEvents.onInterstitialAdClickedEvent += InterstitialAdClickedEvent;
		IronSourceEvents.onInterstitialAdOpenedEvent += InterstitialAdOpenedEvent;
		IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;
		// The ended event gets two handlers, this one and VideoEndEvent below, and both run each
		// time it fires.
		IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
		IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;
		IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
		IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
		IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
		IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += VideoAvailabilityChangedEvent;
		IronSourceEvents.onRewardedVideoAdStartedEvent += VideoStartEvent;
		IronSourceEvents.onRewardedVideoAdEndedEvent += VideoEndEvent;
		// Records in the base class which network this adapter serves.
		adNetwork = eAdNetwork.SuperSonic;
		Logger.Log("IronSource/ironsource init");
	}

	void OnApplicationPause(bool isPaused)
	{
		IronSource.Agent.onApplicationPause(isPaused);
	}

	private void OnApplicationFocus(bool focusStatus)
	{
		// Only regaining focus is forwarded, as a resume (pause false); losing focus is not passed
		// on here.
		if (focusStatus)
		{
			IronSource.Agent.onApplicationPause(!focusStatus);
		}
	}

	/// <summary>
	/// Removes exactly the handlers Init added, so the SDK's static events stop holding and calling
	/// this instance.
	/// </summary>
	void OnDestroy()
	{
		IronSourceEvents.onInterstitialAdReadyEvent -= InterstitialReadyEvent;
		IronSourceEvents.onInterstitialAdLoadFailedEvent -= InterstitialLoadFailedEvent;
		IronSourceEvents.onInterstitialAdShowSucceededEvent -= InterstitialShowSuccessEvent;
		IronSourceEvents.onInterstitialAdShowFailedEvent -= InterstitialShowFailEvent;
		IronSourceEvents.onInterstitialAdClickedEvent -= InterstitialAdClickedEvent;
		IronSourceEvents.onInterstitialAdOpenedEvent -= InterstitialAdOpenedEvent;
		IronSourceEvents.onInterstitialAdClosedEvent -= InterstitialAdClosedEvent;
		IronSourceEvents.onRewardedVideoAdEndedEvent -= RewardedVideoAdEndedEvent;
		IronSourceEvents.onRewardedVideoAdShowFailedEvent -= RewardedVideoAdShowFailedEvent;
		IronSourceEvents.onRewardedVideoAdOpenedEvent -= RewardedVideoAdOpenedEvent;
		IronSourceEvents.onRewardedVideoAdRewardedEvent -= RewardedVideoAdRewardedEvent;
		IronSourceEvents.onRewardedVideoAdClosedEvent -= RewardedVideoAdClosedEvent;
		IronSourceEvents.onRewardedVideoAvailabilityChangedEvent -= VideoAvailabilityChangedEvent;
		IronSourceEvents.onRewardedVideoAdStartedEvent -= VideoStartEvent;
		IronSourceEvents.onRewardedVideoAdEndedEvent -= VideoEndEvent;
	}

	void RequestInterstitial()
	{
		// A load starts only when no interstitial is ready, so repeated calls do not request
		// another ad while one is waiting.
		if (!IronSource.Agent.isInterstitialReady())
		{
			IronSource.Agent.loadInterstitial();
		}
	}
		
	public override bool IsFullscreenAdAvailable()
	{
		return IronSource.Agent.isInterstitialReady();
	}

	public override bool CacheFullscreenAd()
	{
		RequestInterstitial();
		// Always true: it reports that a load was requested, not that an ad is loaded.
		return true;
	}

	public override bool CacheFullscreenAd(string param)
	{
		// The parameter is ignored.
		return CacheFullscreenAd();
	}

	public override bool ShowFullscreenAd()
	{
		UnityEngine.Debug.Log("show interstitial IronSource");
		if (!IronSource.Agent.isInterstitialReady())
		{
			Logger.Log("IronSource interstitial not loaded");
			RequestInterstitial();
		}
		// Readiness is read just before showInterstitial, so the return value tells the caller
		// whether an ad was ready; showInterstitial is called in either case.
		bool ready = IronSource.Agent.isInterstitialReady();
		IronSource.Agent.showInterstitial();
		return ready;
	}

	public override bool ShowFullscreenAd(string param)
	{
		// The parameter is ignored.
		return ShowFullscreenAd();
	}

	public override bool IsVideoAdAvailable()
	{
		return IronSource.Agent.isRewardedVideoAvailable();
	}

	/// <summary>
	/// Sound and voice are switched off and saved before the video is requested.
	/// RewardedVideoAdClosedEvent and RewardedVideoAdRewardedEvent give them back their earlier values.
	/// </summary>
	public override void ShowVideoAd(Action<bool> result = null)
	{

		// Captured before muting so RewardedVideoAdClosedEvent can write back the player's real
		// choices, not the muted values.
		soundWasEnabled = User.IsSoundEnabled;
		voiceWasEnabled = User.IsVoiceEnabled;
		User.IsSoundEnabled = false;
		User.IsVoiceEnabled = false;
		User.Save();

		// Stays true until RewardedVideoAdClosedEvent clears it.
		PluginManager.videoShow = true;


		// A null result clears the callback from an earlier call, so that it fires for its own video only.
		showRewardVideoResult = result;


		// Applies the muted setting to the game's music straight away.
		if(CGame.gameManager != null) CGame.gameManager.RefreshMusic();
		PLAYBACK_STATE state;
		// The FMOD menu music instance is destroyed only if it is currently playing.
		if (CGame.Instance.audio_menumusic != null)
		{
			CGame.Instance.audio_menumusic.getPlaybackState(out state);
			if( state == PLAYBACK_STATE.PLAYING) CGame.Instance.DestroyMenuMusic();
		}
		if (User.IsSoundEnabled && CGame.gameManager)
		{
			User.IsSoundEnabled = !User.IsSoundEnabled;
			CGame.gameManager.RefreshMusic();
		}


		IronSource.Agent.showRewardedVideo();

	}

	/// <summary>
	/// Empty: no rewarded video load is requested here.
	/// </summary>
	public override void CacheVideoAd()
	{

	}

	/// <summary>
	/// Marks interstitials as started and requests the first one.
	/// </summary>
	void InterstitialInitSuccessEvent()
	{
		Logger.Log("IronSourceEvent: InterstitialInitSuccessEvent");
		InterstitialInit = true;
		RequestInterstitial();
	}

	void InterstitialInitFailEvent(IronSourceError obj)
	{
		Logger.Log("IronSourceEvent: InterstitialInitFailEvent");
		InterstitialInit = false;
	}

	void InterstitialReadyEvent()
	{
		Logger.Log("IronSourceEvent: InterstitialReadyEvent");
	}

	void InterstitialLoadFailedEvent(IronSourceError error)
	{
		Logger.Log("IronSourceEvent: InterstitialLoadFailedEvent, code: " + error.getCode() + ", description : " + error.getDescription());
	}

	/// <summary>
	/// A new interstitial is requested after a successful show so that the next call can find one
	/// ready.
	/// </summary>
	void InterstitialShowSuccessEvent()
	{
		Logger.Log("IronSourceEvent: InterstitialShowSuccessEvent");
		RequestInterstitial();
	}

	void InterstitialShowFailEvent(IronSourceError error)
	{
		Logger.Log("IronSourceEvent: InterstitialShowFailEvent, code :  " + error.getCode() + ", description : " + error.getDescription());
		// Requests a fresh interstitial after a failed show.
		RequestInterstitial();
	}

	void InterstitialAdClickedEvent()
	{
		Logger.Log("IronSourceEvent: InterstitialAdClickedEvent");
	}

	void InterstitialAdOpenedEvent()
	{
		Logger.Log("IronSourceEvent: InterstitialAdOpenedEvent");
	}

	void InterstitialAdClosedEvent()
	{
		Logger.Log("IronSourceEvent: InterstitialAdClosedEvent");
		// Requests the next interstitial once this one is closed.
		RequestInterstitial();
	}

	void ISAvailability(bool available)
	{
	}



	void RewardedVideoAdEndedEvent()
	{
		// Runs on the SDK's rewarded video ended event.
		Logger.Log("IronSourceEvent: Init rewarded video success ");
		RewardInit = true;
	}

	void RewardedVideoAdShowFailedEvent(IronSourceError error)
	{
		Logger.Log("IronSourceEvent: Init rewarded video error " + error);
		RewardInit = false;
		// The show failed: undo what ShowVideoAd did and tell its caller.
		RewardedVideoAdClosedEvent();
		if (showRewardVideoResult != null)
			showRewardVideoResult.Invoke(false);
	}

	void RewardedVideoAdOpenedEvent()
	{
		// True here means only that the video opened, not that a reward was earned; the reward is
		// granted separately in RewardedVideoAdRewardedEvent.
		if (showRewardVideoResult != null)
			showRewardVideoResult.Invoke(true);
	}

	/// <summary>
	/// Sound and voice get back their earlier values when the video closes, whether or not a reward was earned.
	/// </summary>
	void RewardedVideoAdClosedEvent()
	{
		// Clears the flag ShowVideoAd set.
		PluginManager.videoShow = false;


		User.IsSoundEnabled = soundWasEnabled;
		User.IsVoiceEnabled = voiceWasEnabled;
		User.Save();

		// Applies the restored sound setting to the music.
		if(CGame.gameManager != null) CGame.gameManager.RefreshMusic();
	}

	void VideoAvailabilityChangedEvent(bool available)
	{
	}

	void VideoStartEvent()
	{
		// Passes the start on to the base class hook.
		OnVideoAdStart();
	}

	void VideoEndEvent()
	{
	}

	/// <summary>
	/// This runs the close handler's restore and then grants the reward through
	/// OnVideoAdFinished. Running both handlers for one video only sets the same values twice.
	/// </summary>
	void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
	{
		Logger.Log("IronSourceEvent: Rewarded video ad");
		RewardedVideoAdClosedEvent();

		OnVideoAdFinished();
	}
}
