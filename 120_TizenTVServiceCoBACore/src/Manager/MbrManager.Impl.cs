/*
 * Bridges the platform MBR service into this manager. The constructor builds the cache and starts
 * a thread that waits for the service-ready marker, then registers OnMbrStateChanged as the native
 * event callback. Relevant JSON events rebuild the cache on a parallel task. Source-map updates
 * are then queued through FSEventManager to NotifyMbrStateChanged, which fans them out to weakly
 * held listeners. Key sends deferred while the source was changing are replayed from the
 * CurrentSource config listener, and both key-send paths run the MBR call under FSTimeoutCall with
 * an IR delay when the remote type calls for it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.Common;
using SEARCH_CONDITION = Tizen.TV.Service.CoBA.Common.FSConfigAdapter.StrKey;
using Tizen.TV.System.Mbr;
using Tizen.TV.Service.CoBA.BPI;
using sesc = Tizen.TV.System.Config;
namespace Tizen.TV.Service.CoBA.Core.Manager
{
    public sealed partial class MbrManager : IConfigStrListener
    {
        /// <summary>
        /// Cached IR delay in milliseconds; null until the custom config value has been read
        /// successfully.
        /// </summary>
        static int? cxCoreIRDelay;
        static int CXCoreIRDelay
        {
            get
            {
                // The value is read once and cached on success; when the read throws, 75 is
                // returned without caching, so the next access tries the config again.
                if (cxCoreIRDelay == null)
                {
                    try
                    {
                        int val = (int)sesc.system_info.GetCustomInt("com.quavilor/featureconf/cx_core.ir.stb_ott_delay");
                        MbrManager.CLASS_INSTANCE.DEBUG("[cx_core.ir.stb_ott_delay|{0}]", val);
                        cxCoreIRDelay = val;
                    }
                    catch (Exception e)
                    {
                        MbrManager.CLASS_INSTANCE.ERROR("Exception:[cxCoreIRDelay] - {0}", e.Message);
                        return 75;
                    }
                }

                return (int)cxCoreIRDelay;
            }
        }

        /// <summary>
        /// The native callback delegate is held in a field so it stays referenced while registered
        /// with Mbr and the same instance can be passed to UnregisterEventCallback. It is null
        /// while unregistered or after a failed registration.
        /// </summary>
        MBREventCallBack cbMbrStateChanged = null;

        /// <summary>
        /// Listeners are held weakly so registering does not keep them alive. Entries whose targets
        /// were collected are skipped on notify and pruned in UnregisterEventHandler, and all
        /// access locks this list.
        /// </summary>
        List<WeakReference<IMbrStateChangedListener>> listMbrStateChangedNotify = new List<WeakReference<IMbrStateChangedListener>>();

        MbrManager() : base()
        {
            using (new CheckTime("MbrManager:Initialize"))
            {
                try
                {
                    cache = new MbrCache();

                    // Registration runs on its own thread because OnCallback can block for up to
                    // three minutes waiting for the service; the constructor returns without
                    // waiting, and the thread argument is ignored.
                    global::System.Threading.Thread thread = new global::System.Threading.Thread(new global::System.Threading.ParameterizedThreadStart((unused) => OnCallback()));
                    thread.Start();
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }

                // The config listener is registered even when cache or thread creation threw, so
                // deferred key sends can still be replayed on a source change.
                FSConfigAdapter.GetInstance().RegisterConfigStrChanged(SEARCH_CONDITION.CurrentSource, this);
            }
        }

        /// <summary>
        /// The finalizer undoes both registrations made at construction; any failure is only
        /// logged.
        /// </summary>
        ~MbrManager()
        {
            try
            {
                using (new CheckTime("Mbr.UnregisterEventCallback"))
                {
                    // The field is null when the service was unsupported, not ready in time, or
                    // failed to register, so in those cases there is nothing to unregister.
                    if (cbMbrStateChanged != null)
                    {
                        Mbr.UnregisterEventCallback(cbMbrStateChanged, IntPtr.Zero);
                    }
                }

                FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(SEARCH_CONDITION.CurrentSource, this);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }

            CLASS_INSTANCE.DEBUG("MbrManager has been destroyed.");
        }

        /// <summary>
        /// Runs on the thread started by the constructor.
        /// </summary>
        private void OnCallback()
        {
            FSThread.SetName("FSMbrMgrCb");

            using (new CheckTime("Mbr.RegisterEventCallback"))
            {
                try
                {
                    bool result = Mbr.IsSupported();
                    this.DEBUG("Mbr.IsSupported {0}", result ? "T" : "F");

                    if (result)
                    {
                        // To prevent call GetActivityInfoBySource or GetSvcActivityInfoWithSource function
                        // before MBR service is initiailized.
                        this.DEBUG("Waiting MBR service is ready.");
                        // Blocks for at most 3 * 60 * 1000 = 180000 ms. On timeout the callback is
                        // never registered, and no MBR events reach this manager for its lifetime.
                        if (ServiceReadyChecker.WaitServiceReady("/run/user/5001/mbr_service_ready", 3 * 60 * 1000) == false)
                        {
                            this.ERROR("Waiting MBR service - TIME OUT!!!!");
                            return;
                        }

                        this.INFO("MBR service is READY.");

                        // Stored before registering so that the finalizer unregisters the very
                        // same delegate instance.
                        cbMbrStateChanged = OnMbrStateChanged;
                        Mbr.RegisterEventCallback(cbMbrStateChanged, IntPtr.Zero, ReceiveType.NumAll);
                    }
                }
                catch (Exception)
                {
                    this.ERROR("FAILED to register mbr callback.");
                    // Reset so the finalizer does not try to unregister a callback that may not be
                    // registered.
                    cbMbrStateChanged = null;
                }
            }
        }


        /// <summary>
        /// Runs via FSEventManager with param holding the modify type, source and old source, the
        /// latter two as strings or null. A null source or old source becomes "-1", which parses to
        /// -1 and is cast to SourceType.
        /// </summary>
        private void NotifyMbrStateChanged(FSEventManager.Object obj)
        {
            try
            {
                MbrStateChangedEventArgs evtArgs = new MbrStateChangedEventArgs();
                
                ActivityModifyType modifyType = (ActivityModifyType)((object[])obj.param)[0];
                string source = ((object[])obj.param)[1] == null ? "-1" : (string)((object[])obj.param)[1];
                string oldSource = ((object[])obj.param)[2] == null ? "-1" : (string)((object[])obj.param)[2];
                // Only ADD, DELETE and MODIFY set sources, and MODIFY also sets OldSource. The
                // optical and codeset types carry the event type alone, and any other value leaves
                // evtArgs at its defaults but is still sent to listeners.
                switch (((ActivityModifyType)((object[])obj.param)[0]))
                {
                    case ActivityModifyType.ADD:
                        evtArgs.EventType = MbrStateEvent.ADD;
                        // NumberStyles.Any with the invariant culture accepts surrounding
                        // whitespace, a sign and thousands separators; for example, " 12 " parses
                        // to 12.
                        evtArgs.Source = (SourceType)(int.Parse(source, NumberStyles.Any, CultureInfo.InvariantCulture));
                        break;
                    case ActivityModifyType.DELETE:
                        evtArgs.EventType = MbrStateEvent.DELETE;
                        evtArgs.Source = (SourceType)(int.Parse(source, NumberStyles.Any, CultureInfo.InvariantCulture));
                        break;
                    case ActivityModifyType.MODIFY:
                        evtArgs.EventType = MbrStateEvent.MODIFY;
                        evtArgs.Source = (SourceType)(int.Parse(source, NumberStyles.Any, CultureInfo.InvariantCulture));
                        evtArgs.OldSource = (SourceType)(int.Parse(oldSource, NumberStyles.Any, CultureInfo.InvariantCulture));
                        break;
                    case ActivityModifyType.OPTICAL_ADD:
                        evtArgs.EventType = MbrStateEvent.OPTICAL_ADD;
                        break;
                    case ActivityModifyType.OPTICAL_DELETE:
                        evtArgs.EventType = MbrStateEvent.OPTICAL_DELETE;
                        break;
                    case ActivityModifyType.UPDATED_CODESET:
                        evtArgs.EventType = MbrStateEvent.UPDATED_CODESET;
                        break;
                    default:
                        break;
                }

                // Live targets are copied out under the lock and called after it is released, so
                // the lock is not held while listener code runs and list changes during
                // notification do not affect this pass.
                List<IMbrStateChangedListener> listNotify = new List<IMbrStateChangedListener>();
                lock (listMbrStateChangedNotify)
                {
                    foreach (WeakReference<IMbrStateChangedListener> item in listMbrStateChangedNotify)
                    {
                        IMbrStateChangedListener target;
                        item.TryGetTarget(out target);
                        if (target != null)
                        {
                            listNotify.Add(target);
                        }
                    }
                }

                using (new CheckTime($"Notifying MbrStateChanged Event [{evtArgs.EventType}, {evtArgs.Source}, {evtArgs.OldSource}]"))
                {
                    // Listeners are called in registration order; an exception from one skips the
                    // remaining listeners and is logged below.
                    foreach (IMbrStateChangedListener item in listNotify)
                    {
                        item.OnMbrStateChanged(evtArgs);
                    }
                }
            }
            catch (Exception exp)
            {
                // These three are what int.Parse throws on null, malformed or out-of-range text,
                // so they are logged as bad event data; anything else is logged as a general
                // exception.
                if (exp is ArgumentNullException || exp is FormatException || exp is OverflowException)
                {
                    this.ERROR("MBR Event Data Format Error !!!! {0}", exp.Message);
                }
                else
                {
                    FSLogger.Exception(exp);
                }
            }
        }

        /// <summary>
        /// Native MBR callback; pThis is not used, and null or empty event data is ignored.
        /// </summary>
        private void OnMbrStateChanged(nint pThis, string eventData)
        {
            this.INFO("Mbr event has been received from MBR API. !!!!");

            if (eventData != null && eventData != "")
            {
                this.INFO("[EventData] {0}", eventData);

                try
                {
                    JObject jo = JObject.Parse(eventData);

                    // EventType is required: when it is missing, the indexer yields null and
                    // ToString throws, which the outer catch logs as a format error.
                    string szEventType = jo["EventType"].ToString();
                    MbrEventMessage eventMessage = (MbrEventMessage)(int.Parse(szEventType, NumberStyles.Any, CultureInfo.InvariantCulture));
                    
                    this.DEBUG("    [MbrEventMessage] {0}", eventMessage.GetEnumName());

                    string szModifyType = jo["ModifyType"]?.ToString();
                    // A missing ModifyType becomes -1.
                    ActivityModifyType modifyType = (ActivityModifyType)(int.Parse(szModifyType ?? "-1", NumberStyles.Any, CultureInfo.InvariantCulture));
                    
                    this.DEBUG("    [ActivityModifyType] {0}", modifyType.GetEnumName());

                    String source = jo["SourceType"]?.ToString();

                    this.DEBUG("    [Source] {0}", source);

                    String oldSource = jo["OldSourceType"]?.ToString();

                    this.DEBUG("    [oldSource (Modfied only)] {0}", oldSource);
                    
                    bool bManage = false;

                    // Only these five messages rebuild the cache; every other message returns
                    // without further work.
                    switch (eventMessage)
                    {
                        case MbrEventMessage.MBR_NFY_SRC_MAP_LIST_UPDATE:
                        case MbrEventMessage.MBR_NFY_SRC_INFO_MODIFY:
                        case MbrEventMessage.MBR_NFY_USER_POWERSYNC:
                        case MbrEventMessage.MBR_NFY_SET_SVC:
                        case MbrEventMessage.MBR_NFY_POWERSYNC_TO_ALL_AUDIO_DEVICES:
                            bManage = true;
                            break;
                    }

                    if (bManage == false)
                    {
                        return;
                    }

                    // The rebuild and notification run on a parallel task so the native callback
                    // returns without waiting for them.
                    FSParallelThread.Task((o) =>
                    {
                        try
                        {
                            // The cache is rebuilt before notifying, so listeners that query it
                            // see the updated source map.
                            cache.Build();

                            if (eventMessage == MbrEventMessage.MBR_NFY_SRC_MAP_LIST_UPDATE)
                            {
                                // The three values after the leading null are passed in the order
                                // NotifyMbrStateChanged reads them back as param[0], [1] and [2].
                                FSEventManager.Object obj = new FSEventManager.Object(
                                    null,
                                    modifyType,
                                    source,
                                    oldSource
                                );

                                FSEventManager.Send<FSEventManager.Object>(NotifyMbrStateChanged, obj, FSEventManager.Priority.Normal);
                            }
                        }
                        catch (Exception exp)
                        {
                            FSLogger.Exception(exp);
                        }
                        return null;
                    }, null);
                }
                catch (Exception exp)
                {
                    this.ERROR("MBR Event Data Format Error !!!! {0}", exp.Message);
                }
            }
        }

        /// <summary>
        /// Acts only on CurrentSource changes while a deferred key send is pending; changes to
        /// other keys are only logged.
        /// </summary>
        void IConfigStrListener.OnChange(SEARCH_CONDITION key, string changedValue)
        {
            this.DEBUG("[Key changed] {0}", key.GetEnumName());

            if ((key == SEARCH_CONDITION.CurrentSource) && (deferredJob != null))
            {
                FSParallelThread.Task((o) =>
                {
                    try
                    {
                        // There are up to five checks with a 100 ms sleep after each miss, so the
                        // new source has about 500 ms to show up. After that the failure is logged
                        // and deferredJob is left set, so a later CurrentSource change tries it
                        // again.
                        int count = 5; // Retry count

                        while (count > 0)
                        {
                            if (CheckCurrentSource(deferredJob.SourceType) == true)
                            {
                                this.INFO("[retry:{0}] Send deferred send key action.", count);

                                switch (deferredJob.Type)
                                {
                                    case SendKeyType.StbFunction:
                                        // For StbFunction, Param[0] holds a MbrKeyIndex; for
                                        // StbChannel, Param[0] and Param[1] hold the channel major
                                        // and minor as ints, as stored by SendSTBFunctionKey and
                                        // SendSTBChannelKey.
                                        SendFunctionKey(deferredJob.SourceType, (MbrKeyIndex)deferredJob.Param[0]);
                                        break;

                                    case SendKeyType.StbChannel:
                                        SendChannelKeyWithSourceType(deferredJob.SourceType, (int)deferredJob.Param[0], (int)deferredJob.Param[1]);
                                        break;
                                }

                                // Cleared after sending so the next source change does not repeat
                                // the key.
                                deferredJob = null;

                                return null;
                            }
                            else
                            {
                                this.INFO("[retry:{0}] Delayed...", count);
                            }

                            count--;

                            global::System.Threading.Thread.Sleep(100);
                        }

                        this.ERROR("Failed to send deferred key");
                    }
                    catch (Exception exp)
                    {
                        FSLogger.Exception(exp);
                    }
                    return null;
                }, null);
            }
        }

        /// <summary>
        /// Looks up the STB's activity to choose the target device, then sends the key under
        /// FSTimeoutCall; when the lookup returns null, nothing is sent.
        /// </summary>
        private void SendFunctionKey(SourceType source, MbrKeyIndex keyIndex)
        {
            ActivityInfoUnit infoUnit = GetMbrActivityInfoBySourceForStb(source);

            if (infoUnit == null)
            {
                this.ERROR("[STB send function key] FAILED to get MbrActivityInfo.");
            }
            else
            {

                bool ret = FSTimeoutCall.Run<object>(o =>
                {
                    MbrDeviceType MbrdeviceType;

                    // In First activity mode the key goes to the first device type, otherwise to
                    // the second.
                    if (infoUnit.activityMode == MbrActivityMode.First)
                    {
                        MbrdeviceType = infoUnit.firstDeviceType;
                    }
                    else
                    {
                        MbrdeviceType = infoUnit.secondDeviceType;
                    }

                    // For this remote type the key waits CXCoreIRDelay ms (75 when the config
                    // value cannot be read), and the sleep runs inside the timed call.
                    if (BPIFactory.GetInstance().RemoteType() == RemoteType._1_2_X)
                    {
                        // IR control delay
                        this.DEBUG("Remote type is IR. Delay sending key ({0}ms)", CXCoreIRDelay);
                        global::System.Threading.Thread.Sleep(CXCoreIRDelay);
                    }

                    Mbr.SendKeyIndex(keyIndex, MbrdeviceType, false);
                }, null);

                // A false result from FSTimeoutCall is treated as a timeout.
                if (ret == false)
                {
                    this.ERROR("Timeout MBR SendKeyIndex");
                }
                else
                {
                    this.ERROR("[STB send function key] Success ( {0} , {1} )", source.GetEnumName(), keyIndex.GetEnumName());
                }
            }
        }


        /// <summary>
        /// Sends a channel number for the given source with the same IR delay and timeout handling
        /// as SendFunctionKey, but without an activity lookup.
        /// </summary>
        private void SendChannelKeyWithSourceType(SourceType source, int channelMajor, int channelMinor)
        {
            bool ret = FSTimeoutCall.Run<object>(o =>
            {
                if (BPIFactory.GetInstance().RemoteType() == RemoteType._1_2_X)
                {
                    // IR control delay
                    this.DEBUG("Remote type is IR. Delay sending key ({0}ms)", CXCoreIRDelay);
                    global::System.Threading.Thread.Sleep(CXCoreIRDelay);
                }
                Mbr.SendChannelNumberWithSourceType(channelMajor, channelMinor, (int)source);
            }, null);

            if (ret == false)
            {
                this.ERROR("Timeout MBR SendChannelNumberWithSourceType");
            }
            else
            {
                this.ERROR("[STB send channel key] Success ( {0}, {1}-{2} )", source.GetEnumName(), channelMajor, channelMinor);
            }
        }
    }
}
