// Stand-in for EasyMobile's in-app purchase (IAPManager): a billing service that answers unpaid.
using System;

namespace EasyMobile
{
    public class IAPProduct
    {
        public string Name { get; internal set; }
    }

    public static class IAPManager
    {
        public static event Action<IAPProduct> PurchaseCompleted;
        public static event Action<IAPProduct> PurchaseFailed;

        public static bool IsProductOwned(string productName)
        {
            return false;
        }

        public static void Purchase(string productName)
        {
            PurchaseFailed?.Invoke(new IAPProduct { Name = productName });
        }

        // Only the tests may complete a purchase.
        internal static void CompletePurchase(string productName)
        {
            PurchaseCompleted?.Invoke(new IAPProduct { Name = productName });
        }
    }
}
