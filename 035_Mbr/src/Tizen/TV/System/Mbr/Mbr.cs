using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text.Json;

namespace Tizen.TV.System.Mbr
{
    /// <summary>
    /// Tv MBR (Media Brain Remote) API.
    /// <para>
    /// It provides API such as SendIR, SendChannelNumber, SendKeyIndex and access to the stored activity information.
    /// </para>
    /// </summary>
    public class Mbr
    {
        private const string LogTag = "cs_mbr";

        /// <summary>
        /// Holds a reference to the last delegate passed to RegisterEventCallback. Native code
        /// keeps only a function pointer, so without a managed reference the garbage collector
        /// could reclaim the delegate while native code still calls it. Each registration replaces
        /// this reference, while every registered delegate is also kept in registeredCallbacks.
        /// </summary>
        private static MBREventCallBack myCallback;

        private static readonly List<MBREventCallBack> registeredCallbacks = new List<MBREventCallBack>();

        /// <summary>
        /// Gets the Active Media Brain Remote(MBR) index
        /// <para>
        ///  Privilege level: public
        /// </para>
        /// </summary>
        /// <returns> This returns Activity Index on Success or This returns NoActivityIndex(-1) on failure</returns>
        /// <since_tizen> 4 </since_tizen>
        /// <exception cref="UnauthorizedAccessException">Thrown when no required permission</exception>
        /// <privilege>http://tizen.org/privilege/tv.mbr</privilege>
        public static MbrActivityIndex GetActivityIndex()
        {
            // Every public entry point checks the privilege first, so no native call is made
            // without it.
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            Log.Info(LogTag, "Enter MbrGetActivityIndex!!");
            // The native result is returned as is. Failure is reported as NoActivityIndex (-1),
            // not as an exception.
            MbrActivityIndex retValue = Interop.Mbr.mbr_get_activity_index();
            Log.Info(LogTag, "GetActivityIndex Called!! retValue: "+ retValue);
            return retValue;
        }

        /// <summary>
        /// Get Stored Activity Information.
        /// <para>
        ///  Privilege level: public
        /// </para>
        /// </summary>
        /// <param name="activityInfoRet">[out] Return Data</param>
        /// <since_tizen> 9 </since_tizen>
        /// <exception cref="UnauthorizedAccessException">Thrown when no required permission</exception>
        /// <privilege>http://tizen.org/privilege/tv.mbr</privilege>
        public static void GetActivityInfo(out ActivityInfo activityInfoRet)
        {
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            Log.Info(LogTag, "Enter GetActivityInfo!!");
            IntPtr ret = Interop.Mbr.CS_mbr_get_activity_info();
            // A null pointer from native code is reported as NullReferenceException before any
            // parsing, and there is nothing to free.
            if (ret == IntPtr.Zero)
            {
                Log.Info(LogTag, "GetActivityInfo Return Null!!");
                throw new NullReferenceException("Return Null");
            }

            ActivityInfo myActityInfo = new ActivityInfo();
            // PtrToStringAnsi reads up to the first NUL byte, so the native text must be
            // NUL-terminated and contain no embedded NUL.
            String managedString = Marshal.PtrToStringAnsi(ret);
            JsonDocument document = JsonDocument.Parse(managedString);
            JsonElement root = document.RootElement;

            int activityNum;
            // "Activity Number" sets how many entries of "ActivityNum Index" are read. A value
            // larger than the array length makes JsonStringParse throw partway through the loop.
            root = root.GetProperty("Activity Number");
            activityNum = root.GetInt32();
            Log.Info(LogTag, "activityNum:: " + activityNum);
            myActityInfo.activityNumber = activityNum;

            for (int count = 0; count < activityNum; count++)
            {
                // JsonStringParse reads ret again, not the document parsed above, so ret must not
                // be freed until this loop ends. activityInfoUnit must hold at least activityNum
                // entries, or the write throws IndexOutOfRangeException. When activityNum is 0 the
                // loop is skipped and the units keep their constructed defaults.
                JsonStringParse(ret, count, out myActityInfo.activityInfoUnit[count]);
            }

            // Freed only after every JsonStringParse call, because each call converts ret to a
            // string again.
            Marshal.FreeHGlobal(ret);

            activityInfoRet = myActityInfo;
            // The document is disposed only on this path. Output is assigned before disposal, and
            // all fields are copies that do not depend on the document.
            document.Dispose();
        }

        /// <summary>
        /// Get Stored Activity Information for the current activity.
        /// <para>
        ///  Privilege level: public
        /// </para>
        /// </summary>
        /// <param name="activityInfoRet">[out] Return Data</param>
        /// <since_tizen> 9 </since_tizen>
        /// <exception cref="UnauthorizedAccessException">Thrown when no required permission</exception>
        /// <privilege>http://tizen.org/privilege/tv.mbr</privilege>
        public static void GetCurrentActivityInfo(out ActivityInfoUnit activityInfoRet)
        {
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            Log.Info(LogTag, "Call GetCurrentActivityInfo!!");
            IntPtr ret = Interop.Mbr.CS_mbr_get_current_activity_info();
            // A null result throws before parsing, so the out value is never assigned on this
            // path.
            if (ret == IntPtr.Zero)
            {
                Log.Info(LogTag, "GetCurrentActivityInfo Return Null!!");
                throw new NullReferenceException("Return Null");
            }
            Log.Info(LogTag, "Return Something!!");
            // Index 0 is used because the native call returns a single-activity document in the
            // same "ActivityNum Index" layout.
            JsonStringParse(ret, 0, out activityInfoRet);
            Marshal.FreeHGlobal(ret);
        }

