// Stand-in for EasyMobile's ads (AdManager): shows no ad, prints one line for each one shown.
using System.Collections.Generic;
using UnityEngine;

namespace EasyMobile
{
    public enum BannerAdPosition
    {
        Top,
        Bottom
    }

    public enum BannerAdSize
    {
        Banner
    }

    public enum AdLocation
    {
        Default
    }

    public enum InterstitialAdNetwork
    {
        Heyzap,
        Chartboost
    }

    public static class AdManager
    {
        private const string RemovedKey = "AdManager.adsRemoved";
        private static readonly HashSet<InterstitialAdNetwork> loaded = new HashSet<InterstitialAdNetwork>();
        private static bool rewardedLoaded;

        public static void ShowBannerAd(BannerAdPosition position, BannerAdSize size = BannerAdSize.Banner)
        {
            Debug.Log("Banner ad shown at " + position);
        }

        public static void HideBannerAd()
        {
            Debug.Log("Banner ad hidden");
        }

        public static void DestroyBannerAd()
        {
            Debug.Log("Banner ad destroyed");
        }

        public static void LoadInterstitialAd(InterstitialAdNetwork network, AdLocation location)
        {
            // The ad is ready at once with no fetch, while EasyMobile loads it from the network,
            // which can take time or fail.
            loaded.Add(network);
        }

        public static bool IsInterstitialAdReady(InterstitialAdNetwork network, AdLocation location)
        {
            return loaded.Contains(network);
        }

        // Each load is shown once.
        public static void ShowInterstitialAd(InterstitialAdNetwork network, AdLocation location)
        {
            if (loaded.Remove(network))
                Debug.Log("Interstitial ad shown: " + network);
        }

        public static void LoadRewardedAd()
        {
            rewardedLoaded = true;
        }

        public static bool IsRewardedAdReady()
        {
            return rewardedLoaded;
        }

        public static void ShowRewardedAd()
        {
            if (rewardedLoaded)
                Debug.Log("Rewarded ad shown");
            rewardedLoaded = false;
        }

        public static void RemoveAds()
        {
            PlayerPrefs.SetInt(RemovedKey, 1);
        }

        public static bool IsAdRemoved()
        {
            return PlayerPrefs.GetInt(RemovedKey) == 1;
        }

        internal static void Reset()
        {
            loaded.Clear();
            rewardedLoaded = false;
        }
    }
}
