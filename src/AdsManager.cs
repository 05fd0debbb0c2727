/*
 * Wraps the Advertisements service behind a lazily created AdsManager that lives on its own
 * GameObject and is kept across scene loads. The public methods show or hide banners,
 * interstitials and rewarded videos, and most of them check availability first. Exceptions are
 * logged rather than thrown. Rewarded-video results come back through OnRewardedVideoComplete,
 * which forwards them to a caller callback held in a field, so a new request replaces the previous
 * request's callback.
 */
using UnityEngine.Events;
using System;

public class AdsManager : UnityEngine.MonoBehaviour
{
    UnityAction interstitialClosed;
    System.Action<bool> onRewardedVideoComplete;

    /// <summary>
    /// Holds the object created for the shared instance. Because it is static, every AdsManager
    /// sees the same object.
    /// </summary>
    private static UnityEngine.GameObject go;
    /// <summary>
    /// The first access creates the object, keeps it across scene loads, adds this component and
    /// initializes the ad service once. Later accesses return the cached instance. If any exception
    /// occurs, the getter logs it and returns null, so a caller can receive null.
    /// </summary>
    public static AdsManager Instance
    {
        get
        {
            try
            {
                if (instance == null)
                {
                    go = new UnityEngine.GameObject();
                    go.name = "MobieAdsScripts";
                    UnityEngine.Object.DontDestroyOnLoad(go);
                    instance = go.AddComponent<AdsManager>();
                    Advertisements.Instance.Initialize();
                }
                return instance;
            }
            catch (Exception e)
            {
                UnityEngine.Debug.Log(e.Message);
                return null;
            }
        }

    }
    static AdsManager instance;

    
    
    /// <summary>
    /// Start goes through Instance, so it requests a top banner on the shared instance as soon as a
    /// component starts.
    /// </summary>
    void Start()
    {
        try
        {
            Instance.ShowBanner();
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log(e.Message);
        }
    }

    Advertiser GetAdvertiser(GleyMobileAds.SupportedAdvertisers supportedAdvertiser)
    {
        try
        {
            // Find returns null when no configured advertiser matches, and the caller checks for
            // that.
            return Advertisements.Instance.GetAllAdvertisers().Find(a => a.advertiser == supportedAdvertiser);
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log(e.Message);
            return null;
        }
    }

    void OnInterstitialClosed()
    {

        UnityEngine.Debug.Log("Interstitial has been closed.");
    }

    public void ShowBanner()
    {
        try
        {
            if (Advertisements.Instance.IsBannerAvailable())
            {
                Advertisements.Instance.ShowBanner(BannerPosition.TOP, BannerType.Banner);
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log(e.Message);
        }
    }

    public void ShowSmartBanner()
    {
        try
        {
            if (Advertisements.Instance.IsBannerAvailable())
            {
                Advertisements.Instance.ShowBanner(BannerPosition.BOTTOM, BannerType.SmartBanner);
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log(e.Message);
        }
    }

    /// <summary>
    /// When an advertiser is passed, the interstitial goes straight to that network's script with
    /// no availability check. When null is passed, the service chooses the network and availability
    /// is checked first.
    /// </summary>
    public void ShowInterstitial(GleyMobileAds.SupportedAdvertisers? supportedAdvertiser = null)
    {

        try
        {
            if (supportedAdvertiser != null)
            {
                Advertiser advertiser = GetAdvertiser(supportedAdvertiser.Value);

                if (advertiser != null)
                {
                    // The close handler only writes a log line.
                    interstitialClosed = OnInterstitialClosed;
                    advertiser.advertiserScript.ShowInterstitial(interstitialClosed);
                }
            }
            else
            {
                if (Advertisements.Instance.IsInterstitialAvailable())
                {
                    interstitialClosed = OnInterstitialClosed;
                    Advertisements.Instance.ShowInterstitial(interstitialClosed);
                }
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log(e.Message);
        }
       

    }

    public void HideBanner()
    {

        try
        {
            Advertisements.Instance.HideBanner();
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log(e.Message);
        }
    }

    /// <summary>
    /// If no video is available, nothing is shown and the callback is never invoked, so callers
    /// should not wait on it.
    /// </summary>
    public void ShowRewardedVideo(System.Action<bool> onRewardedVideoComplete)
    {

        try
        {
            if (Advertisements.Instance.IsRewardVideoAvailable())
            {
                // The callback is stored before showing, so the service's completion call reaches
                // this caller.
                this.onRewardedVideoComplete = onRewardedVideoComplete;
                Advertisements.Instance.ShowRewardedVideo(OnRewardedVideoComplete);
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log(e.Message);
        }
    }

    /// <summary>
    /// Clears any stored callback first so a stale one from an earlier request is not invoked. It
    /// asks for the Unity advertiser without an availability check, and only the log line reacts to
    /// the result.
    /// </summary>
    public void rewardvideo()
    {
        onRewardedVideoComplete = null;
        Advertisements.Instance.ShowRewardedVideo(GleyMobileAds.SupportedAdvertisers.Unity, OnRewardedVideoComplete);
    }

    void OnRewardedVideoComplete(bool completed)
    {
        // called when a rewarded video was available and tried to display
        try
        {
            // The caller receives true or false, and the branch below only logs completion.
            if (onRewardedVideoComplete != null)
            {
                onRewardedVideoComplete(completed);
            }

            if (completed)
            {
                UnityEngine.Debug.Log("complete");
            }
            else
            {
                // video has skiped , not needed to give him reward
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.Log(e.Message);
        }
    }

    public void RemoveAds()
    {
        // Passes true to the service's RemoveAds.
        Advertisements.Instance.RemoveAds(true);
    }
}