        /// <summary>
        /// Gets the Stored Activity Information By Source.
        /// <para>
        ///  Privilege level: public
        /// </para>
        /// </summary>
        /// <param name="sourceType">Source Type (refer enum)</param>
        /// <param name="activityInfoRet">[out] Return Data</param>
        /// <since_tizen> 4 </since_tizen>
        /// <exception cref="UnauthorizedAccessException">Thrown when no required permission</exception>
        /// <privilege>http://tizen.org/privilege/tv.mbr</privilege>
        public static void GetActivityInfoBySource(int sourceType, out ActivityInfoUnit activityInfoRet)
        {
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            Log.Info(LogTag, "Call GetActivityInfoBySource!!");
            IntPtr ret = Interop.Mbr.CS_mbr_get_activity_info_by_source(sourceType);
            if (ret == IntPtr.Zero)
            {
                Log.Info(LogTag, "GetActivityInfoBySource Return Null!!");
                throw new NullReferenceException("Return Null");
            }
            // Index 0 again: the by-source result uses the same array layout with one entry.
            JsonStringParse(ret, 0, out activityInfoRet);
            Marshal.FreeHGlobal(ret);
            // Logged after the free, which is fine because firstBrand is already a managed string
            // copy.
            Log.Info(LogTag, "Activity FirstBrand is "+ activityInfoRet.firstBrand);
        }

        /// <summary>
        /// Get Stored Activity Information By Source for STB mode.
        /// <para>
        ///  Privilege level: public
        /// </para>
        /// </summary>
        /// <param name="sourceType">Source Type (refer enum)</param>
        /// <param name="activityInfoRet">[out] Return Data</param>
        /// <since_tizen> 9 </since_tizen>
        /// <exception cref="UnauthorizedAccessException">Thrown when no required permission</exception>
        /// <privilege>http://tizen.org/privilege/tv.mbr</privilege>
        public static void GetActivityInfoBySourceForStb(int sourceType, out ActivityInfoUnit activityInfoRet)
        {
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            Log.Info(LogTag, "Call GetActivityInfoBySourceForStb!!");
            IntPtr ret = Interop.Mbr.CS_mbr_get_activity_info_by_source_for_stb(sourceType);
            if (ret == IntPtr.Zero)
            {
                Log.Info(LogTag, "GetActivityInfoBySourceForStb Return Null!!");
                throw new NullReferenceException("Return Null");
            }

            // Index 0 as for the other single-activity reads.
            JsonStringParse(ret, 0, out activityInfoRet);
            Marshal.FreeHGlobal(ret);
        }

        /// <summary>
        /// Gets the Stored Activity Information for Last STB.
        /// <para>
        ///  Privilege level: public
        /// </para>
        /// </summary>
        /// <param name="activityInfoRet">[out] Return Data</param>
        /// <since_tizen> 9 </since_tizen>
        /// <exception cref="UnauthorizedAccessException">Thrown when no required permission</exception>
        /// <privilege>http://tizen.org/privilege/tv.mbr</privilege>
        public static void GetActivityInfoForLastStb(out ActivityInfoUnit activityInfoRet)
        {
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            Log.Info(LogTag, "Call GetActivityInfoForLastStb!!");
            IntPtr ret = Interop.Mbr.CS_mbr_get_activity_info_for_last_stb();
            if (ret == IntPtr.Zero)
            {
                Log.Info(LogTag, "GetActivityInfoForLastStb Return Null!!");
                throw new NullReferenceException("Return Null");
            }
            // Index 0, same single-entry layout.
            JsonStringParse(ret, 0, out activityInfoRet);
            Marshal.FreeHGlobal(ret);
        }

