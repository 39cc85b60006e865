/*
 * Handles the device side of SourceManager. It asks HDMI-CEC whether a receiver sits behind an
 * HDMI port, decides whether a source counts as a cable box or a live-TV cable box, checks an HDMI
 * source against the configured port count, and writes an edited name and device type back to the
 * source list. Calls into HdmiCec and SourceList that could stall are wrapped in FSTimeoutCall
 * with a 5000 ms limit. The cable-box checks read shared state such as readyForUse and MbrManager.
 * The edit path reads and updates previousSourceInfoList under sourceInfoLock, but releases the
 * lock while it calls the source list service.
 */
using System; 
using System.Collections.Generic;
using System.Threading;

using Tizen.TV.Service.CoBA.Common;

using Newtonsoft.Json.Linq;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.System.Hdmicec;
using Tizen.TV.Service.SourceList;
using Tizen.TV.Security.CA;

namespace Tizen.TV.Service.CoBA.Core.Manager {
    public sealed
    partial class SourceManager : IConfigStrListener, FSPowerManager.IListener
    {
        #region Operate with receiver
        /// <summary>
        /// Returns true with a decoded state when the CEC query runs, even if it timed out; returns
        /// false with Unknown only when something throws.
        /// </summary>
        private bool _GetReceiverConnectionState(SourceType sourceType, out ReceiverConnectionState connectionState)
        {
            try
            {
                int hdmiPort = SourceTypeConverter.GetHdmiPortIndex((SourceType)sourceType);
                
                int result  = -1;
                // The lambda writes the captured result. FSTimeoutCall.Run returns false when the
                // call does not finish within 5000 ms, and that case is treated as a result of -1.
                bool bTimeout = FSTimeoutCall.Run<object>((o) => { result = HdmiCec.CecIsOnlyReceiverConnected(hdmiPort); }, null, 5000);
                if(!bTimeout) 
                {
                    FSLogger.ErrorC("Timeout - HdmiCec.CecIsOnlyReceiverConnected");
                    result = -1;
                }

                // Enum.ToObject does not check the value, so a code with no matching member still
                // becomes a ReceiverConnectionState holding that number.
                connectionState = (ReceiverConnectionState)Enum.ToObject(typeof(ReceiverConnectionState), result);
                FSLogger.ErrorC("Receiver Connection State : SourceType [%s1], [%s2]",
					s1: FSLogger.GetEnumName(sourceType), 
					s2: FSLogger.GetEnumName(connectionState));
                
                // Any positive code becomes one of two states: a second-depth answer of exactly 1
                // gives Detected2nd, and any other answer gives Receiver. Zero and negative codes
                // keep their raw value.
                if((int)connectionState > 0)
                {
                    int second= HdmiCec.CecCheckIsSecondDepthAvailable();
                    FSLogger.ErrorC("CecCheckIsSecondDepthAvailable : %d1", d1: second);
                    if(second == 1)
                    {
                        connectionState = ReceiverConnectionState.Detected2nd;
                    }
                    else
                    {
                        connectionState = ReceiverConnectionState.Receiver;
                    }
                }
                return true;
            }
            catch(Exception ex)
            {
                connectionState = ReceiverConnectionState.Unknown;
                FSLogger.Exception(ex);
                return false;
            }
        }
        #endregion

