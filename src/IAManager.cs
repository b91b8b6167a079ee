/*
 * Keeps the remove-ads purchase in step with the FSAdManager on the same object. Start reads
 * ownership from the purchase library and passes it to the ad manager, the button and PlayerPrefs.
 * RemoveAds starts a purchase. The completion handler is subscribed only while this component is
 * enabled, and it applies the same removal as soon as the purchase finishes.
 */
using EasyMobile;
using UnityEngine;
using Vision.Menu;

public class IAManager : MonoBehaviour
{
    private FSAdManager adManager;
    public GameObject removeAdsBtn;

    void Start()
    {
        adManager = GetComponent<FSAdManager>();
        // The product name must match the one passed to Purchase and checked in
        // OnPurchaseCompleted.
        bool adsRemoved = IAPManager.IsProductOwned("Remove Ads");
        adManager.adsRemoved = adsRemoved;
        removeAdsBtn.SetActive(!adsRemoved);
        if (adsRemoved)
            adManager.DestroyBanner();
        // Written on every start, so the stored flag follows the store's ownership and overwrites
        // any value set earlier.
        PlayerPrefs.SetInt("adsRemoved", adsRemoved ? 1 : 0);
    }

    public void RemoveAds()
    {
        IAPManager.Purchase("Remove Ads");
    }

    private void OnEnable()
    {
        IAPManager.PurchaseCompleted += OnPurchaseCompleted;
        IAPManager.PurchaseFailed += OnPurchaseFailed;
    }


    private void OnDisable()
    {
        IAPManager.PurchaseCompleted -= OnPurchaseCompleted;
        IAPManager.PurchaseFailed -= OnPurchaseFailed;
    }

    private void OnDestroy()
    {
        IAPManager.PurchaseCompleted -= OnPurchaseCompleted;
        IAPManager.PurchaseFailed -= OnPurchaseFailed;
    }

    void OnPurchaseFailed(IAPProduct iapProduct)
    {
        MobileNativeUI.ShowToast("In-App Purchase Failed!");
    }

    private void OnPurchaseCompleted(IAPProduct iapProduct)
    {
        // Purchases of other products raise the same event and are ignored here.
        if (iapProduct.Name == "Remove Ads")
        {
            PlayerPrefs.SetInt("adsRemoved", 1);
            adManager.adsRemoved = true;
            adManager.DestroyBanner();
            removeAdsBtn.SetActive(false);
            AdManager.RemoveAds();
        }
    }
}
