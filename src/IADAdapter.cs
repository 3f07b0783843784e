/*
 * Declares KeyIA, a holder of two flags and two integer timing values, and IADAdapter, the
 * abstract base for ad network adapters such as AdAdapterIronSource. Every virtual method in
 * IADAdapter does nothing or returns false by default, so a subclass overrides only the ad types
 * it supports and reports rewarded video progress through OnVideoAdStart and OnVideoAdFinished.
 */
using UnityEngine;
using System;

public class KeyIA
{
    public bool isFront = false;
    public int timePopUp = 10;
    public int timeAt = 10;
    public bool isShowInterstitialAd = true;

    /// <summary>
    /// Copies all four arguments, so the field initializers above are always overwritten when this
    /// constructor runs.
    /// </summary>
    public KeyIA(bool IsFront, int timePopUp, int timeAt, bool IsShowInterstitialAd)
    {
        this.isFront = IsFront;
        this.timePopUp = timePopUp;
        this.timeAt = timeAt;
        this.isShowInterstitialAd = IsShowInterstitialAd;
    }

}

public abstract class IADAdapter
{
    public struct ResultValue
    {
        public System.Object[] Results;
    }
    System.Action<ResultValue> _action;
    eAdNetwork _adNetwork;

    /// <summary>
    /// Protected so only subclasses can set it, as AdAdapterIronSource does in Init.
    /// </summary>
    protected eAdNetwork adNetwork
    {
        get { return _adNetwork; }
        set { _adNetwork = value; }
    }

    public virtual void Init() { }

    public virtual void Begin()
    {
        // The default only logs.
        UnityEngine.Debug.Log("Interstital Init");
    }

    public virtual void Pause(bool pause) { }

    /// <summary>
    /// Returning false by default makes an adapter without its own override report that no ad is
    /// available.
    /// </summary>
    public virtual bool IsFullscreenAdAvailable() { return false; }

    public virtual bool CacheFullscreenAd() { return false; }

    public virtual bool CacheFullscreenAd(string param) { return false; }

    public virtual bool ShowFullscreenAd() { return false; }

    public virtual bool ShowFullscreenAd(string param) { return false; }

    public virtual bool IsVideoAdAvailable() { return false; }

    /// <summary>
    /// The default never calls result, so a caller waiting on it gets no answer from an adapter
    /// that does not override this.
    /// </summary>
    public virtual void ShowVideoAd(System.Action<bool> result = null) { }

    public virtual void CacheVideoAd() { }

    public virtual void OnVideoAdStart() { }

    public virtual void OnVideoAdFinished() { }

    public virtual void OnVideoAdError(Exception e) { }

    public virtual void ParseValueRes() { }
}
