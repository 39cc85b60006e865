/*
 * Wraps a native bridge for a TV context-aware service. Most operations first check a flag
 * computed once from system configuration, throw NotImplementedException when the service is off,
 * and otherwise forward to an interop call. Synchronous reads and writes pass a subject path and
 * JSON text straight through, and many small wrappers only fix the subject path. Asynchronous
 * requests and subscriptions are tracked in two static lists so that native callbacks can be
 * routed back to the caller's delegate; InitService and FiniService clear both lists. The channel
 * change event attaches its native callback when the first handler is added and detaches it when
 * the last handler is removed.
 */
using System;
using System.Collections.Generic;
using static Interop.BridgeAPI;
namespace Tizen.TV.ContextAware
{
    /// <summary>
    /// Provides the methods for ContextAware features
    /// </summary>
    internal class ContextAwareImpl
    {
        #region Private Member
        /// <summary>
        /// Set once by the constructor and read by every gated method, so configuration changes
        /// after the singleton is created are not picked up.
        /// </summary>
        private bool isServiceEnabled = false;
        #endregion Private Member

        #region Constructor
        /// <summary>
        /// Private, so the only way to get an instance is the Instance property. The service check
        /// and its configuration lookups therefore run once, on first access.
        /// </summary>
        private ContextAwareImpl()
        {
            isServiceEnabled = CheckServiceEnabled();
        }

        /// <summary>
        /// Detaches the native channel callback only while handlers are still attached. If every
        /// handler was removed earlier, the remove accessor has already detached it.
        /// </summary>
        ~ContextAwareImpl()
        {
            if (_channelChanged != null)
            {
                UnRegisterChannelChangeEvent();
            }
        }
        #endregion Constructor

        const string LOG_TAG = "CS_CAF";

        #region static Member
        /// <summary>
        /// The exact value the configured manufacturer string must equal for the service to count
        /// as enabled.
        /// </summary>
        private static string manufacturer = "Quavilor";

        /// <summary>
        /// Read as a boolean feature flag. The manufacturer key below is read as a string.
        /// </summary>
        private static string service_fms_key = "com.quavilor/featureconf/contextaware.service_enable";
        private static string manufacturer_fms_key = "com.quavilor/featureconf/product.manufacturer";

        /// <summary>
        /// Static, so it is shared with the static OnSubscribeCallback. That callback has no
        /// instance and finds API callbacks by looking up the subject here.
        /// </summary>
        static List<ContextAwareCallbackArgs> m_CallbackList = new List<ContextAwareCallbackArgs>();
        /// <summary>
        /// Holds pending requests. Each entry is added by Request and removed by OnRequestReply
        /// when its reply arrives, or dropped in bulk by InitService or FiniService.
        /// </summary>
        static List<ContextAwareRequestCallbackArgs> m_RequestCallbackList = new List<ContextAwareRequestCallbackArgs>();
        #endregion

        public bool GetServiceEnabled() => isServiceEnabled;

        /// <summary>
        /// Logs the custom and platform values of the manufacturer key for diagnostics before
        /// deciding; a null lookup is logged as empty text. Only the custom value takes part in the
        /// decision.
        /// </summary>
        internal bool CheckServiceEnabled()
        {
            Log.Info(LOG_TAG, Tizen.TV.System.Config.system_info.GetCustomString(manufacturer_fms_key) ?? "");
            Log.Info(LOG_TAG, Tizen.TV.System.Config.system_info.GetPlatformString(manufacturer_fms_key) ?? "");
            bool res = Tizen.TV.System.Config.system_info.GetCustomBoolean(service_fms_key);
            string sysManufacturer = Tizen.TV.System.Config.system_info.GetCustomString(manufacturer_fms_key);
            // The service is enabled only if the feature flag is true and the manufacturer string
            // equals the expected value exactly, using an ordinal, case-sensitive comparison.
            // A null value returns false.
            return (res && (sysManufacturer != null) && (string.CompareOrdinal(sysManufacturer, manufacturer) == 0));
        }