        /// <summary>
        /// Reads one activity out of the native JSON text at ret, taking entry activityInfoIndex of
        /// the "ActivityNum Index" array. The text is parsed again on every call, so a caller that
        /// loops over N activities parses the same text N times, plus once more for its own count.
        /// ret must still point at the text here, so callers free it only after their last call.
        /// </summary>
        private static void JsonStringParse(IntPtr ret, int activityInfoIndex, out ActivityInfoUnit activityInfoRet)
        {
            // The privilege is checked again here even though every public caller has already
            // checked it.
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            Log.Info(LogTag, "JsonStringParse String Start");
            String managedString = Marshal.PtrToStringAnsi(ret);
            JsonDocument document = JsonDocument.Parse(managedString);
            ActivityInfoUnit myActityInfo = new ActivityInfoUnit();
            JsonElement activityComp;

            activityComp = document.RootElement;
            // GetProperty throws KeyNotFoundException when the name is missing, and the indexer
            // throws when activityInfoIndex is past the end of the array. Each field below repeats
            // the full walk from the root, so a missing field stops the parse at that field.
            activityComp = activityComp.GetProperty("ActivityNum Index");
            activityComp = activityComp[activityInfoIndex];
            activityComp = activityComp.GetProperty("activityindex");
            // The cast does no range check. A number with no matching MbrActivityIndex member
            // passes through as an undefined enum value, and the same holds for the mode and
            // device-type casts below.
            myActityInfo.activityIndex = (MbrActivityIndex)activityComp.GetInt32();

            activityComp = document.RootElement;
            activityComp = activityComp.GetProperty("ActivityNum Index");
            activityComp = activityComp[activityInfoIndex];
            activityComp = activityComp.GetProperty("ActivityMode");
            myActityInfo.activityMode = (MbrActivityMode)activityComp.GetInt32();

            activityComp = document.RootElement;
            activityComp = activityComp.GetProperty("ActivityNum Index");
            activityComp = activityComp[activityInfoIndex];
            activityComp = activityComp.GetProperty("VideoSource");
            myActityInfo.videoSource = activityComp.GetInt32();

            activityComp = document.RootElement;
            activityComp = activityComp.GetProperty("ActivityNum Index");
            activityComp = activityComp[activityInfoIndex];
            activityComp = activityComp.GetProperty("First Device Type");
            myActityInfo.firstDeviceType = (MbrDeviceType)activityComp.GetInt32();

            activityComp = document.RootElement;
            activityComp = activityComp.GetProperty("ActivityNum Index");
            activityComp = activityComp[activityInfoIndex];
            activityComp = activityComp.GetProperty("Second Device Type");
            myActityInfo.secondDeviceType = (MbrDeviceType)activityComp.GetInt32();

            activityComp = document.RootElement;
            activityComp = activityComp.GetProperty("ActivityNum Index");
            activityComp = activityComp[activityInfoIndex];
            activityComp = activityComp.GetProperty("First MBR Setting Method");
            myActityInfo.firstMBRSettingMethod = activityComp.GetInt32();

            activityComp = document.RootElement;
            activityComp = activityComp.GetProperty("ActivityNum Index");
            activityComp = activityComp[activityInfoIndex];
            activityComp = activityComp.GetProperty("Second MBR Setting Method");
            myActityInfo.secondMBRSettingMethod = activityComp.GetInt32();

            activityComp = document.RootElement;
            activityComp = activityComp.GetProperty("ActivityNum Index");
            activityComp = activityComp[activityInfoIndex];
            activityComp = activityComp.GetProperty("Activity Name");
            // GetString returns null for a JSON null and throws for non-string values, so these
            // string fields can come back null.
            myActityInfo.activityName = activityComp.GetString();

            activityComp = document.RootElement;
            activityComp = activityComp.GetProperty("ActivityNum Index");
            activityComp = activityComp[activityInfoIndex];
            activityComp = activityComp.GetProperty("First Brand");
            myActityInfo.firstBrand = activityComp.GetString();

            activityComp = document.RootElement;
            activityComp = activityComp.GetProperty("ActivityNum Index");
            activityComp = activityComp[activityInfoIndex];
            activityComp = activityComp.GetProperty("Second Brand");
            myActityInfo.secondBrand = activityComp.GetString();

            activityComp = document.RootElement;
            activityComp = activityComp.GetProperty("ActivityNum Index");
            activityComp = activityComp[activityInfoIndex];
            activityComp = activityComp.GetProperty("Codeset For First");
            myActityInfo.codesetForFirst = activityComp.GetString();

            activityComp = document.RootElement;
            activityComp = activityComp.GetProperty("ActivityNum Index");
            activityComp = activityComp[activityInfoIndex];
            activityComp = activityComp.GetProperty("Codeset For Second");
            myActityInfo.codesetForSecond = activityComp.GetString();

            Log.Info(LogTag, "JsonStringParse String activityIndex:" + myActityInfo.activityIndex);
            Log.Info(LogTag, "JsonStringParse String videoSource:" + myActityInfo.videoSource);
            Log.Info(LogTag, "JsonStringParse String activityName:" + myActityInfo.activityName);

            // Both supported-key-map arrays are filled for a fixed 80 entries. Each array must
            // have room for 80, and each JSON index array must carry at least 80 items, or
            // indexing throws. For example, a map with 60 items fails when i reaches 60.
            for(int i =0; i < 80; i++)
            {
                activityComp = document.RootElement;
                activityComp = activityComp.GetProperty("ActivityNum Index");
                activityComp = activityComp[activityInfoIndex];
                activityComp = activityComp.GetProperty("Supported Key Map For First Index");
                activityComp = activityComp[i];
                activityComp = activityComp.GetProperty("Supported Key Map For First");
                // GetBoolean throws InvalidOperationException unless the JSON value is true or
                // false, so a numeric 0 or 1 in the native data is rejected.
                myActityInfo.supportedKeyMapForFirst[i] = activityComp.GetBoolean();

                activityComp = document.RootElement;
                activityComp = activityComp.GetProperty("ActivityNum Index");
                activityComp = activityComp[activityInfoIndex];
                activityComp = activityComp.GetProperty("Supported Key Map For Second Index");
                activityComp = activityComp[i];
                activityComp = activityComp.GetProperty("Supported Key Map For Second");
                myActityInfo.supportedKeyMapForSecond[i] = activityComp.GetBoolean();
            }

            // Values were copied out of the document, so disposing it next leaves the returned
            // unit intact.
            activityInfoRet = myActityInfo;
            document.Dispose();
        }

        /// <summary>
        /// Check if Media Brain Remote(MBR) is supported.
        /// <para>
        ///  Privilege level: public
        /// </para>
        /// </summary>
        /// <returns> This returns True if Mbr Enabled, False on Failed (MBR disabled)</returns>
        /// <since_tizen> 4 </since_tizen>
        /// <exception cref="UnauthorizedAccessException">Thrown when no required permission</exception>
        /// <privilege>http://tizen.org/privilege/tv.mbr</privilege>
        public static bool IsSupported()
        {
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            // Returned as is; false means MBR is disabled, and no exception is raised.
            bool retValue = Interop.Mbr.mbr_is_supported();
            Log.Info(LogTag, "IsSupported Called!! retValue: "+ retValue);
            return retValue;
        }

        /// <summary>
        /// Send channel number to connected TV or set-top box.
        /// <para>
        ///  Privilege level: public
        /// </para>
        /// </summary>
        /// <param name="major">Major channel number.</param>
        /// <param name="minor">Minor channel number.</param>
        /// <since_tizen> 4 </since_tizen>
        /// <exception cref="UnauthorizedAccessException">Thrown when no required permission</exception>
        /// <privilege>http://tizen.org/privilege/tv.mbr</privilege>
        public static void SendChannelNumber(int major, int minor)
        {
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            bool retValue = Interop.Mbr.mbr_send_channel_number(major, minor);
            Log.Info(LogTag, "SendChannelNumber Called!! retValue: "+ retValue);

            // A false return from native code is turned into InvalidOperationException, so callers
            // see failure only as an exception.
            if (!retValue)
            {
                Log.Info(LogTag, "SendChannelNumber Fail!!");
                throw new InvalidOperationException("SendChannelNumber Fail!!");
            }
        }

        /// <summary>
        /// Send channel number to connected TV or set-top box with source type.
        /// <para>
        ///  Privilege level: public
        /// </para>
        /// </summary>
        /// <param name="major">Major channel number.</param>
        /// <param name="minor">Minor channel number.</param>
        /// <param name="sourceType">Source Type (refer enum)</param>
        /// <since_tizen> 4 </since_tizen>
        /// <exception cref="UnauthorizedAccessException">Thrown when no required permission</exception>
        /// <privilege>http://tizen.org/privilege/tv.mbr</privilege>
        public static void SendChannelNumberWithSourceType(int major, int minor, int sourceType)
        {
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            bool retValue = Interop.Mbr.mbr_send_channel_number_with_source_type(major, minor, sourceType);
            Log.Info(LogTag, "SendChannelNumberWithSourceType Called!! retValue: "+ retValue);

            // Failure becomes InvalidOperationException, as in SendChannelNumber.
            if (!retValue)
            {
                Log.Info(LogTag, "SendChannelNumberWithSourceType Fail!!");
                throw new InvalidOperationException("SendChannelNumberWithSourceType Fail!!");
            }
        }


