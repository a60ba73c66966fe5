// Stand-in for the AdUnion SDK's AdUnionPlugin.Adunion4Unity and AdPayCallback: closing the banner
// is logged; Pay goes to the billing stand-in (UnityEngine.Purchasing.StoreStandIn), which
// declines it unless a test approved it. A paid order calls the callback set on AdPayCallback on
// the next frame.
using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace AdUnionPlugin
{
    public class Adunion4Unity
    {
        static readonly Adunion4Unity instance = new Adunion4Unity();

        public static Adunion4Unity Instance
        {
            get { return instance; }
        }

        public void CloseBanner()
        {
            Debug.Log("Adunion: banner closed");
        }

        public void Pay(string sku)
        {
            Debug.Log("Adunion: Pay " + sku);
            StoreStandIn.Pay(sku, AdPayCallback.Instance.Paid);
        }
    }

    public class AdPayCallback
    {
        static readonly AdPayCallback instance = new AdPayCallback();
        Action onPaid;

        public static AdPayCallback Instance
        {
            get { return instance; }
        }

        public void SetCallback(Action callback)
        {
            onPaid = callback;
        }

        internal void Paid()
        {
            Action callback = onPaid;
            onPaid = null;
            SdkCallbacks.Call(callback);
        }
    }
}