        /// <summary>
        /// Clears both routing lists before starting the native service, so entries from an earlier
        /// session can no longer be matched by incoming callbacks. Returns the native result
        /// unchanged.
        /// </summary>
        internal bool InitService()
        {
            if (!isServiceEnabled)
                throw new NotImplementedException();

            // The Count check changes nothing: clearing an empty list has the same effect.
            if(m_CallbackList.Count > 0)
            {
                m_CallbackList.Clear();
            }

            if (m_RequestCallbackList.Count > 0)
            {
                m_RequestCallbackList.Clear();
            }
            return CS_InitService();
        }

        /// <summary>
        /// Clears the lists before shutting down. A late reply for a cleared request then fails the
        /// Remove in OnRequestReply and is dropped. A late subscription event finds no matching
        /// subject and calls nothing.
        /// </summary>
        internal bool FiniService()
        {
            if (!isServiceEnabled)
                throw new NotImplementedException();

            if (m_CallbackList.Count > 0)
            {
                m_CallbackList.Clear();
            }

            if (m_RequestCallbackList.Count > 0)
            {
                m_RequestCallbackList.Clear();
            }

            return CS_FiniService();
        }

        internal bool SetSourceAndModel(ContextAwareSrcType srcType, ContextAwareModelType modelType)
        {
            if (!isServiceEnabled)
                throw new NotImplementedException();

            return CS_SetSourceAndModel(srcType, modelType);
        }

        /// <summary>
        /// Both ref arguments are filled in by the native call. The bool result reports whether
        /// that call succeeded.
        /// </summary>
        internal bool GetSourceAndModel(ref ContextAwareSrcType srcType, ref ContextAwareModelType modelType)
        {
            if (!isServiceEnabled)
                throw new NotImplementedException();

            return CS_GetSourceAndModel(ref srcType, ref modelType);
        }

        /// <summary>
        /// elementSize is passed by reference to the native call, which may update it. A null or
        /// whitespace-only result becomes an InvalidOperationException rather than a false return,
        /// so the method returns either true or throws.
        /// </summary>
        internal bool GetChannelList(out string channelList, ref int elementSize)
        {
            if (!isServiceEnabled)
                throw new NotImplementedException();

            string result = CS_GetChannelList(ref elementSize);
            if (string.IsNullOrWhiteSpace(result))
            {
                throw new InvalidOperationException(
                        "error! get most watched channel lists");
            }
            channelList = result;
            return true;
        }

        /// <summary>
        /// Follows the same pattern as GetChannelList: blank native output throws, and any other
        /// output is returned through channelInfo with true.
        /// </summary>
        internal bool GetCurrentChannelInfo(out string channelInfo)
        {
            if (!isServiceEnabled)
                throw new NotImplementedException();

            string result = CS_GetCurrentChannelInfo();
            if (string.IsNullOrWhiteSpace(result))
            {
                throw new InvalidOperationException(
                        "error! get the current channel info");
            }
            channelInfo = result;
            return true;
        }

        /// <summary>
        /// Returns nothing: a false result from the native call is turned into an
        /// InvalidOperationException.
        /// </summary>
        internal void RemoveChannelFromList(int major, int minor, ContextAwareSrcExtType srcExtType)
        {
            if (!isServiceEnabled)
                throw new NotImplementedException();

            bool result = false;

            result = CS_RemoveChannelFromList(major, minor, srcExtType);

            if (!result)
            {
                throw new InvalidOperationException(
                    "Failed RemoveChannelFromList");
            }
        }

        /// <summary>
        /// Works like RemoveChannelFromList but also passes serviceID to the native side. It throws
        /// an exception with the same message on failure.
        /// </summary>
        internal void RemoveChannelFromListWithServiceID(int major, int minor, string serviceID, ContextAwareSrcExtType srcExtType)
        {
            if (!isServiceEnabled)
                throw new NotImplementedException();

            bool result = false;

            result = CS_RemoveChannelFromListWithServiceID(major, minor, serviceID, srcExtType);

            if (!result)
            {
                throw new InvalidOperationException(
                    "Failed RemoveChannelFromList");
            }
        }