        #region  Source type
        /// <summary>
        /// Returns false on null input or on any exception. Otherwise it is true for a cable box,
        /// or for a home theater with a non-negative MBR activity index and STBHTS mode.
        /// </summary>
        private bool _IsCableBox(SourceInfo sourceInfo)
        {
            if(sourceInfo == null)
            {
                FSLogger.ErrorC("SourceInfo is NULL");
                return false;
            }

            // While readyForUse is below 3, the stored SourceInfo fields are trusted instead of
            // the derived ones, and the same cable-box rule is applied to them.
            if((int)readyForUse < 3)
            {
                FSLogger.ErrorC("%s1 ===> use previous data [%s2|%s3|%s4]",
                    s1: FSLogger.GetEnumName(readyForUse),
                    s2: FSLogger.GetEnumName(sourceInfo.SourceCategory),
                    s3: FSLogger.GetEnumName(sourceInfo.MbrActivityIndex),
                    s4: FSLogger.GetEnumName(sourceInfo.MbrActivityMode)
                );
                return sourceInfo.SourceCategory == SourceCategory.CABLE_BOX ||
                       ( sourceInfo.SourceCategory == SourceCategory.HOME_THEATER && sourceInfo.MbrActivityIndex >= 0 && sourceInfo.MbrActivityMode == SourceMbrActivityMode.STBHTS );
            }

            try
            {
                SourceCategory category = _SourceCategory(sourceInfo);
                if(category == SourceCategory.CABLE_BOX)
                {
                    return true;
                }
                FSLogger.ErrorC("Invalid Source: [%s1] [ORG:%s2]", 
                    s1: FSLogger.GetEnumName(category), 
                    s2: FSLogger.GetEnumName(sourceInfo.SourceCategory)
                );
                

                // A negative MbrActivityIndex skips the mode query, so such a home theater is
                // never treated as a cable box.
                if(category == SourceCategory.HOME_THEATER && sourceInfo.MbrActivityIndex >= 0 )
                {
                    SourceMbrActivityMode mode = _MbrActivityMode(sourceInfo);
                    if(mode == SourceMbrActivityMode.STBHTS)
                    {
                        FSLogger.ErrorC("  But, MBR Activity Mode is [%s1]", s1: FSLogger.GetEnumName(mode));
                        return true;
                    }
                }
                return false;
            }
            catch(Exception ex)
            {
                FSLogger.Error(ex);
                return false;
            }
        }
        /// <summary>
        /// Unlike _IsCableBox, this has no readyForUse fallback. A home theater in STBHTS mode
        /// returns true at once. A real CABLE_BOX must also be MBR-available or be the MSO provider
        /// source.
        /// </summary>
        private bool _IsLiveTVCableBox(SourceInfo sourceInfo)
        {
            if(sourceInfo == null)
            {
                FSLogger.ErrorC("SourceInfo is NULL");
                return false;
            }
            try
            {

                SourceCategory category = _SourceCategory(sourceInfo);
                if(category != SourceCategory.CABLE_BOX)
                {
                    FSLogger.ErrorC("Invalid Source: [%s1] [ORG:%s2]", 
                        s1: FSLogger.GetEnumName(category), 
                        s2: FSLogger.GetEnumName(sourceInfo.SourceCategory)
				    );

                    if(category == SourceCategory.HOME_THEATER && sourceInfo.MbrActivityIndex >= 0 )
                    {
                        SourceMbrActivityMode mode = _MbrActivityMode(sourceInfo);
                        if(mode == SourceMbrActivityMode.STBHTS)
                        {
                            FSLogger.ErrorC("  But, MBR Activity Mode is [%s1]", s1: FSLogger.GetEnumName(mode));
                            return true;
                        }
                    }
                    return false;
                }
            }
            catch(Exception ex)
            {
                // A failure while deriving the category or mode counts as not a cable box.
                FSLogger.ErrorC("Cannot get SourceCategory: %s1", s1: ex.Message);

                return false;
            }
            

            // Only a derived CABLE_BOX reaches this point. MBR availability is checked before the
            // provider comparison.
            if(Singleton<MbrManager>.GetInstance().IsAvailable(sourceInfo.SourceType))
            {
                FSLogger.ErrorC("MBR Available [%s1][SC:%s2]",
                    s1: FSLogger.GetEnumName(sourceInfo.SourceType),
                    s2: FSLogger.GetEnumName(sourceInfo.SourceCategory)
                );
                
                return true;
            }

            SourceType providerSourceType;
            // The bool returned by _GetProviderSourceType is ignored, so the comparison below uses
            // whatever value the out parameter holds.
            _GetProviderSourceType(out providerSourceType);
            if(sourceInfo.SourceType == providerSourceType)
            {
                FSLogger.ErrorC("MSO Provider Available [%s1][SC:%s2]",
                    s1: FSLogger.GetEnumName(sourceInfo.SourceType),
                    s2: FSLogger.GetEnumName(sourceInfo.SourceCategory)
                );
                return true;
            }
            else
            {
                FSLogger.ErrorC("Non-MBR or Non-MSO [%s1][SC:%s2]",
                    s1: FSLogger.GetEnumName(sourceInfo.SourceType),
                    s2: FSLogger.GetEnumName(sourceInfo.SourceCategory)
                );
                return false;
            }
        }

