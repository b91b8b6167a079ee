/*
 * Tests the ad, purchase and sign-in services of the built scene by reading what they print, which
 * the base class captures in output. Each test builds the scene, calls a service on the "Game"
 * object, then checks the end of the captured text or what it lacks. The signed-in user comes from
 * SIGNED_IN_USER, which the base constructor clears, so a test that wants a user sets it before
 * Scene.Build.
 */
using System;
using System.IO;
using EasyMobile;
using UnityEngine;
using UnityEngine.UI;
using Vision.Menu;
using Xunit;

public class ServiceTests : SceneTest
{
    [Fact]
    public void AdsShowOncePerLoadHeyzapFirst()
    {
        Scene.Build();
        FSAdManager ads = Get<FSAdManager>("Game");
        for (int i = 0; i < 4; i++)
            ads.ShowInterstitialAd();
        ads.ShowRewardedAd();
        ads.ShowRewardedAd();
        ads.ChangeBannerPosition(BannerAdPosition.Top);
        ads.HideBanner();
        ads.DestroyBanner();
        // The expected tail has three interstitial lines for four calls, alternating Heyzap and
        // Chartboost, and one rewarded line for two calls; moving the banner to Top prints a
        // destroy and then a show.
        Assert.EndsWith(string.Join("\n", "Banner ad shown at Bottom", "Interstitial ad shown: Heyzap",
            "Interstitial ad shown: Chartboost", "Interstitial ad shown: Heyzap", "Rewarded ad shown",
            "Banner ad destroyed", "Banner ad shown at Top", "Banner ad hidden", "Banner ad destroyed", ""), output.ToString());
    }

    [Fact]
    public void RemovingAdsUnpaidFailsAndACompletedPurchaseRemovesThem()
    {
        Scene.Build();
        // No purchase has completed yet, so this is expected to toast a failure and leave the
        // RemoveAds button in place.
        Get<IAManager>("Game").RemoveAds();
        Assert.Contains("Toast: In-App Purchase Failed!", output.ToString());
        Assert.NotNull(Scene.Find("RemoveAds"));
        IAPManager.CompletePurchase("Remove Ads");
        Assert.Null(Scene.Find("RemoveAds"));
        Assert.EndsWith("Banner ad destroyed\n", output.ToString());
        Get<FSAdManager>("Game").ShowInterstitialAd();
        Assert.True(AdManager.IsAdRemoved());
        // This checks the whole output, so no interstitial may have shown at any point in the
        // test.
        Assert.DoesNotContain("Interstitial", output.ToString());
    }

    [Fact]
    public void ASignedInUserIsShownWithTheAvatarSavedOnDisk()
    {
        Environment.SetEnvironmentVariable("SIGNED_IN_USER", "Ann");
        Scene.Build();
        Assert.Equal("Ann", TextOf("UserName"));
        Assert.Equal(96, Get<Image>("UserImage").sprite.texture.width);
        // persistentDataPath points at the fresh temp folder from the base constructor, so this
        // file must have been written during this test.
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "Obvolix Technologies Inc.", "Ann", "Ann.png")));
        GPGManager gpg = Get<GPGManager>("Game");
        gpg.ShowLeaderboard();
        gpg.ShowAchievements();
        gpg.ReportScore(250, "Fastest Draw");
        Assert.EndsWith("Leaderboard shown: Fastest Draw\nAchievements shown\nScore reported to Fastest Draw: 250\n", output.ToString());
    }

    [Fact]
    public void AFailedSignInShowsAGuestAndReportsNoScore()
    {
        // SIGNED_IN_USER is still null here, so sign-in is expected to fail.
        Scene.Build();
        Assert.Equal("Guest", TextOf("UserName"));
        Assert.Equal("Guest", Get<Image>("UserImage").sprite.name);
        Assert.Contains("Toast: Login Failed!!!", output.ToString());
        Get<GPGManager>("Game").ReportScore(250, "Fastest Draw");
        Assert.DoesNotContain("Score reported", output.ToString());
    }
}
