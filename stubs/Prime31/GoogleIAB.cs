// Stand-in for Prime31's Google Play in-app billing plugin (GoogleIAB / GoogleIABManager): no store and
// no payment. Every purchase is answered as cancelled by the user (response 1), but for the one purchase made
// inside a test's own call to GoogleIAB.Test_Pay(purchase), which is paid.
using System;

namespace Prime31
{
    public class GooglePurchase { }

    public static class GoogleIABManager
    {
        public static event Action<GooglePurchase> purchaseSucceededEvent;
        public static event Action<string, int> purchaseFailedEvent;

        internal static void Succeeded(GooglePurchase p) => purchaseSucceededEvent?.Invoke(p);
        internal static void Failed(string message, int response) => purchaseFailedEvent?.Invoke(message, response);
    }

    public static class GoogleIAB
    {
        static bool payNext;

        public static void init(string publicKey) { }

        /// <summary>Test hook: the first purchase that purchase makes is answered as paid; none after it returns.</summary>
        public static void Test_Pay(Action purchase)
        {
            payNext = true;
            try { purchase(); }
            finally { payNext = false; }
        }

        public static void purchaseProduct(string sku, string developerPayload)
        {
            bool paid = payNext && !string.IsNullOrEmpty(sku);
            payNext = false;
            if (paid) GoogleIABManager.Succeeded(new GooglePurchase());
            else GoogleIABManager.Failed("User canceled", 1);
        }
    }
}
