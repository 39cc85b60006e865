/*
 * Part of SourceManager that reads provider settings from JSON config strings, builds source IDs,
 * reacts to power changes and schedules source-list and current-source updates. On power-on it
 * refreshes the source list on a parallel worker, sends current-source events through
 * FSEventManager and starts a thread running FlagSettingThread. On any other power state it clears
 * the readiness flags and passes a snapshot of previousSourceInfoList, copied under
 * sourceInfoLock, to SourceListHelper.BuildCachedMountedList. _TryToUpdateCurrentSource uses
 * retryOnCurrentSourceEventQueue as a gate: it sends events only when that queue is empty.
 * _ChangeSource and UsbListChanged feed into these same update paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Tizen.TV.Service.CoBA.Core.Manager
{
    public sealed partial class SourceManager : IConfigStrListener, FSPowerManager.IListener
    {
        /// <summary>
        /// Returns true only when the sCOBA_MSO_SUPPORT string parses as JSON and its strProSetting
        /// field is exactly "Yes". The values "No" and "" return false before any parsing. For
        /// example {"strProSetting":"Yes"} gives true, while {"strProSetting":"yes"} gives false
        /// because the comparison is case-sensitive. Text that does not parse as JSON is logged in
        /// the catch and also gives false.
        /// </summary>
        private bool _HasProviderSetting()
        {
            string strMSOConfig = "";

            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.sCOBA_MSO_SUPPORT, out strMSOConfig);
            FSLogger.InfoC("ontv support setting : %s1", strMSOConfig);

            if (strMSOConfig == "No" || strMSOConfig == "")
            {
                return false;
            }
            else
            {
                try
                {
                    FSLogger.InfoC("ontv support ");

                    JObject objMSOInfo = JObject.Parse(strMSOConfig);

                    // The null-conditional means a missing field yields null, which fails the
                    // "Yes" test and returns false instead of throwing.
                    string str_ONTV_MSO_Support = objMSOInfo["strProSetting"]?.ToString();

                    if (str_ONTV_MSO_Support != "Yes")
                    {
                        return false;
                    }

                    FSLogger.InfoC("ontv support ");
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                    return false;
                }
                FSLogger.InfoC("ontv support setting end");
            }

            return true;
        }

        /// <summary>
        /// Reads sCOBA_MSO_INFO, which holds a second JSON document as a string under
        /// config.str_additional_info_with_json_format, so it is parsed twice. The method returns
        /// true whenever both parses succeed and strLineUpID is non-empty, even if strTvSource is
        /// unrecognised. For example, "HDMI9" yields true with SourceType.Undefined, so callers
        /// must check sourceType and not only the result.
        /// </summary>
        private bool _GetProviderSourceType(out SourceType sourceType)
        {
            string strMSOConfig = "";

            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.sCOBA_MSO_INFO, out strMSOConfig);
            if (strMSOConfig == null || strMSOConfig.Length == 0)
            {
                FSLogger.ErrorC("mso config is unset!!!");
                sourceType = SourceType.Undefined;
                return false;
            }
            else
            {
                FSLogger.InfoC("mso config : %s1", strMSOConfig);
            }

            try
            {
                JObject objMSOInfo = JObject.Parse(strMSOConfig);
                // If "config" or the nested key is missing, indexing null throws; the catch below
                // turns that into Undefined and false.
                JObject objAdditionalInfo = JObject.Parse(objMSOInfo["config"]["str_additional_info_with_json_format"].ToString());
                if (objAdditionalInfo == null)
                {
                    throw new Exception("Invalid additionalInfoObj");
                }

                // A missing strLineUpID also throws here, on ToString of null, and is handled by
                // the catch.
                string str_UIOC_Lineup = objAdditionalInfo["strLineUpID"].ToString();
                if (string.IsNullOrEmpty(str_UIOC_Lineup))
                {
                    throw new Exception("Invalid strLineUpID");
                }

                string str_Tv_Source = objAdditionalInfo["strTvSource"].ToString();
                FSLogger.InfoC("Provider Source:[%s1]", str_Tv_Source);

                switch (str_Tv_Source)
                {
                    case "TV": sourceType = SourceType.TV; break;
                    case "HDMI1": sourceType = SourceType.HDMI1; break;
                    case "HDMI2": sourceType = SourceType.HDMI2; break;
                    case "HDMI3": sourceType = SourceType.HDMI3; break;
                    case "HDMI4": sourceType = SourceType.HDMI4; break;
                    case "HDMI5": sourceType = SourceType.HDMI5; break;
                    case "HDMI6": sourceType = SourceType.HDMI6; break;
                    case "HDMI7": sourceType = SourceType.HDMI7; break;
                    case "HDMI8": sourceType = SourceType.HDMI8; break;
                    // The plain names map to the first input of each kind: "AV" becomes AV1 and
                    // "COMP" becomes COMP1.
                    case "AV": sourceType = SourceType.AV1; break;
                    case "COMP": sourceType = SourceType.COMP1; break;
                    default: sourceType = SourceType.Undefined; break;
                }

                return true;
            }
            catch (Exception e)
            {
                FSLogger.Error(e);
                sourceType = SourceType.Undefined;
                return false;
            }
        }

        /// <summary>
        /// Only POWER_ON counts as on; every other state takes the else branch. On power-on the
        /// list update is started first, but it runs asynchronously, so it is not guaranteed to
        /// finish before the current-source events are sent.
        /// </summary>
        void FSPowerManager.IListener.OnPowerChange(FSPowerManager.State current, FSPowerManager.State previous)
        {
            if (current == FSPowerManager.State.POWER_ON)
            {
                FSLogger.InfoC("Power State changed to ON");

                _TryToUpdateSourceList(false);
                _TryToUpdateCurrentSource();

                // Runs on its own thread so the delays passed to FlagSettingThread do not block
                // the power callback.
                new global::System.Threading.Thread(() => FlagSettingThread(Delay.Delay5Sec, Delay.Delay90Sec)).Start();
            }
            else
            {
                // Clearing both flags makes later work treat the manager as not ready until they
                // are set again.
                myContentsPreloadReady = false;
                sourceUpdateReady = false;

                Dictionary<string, SourceInfo> tempListForNTI = new Dictionary<string, SourceInfo>();
                // The list is copied under the lock so BuildCachedMountedList can work on the
                // snapshot without holding sourceInfoLock; the empty dictionary created above is
                // simply replaced.
                lock (sourceInfoLock)
                {
                    tempListForNTI = new Dictionary<string, SourceInfo>(previousSourceInfoList);
                }

                SourceListHelper.BuildCachedMountedList(tempListForNTI);
            }
        }

        /// <summary>
        /// Reports power as on until readyForUse reaches Done or whenever powerManager is null.
        /// Callers therefore treat an unknown state as on, and the real state is queried only after
        /// initialisation.
        /// </summary>
        private bool IsPowerOn()
        {
            if (readyForUse != ReadyForUse.Done)
            {
                FSLogger.ErrorC("SourceManager State: [%s1] ==> Skip IsPowerOn()", FSLogger.GetEnumName(readyForUse));
                return true;
            }
            if (powerManager == null)
            {
                return true;
            }
            return (powerManager.PowerState() == FSPowerManager.State.POWER_ON);
        }

        /// <summary>
        /// Builds the ID from the source type name plus an optional suffix. A USB source with
        /// UniqueKey "/opt/media/X" gives "USB//opt/media/X"; the double slash comes from the key's
        /// leading slash. HDMI2 with MbrActivityIndex 1 gives "HDMI2/1", a negative index gives
        /// plain "HDMI2", and types with no case, such as TV, give just the name. A null argument
        /// throws, while other failures log and return null.
        /// </summary>
        private string _GenerateSourceID(SourceInfo sourceInfo)
        {
            if (sourceInfo == null)
            {
                throw new NullReferenceException("sourceInfo is null");
            }

            try
            {
                string sourceID = sourceInfo.SourceType.ToString();
                switch (sourceInfo.SourceType)
                {
                    case SourceType.USB:
                    case SourceType.PTP:
                    case SourceType.DLNA:
                    case SourceType.RVU:
                    case SourceType.WIDI:
                        sourceID += ("/" + sourceInfo.UniqueKey);
                        break;

                    case SourceType.AV1:
                    case SourceType.AV2:
                    case SourceType.AV3:
                    case SourceType.COMP1:
                    case SourceType.COMP2:
                    case SourceType.COMP3:
                    case SourceType.HDMI1:
                    case SourceType.HDMI2:
                    case SourceType.HDMI3:
                    case SourceType.HDMI4:
                    case SourceType.HDMI5:
                    case SourceType.HDMI6:
                    case SourceType.HDMI7:
                    case SourceType.HDMI8:
                        if (sourceInfo.MbrActivityIndex >= 0)
                        {
                            // Convert.ToInt32 makes the suffix the numeric index rather than a
                            // name.
                            sourceID += ("/" + Convert.ToInt32(sourceInfo.MbrActivityIndex));
                        }
                        break;
                }

                FSLogger.DebugC("SourceID : %s1", sourceID);
                return sourceID;
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("Error : %s1", e.Message);
                return null;
            }
        }

        /// <summary>
        /// The same timestamp goes into the queue and into both events, so the events can be
        /// matched to this request. The lock covers only the check-and-enqueue, so the events are
        /// sent outside it.
        /// </summary>
        private void _TryToUpdateCurrentSource()
        {
            FSLogger.DebugC("_TryToUpdateCurrentSource");

            long currentTime = FSLogger.CurrentTime();

            bool do_CurrentEvent = false;
            lock (retryOnCurrentSourceEventQueue)
            {
                // While the queue holds an entry, repeated calls are skipped rather than stacking
                // more current-source events.
                if (retryOnCurrentSourceEventQueue.Count < 1)
                {
                    retryOnCurrentSourceEventQueue.Enqueue(currentTime);
                    do_CurrentEvent = true;

                    FSLogger.ErrorC("DO _TryToUpdateCurrentSource:%d1", currentTime);
                }
                else
                {
                    FSLogger.ErrorC("SKIP _TryToUpdateCurrentSource");
                }
            }

            if (do_CurrentEvent)
            {
                FSEventManager.Send(OnCurrentSourceEventForMainThreadSwitching, new FSEventManager.Object(GetInstance(), CurrentSourceEventType.User, null, currentTime));
                FSEventManager.Send(o => OnCurrentSourceUpdateEventForMainThreadSwitching(new FSEventManager.Object(GetInstance(), SourceChangeEventType.CurrentSourceUpdate, currentTime)), new FSEventManager.Object(null));
            }
        }

        /// <summary>
        /// Does nothing once the manager is finished. Otherwise OnSourceChangeEvent runs on a
        /// parallel worker with the force flag carried in the event object, and exceptions are
        /// logged inside the worker so they do not escape it.
        /// </summary>
        private void _TryToUpdateSourceList(bool force = false)
        {
            FSLogger.DebugC("_TryToUpdateSourceList");
            if (CheckSourceManagerIsFinished() == true)
            {
                FSLogger.ErrorC("Finished => Do Not Start Update Source List");
                return;
            }

            FSParallelThread.Task(delegate (object o)
            {
                try
                {
                    OnSourceChangeEvent(new FSEventManager.Object(this, SourceChangeEventType.SourceList, null, force));
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
                return null;
            }, null, false, 5000);
        }

        /// <summary>
        /// Blocks until readyForUse reaches Done, then reads the type of sourceID from
        /// previousSourceInfoList. An unknown ID throws inside the try and is only logged.
        /// </summary>
        private void _ChangeSource(string sourceID, Tuple<string, string> resourceInfo = null)
        {
            FSLogger.DebugC("ChangeSource called!!!");

            if (sourceID == null)
            {
                throw new NullReferenceException("sourceID is null");
            }

            WaitForReady(ReadyForUse.Done);
            try
            {
                string old_sourceType = "";
                lock (sourceInfoLock)
                {
                    old_sourceType = this.previousSourceInfoList[sourceID].SourceType.ToString();
                }
                // Triggers a current-source update only when the ID differs from the last one sent
                // but contains the same type name, such as "HDMI1/0" followed by "HDMI1/1".
                if (lastSentCurrentSourceID != sourceID && sourceID.Contains(old_sourceType))
                {
                    FSLogger.ErrorC("SourceID changed (%s1 -> %s2) but Source Type is same ---> _TryToUpdateCurrentSource", lastSentCurrentSourceID, sourceID);
                    this._TryToUpdateCurrentSource();
                }
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("[%s1] - Source Change Error : %s2", sourceID, e.Message);
            }
        }

        /// <summary>
        /// Categories without a case of their own, including None, map to DeviceType.Undefined.
        /// </summary>
        private DeviceType ConvertSourceCategoryToDeviceType(SourceCategory sourceCategory)
        {
            DeviceType deviceType;
            switch (sourceCategory)
            {
                case SourceCategory.CABLE_BOX:
                    deviceType = DeviceType.CableSTB;
                    break;
                case SourceCategory.GAME_CONSOLE:
                    deviceType = DeviceType.Game;
                    break;
                case SourceCategory.PC:
                    deviceType = DeviceType.PC;
                    break;
                case SourceCategory.DISC_PLAYER:
                    deviceType = DeviceType.DVD;
                    break;
                case SourceCategory.HOME_THEATER:
                    deviceType = DeviceType.HTS;
                    break;
                case SourceCategory.None:
                default:
                    deviceType = DeviceType.Undefined;
                    break;
            }

            FSLogger.DebugC("SourceCategory:[%s1] ----> DeviceType:[%s2]", FSLogger.GetEnumName(sourceCategory), FSLogger.GetEnumName(deviceType));
            return deviceType;
        }

        /// <summary>
        /// For each mount path, builds a separate SourceListChangedEventArgs holding one USB
        /// SourceInfo whose UsbDevicePath is that path. It lists the fixed key as added or removed
        /// according to connected, then dispatches a USBTest event on a parallel worker. Every path
        /// uses the same key, so the events differ only in UsbDevicePath.
        /// </summary>
        private void UsbListChanged(bool connected, List<string> usbList)
        {
            FSLogger.DebugC("UsbListChanged called!!!");

            foreach(var usbElement in usbList)
            {
                FSLogger.DebugC("%s1[%d1] mount path: %s2", usbList.IndexOf(usbElement), (connected) ? "Connected" : "Disconnected", usbElement);
                
                var args = new SourceListChangedEventArgs();

                // The null-conditional skips the add if the args' dictionary is null, and the
                // event is then sent without this entry.
                args.sourceInfoList?.Add("USB//opt/media/USBDriveAMass Storage Device", new SourceInfo()
                {
                    SourceType = SourceType.USB,
                    EditName = "Mass Storage Device",
                    DetectedName = "",
                    IconPath = "",
                    LauncherFocusedIconPath = "",
                    LauncherUnfocusedIconPath = "",
                    UniqueKey = "/opt/media/USBDriveAMass Storage Device",
                    ConnectionState = false,
                    PowerState = SourcePowerState.Unknown,
                    MbrActivityIndex = SourceMbrActivityIndex.Invalid,
                    UsbCalledApp = "Source",
                    UsbDeviceType = "USB",
                    UsbDeviceName = "Mass Storage Device",
                    UsbVendorName = "USB",
                    UsbVolumeName = "Test",
                    UsbDevicePath = usbElement
                });

                if(connected)
                {
                    args.addedList?.Add("USB//opt/media/USBDriveAMass Storage Device");
                }
                else
                {
                    args.removedList?.Add("USB//opt/media/USBDriveAMass Storage Device");
                }

                FSParallelThread.Task(delegate (object o)
                {
                    try
                    {
                        OnSourceChangeEvent(new FSEventManager.Object(this, SourceChangeEventType.USBTest, args));
                    }
                    catch (Exception e)
                    {
                        FSLogger.Exception(e);
                    }
                    return null;
                }, null, false, 5000);
            }
        }
    }
}
