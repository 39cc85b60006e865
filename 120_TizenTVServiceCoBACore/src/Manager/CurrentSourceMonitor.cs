/*
 * Tracks whether one configured input source (such as TV, an HDMI port, USB, DLNA or PTP) is what
 * is currently on screen, and tells a listener when that answer changes. The constructor parses
 * the source ID, adds it to the CurrentSourceInfo registry and subscribes to several vconf keys
 * and a Vdb refresh key; Dispose undoes each step. Every relevant change calls
 * UpdateCurrentSource, which runs one check at a time on a worker task and folds overlapping
 * requests into one more pass. Process first matches the fullscreen app ID against the interest
 * app IDs, then, where the type needs it, parses current_source and compares it with the interest
 * type and UID. A changed result goes to the listener through FSEventManager and the status is
 * written back to CurrentSourceInfo.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Globalization;

using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA2.BPI;
using Tizen.TV.System;
using Tizen.TV.System.Mbr;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    /// <summary>
    /// Each instance adds its source ID to CurrentSourceInfo and reports its status there; GetCount
    /// on a SourceType is what the HDMI and refresh checks use to see how many registered entries
    /// share a type.
    /// </summary>
    internal sealed class CurrentSourceMonitor : CurrentSourceInfo, IDisposable, IChangeValue
    {
        /// <summary>
        /// Read in place of the fullscreen key only when the visual controller is supported and not
        /// in conflict; see GetFullScreenVconf.
        /// </summary>
        private const string VCONF_VS_TOP_APP_ID      = "memory/visualcontroller/vs_top_app_id";
        private const string VCONF_VS_RUNNING_STATE   = "memory/visualcontroller/running_state";
        private const string VCONF_FULLSCREEN_APPID   = "memory/appfw/current_fullscreen_appid";
        private const string VCONF_LAST_SERVICE       = "memory/volt/last_service";
        private const string VCONF_CURRENT_SOURCE     = "memory/eden/source/current_source";
        /// <summary>
        /// Integer key, unlike the others, so OnVconfCallback formats its intValue instead of
        /// reading strValue.
        /// </summary>
        private const string VCONF_CURRENT_MBR_ACTIVITY_INDEX = "db/mbr/activityindex";

        private const string REQUEST_TO_REFRESH = "refresh";
        private const int TIME_1SEC_TO_MSEC = 1000;
        /// <summary>
        /// 5000 ms; bounds the worker task and each blocking TV service or MBR call.
        /// </summary>
        private const int TIMEOUT_MSEC = 5 * TIME_1SEC_TO_MSEC;

        /// <summary>
        /// Static, so every monitor shares one cached fullscreen app ID; a value seen by one
        /// instance's callback is used by all the others, always under this lock.
        /// </summary>
        private static object lockForFullscreenAppID = new object();
        private static string fullscreenAppID = "";

        private static readonly List<string> currentSourceMonitorBlackList = new List<string> { "com.quavilor.tv.csfs" }; // It is caused getting unexpected currentSourceInformation.

        /// <summary>
        /// Vdb key whose change makes OnChangeValue refresh, but only when two or more entries
        /// share this monitor's type.
        /// </summary>
        private const string VDB_CUSTOM_REFRESH = "refresh_CurrentSourceMonitor";

        /// <summary>
        /// Parses an ID of the form "TYPE" or "TYPE/UID". For example "HDMI1/2" gives Type HDMI1
        /// and UID "2", while "TVPLUS" gives Type TV and UID null.
        /// </summary>
        private class Source
        {
            public SourceType Type { get; private set; } = SourceType.Undefined;
            public string UID { get; private set; } = null;
            public string SourceID { get; private set; } = null;

            public Source(string sourceID)
            {
                UpdateSourceID(sourceID);
            }

            public void UpdateSourceID(string sourceID)
            {
                SourceID = sourceID;

                // Only the first '/' splits, so "USB/a/b" gives UID "a/b".
                int separatorIndex = sourceID.IndexOf('/');
                string typeName = sourceID;
                if (separatorIndex != -1)
                {
                    typeName = sourceID.Substring(0, separatorIndex);
                    UID = sourceID.Substring(separatorIndex + 1);
                }
                else
                {
                    UID = null;
                }

                // The TVPLUS alias is parsed as TV; SourceID still keeps the original string for
                // registry keys and logs.
                if (typeName.Equals("TVPLUS"))
                {
                    typeName = "TV";
                }

                // Case-insensitive. An unknown name leaves Type Undefined and is logged rather
                // than thrown, so construction still succeeds.
                if (Enum.TryParse(typeName, true, out SourceType type))
                {
                    Type = type;
                }
                else
                {
                    Type = SourceType.Undefined;
                    FSLogger.Exception(new Exception($"Unsupported SourceType: {typeName}"));
                }

                FSLogger.DebugC($"[{FSLogger.GetEnumName(Type)}] Source Info : {SourceID}|{FSLogger.GetEnumName(Type)}|{UID}");
            }

            /// <summary>
            /// Rebuilt from the parsed type, so "TVPLUS/x" prints as "TV/x" and "hdmi1" as "HDMI1".
            /// </summary>
            public override string ToString()
            {
                if (string.IsNullOrEmpty(UID))
                {
                    return Type.ToString();
                }
                return $"{Type}/{UID}";
            }
        }

        /// <summary>
        /// Holds only the file name of the creating source file, used to tag log lines; a null or
        /// empty value keeps the previous name.
        /// </summary>
        public string Caller
        {
            get
            {
                return caller;
            }
            private set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // Splits on both separators so Windows and Unix style paths both reduce to the
                    // last segment.
                    caller = value.Split(new char[] { '\\', '/' }).Last();
                }
            }
        }

        /// <summary>
        /// running is true while a check task is in flight; retry records that another request came
        /// in meanwhile. Both change only under autolock.
        /// </summary>
        private bool running = false;
        private bool retry = false;
        private object autolock = new object();

        private Source interestSource = null;
        private List<string> interestAppIDs = new List<string>();
        /// <summary>
        /// App IDs that, when fullscreen, always force the current_source check, whatever the
        /// interest type.
        /// </summary>
        private List<string> additionalAppIDs = null;

        private object lockForCurrentSource = new object();
        /// <summary>
        /// Cleared under lockForCurrentSource in Dispose, which is the same lock the notification
        /// takes, so a late notification sees null and is dropped.
        /// </summary>
        private ICurrentSource listener = null;

        private string caller = null;
        /// <summary>
        /// Result of the last Process pass; stays false until the first check runs.
        /// </summary>
        public bool IsCurrent { get; private set; } = false;
        /// <summary>
        /// Set only by CheckCurrentSource when last_service reports vc-service for a TV interest;
        /// Process clears it before each pass and compares old with new.
        /// </summary>
        private bool isVCService = false;

        /// <summary>
        /// filepath is filled in by the compiler through CallerFilePath. No check runs here, so
        /// IsCurrent stays false until a key change, a Vdb refresh or Refresh starts one.
        /// </summary>
        public CurrentSourceMonitor(string sourceID, List<string> appIDs, ICurrentSource listener, [CallerFilePath]string filepath = null)
        {
            Caller = filepath;

            if (listener == null)
            {
                FSLogger.Exception(new Exception($"[{interestSource?.Type}] listener cannot be NULL (from:{Caller}|{sourceID})"));
            }
            this.listener = listener;

            // Must come before CurrentSourceInfo.Add, which reads interestSource.SourceID.
            SetInterestInformation(sourceID, appIDs);

            CurrentSourceInfo.Add(interestSource.SourceID);

            // The VS top app key is subscribed only when the visual controller is supported;
            // Dispose repeats the same test so each subscription is removed.
            Vconf.NotifyKeyChanged(VCONF_FULLSCREEN_APPID, OnVconfCallback, IntPtr.Zero);
            if (FSSystemProperty.IsVisualControllerSupport)
            {
                Vconf.NotifyKeyChanged(VCONF_VS_TOP_APP_ID, OnVconfCallback, IntPtr.Zero);
            }
            // An empty argument loads the fullscreen app ID from config only if the shared cache
            // is still empty.
            UpdateFullScreenAppID("");

            Vconf.NotifyKeyChanged(VCONF_LAST_SERVICE, OnVconfCallback, IntPtr.Zero);
            Vconf.NotifyKeyChanged(VCONF_CURRENT_SOURCE, OnVconfCallback, IntPtr.Zero);

            Vconf.NotifyKeyChanged(VCONF_CURRENT_MBR_ACTIVITY_INDEX, OnVconfCallback, IntPtr.Zero);

            // Refresh requests arrive through OnChangeValue(string, dynamic).
            Singleton<Vdb>.GetInstance().RegisterListener(VDB_CUSTOM_REFRESH, this);
        }

        ~CurrentSourceMonitor()
        {
        }
        
        /// <summary>
        /// Undoes the constructor: unregisters the Vdb listener, drops every vconf subscription,
        /// clears the listener and removes the registry entry.
        /// </summary>
        public void Dispose()
        {
            FSLogger.DebugC($"[{interestSource.SourceID}]");

            Singleton<Vdb>.GetInstance().UnregisterListener(VDB_CUSTOM_REFRESH, this);

            Vconf.IgnoreKeyChanged(VCONF_FULLSCREEN_APPID, OnVconfCallback);
            if (FSSystemProperty.IsVisualControllerSupport)
            {
                Vconf.IgnoreKeyChanged(VCONF_VS_TOP_APP_ID, OnVconfCallback);
            }
            Vconf.IgnoreKeyChanged(VCONF_LAST_SERVICE, OnVconfCallback);
            Vconf.IgnoreKeyChanged(VCONF_CURRENT_SOURCE, OnVconfCallback);

            Vconf.IgnoreKeyChanged(VCONF_CURRENT_MBR_ACTIVITY_INDEX, OnVconfCallback);

            // Taking the lock means a notification either finishes before the listener is cleared
            // or finds it null.
            lock (lockForCurrentSource)
            {
                listener = null;
            }

            CurrentSourceInfo.Remove(interestSource.SourceID);
        }

        /// <summary>
        /// Native vconf callback; the node pointer is read as a VconfKeyNode to get the key name
        /// and value.
        /// </summary>
        public void OnVconfCallback(IntPtr node, IntPtr userData)
        {
            try
            {
                var updated = Marshal.PtrToStructure<VconfKeyNode>(node);
                var key = Marshal.PtrToStringAnsi(updated.keyname);
                // The activity index key holds an integer, so its intValue is formatted; every
                // other key is read as an ANSI string.
                var value = (key == VCONF_CURRENT_MBR_ACTIVITY_INDEX) ? updated.intValue.ToString() : Marshal.PtrToStringAnsi(updated.strValue);
                FSLogger.DebugC($"[{FSLogger.GetEnumName(interestSource.Type)}] Changed: {key}|{value}");

                switch (key)
                {
                    case VCONF_LAST_SERVICE:
                    case VCONF_CURRENT_SOURCE:
                    case VCONF_CURRENT_MBR_ACTIVITY_INDEX:
                        UpdateCurrentSource();
                        break;
                    case VCONF_VS_TOP_APP_ID:
                    case VCONF_FULLSCREEN_APPID:
                        // Both fullscreen keys can be subscribed, but only the one
                        // GetFullScreenVconf picks at this moment counts; a change on the other is
                        // ignored.
                        string validFullScreenKey = GetFullScreenVconf();
                         if (key != validFullScreenKey)
                        {
                            FSLogger.DebugC($"{key} is not valid fullscreen key");
                            break;
                        }

                        // Empty values and listed app IDs leave the cached app ID untouched and
                        // start no check.
                        if (!string.IsNullOrEmpty(value) && !currentSourceMonitorBlackList.Contains(value))
                        {
                            UpdateFullScreenAppID(value);
                            UpdateCurrentSource();
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged here so none reaches the native caller.
                FSLogger.Error(e);
            }
        }
        
        /// <summary>
        /// Needs a non-empty sourceID and at least one app ID; otherwise it logs and keeps the
        /// earlier state. The list is stored as the same object, so later changes the caller makes
        /// to it are seen here.
        /// </summary>
        public void SetInterestInformation(string sourceID, List<string> appIDs)
        {
            if (string.IsNullOrEmpty(sourceID) || appIDs == null || !(appIDs.Count > 0))
            {
                FSLogger.Exception(new Exception("Invalid type or appIDs!!!"));
                return;
            }

            FSLogger.DebugC($"[{sourceID}] Interest Source");
            foreach (string appid in appIDs)
            {
                FSLogger.DebugC($"[{sourceID}]  APP ID: {appid}");
            }

            interestSource = new Source(sourceID);
            interestAppIDs = appIDs;
        }

        /// <summary>
        /// Remove, update, then add keeps the registry entry keyed by the current ID. Ignored for
        /// an empty ID or before an interest source exists, and it starts no check by itself.
        /// </summary>
        public void UpdateInterestSourceID(string sourceID)
        {
            if (!string.IsNullOrEmpty(sourceID) && interestSource != null)
            {
                FSLogger.InfoC($"Update InterestSourceID - Old : [{interestSource.SourceID}] -> New : [{sourceID}]");
                
                CurrentSourceInfo.Remove(interestSource.SourceID);

                interestSource.UpdateSourceID(sourceID);

                CurrentSourceInfo.Add(interestSource.SourceID);
            }
        }

        /// <summary>
        /// Replaces any earlier additional list; a null or empty list is logged and ignored.
        /// </summary>
        public void SetAdditionalAppIDs(List<string> appIDs)
        {
            if (appIDs == null || !(appIDs.Count > 0))
            {
                FSLogger.Exception(new Exception($"[{interestSource.SourceID}] Wrong Addition appIDs!!!"));
                return;
            }

            FSLogger.DebugC($"[{interestSource.SourceID}] Interest Source");
            foreach (string appid in appIDs)
            {
                FSLogger.DebugC($"[{interestSource.SourceID}]  Addition APP ID: {appid}");
            }

            additionalAppIDs = appIDs;
        }

        /// <summary>
        /// Same path as a key change, so it is folded into a running check through the retry flag.
        /// </summary>
        public void Refresh()
        {
            UpdateCurrentSource();
        }

        /// <summary>
        /// Reads the visual controller running state on every call, so the chosen key can switch at
        /// runtime.
        /// </summary>
        private string GetFullScreenVconf()
        {
            if (FSSystemProperty.IsVisualControllerSupport && !IsVirtualControllerConfict())
            {
                return VCONF_VS_TOP_APP_ID;
            }
            return VCONF_FULLSCREEN_APPID;
        }

        private bool IsVirtualControllerConfict()
        {
            FSConfigAdapter.GetInstance().GetConfigStr(VCONF_VS_RUNNING_STATE, out string vsRunningState);
            FSLogger.InfoC($"{VCONF_VS_RUNNING_STATE} : {vsRunningState}");
            return vsRunningState == "conflict";
        }

        /// <summary>
        /// A non-empty argument overwrites the shared cache. An empty argument reads config only
        /// while the cache is empty, so once a value is held only a callback value replaces it.
        /// </summary>
        private void UpdateFullScreenAppID(string changedValue = "")
        {
            lock (lockForFullscreenAppID)
            {
                if (!string.IsNullOrEmpty(changedValue))
                {
                    FSLogger.DebugC($"Update fullscreenAppID [{fullscreenAppID}->{changedValue}]");
                    fullscreenAppID = changedValue;
                }
                else if (string.IsNullOrEmpty(fullscreenAppID))
                {
                    string key = GetFullScreenVconf();
                    FSConfigAdapter.GetInstance().GetConfigStr(key, out string appid);
                    fullscreenAppID = appid;
                    FSLogger.DebugC($"Set fullscreenAppID [{fullscreenAppID}|{key}]");
                }
                FSLogger.DebugC($"fullscreenAppID[{fullscreenAppID}]");
            }
        }

        /// <summary>
        /// Folds requests together: if three calls arrive while a check runs, retry is set once and
        /// a single extra pass follows, not three.
        /// </summary>
        private void UpdateCurrentSource()
        {
            lock (autolock)
            {
                FSLogger.DebugC($"[{FSLogger.GetEnumName(interestSource.Type)}] UpdateCurrentSource:: running[{(running ? "T" : "F")}] retry[{(retry ? "T" : "F")}]");

                if (running)
                {
                    retry = true;
                    return;
                }

                running = true;
            }

            // The check is handed to FSParallelThread.Task with TIMEOUT_MSEC; exceptions are
            // caught inside the lambda and logged.
            FSParallelThread.Task(
                (o) =>
                {
                    try
                    {
                        CurrentSourceCheckThread();
                    }
                    catch (Exception e)
                    {
                        FSLogger.Exception(e);
                    }
                    return null;
                }, null, false, TIMEOUT_MSEC);
        }

        /// <summary>
        /// Runs one Process pass, notifies the listener if the result changed, then starts a
        /// follow-up pass if a request came in meanwhile.
        /// </summary>
        private void CurrentSourceCheckThread()
        {
            try
            {
                try
                {
                    using (new CheckTime($"[{interestSource.Type}] Caller: {Caller}|{interestSource.SourceID}"))
                    {
                        bool updated = Process();

                        if (updated)
                        {
                            // Listener is called only on a real change, through FSEventManager,
                            // and under lockForCurrentSource so it cannot race Dispose.
                            FSEventManager.Send(o =>
                            {
                                lock (lockForCurrentSource)
                                {
                                    listener?.OnCurrentSourceChanged(IsCurrent);
                                }
                            }, new FSEventManager.Object(null));
                        }

                        FSLogger.InfoC($"Caller: [{Caller}|{interestSource.SourceID}] isCurrent[{(IsCurrent ? "T" : "F")}] updated[{(updated ? "T" : "F")}]");
                    }
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC($"[{FSLogger.GetEnumName(interestSource.Type)}] Exception: {e.Message}");
                }
            }
            finally
            {
                // Runs even after an exception, so running is always cleared and later requests
                // are never blocked forever.
                bool update = false;
                lock (autolock)
                {
                    // retry is read and reset under the same lock that sets it, so a request
                    // arriving after this point starts its own task.
                    update = retry;

                    retry = false;
                    running = false;
                }
                if (update)
                {
                    UpdateCurrentSource();
                }
            }
        }

        /// <summary>
        /// Returns true when IsCurrent or the vc-service flag changed, and writes the status to
        /// CurrentSourceInfo on every pass.
        /// </summary>
        private bool Process()
        {
            bool isCurrent = false;
            // The previous flag is kept for comparison and the field is cleared, so this pass
            // decides it afresh.
            bool isVCService = this.isVCService;
            this.isVCService = false;

            try
            {
                // The return value means "current_source must be checked" and the out value means
                // "matched by app ID alone". Traced: interest app fullscreen with type HDMIPBP
                // gives out true and return false, so isCurrent is true; type HDMI1 gives return
                // true, so CheckCurrentSource decides; an app in neither list gives false for
                // both.
                bool found = CheckInterestAPPIDs(out isCurrent);
                FSLogger.DebugC($"[{FSLogger.GetEnumName(interestSource.Type)}] {(isCurrent ? "T" : "F")}");

                if (found)
                {
                    isCurrent = CheckCurrentSource();
                }
            }
            catch (Exception e)
            {
                FSLogger.ErrorC($"[{FSLogger.GetEnumName(interestSource.Type)}] Exception: {e.Message}");
            }
            FSLogger.DebugC($"[{FSLogger.GetEnumName(interestSource.Type)}]:: IsCurrent[{(IsCurrent ? "T" : "F")}->{(isCurrent ? "T" : "F")}] VCService[{(isVCService ? "T" : "F")} -> {(this.isVCService ? "T" : "F")}]");

            // For example, TV staying current but switching to vc-service still counts as updated,
            // so the listener hears of it.
            bool updated = (IsCurrent != isCurrent) || (isVCService != this.isVCService);

            IsCurrent = isCurrent;

            // Selected_TVPlus when current through vc-service, Selected when current otherwise,
            // None when not current.
            CurrentSourceInfo.Update(interestSource.SourceID, (isCurrent ? (this.isVCService ? Status.Selected_TVPlus : Status.Selected) : Status.None));

            return updated;
        }

        private bool CheckInterestAPPIDs(out bool found)
        {
            found = false;
            UpdateFullScreenAppID("");

            // Local copy of the shared static so every comparison below uses one value even if a
            // callback changes it meanwhile.
            var currentFullscreenAppID = fullscreenAppID;

            if (interestAppIDs.Any(id => id == currentFullscreenAppID))
            {
                if (!NeedToCheckMore())
                {
                    found = true;
                    return false;
                }
            }
            else
            {
                // Additional app IDs always require the current_source check, whatever the
                // interest type.
                if (additionalAppIDs != null && additionalAppIDs.Any(id => id == currentFullscreenAppID))
                {
                    return true;
                }

                FSLogger.DebugC($"[{FSLogger.GetEnumName(interestSource.Type)}] NONE --- {currentFullscreenAppID}");
                return false;
            }

            // Reached when an interest app is fullscreen but the type needs current_source to
            // decide.
            return true;
        }

        /// <summary>
        /// Types not listed, including TV and the HDMI ports, return true and go on to the
        /// current_source check.
        /// </summary>
        private bool NeedToCheckMore()
        {
            switch (interestSource.Type)
            {
                case SourceType.Undefined:
                case SourceType.HDMIPBP:
                case SourceType.REMOTEWORKSPACE:
                    // They have their own appIds and don't use the current_source guide.
                    return false;
            }

            return true;
        }

        /// <summary>
        /// True only for a TV interest while last_service reads "vc-service".
        /// </summary>
        private bool CheckLastService()
        {
            FSLogger.DebugC($"[{FSLogger.GetEnumName(interestSource.Type)}] check last_service");
            FSConfigAdapter.GetInstance().GetConfigStr(VCONF_LAST_SERVICE, out string servicetType);
            return servicetType == "vc-service" && interestSource.Type == SourceType.TV;
        }

        /// <summary>
        /// current_source holds either a JSON object or a plain name; the parsed type and
        /// identifiers are compared with the interest type and UID. A null value or malformed JSON
        /// ends in the catch and yields false.
        /// </summary>
        private bool CheckCurrentSource()
        {
            FSLogger.DebugC($"[{FSLogger.GetEnumName(interestSource.Type)}] check current_source");
            bool ret = false;
            try
            {
                FSConfigAdapter.GetInstance().GetConfigStr(VCONF_CURRENT_SOURCE, out string val);
                string current_source = null;
                string uuid = null;
                string micdev_name = null;
                string ptp_path = null;

                SourceType currentSource;

                // JSON form: source_type is upper-cased and uuid read, plus mount_path for USB and
                // address_number for PTP. For example
                // {"source_type":"usb","uuid":"X","mount_path":"sda1"} gives "USB", uuid "X" and
                // mount path "sda1".
                if (val.StartsWith("{"))
                {
                    JObject jsonSource = JObject.Parse(val);
                    current_source = jsonSource["source_type"]?.ToString().ToUpperInvariant();
                    uuid = jsonSource["uuid"]?.ToString();

                    if (current_source == "USB")
                    {
                        micdev_name = jsonSource["mount_path"]?.ToString();
                    }

                    if (current_source == "PTP")
                    {
                        ptp_path = jsonSource["address_number"]?.ToString();
                    }
                }
                else
                {
                    // Plain form, so "tv-service" becomes "TV-SERVICE".
                    current_source = val.ToUpperInvariant();
                }

                FSLogger.DebugC($"[{FSLogger.GetEnumName(interestSource.Type)}] Current:{current_source}|{uuid}|{micdev_name}|{ptp_path}");
                FSLogger.DebugC($"[{FSLogger.GetEnumName(interestSource.Type)}] Interest:{FSLogger.GetEnumName(interestSource.Type)}|{interestSource.UID}");

                currentSource = SourceType.Undefined;

                // A value matching no case, including a null source_type, leaves ret false.
                switch (current_source)
                {
                    case "TV-SERVICE":
                        // Check if current source is TV.
                        if (CheckLastService())
                        {
                            // vc-service settles a TV interest at once and marks isVCService so
                            // Process reports Selected_TVPlus.
                            ret = true;
                            isVCService = true;
                            break;
                        }

                        // Otherwise the concrete type comes from the uuid or, failing that, from
                        // the TV service.
                        if (!GetSourceTypeFromUUID(uuid, out currentSource))
                        {
                            ret = false;
                            break;
                        }
                        ret = CheckCurrentSourceWithSourceType(currentSource);
                        break;

                    case "DLNA":
                    case "USBCAM":
                        // Enum.Parse throws ArgumentException for a name SourceType lacks; the
                        // catch below then makes the result false.
                        currentSource = (SourceType)Enum.Parse(typeof(SourceType), current_source, true);
                        // DLNA and USBCAM need the type and an exact UID-to-uuid match.
                        ret = (interestSource.Type == currentSource) ? (interestSource.UID == uuid) : false;
                        break;
                    
                    case "PTP":
                        currentSource = (SourceType)Enum.Parse(typeof(SourceType), current_source, true);
                        // PTP compares the UID with address_number instead of uuid.
                        ret = (interestSource.Type == currentSource) ? (interestSource.UID == ptp_path) : false;
                        break;


                    case "USB":
                        currentSource = (SourceType)Enum.Parse(typeof(SourceType), current_source, true);
                        // The trailing dot stops a prefix match. For example, mount path "sda1"
                        // gives "sda1.", which doesn't match a UID containing "sda10.". Without a
                        // mount path only the uuid can match.
                        string mountPath = micdev_name + "." ;
                        ret = (interestSource.Type == currentSource) ? ((interestSource.UID == uuid) || (!string.IsNullOrEmpty(micdev_name) && interestSource.UID.Contains(mountPath))) : false;
                        break;

                    case "REMOTEWORKSPACE":
                        currentSource = (SourceType)Enum.Parse(typeof(SourceType), current_source, true);
                        // Type alone decides; the UID is not compared.
                        ret = interestSource.Type == currentSource;
                        break;
                }
            }
            catch (Exception e)
            {
                FSLogger.ErrorC($"[{FSLogger.GetEnumName(interestSource.Type)}] Exception: {e.Message}");
            }
            return ret;
        }

        /// <summary>
        /// Strips the prefix from the uuid, so "SOURCE_TYPE_HDMI1" gives HDMI1. If that yields
        /// Undefined it asks the TV service, and returns true only for a type other than Undefined.
        /// </summary>
        private bool GetSourceTypeFromUUID(string uuid, out SourceType sourceType)
        {
            sourceType = SourceType.Undefined;
            try
            {
                if (!string.IsNullOrEmpty(uuid))
                {
                    var source = uuid.Replace("SOURCE_TYPE_", "");
                    sourceType = ConvertSourceNameToSourceType(source);
                    FSLogger.DebugC($"[{FSLogger.GetEnumName(interestSource.Type)}] SourceType from UUID: {FSLogger.GetEnumName(sourceType)}");
                }

                // An empty uuid or an unknown name leads to the TV service query.
                if (sourceType == SourceType.Undefined)
                {
                    Tizen.TV.Broadcast.TVService.Types.Source source = unchecked((Tizen.TV.Broadcast.TVService.Types.Source)(-1));
                    int ret = 0;
                    FSTimeoutCall.Run<object>((o) =>
                    {
                        using (ISourceControl control = TVServiceAPI.Instance().CreateSourceControl(Profile.Main, 0))
                        {
                            ret = control.GetCurrentSourceInfo(ref source);
                        }
                    }, null, TIMEOUT_MSEC);

                    if (ret != TryReturn.TVS_TRY_OK)
                    {
                        FSLogger.ErrorC($"[{FSLogger.GetEnumName(interestSource.Type)}] Cannot get current source type from GetCurrentSourceInfo!!! result : {ret}");
                        return false;
                    }
                    else
                    {
                        // The TV service enum value is cast by number to SourceType.
                        sourceType = (SourceType)source;
                        FSLogger.DebugC($"[{FSLogger.GetEnumName(interestSource.Type)}] SourceType from TVS: {FSLogger.GetEnumName(sourceType)}");
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.ErrorC($"[{FSLogger.GetEnumName(interestSource.Type)}] Exception: {e.Message}");
            }

            return sourceType != SourceType.Undefined;
        }

        /// <summary>
        /// "DISPLAY_PORT" is mapped by hand to DISPLAYPORT; any other name is parsed
        /// case-insensitively. An unknown name is logged and gives Undefined.
        /// </summary>
        private SourceType ConvertSourceNameToSourceType(string sourceName)
        {
            SourceType sourceType = SourceType.Undefined;

            try
            {
                switch (sourceName)
                {
                    case "DISPLAY_PORT":
                        sourceType = SourceType.DISPLAYPORT;
                        break;
                    default:
                        sourceType = (SourceType)Enum.Parse(typeof(SourceType), sourceName, true);
                        break;
                }
            }
            catch (ArgumentException e)
            {
                FSLogger.Error(e);
            }

            return sourceType;
        }
        
        /// <summary>
        /// Listed non-HDMI types match on type alone. HDMI types must match type, then pass one of
        /// three tests on the UID, registry count and MBR activity index; any type not listed gives
        /// false.
        /// </summary>
        private bool CheckCurrentSourceWithSourceType(SourceType sourceType)
        {
            FSLogger.DebugC($"[{FSLogger.GetEnumName(interestSource.Type)}] Current:{FSLogger.GetEnumName(sourceType)} Interest:{FSLogger.GetEnumName(interestSource.Type)}|{interestSource.UID}");
            switch (sourceType)
            {
                case SourceType.TV:
                case SourceType.AV1:
                case SourceType.AV2:
                case SourceType.AV3:
                case SourceType.COMP1:
                case SourceType.COMP2:
                case SourceType.COMP3:
                case SourceType.DISPLAYPORT:
                case SourceType.USB_C:
                    if (interestSource.Type == sourceType)
                    {
                        return true;
                    }
                    break;
                case SourceType.HDMI1:
                case SourceType.HDMI2:
                case SourceType.HDMI3:
                case SourceType.HDMI4:
                case SourceType.HDMI5:
                case SourceType.HDMI6:
                case SourceType.HDMI7:
                case SourceType.HDMI8:
                    if (interestSource.Type != sourceType)
                    {
                        return false;
                    }

                    // How many registered entries share this HDMI type, for example "HDMI1" and
                    // "HDMI1/0" together give 2.
                    int count = CurrentSourceInfo.GetCount(sourceType);

                    FSLogger.DebugC($"[{FSLogger.GetEnumName(sourceType)}] count:{count}");

                    // if interest HDMI appID has "HDMI/" or "", we can get only HDMI/HDMI1
                    if (string.IsNullOrEmpty(interestSource.UID) && count == 1)
                    {
                        return true;
                    }

                    var index = GetMbrCurrentActivityIndex();
                    // If not PBP or there is no other MBR input appID, we will get -2. Not a valid MBR input.
                    if (string.IsNullOrEmpty(interestSource.UID) && index == -2)
                    {
                        return true;
                    }
                    // If an MBR input appID exists in current source info but current source is not MBR (e.g. PBP),
                    // getCurrentActivityIndex returns a valid index. We have to check if the interest UID is valid MBR index.
                    if (index >= 0 && int.TryParse(interestSource.UID, NumberStyles.Any, CultureInfo.InvariantCulture, out int value))
                    {
                        if (value == index)
                        {
                            return true;
                        }
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Queries the MBR activity index with a timeout; if the call does not assign a value the
        /// initial -2 is returned.
        /// </summary>
        private int GetMbrCurrentActivityIndex()
        {
            int activityIndex = -2; // MBR_INVALID_ACTIVITY_INDEX from MBR API
            FSTimeoutCall.Run<object>(o =>
            {
                activityIndex = (int)Mbr.GetActivityIndex();
            }, null, TIMEOUT_MSEC);
            FSLogger.DebugC($"[{interestSource.SourceID}] CurrentActivityIndex:{activityIndex}");
            return activityIndex;
        }

        #region IChangeValue implementation
        // To make a refresh function, Created this custom listener.
        public void OnChangeValue(Vdb.StringKey key, string value)
        {
        }

        /// <summary>
        /// Integer Vdb keys are ignored; only the string-keyed overload handles refresh.
        /// </summary>
        public void OnChangeValue(Vdb.IntegerKey key, int value)
        {
        }

        /// <summary>
        /// Refreshes only when at least two entries share this type, as with several monitors on
        /// one HDMI port where the type alone cannot decide which is current.
        /// </summary>
        public void OnChangeValue(string key, dynamic value)
        {
            if (key == VDB_CUSTOM_REFRESH)
            {
                int count = CurrentSourceInfo.GetCount(interestSource.Type);
                FSLogger.DebugC($"[{interestSource.SourceID}] same:{count}");

                if (count >= 2)
                {
                    Refresh();
                }
            }
        }
        #endregion
    }

}
