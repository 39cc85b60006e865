using System;
using System.Collections.Generic;
using Tizen;
using System.Runtime.InteropServices;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Tizen.TV.Service.SourceList
{
    /// <summary>
    /// A SourceList class provides source information.
    /// </summary>
    public class SourceList
    {
        /// <summary>
        /// Created in the static initializer, so a Cynara failure makes every SourceList member
        /// throw TypeInitializationException.
        /// </summary>
        private static PrivilegeUtil privTest = new PrivilegeUtil();
        /// <summary>
        /// Holds a reference to each registered delegate so it is not collected while native code
        /// still holds its function pointer.
        /// </summary>
        private static List<SourceListChanged> mCallBack = null;
        private static readonly string logTag = "dotnet-sourcelist";
        /// <summary>
        /// Both converters are registered so that lists of SourceItem and single USBData values use
        /// the hand-written readers.
        /// </summary>
        private static JsonSerializerOptions jsonSerializeOptaion = new JsonSerializerOptions {
                                                                        Converters = {
                                                                            new SourceItemConverter(),
                                                                            new USBDataConverter()
                                                                        }
                                                                    };

        /// <summary>
        /// Registers the callback function to get notification when the SourceList changed.
        /// </summary>
        /// <param name="callBack">The callback function to be registered.</param>
        /// <exception cref="Exception">thrown if access to this request is denied.</exception>
        public static void NotifySourceListChanged (SourceListChanged callBack)
        {

            try
            {
                // The privilege check runs before argument checks, so a denied caller never
                // reaches validation or native code.
                privTest.PrivilegeChecker();

                if (callBack == null)
                {
                    Log.Info(logTag, "callBack is null!!");
                    throw new ArgumentNullException("Input value is Null");
                }

                if (mCallBack == null)
                {
                    mCallBack = new List<SourceListChanged>();
                }
                // The same delegate can be added more than once; each add keeps an extra
                // reference.
                mCallBack.Add(callBack);

                // The function pointer is also passed as the user data, and unregistering uses it
                // as the key for the native registration.
                System.IntPtr cb = Marshal.GetFunctionPointerForDelegate<SourceListChanged>(callBack);
                Log.Info(logTag, "register_sourcelist_changed_callback: " + cb);
                // A denial is rewrapped as a plain Exception, while other failures such as
                // ArgumentNullException pass through unchanged.
                Interop.SourceAPI.register_sourcelist_changed_callback(callBack, cb);
            }
            catch (MethodAccessException e)
            {
                throw new Exception("Access Denied", e);
            }
        }

        /// <summary>
        /// Ignores the callback function to get notification.
        /// </summary>
        /// <remarks>
        /// The input parameter should be the same as what is set to NotifySourceListChanged().
        /// </remarks>
        /// <param name="callBack">The Callback function to be unregistered.</param>
        /// <exception cref="Exception">thrown if access to this request is denied.</exception>
        /// <seealso cref="NotifySourceListChanged(SourceListChanged)"/>
        public static void IgnoreSourceListChanged (SourceListChanged callBack)
        {
            try
            {
                privTest.PrivilegeChecker();

                if (callBack == null)
                {
                    Log.Info(logTag, "callBack is null!!");
                    throw new ArgumentNullException("Input value is Null");
                }

                // Gives the same pointer as at registration only for the same delegate instance,
                // so callers must pass the object they registered.
                System.IntPtr cb = Marshal.GetFunctionPointerForDelegate<SourceListChanged>(callBack);
                Log.Info(logTag, "unregister_sourcelist_changed_callback: " + cb);
                Interop.SourceAPI.unregister_sourcelist_changed_callback(cb);

                // Remove drops one reference, so a delegate registered twice is still held once.
                mCallBack?.Remove(callBack);
            }
            catch (MethodAccessException e)
            {
                throw new Exception("Access Denied", e);
            }
        }

        /// <summary>
        /// Returns a list of the current source information.
        /// </summary>
        /// <param name="sourceList">List of source information.</param>
        /// <exception cref="InvalidOperationException">thrown if failed to get source information or source information is empty.</exception>
        /// <remarks>
        /// This method is a JSON-providing API. The plugin SW provides source information as a Json data.
        /// After receiving the JSON-format Std::string data from plugin, framework convert it to a SourceList as C# List
        /// </remarks>
        public static void GetSourceList (out List<SourceItem> sourceList)
        {
            try
            {
                privTest.PrivilegeChecker();
                Log.Info(logTag, "GetSourceList Called!!");

                string sourceInfo = Interop.SourceAPI.get_source_list();
                // Null, empty or whitespace output from the plugin is treated as a failure rather
                // than an empty list.
                if (string.IsNullOrWhiteSpace(sourceInfo))
                {
                    Log.Info(logTag, "GetSourceList Fail!!");
                    throw new InvalidOperationException("source information is empty");
                }
                Log.Info(logTag, sourceInfo);

                // A JSON literal null deserializes to null instead of throwing, hence the check
                // that follows.
                sourceList = JsonSerializer.Deserialize<List<SourceItem>>(sourceInfo, jsonSerializeOptaion);

                if (sourceList == null)
                {
                    Log.Info(logTag, "sourceList is NULL!!");
                    throw new InvalidOperationException("sourceList is NULL");
                }

                //This is the solution of the problem that TSM can't restore characters translated unicode.
                //When TSM reads the data stored in file, TSM doen't support unicode format, so we used UTF-8 for storing.
                //However, we should deliver the proper data to Launcher, so this code decodes the unicode format to string.

                sourceList = DecodeSourceList(sourceList);
            }
            catch (MethodAccessException e)
            {
                throw new InvalidOperationException("Access Denied", e);
            }
            catch (Exception e)
            {
                throw new InvalidOperationException("Exception", e);
            }
        }

        /// <summary>
        /// Returns more detail information about the usb device.
        /// </summary>
        /// <param name="uniqueKey">The unique key of the usb source item.</param>
        /// <param name="outUSBData">The information of USB device.</param>
        /// <exception cref="Exception">thrown if access to this request is denied.</exception>
        /// <exception cref="InvalidOperationException">thrown if failed to get usb information or usb information is empty.</exception>
        /// <remarks>
        /// This method is a JSON-providing API. The plugin SW provides source information as a Json data.
        /// A host sources like usb and a port type source item will send the usb data information, and the other hardcoded source item will not send the usb info.
        /// After receiving the JSON-format Std::string data from plugin, framework convert it to an USBData
        /// </remarks>
        public static void GetUsbData (string uniqueKey, out USBData outUSBData)
        {
            try
            {
                privTest.PrivilegeChecker();
                Log.Info(logTag, "GetUsbData Called!!");

                // Checked after the privilege check, so a denied caller gets Access Denied even
                // with an empty key.
                if (string.IsNullOrWhiteSpace(uniqueKey))
                {
                    Log.Info(logTag, "uniqueKey is empty!!");
                    throw new ArgumentException("uniqueKey is empty");
                }

                string usbInfo = Interop.SourceAPI.get_usb_data(uniqueKey);
                if (string.IsNullOrWhiteSpace(usbInfo))
                {
                    Log.Info(logTag, "GetUsbData Fail!!");
                    throw new InvalidOperationException("usb data is empty");
                }
                Log.Info(logTag, usbInfo);

                // A JSON null literal leaves outUSBData null without throwing.
                outUSBData = JsonSerializer.Deserialize<USBData>(usbInfo, jsonSerializeOptaion);
            }
            catch (MethodAccessException e)
            {
                throw new Exception("Access Denied", e);
            }
        }

        /// <summary>
        /// Change the source itme to be displayed.
        /// </summary>
        /// <param name="sourceType">The source type from list.</param>
        /// <exception cref="Exception">thrown if access to this request is denied.</exception>
        /// <exception cref="InvalidOperationException">thrown if failed to change the source.</exception>
        public static void ChangeSource(int sourceType)
        {
            try
            {
                privTest.PrivilegeChecker();

                // Negative source types are rejected here; no upper bound is checked before the
                // native call.
                if (sourceType < 0)
                {
                    throw new ArgumentException("invalid sourceType");
                }

                bool ret = Interop.SourceAPI.connect_source(sourceType);
                Log.Info(logTag, "ChangeSource Called!! retValue: " + ret);

                if (!ret)
                {
                    Log.Info(logTag, "Fail to Change Source!!");
                    // The native call returns only success or failure, so no further detail is
                    // available.
                    throw new InvalidOperationException("");
                }
            }
            catch (MethodAccessException e)
            {
                throw new Exception("Access Denied", e);
            }
        }

        /// <summary>
        /// Change the source itme to be displayed.
        /// </summary>
        /// <param name="sourceType">The source type from list.</param>
        /// <param name="uniqueKey">The unique key from list.</param>
        /// <exception cref="Exception">thrown if access to this request is denied.</exception>
        /// <exception cref="InvalidOperationException">thrown if failed to change the source.</exception>
        public static void ChangeSourceWithUniqueKey(int sourceType, string uniqueKey)
        {
            try
            {
                privTest.PrivilegeChecker();

                if (sourceType < 0)
                {
                    throw new ArgumentException("invalid sourceType");
                }

                if (string.IsNullOrWhiteSpace(uniqueKey))
                {
                    Log.Info(logTag, "uniqueKey is empty!!");
                    throw new ArgumentException("uniqueKey is empty");
                }

                bool ret = Interop.SourceAPI.connect_source_with_uniquekey(sourceType, uniqueKey);
                Log.Info(logTag, "ChangeSourceWithUniqueKey Called!! retValue: " + ret);

                if (!ret)
                {
                    Log.Info(logTag, "Fail to Change Source With UniqueKey!!");
                    throw new InvalidOperationException("");
                }
            }
            catch (MethodAccessException e)
            {
                throw new Exception("Access Denied", e);
            }
        }

        /// <summary>
        /// Set edit name of the source item.
        /// </summary>
        /// <param name="sourceType">The source type from list.</param>
        /// <param name="editName">The edit name to set as.</param>
        /// <param name="mbrActivityIndex">The index to indicate which device activity to apply.</param>
        /// <remarks>
        /// This API is used only for abstract category sources. SW in Tizen layer can not get name of the CEC devices connected to HDMI of TV.
        /// If user changes the name of the CEC device, framework should inform that infomation to plugin.
        /// Plugin SW sets the edit name which user user changes. It is used to NAME field of the DetailInfo of CEC device.
        /// </remarks>
        /// <exception cref="Exception">thrown if access to this request is denied.</exception>
        public static void SetSourceEditName(int sourceType, string editName, int mbrActivityIndex = -2)
        {
            try
            {
                privTest.PrivilegeChecker();
                // The edit name is logged before decoding or validation.
                Log.Info(logTag, "SetSourceEditName sourceType[" + sourceType + "] editName[" + editName + "] mbrActivityIndex[" + mbrActivityIndex + "]");

                if (sourceType < 0)
                {
                    Log.Info(logTag, "Invalid SourceType!!");
                    throw new ArgumentException("Invalid SourceType!!");
                }

                // A null editName is passed to native code without a check.
                bool ret = Interop.SourceAPI.set_edit_name(sourceType, editName, mbrActivityIndex);
                Log.Info(logTag, "SetSourceEditName Called!! retValue: " + ret);

                if (!ret)
                {
                    Log.Info(logTag, "SetSourceEditName Fail!!");
                    throw new InvalidOperationException("SetSourceEditName Fail!!");
                }
            }
            catch (MethodAccessException e)
            {
                throw new Exception("Access Denied", e);
            }
        }

        /// <summary>
        /// Set device type of the source item.
        /// </summary>
        /// <param name="sourceType">The source type from list.</param>
        /// <param name="deviceType">The device type to set as.</param>
        /// <param name="mbrActivityIndex">The index to indicate which device activity to apply.</param>
        /// <remarks>
        /// This API is used only for abstract category sources. SW in Tizen layer can not get name of the CEC devices connected to HDMI of TV.
        /// If user changes the name of the CEC device, framework should inform that infomation to plugin.
        /// Plugin SW sets the edit name which user user changes. It is used to NAME field of the DetailInfo of CEC device.
        /// </remarks>
        /// <exception cref="Exception">thrown if access to this request is denied.</exception>
        public static void SetSourceDeviceType(int sourceType, int deviceType, int mbrActivityIndex = -2)
        {
            try
            {
                privTest.PrivilegeChecker();
                Log.Info(logTag, "SetSourceDeviceType sourceType[" + sourceType + "] deviceType[" + deviceType + "] mbrActivityIndex[" + mbrActivityIndex + "]");

                if (sourceType < 0)
                {
                    Log.Info(logTag, "Invalid SourceType!!");
                    throw new ArgumentException("invalid sourceType");
                }

                // -2 is the default index when the caller names no device activity.
                bool ret = Interop.SourceAPI.set_device_type(sourceType, deviceType, mbrActivityIndex);
                Log.Info(logTag, "SetSourceDeviceType Called!! retValue: " + ret);

                if (!ret)
                {
                    Log.Info(logTag, "SetSourceDeviceType Fail!!");
                    throw new InvalidOperationException("SetSourceDeviceType Fail!!");
                }
            }
            catch (MethodAccessException e)
            {
                throw new Exception("Access Denied", e);
            }
        }

        /// <summary>
        /// Returns an edit name which can be used as a source item's OSD name of a specific source type.
        /// </summary>
        /// <param name="sourceType">The source type</param>
        /// <param name="editName">The edit name of source</param>
        /// <param name="mbrActivityIndex">The index to indicate which device activity to apply</param>
        /// <exception cref="Exception">thrown if access to this request is denied.</exception>
        public static void GetSourceEditName(int sourceType, out string editName, int mbrActivityIndex = -2)
        {
            try
            {
                privTest.PrivilegeChecker();
                Log.Info(logTag, "GetSourceEditName sourceType[" + sourceType + "] mbrActivityIndex[" + mbrActivityIndex + "]");

                if (sourceType < 0)
                {
                    Log.Info(logTag, "Invalid SourceType!!");
                    throw new ArgumentException("invalid sourceType");
                }

                // The native string is returned without the unescaping applied to list names.
                editName = Interop.SourceAPI.get_edit_name(sourceType, mbrActivityIndex);
                Log.Info(logTag, "GetSourceEditName success [" + editName + "]");
            }
            catch (MethodAccessException e)
            {
                throw new Exception("Access Denied", e);
            }
        }

        /// <summary>
        /// Returns the device type of a specific source type.
        /// </summary>
        /// <param name="sourceType">The source type</param>
        /// <param name="deviceType">The device type</param>
        /// <param name="mbrActivityIndex">The index to indicate which device activity to apply</param>
        /// <exception cref="Exception">thrown if access to this request is denied.</exception>
        public static void GetSourceDeviceType(int sourceType, out int deviceType, int mbrActivityIndex = -2)
        {
            try
            {
                privTest.PrivilegeChecker();
                Log.Info(logTag, "GetSourceDeviceType sourceType[" + sourceType + "] mbrActivityIndex[" + mbrActivityIndex + "]");

                if (sourceType < 0)
                {
                    Log.Info(logTag, "Invalid SourceType!!");
                    throw new ArgumentException("invalid sourceType");
                }

                // The native value is returned as is; no value is checked for failure.
                deviceType = Interop.SourceAPI.get_device_type(sourceType, mbrActivityIndex);
                Log.Info(logTag, "GetSourceDeviceType success [" + deviceType + "]");
            }
            catch (MethodAccessException e)
            {
                throw new Exception("Access Denied", e);
            }
        }

        /// <summary>
        /// Returns the text which can be shown on OSD for source change.
        /// </summary>
        /// <param name="sourceType">The source type.</param>
        /// <param name="text">The text for source change.</param>
        /// <returns>true if the source text is not empty, else false.</returns>
        /// <exception cref="MethodAccessException">thrown if access to this request is denied.</exception>
        public static bool GetSourceOSDText(int sourceType, out string text)
        {
            try
            {
                privTest.PrivilegeChecker();
                text = Interop.SourceAPI.get_source_osd_text(sourceType);
                Log.Info(logTag, string.Format("GetSourceOSDText sourceType[{0}] text[{1}]", sourceType, text));
            }
            catch (MethodAccessException e)
            {
                // Unlike the other methods, a denial is rethrown as MethodAccessException rather
                // than a plain Exception.
                throw new MethodAccessException("Access Denied", e);
            }
            // "---" is treated like an empty result, so callers get false when there is no
            // displayable text.
            if (string.IsNullOrEmpty(text) || text == "---")
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Decodes the escaped edit name and detected name of each source item.
        /// </summary>
        /// <param name="sourceList">SourceList</param>
        /// <returns>DecodedSourceList</returns>
        /// <exception cref="Exception">thrown if access to this request is denied.</exception>
        private static List<SourceItem> DecodeSourceList(List<SourceItem> sourceList)
        {
            try
            {
                // This repeats the check already made by GetSourceList.
                privTest.PrivilegeChecker();

                for (int i = 0; i < sourceList.Count; i++)
                {
                    // UnescapeDataString throws on a null value, and the caller turns that into
                    // InvalidOperationException.
                    sourceList[i].editName = System.Uri.UnescapeDataString(sourceList[i].editName);
                    sourceList[i].detectedName = System.Uri.UnescapeDataString(sourceList[i].detectedName);
                }

                return sourceList;
            }
            catch (MethodAccessException e)
            {
                throw new Exception("Access Denied", e);
            }
        }

        /// <summary>
        /// Passes the native result through. No arguments are validated, unlike the other setters.
        /// </summary>
        public static bool SetSourceDetectedNameAndDeviceType(int nSourceType, string strDetectedName, uint nDetectedDeviceType, int nMbrActivityIndex)
        {
            try
            {
                privTest.PrivilegeChecker();
                Log.Info(logTag, "SetSourceDetectedNameAndDeviceType");

                return Interop.SourceAPI.set_source_detetedname_and_devicetype(nSourceType, strDetectedName, nDetectedDeviceType, nMbrActivityIndex);
            }
            catch (MethodAccessException e)
            {
                throw new Exception("Access Denied", e);
            }
        }
    }
}