        /// <summary>
        /// Send channel number to connected TV or set-top box without change source.
        /// <para>
        ///  Privilege level: public
        /// </para>
        /// </summary>
        /// <param name="major">Major channel number.</param>
        /// <param name="minor">Minor channel number.</param>
        /// <param name="sourceType">Source Type (refer enum)</param>
        /// <since_tizen> 9 </since_tizen>
        /// <exception cref="UnauthorizedAccessException">Thrown when no required permission</exception>
        /// <privilege>http://tizen.org/privilege/tv.mbr</privilege>
        public static void SendChannelNumberWithSourceTypeNoChangeSource(int major, int minor, int sourceType)
        {
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            bool retValue = Interop.Mbr.mbr_send_channel_number_with_source_type_no_change_source(major, minor, sourceType);
            Log.Info(LogTag, "SendChannelNumberWithSourceTypeNoChangeSource Called!! retValue: "+ retValue);

            // A false native result becomes InvalidOperationException.
            if (!retValue)
            {
                Log.Info(LogTag, "SendChannelNumberWithSourceTypeNoChangeSource Fail!!");
                throw new InvalidOperationException("SendChannelNumberWithSourceTypeNoChangeSource Fail!!");
            }
        }

        /// <summary>
        /// Send Media Equipment Key-Press to connected TV or set-top-box.
        /// <para>
        ///  Privilege level: public
        /// </para>
        /// </summary>
        /// <param name="keyIndex">Media Equipment Key Index defined in MbrKeyMap Enum</param>
        /// <param name="deviceType">Device Type defined in MbrDeviceType Enum</param>
        /// <param name="fromIR">True for IR, False for HDMI CEC Arco</param>
        /// <since_tizen> 4 </since_tizen>
        /// <exception cref="UnauthorizedAccessException">Thrown when no required permission</exception>
        /// <privilege>http://tizen.org/privilege/tv.mbr</privilege>
        public static void SendKeyIndex(MbrKeyIndex keyIndex, MbrDeviceType deviceType, bool fromIR = false)
        {
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            // fromIR picks IR when true and HDMI CEC when false. A false result throws below.
            bool retValue = Interop.Mbr.mbr_send_key_index(keyIndex, deviceType, fromIR);
            Log.Info(LogTag, "SendKeyIndex Called!! retValue: "+ retValue);

            if (!retValue)
            {
                Log.Info(LogTag, "SendKeyIndex Fail!!");
                throw new InvalidOperationException("SendKeyIndex Fail!!");
            }
        }

        /// <summary>
        /// Send Media Equipment Key-Press to connected TV or set-top-box with activity Index.
        /// <para>
        ///  Privilege level: public
        /// </para>
        /// </summary>
        /// <param name="keyIndex">Media Equipment Key Index defined in MbrKeyMap Enum</param>
        /// <param name="deviceType">Device Type defined in MbrDeviceType Enum</param>
        /// <param name="fromIR">True for IR, False for HDMI CEC Arco</param>
        /// <param name="index">Activity Index defined in MbrActivityIndex Enum</param>
        /// <since_tizen> 4 </since_tizen>
        /// <exception cref="UnauthorizedAccessException">Thrown when no required permission</exception>
        /// <privilege>http://tizen.org/privilege/tv.mbr</privilege>
        public static void SendKeyIndexToActivity(MbrKeyIndex keyIndex, MbrDeviceType deviceType, bool fromIR, MbrActivityIndex index)
        {
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            // Same as SendKeyIndex, but addressed to the given activity index.
            bool retValue = Interop.Mbr.mbr_send_key_index_to_activity(keyIndex, deviceType, fromIR, index);
            Log.Info(LogTag, "SendKeyIndexToActivity Called!! retValue: "+ retValue);

            if (!retValue)
            {
                Log.Info(LogTag, "SendKeyIndexToActivity Fail!!");
                throw new InvalidOperationException("SendKeyIndexToActivity Fail!!");
            }
        }

        /// <summary>
        /// Set Media Brain Remote(MBR) activity Index
        /// <para>
        ///  Privilege level: public
        /// </para>
        /// </summary>
        /// <param name="index">Activity Index defined in MbrActivityIndex Enum</param>
        /// <since_tizen> 4 </since_tizen>
        /// <exception cref="UnauthorizedAccessException">Thrown when no required permission</exception>
        /// <privilege>http://tizen.org/privilege/tv.mbr</privilege>
        public static void SetActivityIndex(MbrActivityIndex index)
        {
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            // The native call returns nothing here, so this method cannot report failure.
            Interop.Mbr.mbr_set_activity_index(index);
            Log.Info(LogTag, "SetActivityIndex Called!!!!");
        }

        /// <summary>
        /// Check keycode support state with activity index.
        /// The supported list for each device is stored in setting data as supported key map.
        /// <para>
        ///  Privilege level: public
        /// </para>
        /// </summary>
        /// <param name="keyCode">Device key code for Each Platform. AndroidTv.keycode.xml for AndroidTv Codeset, TizenKeyCode.keycode.xml for Tizen Codeset.</param>
        /// <return>returns true if given keycode is supported, false otherwise.</return>
        /// <since_tizen> 4 </since_tizen>
        /// <exception cref="UnauthorizedAccessException">Thrown when no required permission</exception>
        /// <privilege>http://tizen.org/privilege/tv.mbr</privilege>
        public static bool IsSupportedKeycode(int keyCode)
        {
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            // Only the boolean is returned; an unsupported key code is not an error.
            bool retValue = Interop.Mbr.mbr_is_supported_keycode(keyCode);
            Log.Info(LogTag, "mbr_is_supported_keycode Called!!!! retValue:: " + retValue);
            return retValue;
        }