        /// <summary>
        /// True only for one of the listed HDMI types whose port index lies in 1..hdmiNum. For
        /// example, with hdmiNum 3 a port index of 2 passes and 4 fails. A negative hdmiNum leaves
        /// the range empty.
        /// </summary>
        private bool _IsValidHdmiSource(SourceType sourceType)
        {
            int nHDMINum = -1;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.hdmiNum, out nHDMINum);

            // A configured count of zero rejects every source before any port lookup.
            if(nHDMINum == 0)
            {
                FSLogger.DebugC("The number of Hdmi is 0");
                return false;
            }

            bool result = false;
            switch( sourceType)
            {
                case SourceType.HDMI1:
                case SourceType.HDMI2:
                case SourceType.HDMI3:
                case SourceType.HDMI4:
                case SourceType.HDMIRACBCH:
                case SourceType.HDMIRACBCHBONDED:
                {
                    int porIndex = SourceTypeConverter.GetHdmiPortIndex(sourceType);
                    if (porIndex >= 1 && porIndex <= nHDMINum)
                    {
                        result = true;
                    }
                }
                break;
                default:
                    FSLogger.DebugC("%s1 is not hdmi source!", s1: FSLogger.GetEnumName(sourceType));
                    break; 
            }

            return result;
        }

        /// <summary>
        /// Writes the edit name and device type for one source, then records the raw device type in
        /// previousSourceInfoList. A null payload or a missing "sourceId" key throws to the caller,
        /// because these lines run outside the try. An unknown source id, bad JSON or a failed
        /// parse returns false.
        /// </summary>
        private bool _SetEditInfoToSourceList(Dictionary<string, string> previousEditPayload, string resultJson)
        {
            if(previousEditPayload == null)
            {
                throw new NullReferenceException("previousEditPayload is null");
            }
            string sourceID = previousEditPayload["sourceId"].ToString();

            // This lock covers only the existence check; it is released before the service calls
            // below.
            lock(sourceInfoLock)
            {
                if(previousSourceInfoList.ContainsKey(sourceID) == false)
                {
                    FSLogger.ErrorC("SourceID:[%s1] does not exist!!!", s1: sourceID);
                    return false;
                }
            }

            try
            {
                JObject jo = JObject.Parse(resultJson);
                string sourceName = jo["sourceName"]?.ToString();
                string deviceType = jo["deviceType"]?.ToString();
                // A missing "index" or a non-numeric value throws and is caught below, so the
                // method returns false before any service call.
                int    index      = Convert.ToInt32(jo["index"].ToString());
                int    sourceType = Convert.ToInt32(previousEditPayload["sourceNumber"].ToString());
                int    mbrActivityIndex = Convert.ToInt32(previousEditPayload["mbrIndex"].ToString());

                FSLogger.DebugC("EDIT INFO - SourceName[%s1] DeviceType[%s2] Index[%d1] SourceType[%d2] MbrActivityIndex[%d3]",
					s1: sourceName, s2: deviceType, d1: index, d2: sourceType, d3: mbrActivityIndex);

                // originalDeviceType keeps null or empty as received. The null test below and the
                // stored EditDeviceType both depend on this raw value, not on the "None"
                // replacement.
                string originalDeviceType = deviceType;
                if(string.IsNullOrEmpty(deviceType))
                {
                    deviceType = SourceCategory.None.ToString();
                }
                if(string.IsNullOrEmpty(sourceName))
                    sourceName = "";

                // The parse ignores case. A name that is not a SourceCategory member throws, so
                // nothing is written to the source list.
                SourceCategory category = (SourceCategory)Enum.Parse(typeof(SourceCategory),deviceType, true);

				DeviceType deviceTypeID = ConvertSourceCategoryToDeviceType(category);

                // The dictionary indexer throws KeyNotFoundException for a missing key, so each
                // optional field falls back to a default here.
                string prevDeviceType;
                try{
                    prevDeviceType = previousEditPayload["deviceType"];
                }
                catch(Exception ex)
                {
                    FSLogger.DebugC("No previous deviceType!!! : %s1", s1: ex.Message);
                    prevDeviceType = "none";
                }
                string sourceTypeName;
                try
                {
                    sourceTypeName = previousEditPayload["sourceTypeName"];
                }
                catch(Exception ex)
                {
                    FSLogger.DebugC("No previous sourceTypeName!!! : %s1", s1: ex.Message);
                    sourceTypeName = "";
                }

				SourceInfo srcInfo;
				GetSourceInfo(sourceID, out srcInfo);
				// The edit name is cleared in two cases. The first is when the JSON had no
				// deviceType and the chosen name equals the source type name, e.g. "HDMI 1" picked
				// for source type "HDMI 1". The second is when index is -1 and the source has no
				// detected name.
				if((originalDeviceType == null && sourceTypeName == sourceName) || (index == -1 && string.IsNullOrEmpty(srcInfo.DetectedName )) )
				{
					FSLogger.InfoC("Original Source was selected:[%s1] => Do NOT Set EditName", s1: sourceName);
                    sourceName = "";
				}

                {
                    string previousSourceName;
                    try
                    {
                        previousSourceName = previousEditPayload["sourceName"];
                    }
                    catch(Exception ex)
                    {
                        FSLogger.DebugC("No previous sourceName!!! : %s1", s1: ex.Message);
                        previousSourceName = "NONE";
                    }
                    // The name is always sent, including an empty one. A timeout is only logged,
                    // and the device type step still runs.
                    bool bEditNameTimeout = FSTimeoutCall.Run<object>((o) => { FSLogger.DebugC("Set Source Edit Name - prev:[%s1]   new:[%s2]", s1: previousSourceName, s2: sourceName); SourceList.SourceList.SetSourceEditName(sourceType, sourceName, mbrActivityIndex); }, null, 5000);
                    if(!bEditNameTimeout ) 
                    {
                        FSLogger.ErrorC("Timeout - SourceList.SetSourceEditName");
                    }
                }
                FSLogger.DebugC("Set Source Device Type - prev:[%s1]   new:[%s2]", s1: prevDeviceType, s2: deviceType);
                // The device type is written only if the payload carried a real previous type or
                // index is positive. For example, a previous type of "none" with index 0 skips it.
                if(!prevDeviceType.Equals("none") || index > 0)
                {
                    bool bDeviceTypeTimeout = FSTimeoutCall.Run<object>((o) => { FSLogger.DebugC("SetSourceDeviceType"); SourceList.SourceList.SetSourceDeviceType(sourceType, (int)deviceTypeID, mbrActivityIndex); }, null, 5000);
                    if(!bDeviceTypeTimeout ) 
                    {
                            FSLogger.ErrorC("Timeout - SourceList.SetSourceDeviceType");
                    }
                }

                // The entry is checked again because the lock was released during the service
                // calls, so the entry may have been removed in the meantime.
                lock(sourceInfoLock)
                {
                    if(previousSourceInfoList.ContainsKey(sourceID))
                    {
                        previousSourceInfoList[sourceID].EditDeviceType = originalDeviceType;
                    }
                    else
                    {
                        FSLogger.ErrorC("SourceID:[%s1] does not exist!!!", s1: sourceID);
                        return false;
                    }
                }




                return true;
            }

            catch(Exception ex)
            {
                FSLogger.Exception(ex);
                return false;
            }
        }
        #endregion
    }
}