        /// <summary>
        /// Keeps the lambda in a field so the delegate handed to the native side stays referenced
        /// while it is registered. The lambda reads _channelChanged at each event, so handlers
        /// added later are reached, and it passes null as the sender. The add accessor ignores the
        /// bool result.
        /// </summary>
        private bool RegisterChannelChangeEvent()
        {
            if (!isServiceEnabled)
                throw new NotImplementedException();

            _channelChangedCallback = (ContextAwareEventType EventType, string EventData, int EventSize, IntPtr UserData) =>
            {
                // Checked on each event because every handler may have been removed before the
                // native side stops calling.
                if (_channelChanged != null)
                {
                    _channelChanged(null, new ChannelChangedEventArgs(EventType, EventData, EventSize));
                }
            };
            return CS_RegisterChannelCallback(_channelChangedCallback, IntPtr.Zero);
        }

        /// <summary>
        /// Detaches the native channel callback. The remove accessor and the finalizer call this;
        /// _channelChangedCallback itself is left in place.
        /// </summary>
        private bool UnRegisterChannelChangeEvent()
        {
            if (!isServiceEnabled)
                throw new NotImplementedException();

            return CS_UnRegisterChannelCallback();
        }

        private ChannelChangedCallback _channelChangedCallback;
        private event EventHandler<ChannelChangedEventArgs> _channelChanged;

        /// <summary>
        /// Ties native registration to the handler count. Example: adding A registers, and adding B
        /// makes no native call. Removing A leaves B, so nothing happens; removing B leaves the
        /// event null and unregisters.
        /// </summary>
        internal event EventHandler<ChannelChangedEventArgs> ChannelChanged
        {
            add
            {
                if (_channelChanged == null)
                {
                    RegisterChannelChangeEvent();
                }
                _channelChanged += value;
            }
            remove
            {
                _channelChanged -= value;
                if (_channelChanged == null)
                {
                    UnRegisterChannelChangeEvent();
                }
            }
        }

        /// <summary>
        /// Forwards both strings unchanged. The native result is not examined.
        /// </summary>
        internal void SetFirstscreenAction(string componentId, string jsonData)
        {
            if (!isServiceEnabled)
                throw new NotImplementedException();

            CS_SetFirstscreenAction(componentId, jsonData);
        }

        /// <summary>
        /// Reads a fixed subject with an empty JSON object as input. A null or whitespace-only
        /// answer throws InvalidOperationException instead of being returned.
        /// </summary>
        internal string GetVoiceGuideRecommandList()
        {
            if (!isServiceEnabled)
                throw new NotImplementedException();

            string subjectId = "R/VoiceGuide/RecommandList";
            string inputJson = "{}";
            string outputJson = CS_ContextAware_Read(subjectId, inputJson);
            if (string.IsNullOrWhiteSpace(outputJson))
            {
                throw new InvalidOperationException(
                        "error! get voice recommand list");
            }
            return outputJson;
        }

        /// <summary>
        /// Writes an empty JSON object to a fixed reset subject. Nothing is returned and the native
        /// outcome is not examined.
        /// </summary>
        internal void ResetData()
        {
            if (!isServiceEnabled)
                throw new NotImplementedException();

            string subjectId = "W/ContextAware/ResetData";
            string inputJson = "{}";
            CS_ContextAware_Write(subjectId, inputJson);
        }

        /// <summary>
        /// Sends an empty JSON object as input. Unlike GetVoiceGuideRecommandList, any output is
        /// returned as is, including null or blank text.
        /// </summary>
        internal string Read(string subjectId)
        {
            if (!isServiceEnabled)
                throw new NotImplementedException();

            string inputJson = "{}";
            string outputJson = CS_ContextAware_Read(subjectId, inputJson);
            return outputJson;
        }
        internal string Read(string subjectId, string inputJson)
        {
            if (!isServiceEnabled)
                throw new NotImplementedException();

            string outputJson = CS_ContextAware_Read(subjectId, inputJson);
            return outputJson;
        }