        /// <summary>
        /// Registers callback to receive key events.
        /// <para>
        ///  Privilege level: public
        /// </para>
        /// </summary>
        /// <param name="callback"> MBREventCallBack </param>
        /// <param name="userData"> user data for call back </param>
        /// <param name="receiveType"> Received method type </param>
        /// <since_tizen> 4 </since_tizen>
        /// <exception cref="UnauthorizedAccessException">Thrown when no required permission</exception>
        /// <privilege>http://tizen.org/privilege/tv.mbr</privilege>
        public static void RegisterEventCallback(MBREventCallBack callback, IntPtr userData, ReceiveType receiveType)
        {
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            Log.Info(LogTag, "RegisterEventCallback Called!!!!");
            // Rejected before anything is stored, so a null argument leaves the previous delegate
            // in myCallback.
            if(callback == null)
            {
                Log.Info(LogTag, "callBack is null!!");
                throw new ArgumentNullException("Input value is Null");
            }

            // Stored before the native call so the delegate is already rooted if native code fires
            // it during registration. It stays stored even when registration fails and the
            // exception below is thrown.
            myCallback = callback;
            lock (registeredCallbacks)
            {
                if (!registeredCallbacks.Contains(callback))
                {
                    registeredCallbacks.Add(callback);
                }
            }
            bool retValue = Interop.Mbr.CS_mbr_register_event_callback(callback, userData, receiveType);
            if (!retValue)
            {
                Log.Info(LogTag, "RegisterEventCallback Fail!!");
                throw new InvalidOperationException("RegisterEventCallback Fail!!");
            }
        }

        /// <summary>
        /// Unregisters callback for receiving key events.
        /// <para>
        ///  Privilege level: public
        /// </para>
        /// </summary>
        /// <param name="callback"> MBREventCallBack </param>
        /// <param name="userData"> user data for call back </param>
        /// <since_tizen> 9 </since_tizen>
        /// <exception cref="UnauthorizedAccessException">Thrown when no required permission</exception>
        /// <privilege>http://tizen.org/privilege/tv.mbr</privilege>
        public static void UnregisterEventCallback(MBREventCallBack callback, IntPtr userData)
        {
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            Log.Info(LogTag, "UnregisterEventCallback Called!!!!");
            // Null is rejected before the native call.
            if(callback == null)
            {
                Log.Info(LogTag, "callBack is null!!");
                throw new ArgumentNullException("Input value is Null");
            }

            // myCallback is not cleared after unregistering, so the last registered delegate stays
            // referenced.
            bool retValue = Interop.Mbr.CS_mbr_unregister_event_callback(callback, userData);
            if (!retValue)
            {
                Log.Info(LogTag, "UnregisterEventCallback Fail!!");
                throw new InvalidOperationException("UnregisterEventCallback Fail!!");
            }
        }

        /// <summary>
        /// Changes the state of MBR related Power signal.
        /// After received HDMI_EVENT_TV_STANBY, AV stanby set manual.
        /// <para>
        ///  Privilege level: public
        /// </para>
        /// </summary>
        /// <param name="nSourceType">Source Type (VIDEO_SOURCE_TUNER_TV, VIDEO_SOURCE_HDMI1, .. VIDEO_SOURCE_HDMI4,..)</param>
        /// <since_tizen> 4 </since_tizen>
        /// <exception cref="UnauthorizedAccessException">Thrown when no required permission</exception>
        /// <privilege>http://tizen.org/privilege/tv.mbr</privilege>
        public static void Powersync(int nSourceType)
        {
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            // No result comes back from native code, so failures cannot be detected here.
            Interop.Mbr.mbr_powersync(nSourceType);
            Log.Info(LogTag, "mbr_powersync Called!! nSourceType: " + nSourceType);
        }

        /// <summary>
        /// Only implemented for Unit Test
        /// <para>
        ///  Privilege level: public
        /// </para>
        /// </summary>
        /// <param name="deviceType">Device Type defined in MbrDeviceType Enum</param>
        /// <param name="sourceType">Source Type (VIDEO_SOURCE_TUNER_TV, VIDEO_SOURCE_HDMI1, .. VIDEO_SOURCE_HDMI4,..)</param>
        /// <since_tizen> 4 </since_tizen>
        /// <exception cref="UnauthorizedAccessException">Thrown when no required permission</exception>
        /// <privilege>http://tizen.org/privilege/tv.mbr</privilege>
        public static void SettingForUT(MbrDeviceType deviceType, int sourceType)
        {
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            Log.Info(LogTag, "SettingForUT Called!!!! start");
            // Native unit-test setup. It has no return value and is only logged before the call.
            Interop.Mbr.CS_mbr_unit_test_init(deviceType, sourceType);
        }

        /// <summary>
        /// Gets all the Stored Activity Information By Source.
        /// <para>
        ///  Privilege level: public
        /// </para>
        /// </summary>
        /// <param name="sourceType">Source Type (refer enum)</param>
        /// <param name="activityInfoRet">[out] Return Data</param>
        /// <since_tizen> 4 </since_tizen>
        /// <exception cref="UnauthorizedAccessException">Thrown when no required permission</exception>
        /// <privilege>http://tizen.org/privilege/tv.mbr</privilege>
        public static void GetAllActivityInfoBySource(int sourceType, out ActivityInfo activityInfoRet)
        {
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            Log.Info(LogTag, "Enter GetAllActivityInfoBySource!!");
            IntPtr ret = Interop.Mbr.CS_mbr_get_all_activity_info_by_source(sourceType);
            if (ret == IntPtr.Zero)
            {
                Log.Info(LogTag, "GetAllActivityInfoBySource Return Null!!");
                throw new NullReferenceException("Return Null");
            }

            ActivityInfo myActityInfo = new ActivityInfo();
            String managedString = Marshal.PtrToStringAnsi(ret);
            JsonDocument document = JsonDocument.Parse(managedString);
            JsonElement root = document.RootElement;

            int activityNum;
            // The count from "Activity Number" decides how many activities are read, so it must
            // not exceed the entries in "ActivityNum Index" or the room in activityInfoUnit.
            root = root.GetProperty("Activity Number");
            activityNum = root.GetInt32();
            Log.Info(LogTag, "activityNum:: " + activityNum);
            myActityInfo.activityNumber = activityNum;

            for (int count = 0; count < activityNum; count++)
            {
                // Same ordering as in GetActivityInfo: ret is read again on every pass and is
                // freed only after this loop.
                JsonStringParse(ret, count, out myActityInfo.activityInfoUnit[count]);
            }

            // Freed only after the loop, since each JsonStringParse call still needs the text at
            // ret.
            Marshal.FreeHGlobal(ret);

            activityInfoRet = myActityInfo;
            document.Dispose();
        }

