/*
 * Routes broadcast service signals from the IPC connection to a single callback object, keeping
 * all state in statics guarded by one lock. The order of use is InitTVSConnection, then
 * SetCallback, which registers OnSignal on the connection once, then Subscribe for each signal
 * type and profile/screen pair. UnsetCallback detaches OnSignal and drops the callback object. For
 * each signal, OnSignal decodes the message, updates the terminated flag for activate and
 * deactivate signals, and passes the values and the stored user data to the callback object.
 */
using System;
using System.Collections.Generic;

using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Core;

namespace Tizen.TV.Broadcast.TVService.API.Bridges
{
    /// <summary>
    /// One subscriber per process: Subscribe adds a match rule for the signal on the shared
    /// connection and keeps the user data for it; every signal the connection delivers is read
    /// (profile, screen, data) and handed to the one callback object with that user data.
    /// </summary>
    internal class SignalSubscriber : ISignalSubscriber
    {
        private static readonly object locker = new object();
        private static readonly SignalSubscriber instance = new SignalSubscriber();
        /// <summary>
        /// This must be set before SetCallback, which uses it without a null check; Subscribe
        /// instead fails with -1 while it is null.
        /// </summary>
        private static TVServiceAPIConnection tvsConnection = null;
        private static SignalCallbackObject callbackObject = null;
        // Kept referenced while the native side holds it.
        private static IPCCallbackFunction signalCallback = null;
        /// <summary>
        /// Keyed by signal type and handle; subscribing the same pair again replaces the user data,
        /// and UnsetCallback leaves the entries in place.
        /// </summary>
        private static Dictionary<KeyValuePair<SignalType, TVSHandle>, object> userDatas = new Dictionary<KeyValuePair<SignalType, TVSHandle>, object>();

        private SignalSubscriber()
        {
        }

        internal static SignalSubscriber Instance()
        {
            return instance;
        }

        internal static void InitTVSConnection(TVServiceAPIConnection pTVSConnection)
        {
            lock (locker)
            {
                tvsConnection = pTVSConnection;
            }
        }

        internal static void SetCallback(SignalCallbackObject callbackobj)
        {
            lock (locker)
            {
                callbackObject = callbackobj;
                // Only the first SetCallback registers OnSignal; later calls just replace the
                // callback object that OnSignal reads.
                if (signalCallback == null)
                {
                    signalCallback = OnSignal;
                    tvsConnection.SetCallbackFunction(EIPCMessageType.IPC_MESSAGE_SIGNAL, signalCallback);
                }
            }
        }

        internal static void UnsetCallback()
        {
            lock (locker)
            {
                if (signalCallback != null && tvsConnection != null)
                {
                    tvsConnection.UnsetCallbackFunction(EIPCMessageType.IPC_MESSAGE_SIGNAL, signalCallback);
                }
                // Both fields are cleared even when there was no connection to detach from, so a
                // later SetCallback registers again.
                signalCallback = null;
                callbackObject = null;
            }
        }

        public int Subscribe(SignalType type, object pUserData, Profile profileid = Profile.Main, ushort screenid = 0)
        {
            TVSHandle tvsHandle = new TVSHandle(profileid, screenid);
            lock (locker)
            {
                if (tvsConnection == null || !tvsConnection.AddMatchRule(EIPCMessageType.IPC_MESSAGE_SIGNAL, (int)type, tvsHandle))
                {
                    Logger.Error("Fail: Subscribe(type=" + type + ", profileid=" + profileid + ", screenid=" + screenid + ")");
                    return -1;
                }
                // The user data is stored only after the match rule succeeds, so a failed
                // subscription never leaves user data behind.
                userDatas[new KeyValuePair<SignalType, TVSHandle>(type, tvsHandle)] = pUserData;
            }
            Logger.Info("Subscribe(type=" + type + ", profileid=" + profileid + ", screenid=" + screenid + ")");
            return 1;
        }

        public int Subscribe(SignalType type)
        {
            // Subscribes for the Main profile and screen 0 with null user data.
            return Subscribe(type, null);
        }

        /// <summary>
        /// The message carries the profile, the screen id and the 8 bytes of signal data, in
        /// this order.
        /// </summary>
        private static unsafe void OnSignal(int messageid, IntPtr data)
        {
            SignalType type = (SignalType)messageid;
            int profile = 0;
            int screenId = 0;
            SignalData signalData = new SignalData();
            MarshalHelperProxy helper = new MarshalHelperProxy();
            // The outputs are pushed in message order so that Load fills profile, screen id and
            // signal data from the buffer in sequence; changing the push order would misread the
            // message.
            helper.PushOut(new ValueWrapper(&profile, profile.GetType()));
            helper.PushOut(new ValueWrapper(&screenId, screenId.GetType()));
            helper.PushOut(new ValueWrapper(&signalData, signalData.GetType()));
            helper.Load(new MessageBuffer(data));

            if (type == SignalType.SignalTvsActivate || type == SignalType.SignalTvsDeactivate)
            {
                // The terminated flag is updated before the callback runs, so the callback already
                // sees the new state.
                ServiceUtility.Instance().SetTerminated(type == SignalType.SignalTvsDeactivate);
            }

            SignalCallbackObject callback;
            object userData;
            // Both values are copied under the lock and the callback runs after the lock is
            // released, so a slow callback does not hold up Subscribe or SetCallback on other
            // threads.
            lock (locker)
            {
                callback = callbackObject;
                userDatas.TryGetValue(new KeyValuePair<SignalType, TVSHandle>(type, new TVSHandle((Profile)profile, (ushort)screenId)), out userData);
            }
            Logger.Debug("OnSignal(type=" + type + ", profile=" + (Profile)profile + ", screenId=" + screenId + ")");
            // With no callback set, the signal goes no further than the terminated-flag update;
            // userData is null when no subscription matches the type, profile and screen.
            callback?.Invoke(type, (Profile)profile, (ushort)screenId, signalData, userData);
        }
    }
}
