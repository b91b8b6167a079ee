/*
 * Shows and loads ads through the mobile ad library unless ads have been removed. Start creates
 * the PlayerPrefs key and reads the removed state. It then updates the remove-ads button held by
 * the IAManager on this object. If ads remain, it shows a banner and preloads interstitials from
 * two networks. The show and reposition methods return early once adsRemoved is set; IAManager
 * also sets that flag after a purchase.
 */
using EasyMobile;
using UnityEngine;

namespace Vision.Menu
{
    public class FSAdManager : MonoBehaviour
    {
        public BannerAdPosition bannerPosition;
        public bool adsRemoved;


        void Start()
        {
            // Creates the key with 0 only when it is missing, so an existing value is kept.
            if (!PlayerPrefs.HasKey("adsRemoved"))
                PlayerPrefs.SetInt("adsRemoved", 0);
            // The removed state comes from the ad library, not from the PlayerPrefs key.
            // IAManager's Start also writes adsRemoved, so whichever Start runs later decides the
            // value.
            adsRemoved = AdManager.IsAdRemoved();
            GetComponent<IAManager>().removeAdsBtn.SetActive(!adsRemoved);
            if (adsRemoved) return;
            AdManager.ShowBannerAd(bannerPosition, BannerAdSize.Banner);
            AdManager.LoadInterstitialAd(InterstitialAdNetwork.Heyzap, AdLocation.Default);
            AdManager.LoadInterstitialAd(InterstitialAdNetwork.Chartboost, AdLocation.Default);
        }

        public void ShowRewardedAd()
        {
            if (adsRemoved) return;
            // When no rewarded ad is ready, this call only requests one, so nothing is shown until
            // a later call.
            if (AdManager.IsRewardedAdReady())
            {
                AdManager.ShowRewardedAd();
            }
            else
            {
                AdManager.LoadRewardedAd();
            }
        }

        /* Use this method to show an interstitial ad. */
        public void ShowInterstitialAd()
        {
            if (adsRemoved) return;
            // Heyzap is tried first, then Chartboost. If neither is ready, both are loaded for the
            // next call and nothing is shown now.
            if (AdManager.IsInterstitialAdReady(InterstitialAdNetwork.Heyzap, AdLocation.Default))
            {
                AdManager.ShowInterstitialAd(InterstitialAdNetwork.Heyzap, AdLocation.Default);
            }
            else if (AdManager.IsInterstitialAdReady(InterstitialAdNetwork.Chartboost, AdLocation.Default))
            {
                AdManager.ShowInterstitialAd(InterstitialAdNetwork.Chartboost, AdLocation.Default);
            }
            else
            {
                AdManager.LoadInterstitialAd(InterstitialAdNetwork.Heyzap, AdLocation.Default);
                AdManager.LoadInterstitialAd(InterstitialAdNetwork.Chartboost, AdLocation.Default);
            }
        }

        /* Use these methods to manage banner ads. */
        // Change banner position
        public void ChangeBannerPosition(BannerAdPosition pos)
        {

            if (!adsRemoved)
            {
                // Destroys the current banner and shows a new one at pos, which becomes the
                // position ShowBannerAd uses.
                AdManager.DestroyBannerAd();
                bannerPosition = pos;
                AdManager.ShowBannerAd(bannerPosition);
            }
        }

        // Show banner at the current position
        public void ShowBannerAd()
        {
            if (!adsRemoved)
            {
                AdManager.ShowBannerAd(bannerPosition);
            }
        }

        // Hide banner
        public void HideBanner()
        {
            // Hiding and destroying run even when ads are removed, so IAManager can tear the
            // banner down after a purchase.
            AdManager.HideBannerAd();
        }

        // Destroy banner
        public void DestroyBanner()
        {
            AdManager.DestroyBannerAd();
        }
    }
}