        /// <summary>
        /// Returns true whenever the service is enabled, whatever the native write did.
        /// </summary>
        internal bool Write(string subjectId, string inputJson)
        {
            if (!isServiceEnabled)
                throw new NotImplementedException();

            CS_ContextAware_Write(subjectId, inputJson);
            return true;
        }

        /// <summary>
        /// A request is a duplicate when the API delegate, the subject and the user pointer all
        /// equal those of a pending entry. A duplicate is logged and rejected with false before any
        /// native call.
        /// </summary>
        internal bool Request(string subjectId, RequestCallbackObject objCallback, IntPtr pData)
        {
            if (!isServiceEnabled)
                throw new NotImplementedException();

            for (int i = 0; i< m_RequestCallbackList.Count; i++)
            {
                if((m_RequestCallbackList[i].APICallback == objCallback) &&
                    (m_RequestCallbackList[i].Subject == subjectId) &&
                    (m_RequestCallbackList[i].UserData == pData))
                {
                    Log.Error(LOG_TAG, "[Request] Duplicated Subject and Callback" + subjectId);
                    return false;
                }
            }

            // entry starts as null so the lambda can capture the variable; it is assigned on the
            // next line. When the reply arrives, the closure sees the finished record and
            // OnRequestReply can remove exactly that entry.
            ContextAwareRequestCallbackArgs entry = null;
            RequestCallback svCallback = (s, e, u) => OnRequestReply(entry, s, e, u);
            entry = new ContextAwareRequestCallbackArgs(objCallback, svCallback, subjectId, pData);
            // The entry is added before the native call and is stored with its wrapper delegate,
            // which stays referenced while the request is pending.
            m_RequestCallbackList.Add(entry);

            Log.Info(LOG_TAG, "Input Subject : " + subjectId);
            // This overload always sends the same fixed JSON input instead of taking one from the
            // caller.
            string inputJson = "{\"DataSize\" : 10}";
            return CS_ContextAware_Request(subjectId, inputJson, svCallback, pData);
        }

        /// <summary>
        /// Same duplicate check and closure-based bookkeeping as the overload above, but the caller
        /// supplies the JSON input. The JSON is logged before the subject.
        /// </summary>
        internal bool Request(string subjectId, string inputJson, RequestCallbackObject objCallback, IntPtr pData)
        {
            if (!isServiceEnabled)
                throw new NotImplementedException();

            for (int i = 0; i < m_RequestCallbackList.Count; i++)
            {
                if ((m_RequestCallbackList[i].APICallback == objCallback) &&
                    (m_RequestCallbackList[i].Subject == subjectId) &&
                    (m_RequestCallbackList[i].UserData == pData))
                {
                    Log.Error(LOG_TAG, "[Request] Duplicated Subject and Callback" + subjectId);
                    return false;
                }
            }

            ContextAwareRequestCallbackArgs entry = null;
            RequestCallback svCallback = (s, e, u) => OnRequestReply(entry, s, e, u);
            entry = new ContextAwareRequestCallbackArgs(objCallback, svCallback, subjectId, pData);
            m_RequestCallbackList.Add(entry);

            Log.Info(LOG_TAG, "Input JSON : " + inputJson);
            Log.Info(LOG_TAG, "Input Subject : " + subjectId);
            return CS_ContextAware_Request(subjectId, inputJson, svCallback, pData);
        }