        /// <summary>
        /// This check whether the input source is Valid or not.
        /// <para>
        ///  Privilege level: public
        /// </para>
        /// </summary>
        /// <param name="sourceType">Source Type (refer enum)</param>
        /// <since_tizen> 4 </since_tizen>
        /// <exception cref="UnauthorizedAccessException">Thrown when no required permission</exception>
        /// <privilege>http://tizen.org/privilege/tv.mbr</privilege>
        public static bool IsInputSourceValid(int sourceType)
        {
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            // Invalid sources return false and do not throw.
            bool retValue = Interop.Mbr.mbr_is_input_source_valid(sourceType);
            Log.Info(LogTag, "mbr_is_input_source_valid Called!!!! retValue:: "+ retValue);
            return retValue;
        }

        /// <summary>
        /// Send IR data with IR name.
        /// <para>
        ///  Privilege level: public
        /// </para>
        /// </summary>
        /// <param name="keyName">IR Name Ex>ACTIVE_ON</param>
        /// <param name="fromIR">True for IR, False for HDMI CEC Arco</param>
        /// <since_tizen> 4 </since_tizen>
        /// <exception cref="UnauthorizedAccessException">Thrown when no required permission</exception>
        /// <privilege>http://tizen.org/privilege/tv.mbr</privilege>
        public static void SendIR(string keyName, bool fromIR)
        {
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            // keyName is passed as a string name such as ACTIVE_ON. A false result throws.
            bool retValue = Interop.Mbr.mbr_send_ir(keyName, fromIR);
            Log.Info(LogTag, "mbr_send_ir Called!! retValue: "+ retValue);

            if (!retValue)
            {
                Log.Info(LogTag, "mbr_send_ir Fail!!");
                throw new InvalidOperationException("mbr_send_ir Fail!!");
            }
        }

        /// <summary>
        /// Provides API to send Power On/Off IR Signal Using MBR.
        /// <para>
        ///  Privilege level: public
        /// </para>
        /// </summary>
        /// <param name="opticalHTS">Flag to use Optical HTS or not</param>
        /// <since_tizen> 4 </since_tizen>
        /// <exception cref="UnauthorizedAccessException">Thrown when no required permission</exception>
        /// <privilege>http://tizen.org/privilege/tv.mbr</privilege>
        public static void SendPowerIR(bool opticalHTS)
        {
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            // A false result throws InvalidOperationException.
            bool retValue = Interop.Mbr.mbr_send_power_ir(opticalHTS);
            Log.Info(LogTag, "mbr_send_power_ir!! retValue: "+ retValue);

            if (!retValue)
            {
                Log.Info(LogTag, "mbr_send_power_ir Fail!!");
                throw new InvalidOperationException("mbr_send_power_ir Fail!!");
            }
        }

        /// <summary>
        /// Check whether support MBR, since the one profile support MBR(Profile Hotel Use Tizen Classic(FACTORY SET MIX))
        /// <para>
        ///  Privilege level: public
        /// </para>
        /// </summary>
        /// <returns> This returns True when support Mode is MBR, False the others </returns>
        /// <since_tizen> 4 </since_tizen>
        /// <exception cref="UnauthorizedAccessException">Thrown when no required permission</exception>
        /// <privilege>http://tizen.org/privilege/tv.mbr</privilege>
        public static bool MBRMode()
        {
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            // Returned as is; false covers every mode other than MBR.
            bool retValue = Interop.Mbr.mbr_mode();
            Log.Info(LogTag, "mbr_mode Called!!!! retValue:: " + retValue);
            return retValue;
        }

        /// <summary>
        /// Check whether support key name.
        /// <para>
        ///  Privilege level: public
        /// </para>
        /// </summary>
        /// <param name="keyName">IR Name Ex>ACTIVE_ON</param>
        /// <returns> This returns True when the key name is handled by MBR, False the others </returns>
        /// <since_tizen> 4 </since_tizen>
        /// <exception cref="UnauthorizedAccessException">Thrown when no required permission</exception>
        /// <privilege>http://tizen.org/privilege/tv.mbr</privilege>
        public static bool MBRHandled(string keyName)
        {
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            // False means the key name is not handled, and is not an error.
            bool retValue = Interop.Mbr.mbr_handled(keyName);
            Log.Info(LogTag, "mbr_handled Called!!!! retValue:: "+ retValue);
            return retValue;
        }

        /// <summary>
        /// Check keycode support state with source type.
        /// <para>
        ///  Privilege level: public
        /// </para>
        /// </summary>
        /// <param name="keyCode">Device key code for Each Platform. AndroidTv.keycode.xml for AndroidTv Codeset, TizenKeyCode.keycode.xml for Tizen Codeset.</param>
        /// <param name="sourceType">Source Type (refer enum)</param>
        /// <return>returns true if given source and keycode is supported, false otherwise.</return>
        /// <since_tizen> 9 </since_tizen>
        /// <exception cref="UnauthorizedAccessException">Thrown when no required permission</exception>
        /// <privilege>http://tizen.org/privilege/tv.mbr</privilege>
        public static bool IsSupportedKeycodeBySource(int keyCode, int sourceType)
        {
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            // Checks the key code against the given source, not the current activity.
            bool retValue = Interop.Mbr.mbr_is_supported_keycode_by_source(keyCode, sourceType);
            Log.Info(LogTag, "mbr_is_supported_keycode_by_source Called!!!! retValue:: " + retValue);
            return retValue;
        }

