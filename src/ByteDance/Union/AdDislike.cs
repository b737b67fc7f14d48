/*
 * Wraps an Android Java ad object: each method forwards to the Java method with the matching
 * string name, and a listener is wrapped in a callback proxy before it is handed to Java.
 */
using UnityEngine;

namespace ByteDance.Union
{
    public sealed class AdDislike
    {
        private readonly AndroidJavaObject ad;

        internal AdDislike(AndroidJavaObject ad)
        {
            this.ad = ad;
        }

        public void ShowDislikeDialog()
        {
            ad.Call("showDislikeDialog");
        }

        public void SetDislikeInteractionCallback(IDislikeInteractionListener listener)
        {
            DislikeInteractionCallback proxy = new DislikeInteractionCallback(listener);
            ad.Call("setDislikeInteractionCallback", proxy);
        }
    }
}