        /// <summary>
        /// Uses the same three-part duplicate check as Request. A new delegate to the static
        /// OnSubscribeCallback is created for each subscription and stored in the record, so
        /// Unsubscribe can hand the native side that same delegate. The success message is logged
        /// before the native call returns.
        /// </summary>
        internal bool Subscribe(string subjectId, SubscribeCallbackObject objCallback, IntPtr pData)
        {
            if (!isServiceEnabled)
                throw new NotImplementedException();

            for (int i = 0; i< m_CallbackList.Count; i++)
            {
                if((m_CallbackList[i].APICallback == objCallback) &&
                    (m_CallbackList[i].Subject == subjectId) &&
                    (m_CallbackList[i].UserData == pData))
                {
                    Log.Error(LOG_TAG, "[Subscribe] Duplicated Subject and Callback" + subjectId);
                    return false;
                }
            }

            SubscribeCallback svCallback = new SubscribeCallback(OnSubscribeCallback);
            m_CallbackList.Add(new ContextAwareCallbackArgs(objCallback, svCallback, subjectId, pData));

            Log.Info(LOG_TAG, "Success to subscribe" + subjectId);
            return CS_ContextAware_Subscribe(subjectId, svCallback, pData);
        }

        /// <summary>
        /// Finds the first record that matches the subject, the API delegate and the user pointer.
        /// It passes that record's stored service delegate to the native unsubscribe and returns
        /// the native result. No match logs an error and returns false.
        /// </summary>
        internal bool Unsubscribe(string subjectId, SubscribeCallbackObject objCallback, IntPtr pData)
        {
            if (!isServiceEnabled)
                throw new NotImplementedException();

            for (int i = 0; i < m_CallbackList.Count; i++)
            {
                if ((m_CallbackList[i].APICallback == objCallback) &&
                    (m_CallbackList[i].Subject == subjectId) &&
                    (m_CallbackList[i].UserData == pData))
                {
                    bool retValue = CS_ContextAware_Unsubscribe(subjectId, m_CallbackList[i].ServiceCallback, pData);
                    // The record is removed even when the native unsubscribe returned false, so a
                    // retry with the same arguments will not find it.
                    m_CallbackList.RemoveAt(i);
                    Log.Info(LOG_TAG, "Success to unsubscribe Subject and Callback" + subjectId);
                    return retValue;
                }
            }

            Log.Error(LOG_TAG, "Unsubscribe fail, because cannot fine subject and callback");
            return false;
        }

        /// <summary>
        /// Matches on subject only, so every record with that subject is called, including records
        /// stored with different user pointers. Each API callback receives the UserData passed in
        /// from the native side, not the value stored in its record.
        /// </summary>
        public static void OnSubscribeCallback(string Subject, string EventData, IntPtr UserData)
        {
            for (int i = 0; i < m_CallbackList.Count; i++)
            {
                if (m_CallbackList[i].Subject == Subject)
                {
                    m_CallbackList[i].APICallback(Subject, EventData, UserData);
                }
            }
        }

        /// <summary>
        /// Remove fails when the entry is no longer in the list, which happens after InitService or
        /// FiniService clears it or after an earlier reply for it. The API callback is then
        /// skipped, so each request's callback runs at most once. Removal compares references,
        /// because the record type shown here does not override Equals.
        /// </summary>
        private static void OnRequestReply(ContextAwareRequestCallbackArgs entry, string Subject, string EventData, IntPtr UserData)
        {
            if (!m_RequestCallbackList.Remove(entry))
            {
                return;
            }
            entry.APICallback(Subject, EventData, UserData);
            Log.Info(LOG_TAG, "Finish RequestCallback, Remain Request List Size : " + m_RequestCallbackList.Count);
        }

        /// <summary>
        /// The named methods from here on only fix a subject path. Read variants forward to
        /// Read(subject, json), Request variants to the Request overload that takes JSON, and
        /// Subscribe/Unsubscribe pairs reuse one subject string, so Unsubscribe can find the record
        /// its Subscribe created.
        /// </summary>
        internal string ReadPrefChannelList(string inputJson)
        {
            return Read("Pref/Channel/List", inputJson);
        }

        internal bool RequestPrefChannelList(string inputJson, RequestCallbackObject objCallback, IntPtr pData)
        {
            return Request("Pref/Channel/List", inputJson, objCallback, pData);
        }

