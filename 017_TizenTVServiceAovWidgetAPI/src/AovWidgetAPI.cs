/*
 * Public facade: each method forwards to the lazily created internal implementation singleton, so
 * all AovWidgetAPI instances share one widget state, callback set and message port.
 */
using System;

namespace Tizen.TV.Service.AovWidgetAPI
{
    /// <summary>
    /// [IAovWidgetAPI](IAovWidgetAPI.cs) implementation class
    /// </summary>
    public class AovWidgetAPI : IAovWidgetAPI
    {
        private static readonly AovWidgetAPI _Instance = new AovWidgetAPI();

        public AovWidgetAPI()
        {
        }
        /// <summary>
        /// Get Instance
        /// </summary>
        /// <returns>Singleton instance of AovWidgetAPI</returns>
        public static AovWidgetAPI GetInstance()
        {
            return _Instance;
        }

        /// <seealso cref="IAovWidgetAPI.InitializeAovWidgetAPI" />
        public bool InitializeAovWidgetAPI(string AppId, AovWidgetCallbacks callbacks, IntPtr pData)
        {
            // Returns false if opening the port throws, though AppId, callbacks and the Launch
            // state are already stored.
            return AovWidgetAPIImpl.Instance.InitializeAovWidgetAPI(AppId, callbacks, pData);
        }

        /// <seealso cref="IAovWidgetAPI.FinalizeAovWidgetAPI" />
        public bool FinalizeAovWidgetAPI()
        {
            return AovWidgetAPIImpl.Instance.FinalizeAovWidgetAPI();
        }

        /// <seealso cref="IAovWidgetAPI.GetAOVWidgetState" />
        public AOVWidgetState GetAOVWidgetState()
        {
            return AovWidgetAPIImpl.Instance.GetAOVWidgetState();
        }

        /// <seealso cref="IAovWidgetAPI.NotifyWidgetStatus" />
        public bool NotifyWidgetStatus(string key, string value)
        {
            // Returns false on an empty key or value or a failed send; the pair goes as one bundle
            // item to the widget viewer.
            return AovWidgetAPIImpl.Instance.NotifyWidgetStatus(key, value);
        }
    }
}