        /// <summary>
        /// Remove activity with activity index.
        /// Remove activity that match with activity index.
        /// <para>
        ///  Privilege level: public
        /// </para>
        /// </summary>
        /// <param name="index">Activity Index defined in MbrActivityIndex Enum</param>
        /// <since_tizen> 4 </since_tizen>
        /// <exception cref="UnauthorizedAccessException">Thrown when no required permission</exception>
        /// <privilege>http://tizen.org/privilege/tv.mbr</privilege>
        public static void RemoveActivity(MbrActivityIndex index)
        {
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            // Native removal returns nothing, so removing an index that does not exist goes
            // unreported.
            Interop.Mbr.mbr_remove_activity(index);
            Log.Info(LogTag, "mbr_remove_activity Called!! index: " + index);
        }

        /// <summary>
        /// Remove activities with source type.
        /// Remove activity that match with source type.
        /// <para>
        ///  Privilege level: public
        /// </para>
        /// </summary>
        /// <param name="sourceType">Source Type (View datasource.h)</param>
        /// <since_tizen> 4 </since_tizen>
        /// <exception cref="UnauthorizedAccessException">Thrown when no required permission</exception>
        /// <privilege>http://tizen.org/privilege/tv.mbr</privilege>
        public static void RemoveActivityAllBySource(int sourceType)
        {
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            // No result is returned, so an empty match goes unreported.
            Interop.Mbr.mbr_remove_activity_all_by_source(sourceType);
            Log.Info(LogTag, "mbr_remove_activity_all_by_source Called!! sourceType: " + sourceType);
        }

        /// <summary>
        /// Remove all activities.
        /// <para>
        ///  Privilege level: public
        /// </para>
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        /// <exception cref="UnauthorizedAccessException">Thrown when no required permission</exception>
        /// <privilege>http://tizen.org/privilege/tv.mbr</privilege>
        public static void RemoveAllActivity()
        {
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            // No return value to check.
            Interop.Mbr.mbr_remove_all_activity();
            Log.Info(LogTag, "mbr_remove_all_activity Called!!");
        }

        /// <summary>
        /// Builds a VirtualRemoteInfo from the native JSON text at ret. The button count comes from
        /// "ButtonSize", not from the length of the "ButtonIndex" array. The two must agree: fewer
        /// array entries throw on indexing, and extra entries are never read.
        /// </summary>
        private static void JsonStringParseVIrtualRemoteInfo(IntPtr ret, out VirtualRemoteInfo virtualRemoteInfoRet)
        {
            // Repeats the privilege check already done by GetVirtualRemoteInfo.
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            Log.Info(LogTag, "JsonStringParseVIrtualRemoteInfo String Start");
            String managedString = Marshal.PtrToStringAnsi(ret);
            JsonDocument document = JsonDocument.Parse(managedString);
            VirtualRemoteInfo myVirtalRemoteInfo = new VirtualRemoteInfo();
            JsonElement RemoteInfoComp;

            RemoteInfoComp = document.RootElement;
            // Each top-level field is read from the root. A missing name throws
            // KeyNotFoundException and stops the parse.
            RemoteInfoComp = RemoteInfoComp.GetProperty("LayoutName");
            myVirtalRemoteInfo.virtualRemoteInfoLayoutName = RemoteInfoComp.GetString();

            RemoteInfoComp = document.RootElement;
            RemoteInfoComp = RemoteInfoComp.GetProperty("ButtonSize");
            // This value fixes how many buttons are read below.
            myVirtalRemoteInfo.virtualRemoteInfoSize = RemoteInfoComp.GetInt32();

            RemoteInfoComp = document.RootElement;
            RemoteInfoComp = RemoteInfoComp.GetProperty("NeedUpdateLayout");
            // GetBoolean requires a JSON true or false, and any other kind throws.
            myVirtalRemoteInfo.virtualRemoteInfoNeedUpdateLayout = RemoteInfoComp.GetBoolean();

            RemoteInfoComp = document.RootElement;
            RemoteInfoComp = RemoteInfoComp.GetProperty("NeedUpdateCodeset");
            myVirtalRemoteInfo.virtualRemoteInfoNeedUpdateCodeset = RemoteInfoComp.GetBoolean();

            RemoteInfoComp = document.RootElement;
            RemoteInfoComp = RemoteInfoComp.GetProperty("DefaultFocusButtonName");
            myVirtalRemoteInfo.virtualRemoteInfoDefaultFocusUnitName = RemoteInfoComp.GetString();

            Log.Info(LogTag, "virtualRemoteInfo virtualRemoteInfoLayoutName:" + myVirtalRemoteInfo.virtualRemoteInfoLayoutName);
            Log.Info(LogTag, "virtualRemoteInfo virtualRemoteInfoSize:" + myVirtalRemoteInfo.virtualRemoteInfoSize);
            Log.Info(LogTag, "virtualRemoteInfo virtualRemoteInfoNeedUpdateLayout:" + myVirtalRemoteInfo.virtualRemoteInfoNeedUpdateLayout);
            Log.Info(LogTag, "virtualRemoteInfo virtualRemoteInfoNeedUpdateCodeset:" + myVirtalRemoteInfo.virtualRemoteInfoNeedUpdateCodeset);
            Log.Info(LogTag, "virtualRemoteInfo virtualRemoteInfoDefaultFocusUnitName:" + myVirtalRemoteInfo.virtualRemoteInfoDefaultFocusUnitName);

            // A ButtonSize of 0 or less skips the loop and leaves every unit at its default.
            // virtualRemoteInfoUnit must have room for ButtonSize entries.
            for (int i = 0; i < myVirtalRemoteInfo.virtualRemoteInfoSize; i++)
            {
                VirtualRemoteInfoUnit myVirtalRemoteInfoUnit = new VirtualRemoteInfoUnit();

                RemoteInfoComp = document.RootElement;
                RemoteInfoComp = RemoteInfoComp.GetProperty("ButtonIndex");
                RemoteInfoComp = RemoteInfoComp[i];
                RemoteInfoComp = RemoteInfoComp.GetProperty("Name");
                myVirtalRemoteInfoUnit.name = RemoteInfoComp.GetString();

                RemoteInfoComp = document.RootElement;
                RemoteInfoComp = RemoteInfoComp.GetProperty("ButtonIndex");
                RemoteInfoComp = RemoteInfoComp[i];
                RemoteInfoComp = RemoteInfoComp.GetProperty("SID");
                myVirtalRemoteInfoUnit.SID = RemoteInfoComp.GetString();

                RemoteInfoComp = document.RootElement;
                RemoteInfoComp = RemoteInfoComp.GetProperty("ButtonIndex");
                RemoteInfoComp = RemoteInfoComp[i];
                RemoteInfoComp = RemoteInfoComp.GetProperty("Translated");
                myVirtalRemoteInfoUnit.translated = RemoteInfoComp.GetString();

                RemoteInfoComp = document.RootElement;
                RemoteInfoComp = RemoteInfoComp.GetProperty("ButtonIndex");
                RemoteInfoComp = RemoteInfoComp[i];
                RemoteInfoComp = RemoteInfoComp.GetProperty("KeyCode");
                myVirtalRemoteInfoUnit.keyCode = RemoteInfoComp.GetInt32();

                Log.Info(LogTag, "virtualRemoteInfoUnit name:" + myVirtalRemoteInfoUnit.name);
                Log.Info(LogTag, "virtualRemoteInfoUnit SID:" + myVirtalRemoteInfoUnit.SID);
                Log.Info(LogTag, "virtualRemoteInfoUnit translated:" + myVirtalRemoteInfoUnit.translated);
                Log.Info(LogTag, "virtualRemoteInfoUnit keyCode:" + myVirtalRemoteInfoUnit.keyCode);

                // Each button gets a fresh unit object, so the array slots never share one
                // instance.
                myVirtalRemoteInfo.virtualRemoteInfoUnit[i] = myVirtalRemoteInfoUnit;
            }

            // All fields are copied values, so disposing the document afterwards does not affect
            // the result.
            virtualRemoteInfoRet = myVirtalRemoteInfo;
            document.Dispose();
        }