        internal bool SubscribePrefChannelList(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return Subscribe("Pref/Channel/List", objCallback, pData);
        }

        internal bool UnsubscribePrefChannelList(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return Unsubscribe("Pref/Channel/List", objCallback, pData);
        }

        internal string ReadPrefChannelListByCurrentSource(string inputJson)
        {
            return Read("Pref/Channel/List/CurrentSource", inputJson);
        }

        internal bool RequestPrefChannelListByCurrentSource(string inputJson, RequestCallbackObject objCallback, IntPtr pData)
        {
            return Request("Pref/Channel/List/CurrentSource", inputJson, objCallback, pData);
        }

        internal string ReadPrefChannelListByCurrentSourceMRU(string inputJson)
        {
            return Read("Pref/Channel/List/CurrentSource/MRU", inputJson);
        }

        internal bool RequestPrefChannelListByCurrentSourceMRU(string inputJson, RequestCallbackObject objCallback, IntPtr pData)
        {
            return Request("Pref/Channel/List/CurrentSource/MRU", inputJson, objCallback, pData);
        }

        internal string ReadPrefChannelListWeekTimeTable(string inputJson)
        {
            return Read("Pref/Channel/List/WeekTimeTable", inputJson);
        }

        internal bool RequestPrefChannelListWeekTimeTable(string inputJson, RequestCallbackObject objCallback, IntPtr pData)
        {
            return Request("Pref/Channel/List/WeekTimeTable", inputJson, objCallback, pData);
        }

        internal bool SubscribePrefChannelListWeekTimeTable(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return Subscribe("Pref/Channel/List/WeekTimeTable", objCallback, pData);
        }

        internal bool UnsubscribePrefChannelListWeekTimeTable(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return Unsubscribe("Pref/Channel/List/WeekTimeTable", objCallback, pData);
        }

        internal string ReadPrefChannelListByServiceProvider(string inputJson)
        {
            return Read("Pref/Channel/List/ServiceProvider", inputJson);
        }

        internal bool RequestPrefChannelListByServiceProvider(string inputJson, RequestCallbackObject objCallback, IntPtr pData)
        {
            return Request("Pref/Channel/List/ServiceProvider", inputJson, objCallback, pData);
        }

        internal string ReadCurrentBroadcastProgram(string inputJson)
        {
            return Read("Ctx/Media/Broadcast/Program/Current", inputJson);
        }

        internal bool RequestCurrentBroadcastProgram(string inputJson, RequestCallbackObject objCallback, IntPtr pData)
        {
            return Request("Ctx/Media/Broadcast/Program/Current", inputJson, objCallback, pData);
        }

        /// <summary>
        /// The subscription uses the Changed subject, while the Read and Request methods above use
        /// the Current subject. The Unsubscribe below must pass the same Changed string.
        /// </summary>
        internal bool SubscribeBroadcastProgram(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return Subscribe("Ctx/Media/Broadcast/Program/Changed", objCallback, pData);
        }

        internal bool UnsubscribeBroadcastProgram(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return Unsubscribe("Ctx/Media/Broadcast/Program/Changed", objCallback, pData);
        }

        internal string ReadCurrentBroadcastStatus(string inputJson)
        {
            return Read("Ctx/Media/Broadcast/Status/Current", inputJson);
        }

        internal bool RequestCurrentBroadcastStatus(string inputJson, RequestCallbackObject objCallback, IntPtr pData)
        {
            return Request("Ctx/Media/Broadcast/Status/Current", inputJson, objCallback, pData);
        }

        internal bool SubscribeBroadcastStatus(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return Subscribe("Ctx/Media/Broadcast/Status/Changed", objCallback, pData);
        }

        internal bool UnsubscribeBroadcastStatus(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return Unsubscribe("Ctx/Media/Broadcast/Status/Changed", objCallback, pData);
        }

