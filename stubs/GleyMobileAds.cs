// Stand-in for Gley Mobile Ads: no ad network is reached. Each showing prints a line; banner,
// interstitial and rewarded video are available until RemoveAds(true), which ends banner and
// interstitial. An interstitial then calls its closed callback; a rewarded video reports completed.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace GleyMobileAds
{
    public enum SupportedAdvertisers { Unity }
}

public enum BannerPosition { TOP, BOTTOM }

public enum BannerType { Banner, SmartBanner }

public class Advertiser
{
    public GleyMobileAds.SupportedAdvertisers advertiser;
    public AdvertiserScript advertiserScript;
}

// One network's own ads.
public class AdvertiserScript
{
    readonly GleyMobileAds.SupportedAdvertisers network;

    public AdvertiserScript(GleyMobileAds.SupportedAdvertisers network) { this.network = network; }

    public void ShowInterstitial(UnityAction interstitialClosed)
    {
        Advertisements.Instance.Interstitial(network.ToString(), interstitialClosed);
    }
}

public class Advertisements
{
    bool adsRemoved;
    readonly List<Advertiser> advertisers = new List<Advertiser>();

    public static Advertisements Instance { get; } = new Advertisements();

    Advertisements()
    {
        advertisers.Add(new Advertiser { advertiser = GleyMobileAds.SupportedAdvertisers.Unity, advertiserScript = new AdvertiserScript(GleyMobileAds.SupportedAdvertisers.Unity) });
    }

    public void Initialize() { }

    public List<Advertiser> GetAllAdvertisers() { return advertisers; }

    public bool IsBannerAvailable() { return !adsRemoved; }

    public bool IsInterstitialAvailable() { return !adsRemoved; }

    public bool IsRewardVideoAvailable() { return true; }

    public void ShowBanner(BannerPosition position, BannerType bannerType)
    {
        if (!adsRemoved)
            Console.WriteLine("ad: banner " + position + " " + bannerType);
    }

    public void HideBanner() { Console.WriteLine("ad: banner hidden"); }

    public void ShowInterstitial(UnityAction interstitialClosed) { Interstitial("any", interstitialClosed); }

    internal void Interstitial(string network, UnityAction interstitialClosed)
    {
        if (adsRemoved)
            return;
        Console.WriteLine("ad: interstitial " + network);
        if (interstitialClosed != null)
            interstitialClosed();
    }

    public void ShowRewardedVideo(Action<bool> completeMethod) { RewardedVideo("any", completeMethod); }

    public void ShowRewardedVideo(GleyMobileAds.SupportedAdvertisers advertiser, Action<bool> completeMethod)
    {
        RewardedVideo(advertiser.ToString(), completeMethod);
    }

    void RewardedVideo(string network, Action<bool> completeMethod)
    {
        Console.WriteLine("ad: rewarded video " + network);
        // The callback runs at once, inside the Show call, with true. A real ad network calls it
        // later, once the video has been watched or closed.
        if (completeMethod != null)
            completeMethod(true);
    }

    public void RemoveAds(bool remove) { adsRemoved = remove; }
}