        /// <summary>
        /// gets the MBR Virtual Remote Info API to get MBR Virtual Remote Info.
        /// <para>
        ///  Privilege level: public
        /// </para>
        /// </summary>
        /// <param name="virtualRemoteInfoRet">[out] Return Data</param>
        /// <since_tizen> 4 </since_tizen>
        /// <exception cref="UnauthorizedAccessException">Thrown when no required permission</exception>
        /// <privilege>http://tizen.org/privilege/tv.mbr</privilege>
        public static void GetVirtualRemoteInfo(out VirtualRemoteInfo virtualRemoteInfoRet)
        {
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            Log.Info(LogTag, "Call GetVirtualRemoteInfo!!");
            IntPtr ret = Interop.Mbr.CS_mbr_get_virtual_remote_info();
            if (ret == IntPtr.Zero)
            {
                Log.Info(LogTag, "GetVirtualRemoteInfo Return Null!!");
                throw new NullReferenceException("Return Null");
            }
            // Parsing reads ret, so it runs before the free. A parse exception leaves the method
            // before the free line is reached.
            JsonStringParseVIrtualRemoteInfo(ret, out virtualRemoteInfoRet);
            // Freed only after parsing has copied every value into managed strings and ints.
            Marshal.FreeHGlobal(ret);
        }

        /// <summary>
        /// Update current Activity's device from online mode.
        /// <para>
        ///  Privilege level: public
        /// </para>
        /// </summary>
        /// <since_tizen> 9 </since_tizen>
        /// <exception cref="UnauthorizedAccessException">Thrown when no required permission</exception>
        /// <privilege>http://tizen.org/privilege/tv.mbr</privilege>
        public static bool UpdateCurrentDeviceFromOnline()
        {
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            // The boolean is returned to the caller and is not converted into an exception.
            bool retValue = Interop.Mbr.mbr_update_current_device_from_online();
            Log.Info(LogTag, "mbr_update_current_device_from_online Called retValue: "+ retValue);
            return retValue;
        }

        /// <summary>
        /// Update the activity for TV.
        /// <para>
        ///  Privilege level: public
        /// </para>
        /// </summary>
        /// <param name="sourceType">Source Type (refer enum)</param>
        /// <param name="deviceType">Device Type defined in MbrDeviceType Enum</param>
        /// <param name="deviceName">Device Name</param>
        /// <param name="codesetName">Codeset Name</param>
        /// <param name="online">true when device mode is MBR Online, false otherwise</param>
        /// <param name="setType">MBR activity setting type</param>
        /// <since_tizen> 9 </since_tizen>
        /// <exception cref="UnauthorizedAccessException">Thrown when no required permission</exception>
        /// <privilege>http://tizen.org/privilege/tv.mbr</privilege>
        public static void SetActivity(int sourceType, int deviceType, string deviceName, string codesetName, bool online, MBRSettingType setType)
        {
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            // A false result becomes InvalidOperationException.
            bool retValue = Interop.Mbr.mbr_set_activity(sourceType, deviceType, deviceName, codesetName, online, setType);
            Log.Info(LogTag, "SetActivity Called!! retValue: "+ retValue);

            if (!retValue)
            {
                Log.Info(LogTag, "SetActivity Fail!!");
                throw new InvalidOperationException("SetActivity Fail!!");
            }
        }

        /// <summary>
        /// Sets the MBR Activate Data.
        /// <para>
        ///  Privilege level: public
        /// </para>
        /// </summary>
        /// <param name="nStateFrom">from information.</param>
        /// <param name="strHeadendID">Head End Device ID information.</param>
        /// <param name="strDeviceType">Device Type information.</param>
        /// <param name="strProviderName">Provider Name information.</param>
        /// <since_tizen> 4 </since_tizen>
        /// <exception cref="UnauthorizedAccessException">Thrown when no required permission</exception>
        /// <privilege>http://tizen.org/privilege/tv.mbr</privilege>
        public static void SetMbrActivateData(int nStateFrom, string strHeadendID, string strDeviceType, string strProviderName)
        {
            if (!MbrPrivilegeCheckUtil.IsAllowedStatic())
            {
                throw new UnauthorizedAccessException("Required permission was not declared");
            }
            // Native call with no result, so the data is set without any failure report.
            Interop.Mbr.set_mbr_activate_data(nStateFrom, strHeadendID, strDeviceType, strProviderName);
            Log.Info(LogTag, "set_mbr_activate_data");
        }
    }
}
