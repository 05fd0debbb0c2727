/*
 * Drives AdsManager through each show and hide call on the main menu and compares the printed ad
 * log line by line. After RemoveAds, the same banner and interstitial calls must print nothing at
 * all.
 */
using GleyMobileAds;
using Xunit;

public class AdsTests
{
    [Fact]
    public void AdsManagerShowsEachKindOfAdUntilAdsAreRemoved()
    {
        Game.Play("MainMenu", "wait 0.1");
        Assert.NotNull(Game.Obj("MobieAdsScripts"));
        AdsManager ads = AdsManager.Instance;
        int rewards = 0;

        ads.ShowBanner();
        ads.ShowSmartBanner();
        ads.ShowInterstitial();
        ads.ShowInterstitial(SupportedAdvertisers.Unity);
        ads.HideBanner();
        ads.ShowRewardedVideo(completed => rewards += completed ? 1 : 0);
        ads.rewardvideo();
        Assert.Equal(new[]
        {
            "ad: banner TOP Banner", "ad: banner BOTTOM SmartBanner", "ad: interstitial any", "Interstitial has been closed.",
            "ad: interstitial Unity", "Interstitial has been closed.", "ad: banner hidden",
            "ad: rewarded video any", "complete", "ad: rewarded video Unity", "complete",
        }, Game.Run().Trim().Split(System.Environment.NewLine));
        // Two rewarded videos complete, but only the callback passed to ShowRewardedVideo counts,
        // so the total is 1.
        Assert.Equal(1, rewards);

        ads.RemoveAds();
        ads.ShowBanner();
        ads.ShowInterstitial();
        ads.ShowInterstitial(SupportedAdvertisers.Unity);
        Assert.Equal("", Game.Run());
    }
}
