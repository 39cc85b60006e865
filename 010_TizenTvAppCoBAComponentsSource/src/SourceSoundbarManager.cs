/*
 * Turns two HDMI-CEC app signals into plain notifications for registered listeners. The single
 * instance, created on first GetInstance, subscribes one handler to both signals on a background
 * task. Every signal then invokes each delegate in a static list filled by
 * RegisterSecondDepthChanged. The finalizer undoes the subscription and closes the CEC proxy.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.System.Hdmicec;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public class SourceSoundBarManager
    {
        private static SourceSoundBarManager instance;
        /// <summary>
        /// The first call constructs the instance and starts the subscription; later calls return
        /// that same object.
        /// </summary>
        internal static SourceSoundBarManager GetInstance()
        {
            if (instance == null)
            {
                instance = new SourceSoundBarManager();
            }
            return instance;
        }

        public delegate void SecondDepthChanged();

        /// <summary>
        /// Keeping the handler in a field keeps the delegate reachable while it is subscribed, so
        /// it cannot be collected while still registered.
        /// </summary>
        private cec_signal_handler_cb cecCallback = null;
        private static List<SecondDepthChanged> callbackList = null;

        private SourceSoundBarManager()
        {
            // Subscription runs asynchronously, so signals arriving before the task finishes are
            // not delivered; both signals share one handler.
            FSParallelThread.Task((o) =>
            {
                FSLogger.InfoC("Subscribe CEC Callback");
                HdmiCec.CecInitProxy();
                cecCallback = OnCecCallback;
                HdmiCec.CecSubscribeSignal((uint)cec_signal_e.CEC_APP_SIGNAL_C, cecCallback, IntPtr.Zero);
                HdmiCec.CecSubscribeSignal((uint)cec_signal_e.CEC_APP_SIGNAL_B, cecCallback, IntPtr.Zero);
                return null;
            }, null, false);
        }

        ~SourceSoundBarManager()
        {
            FSLogger.InfoC("Unsubscribe CEC Callback");
            HdmiCec.CecUnsubscribeSignal((uint)cec_signal_e.CEC_APP_SIGNAL_C);
            HdmiCec.CecUnsubscribeSignal((uint)cec_signal_e.CEC_APP_SIGNAL_B);
            HdmiCec.CecCloseProxy();
            cecCallback = null;
        }

        /// <summary>
        /// Ignores the signal contents and user data and calls every listener in registration
        /// order; a listener must not register or unregister during this loop, because changing a
        /// List while enumerating it throws InvalidOperationException.
        /// </summary>
        private void OnCecCallback(IntPtr signal_message, IntPtr user_data)
        {
            FSLogger.InfoC("OnCecCallback");
            if (callbackList == null)
            {
                return;
            }
            foreach (var callback in callbackList)
            {
                callback();
            }
        }

        /// <summary>
        /// Duplicates are kept, so a delegate registered twice is called twice per signal.
        /// </summary>
        public void RegisterSecondDepthChanged(SecondDepthChanged callback)
        {
            FSLogger.DebugC();
            if (callback == null)
            {
                FSLogger.ErrorC("callback is null!");
                return;
            }

            if (callbackList == null)
            {
                callbackList = new List<SecondDepthChanged>();
            }
            callbackList.Add(callback);
        }

        public void UnregisterSecondDepthChanged(SecondDepthChanged callback)
        {
            FSLogger.DebugC();
            if (callback == null || callbackList == null)
            {
                FSLogger.ErrorC("callback or callbackList is null!");
                return;
            }
            // Remove drops only the first matching entry; a delegate not in the list is ignored.
            callbackList.Remove(callback);
        }
    }
}