        internal string ReadCurrentSourceInfo(string inputJson)
        {
            return Read("Ctx/Media/Source/Info/Current", inputJson);
        }

        internal bool RequestCurrentSourceInfo(string inputJson, RequestCallbackObject objCallback, IntPtr pData)
        {
            return Request("Ctx/Media/Source/Info/Current", inputJson, objCallback, pData);
        }

        internal bool SubscribeSourceInfo(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return Subscribe("Ctx/Media/Source/Info/Changed", objCallback, pData);
        }

        internal bool UnsubscribeSourceInfo(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return Unsubscribe("Ctx/Media/Source/Info/Changed", objCallback, pData);
        }

        internal string ReadCurrentAppInfo(string inputJson)
        {
            return Read("Ctx/App/Info/Current", inputJson);
        }

        internal bool RequestCurrentAppInfo(string inputJson, RequestCallbackObject objCallback, IntPtr pData)
        {
            return Request("Ctx/App/Info/Current", inputJson, objCallback, pData);
        }

        internal bool SubscribeAppInfo(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return Subscribe("Ctx/App/Info/Changed", objCallback, pData);
        }

        internal bool UnsubscribeAppInfo(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return Unsubscribe("Ctx/App/Info/Changed", objCallback, pData);
        }

        internal string ReadCurrentVolumeLevel(string inputJson)
        {
            return Read("Ctx/Sound/Volume/Level/Current", inputJson);
        }

        internal bool RequestCurrentVolumeLevel(string inputJson, RequestCallbackObject objCallback, IntPtr pData)
        {
            return Request("Ctx/Sound/Volume/Level/Current", inputJson, objCallback, pData);
        }

        internal bool SubscribeVolumeLevel(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return Subscribe("Ctx/Sound/Volume/Level/Changed", objCallback, pData);
        }

        internal bool UnsubscribeVolumeLevel(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return Unsubscribe("Ctx/Sound/Volume/Level/Changed", objCallback, pData);
        }

        /// <summary>
        /// This subject has only Subscribe and Unsubscribe wrappers, with no Read or Request
        /// counterpart.
        /// </summary>
        internal bool SubscribeLKFSValue(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return Subscribe("Ctx/Sound/LKFS/Value", objCallback, pData);
        }

        internal bool UnsubscribeLKFSValue(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return Unsubscribe("Ctx/Sound/LKFS/Value", objCallback, pData);
        }

        internal string ReadCurrentSoundOutputStatus(string inputJson)
        {
            return Read("Ctx/Sound/Output/Status/Current", inputJson);
        }

        internal bool RequestCurrentSoundOutputStatus(string inputJson, RequestCallbackObject objCallback, IntPtr pData)
        {
            return Request("Ctx/Sound/Output/Status/Current", inputJson, objCallback, pData);
        }

        internal bool SubscribeSoundOutputStatus(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return Subscribe("Ctx/Sound/Output/Status/Changed", objCallback, pData);
        }

        internal bool UnsubscribeSoundOutputStatus(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return Unsubscribe("Ctx/Sound/Output/Status/Changed", objCallback, pData);
        }

        internal string ReadCurrentSoundOutputMode(string inputJson)
        {
            return Read("Ctx/Sound/Output/Mode/Current", inputJson);
        }

        internal bool RequestCurrentSoundOutputMode(string inputJson, RequestCallbackObject objCallback, IntPtr pData)
        {
            return Request("Ctx/Sound/Output/Mode/Current", inputJson, objCallback, pData);
        }

        internal bool SubscribeSoundOutputMode(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return Subscribe("Ctx/Sound/Output/Mode/Changed", objCallback, pData);
        }

        internal bool UnsubscribeSoundOutputMode(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return Unsubscribe("Ctx/Sound/Output/Mode/Changed", objCallback, pData);
        }

        internal string ReadCurrentSourceStatus(string inputJson)
        {
            return Read("Data/Source/Status/Current", inputJson);
        }

