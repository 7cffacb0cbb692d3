/*
 * Adapts a Java purchase object to the ads purchase interface, forwarding each member to a named
 * Java method.
 */
using UnityEngine;

namespace GoogleMobileAds.Android
{
    class CustomInAppPurchase : Api.ICustomInAppPurchase
    {
        private AndroidJavaObject purchase;

        public CustomInAppPurchase(AndroidJavaObject purchase)
        {
            this.purchase = purchase;
        }

        public string ProductId
        {
            get { return purchase.Call<string>("getProductId"); }
        }

        public void RecordResolution(Api.PurchaseResolutionType resolution)
        {
            // The resolution enum is passed to Java as its integer value.
            purchase.Call("recordResolution", (int)resolution);
        }
    }
}