        internal bool RequestCurrentSourceStatus(string inputJson, RequestCallbackObject objCallback, IntPtr pData)
        {
            return Request("Data/Source/Status/Current", inputJson, objCallback, pData);
        }

        internal bool SubscribeSourceStatus(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return Subscribe("Data/Source/Status/Changed", objCallback, pData);
        }

        internal bool UnsubscribeSourceStatus(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return Unsubscribe("Data/Source/Status/Changed", objCallback, pData);
        }

        /// <summary>
        /// The same subject string is used for subscribing here and for writing in
        /// WriteRawStreamingEvent.
        /// </summary>
        internal bool SubscribeStreamingEvent(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return Subscribe("Data/Streaming/Event", objCallback, pData);
        }

        internal bool UnsubscribeStreamingEvent(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return Unsubscribe("Data/Streaming/Event", objCallback, pData);
        }

        internal string ReadCurrentBrightnessLevel(string inputJson)
        {
            return Read("Ctx/Env/Brightness/Level/Current", inputJson);
        }

        internal bool RequestCurrentBrightnessLevel(string inputJson, RequestCallbackObject objCallback, IntPtr pData)
        {
            return Request("Ctx/Env/Brightness/Level/Current", inputJson, objCallback, pData);
        }

        internal bool SubscribeBrightnessLevel(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return Subscribe("Ctx/Env/Brightness/Level/Changed", objCallback, pData);
        }

        internal bool UnsubscribeBrightnessLevel(SubscribeCallbackObject objCallback, IntPtr pData)
        {
            return Unsubscribe("Ctx/Env/Brightness/Level/Changed", objCallback, pData);
        }

        /// <summary>
        /// This subject is reached only through Request, with caller-supplied JSON.
        /// </summary>
        internal bool RequestStatisticApp(string inputJson, RequestCallbackObject objCallback, IntPtr pData)
        {
            return Request("Data/Statistic/App", inputJson, objCallback, pData);
        }

        /// <summary>
        /// Returns what Write returns, which is true whenever the service is enabled.
        /// </summary>
        internal bool WriteRawStreamingEvent(string inputJson)
        {
            return Write("Data/Streaming/Event", inputJson);
        }

        // singleton object 
        private static ContextAwareImpl _instance;

        /// <summary>
        /// Creates the instance lazily on first access. This runs the constructor, and with it the
        /// configuration lookups in CheckServiceEnabled, only then.
        /// </summary>
        internal static ContextAwareImpl Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ContextAwareImpl();
                }
                return _instance;
            }
        }
    }

    /// <summary>
    /// A routing record for a pending request. It pairs the caller's callback with the wrapper
    /// delegate given to the native side, plus the subject and user pointer used for duplicate
    /// detection. All fields are set once in the constructor and exposed read-only.
    /// </summary>
    internal class ContextAwareRequestCallbackArgs
    {
        internal ContextAwareRequestCallbackArgs(RequestCallbackObject pAPICallback, RequestCallback pServiceCallback, string pSubject, IntPtr pUserData)
        {
            mAPICallback = pAPICallback;
            mServiceCallback = pServiceCallback;
            mSubject = pSubject;
            mUserData = pUserData;
        }

        internal RequestCallbackObject APICallback
        {
            get
            {
                return mAPICallback;
            }
        }

        /// <summary>
        /// The wrapper lambda created in Request and passed to the native call. Holding it here
        /// keeps it referenced for as long as the request is pending.
        /// </summary>
        internal RequestCallback ServiceCallback
        {
            get
            {
                return mServiceCallback;
            }
        }

        internal string Subject
        {
            get
            {
                return mSubject;
            }
        }

        /// <summary>
        /// Together with APICallback and Subject, forms the key Request uses to reject duplicate
        /// pending requests.
        /// </summary>
        internal IntPtr UserData
        {
            get
            {
                return mUserData;
            }
        }

        private RequestCallbackObject mAPICallback;
        private RequestCallback mServiceCallback;
        private string mSubject;
        private IntPtr mUserData;
    }
}
