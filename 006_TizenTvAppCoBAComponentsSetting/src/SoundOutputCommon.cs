/*
 * Reads and changes the TV's sound output for the settings screen, and builds the display data for
 * each output entry. SoundOutput reads the current route from the audio manager. The Get*Data
 * methods fill a SoundOutputElementData passed by ref with a type, device name and model label for
 * a receiver, Bluetooth, USB, multi-room or external speaker entry, and return false when there is
 * nothing to add. ChangeSpeaker switches the route. Feature flags from system info and config are
 * cached in nullable static fields on first read. The push-direct popup stores a multi-room id in
 * a static field that its button callback reads later, so ShowPushDirectPopup must run before that
 * callback fires.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Tizen.Network.Bluetooth;
using Tizen.TV.Accessory.Usbsound;
using Tizen.TV.Multimedia;
using Tizen.TV.Network.BluetoothDevice;
using Tizen.TV.Network.Speaker;
using Tizen.TV.System;
using Tizen.TV.System.Config;
using Tizen.TV.System.Hdmicec;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Util;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    /// <summary>
    /// Holds only static members and state, so the cached flags and the popup id are shared by
    /// every caller in the process.
    /// </summary>
    public sealed class SoundOutputCommon
    {
        /// <summary>
        /// Null until the first successful read; caches the Bluetooth adapter state across calls.
        /// </summary>
        static bool? flagSupportBt = null;
        /// <summary>
        /// Queries the adapter only when nothing is cached or forceUpdate is true; otherwise it
        /// returns the cached value without touching Bluetooth.
        /// </summary>
        public static bool FlagSupportBt(bool forceUpdate = false)
        {
            if (flagSupportBt == null || forceUpdate)
            {
                // The query runs inside a CheckDeadlock scope, which is disposed on every exit
                // from the block, including the early returns.
                using (new CheckDeadlock("FlagSupportBt"))
                {
                    try
                    {
                        flagSupportBt = BluetoothAdapter.IsBluetoothEnabled;
                        FSLogger.ErrorC($"IsBluetoothEnabled: {(flagSupportBt == true ? "T" : "F")}");
                    }
                    catch (InvalidOperationException ex)
                    {
                        FSLogger.DebugC($"InvalidOperationException: {ex.Message}");
                        // Returns false without caching, so the field stays as it was and the next
                        // call queries the adapter again.
                        return false;
                    }
                    catch (NotSupportedException ex)
                    {
                        FSLogger.ErrorC($"NotSupportedException: {ex.Message}");
                        // Unlike the other failures, this caches false, so later calls return
                        // false without retrying until forceUpdate is passed.
                        flagSupportBt = false;
                    }
                    catch (Exception e)
                    {
                        FSLogger.Exception(e);
                        // Same as the InvalidOperationException path: false for this call only,
                        // with no change to the cache.
                        return false;
                    }
                }
            }
            FSLogger.DebugC($"flagSupportBt: {(flagSupportBt == true ? "T" : "F")}");
            // Reaching this line means either the field was already set or one of the two
            // assigning paths above ran.
            return (bool)flagSupportBt;
        }

        /// <summary>
        /// Written by ShowPushDirectPopup and read by OnAutoSettingButtonSelected; it keeps the
        /// last popup's id until the next popup overwrites it.
        /// </summary>
        static int directPopupId = 0;
        /// <summary>
        /// This constant and the next are used only as fixed offsets added to directPopupId before
        /// it is written to config.
        /// </summary>
        static readonly int MULTI_ROOM_PUSH_DIRECT_MAGIC_NUMBER = 10000;
        static readonly int MULTI_ROOM_EXCEPT_LOADING_MAGIC_NUMBER = 1000;

        /// <summary>
        /// Starts org.tizen.NetworkSpeaker with extra app-control keys, including this process's
        /// name under the relocate-below key; the trailing false is passed through to AppLauncher
        /// unchanged.
        /// </summary>
        public static void LaunchNetworkSpeaker()
        {
            Dictionary<string, string> appControlData = new Dictionary<string, string>();
            appControlData.Add("window", "eden");
            appControlData.Add("__K_EX_FORCE_BOOST", "enable");
            appControlData.Add("__K_RELOCATE_BELOW", CompSettingCommon.GetProcessName());
            AppLauncher.LaunchApp("org.tizen.NetworkSpeaker", appControlData, false);
        }

        /// <summary>
        /// Returns true only when both checks pass: the caller is org.tizen.btaudiolist and it sent
        /// no payload. A caller with any non-empty payload other than "{}" gets false.
        /// </summary>
        public static bool CheckReturnFromSpeakerList()
        {
            //when user call layer from speaker list, call from should be "org.tizen.btaudiolist"
            string CallerAppId = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.CallerAppId);
            FSLogger.DebugC($"CallerAppId: {CallerAppId}");
            if (CallerAppId != "org.tizen.btaudiolist")
            {
                return false;
            }
            string AppControlData = Singleton<Vdb>.GetInstance().Data(Vdb.StringKey.AppControlData);
            FSLogger.DebugC($"AppControlData: {AppControlData}");
            if ((AppControlData == null) || (AppControlData == "") || AppControlData == "{}")
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Each route takes a different path. HDMI turns the CEC receiver on before selecting the
        /// route. BtSpeaker never calls SetSpeakerSelection; it only reconnects the last Bluetooth
        /// speakers. All other routes are set directly.
        /// </summary>
        internal static void ChangeSpeaker(SoundTvOutputRoute speakerSelection)
        {
            SoundOutputElementCommon.SoundOutput currentSoundOutput = SoundOutput();
            FSLogger.InfoC($"speakerSelection: {FSLogger.GetEnumName(speakerSelection)}");
            if (speakerSelection == SoundTvOutputRoute.Hdmi)
            {
                HdmiCec.CecSetReceiverOn();
                Audio.SoundManagerSetSpeakerSelection(speakerSelection);
            }
            else if(speakerSelection == SoundTvOutputRoute.BtSpeaker)
            {
                BluetoothAudio btAudio = new BluetoothAudio();
                btAudio.ConnectLastBluetoothSpeakers(false);
            }
            else
            {
                Audio.SoundManagerSetSpeakerSelection(speakerSelection);
                // Only the built-in speaker route clears master mute after the switch; other
                // routes keep the current mute state.
                if(speakerSelection == SoundTvOutputRoute.Speaker)
                {
                    FSLogger.DebugC($"SoundManagerSetMasterMute as false");
                    Audio.SoundManagerSetMasterMute(false);
                }
            }
        }

        /// <summary>
        /// Starts from OutputUnknown, so if the audio manager leaves the ref value untouched, that
        /// value is what gets converted and returned.
        /// </summary>
        public static SoundOutputElementCommon.SoundOutput SoundOutput()
        {
            //get current speaker selection
            SoundTvOutputRoute speakerSelection = SoundTvOutputRoute.OutputUnknown;
            Audio.SoundManagerGetSpeakerSelection(ref speakerSelection);
            FSLogger.DebugC($"speakerSelection: {FSLogger.GetEnumName(speakerSelection)}");
            
            // Both Bluetooth route variants collapse into BtSpeaker, so callers see one Bluetooth
            // output whichever variant is active.
            if (speakerSelection == SoundTvOutputRoute.BtQuavilorBuds || speakerSelection == SoundTvOutputRoute.Bt)
            {
                speakerSelection = SoundTvOutputRoute.BtSpeaker;
            }
            // A plain numeric cast, so it relies on SoundOutput and SoundTvOutputRoute sharing
            // values. For example, a Bt route becomes the SoundOutput whose number equals
            // BtSpeaker's.
            SoundOutputElementCommon.SoundOutput soundOutput = (SoundOutputElementCommon.SoundOutput)speakerSelection;
            FSLogger.DebugC($"soundOutput: {FSLogger.GetEnumName(soundOutput)}");
            return soundOutput;
        }

        /// <summary>
        /// Parses the newline-separated config string. The first field is a connection type; the
        /// remaining fields give the names.
        /// </summary>
        internal static bool GetReceiverData(ref SoundOutputElementCommon.SoundOutputElementData soundOutputData)
        {
            string recevierInfomation;
            FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.ECW_DATA, out recevierInfomation);
            FSLogger.DebugC($"recevierInfomation: {recevierInfomation}");
            
            char[] delimeter = new char[] { '\n' };
            // RemoveEmptyEntries drops blank lines, so "0\n\nName\nModel" still counts as three
            // fields.
            string[] deviceInformation = recevierInfomation.Split(delimeter, StringSplitOptions.RemoveEmptyEntries);
            FSLogger.DebugC($"deviceInformation's Length: {deviceInformation.Length}");

            if (deviceInformation.Length == 0)
            {
                return false;
            }
            // A connection type of 1 means no receiver entry. Nothing is written to
            // soundOutputData before this point, so the struct is left untouched.
            if (int.Parse(deviceInformation[0], style: NumberStyles.Any, provider: CultureInfo.InvariantCulture) == 1)
            {
                FSLogger.DebugC($"Connection Type is 1, Do not Add Receiver");
                return false;
            }
            soundOutputData.soundOutputType = SoundOutputElementCommon.SoundOutput.Receiver;

            switch (deviceInformation.Length)
            {
                // With three fields the layout is type, device name, model name. For
                // "0\nName\nModel", deviceName is "Name" and modelName is "Model".
                case 3:
                    soundOutputData.deviceName = deviceInformation[1];
                    soundOutputData.modelName = deviceInformation[2];
                    break;
                // With four fields the third field is skipped and the last one is used as the
                // model name.
                case 4:
                    soundOutputData.deviceName = deviceInformation[1];
                    soundOutputData.modelName = deviceInformation[3];
                    break;
                // Any other count (1, 2, or 5 and more) uses the generic name "Receiver", leaves
                // modelName as it was, and still returns true.
                default:
                    {
                        FSLogger.ErrorC($"Wrong length!!!");
                        soundOutputData.deviceName = "Receiver";
                        break;
                    }
            }
            FSLogger.DebugC($"deviceName: {soundOutputData.deviceName}");
            FSLogger.DebugC($"modelName: {soundOutputData.modelName}");
            return true;
        }

        /// <summary>
        /// Reads the last connected Bluetooth speakers. An empty or null list, or any exception,
        /// returns false.
        /// </summary>
        internal static bool GetBtDeviceData(ref SoundOutputElementCommon.SoundOutputElementData soundOutputData)
        {
            try
            {
                BluetoothAudio btAudioManager = new BluetoothAudio();
                List<LastBluetoothSpeaker> btSpeakerList = btAudioManager.GetLastConnectedSpeakerInfo();

                if (btSpeakerList == null || btSpeakerList.Count == 0)
                {
                    FSLogger.InfoC($"btSpeakerList == null || btSpeakerList.Count == 0");
                    return false;
                }

                soundOutputData.soundOutputType = SoundOutputElementCommon.SoundOutput.BluetoothHeadSet;

                // A single speaker gets its own name. The model label depends on whether its icon
                // type is "SB".
                if (btSpeakerList.Count == 1)
                {
                    soundOutputData.deviceName = btSpeakerList[0].Info.Name;
                    FSLogger.ErrorC($"{btSpeakerList[0].Info.IconType}");
                    if (btSpeakerList[0].Info.IconType == "SB")
                    {
                        soundOutputData.modelName = "BT Buds";
                    }
                    else
                    {
                        soundOutputData.modelName = "BT Single";
                    }
                }
                else
                {
                    // With two or more speakers, only the first two are combined into one display
                    // name. The "Buds Dual" label needs both of them to have icon type "SB".
                    soundOutputData.deviceName = ResourceSoundOutput.Combine2Speaker(btSpeakerList[0].Info.Name, btSpeakerList[1].Info.Name);
                    if(btSpeakerList[0].Info.IconType == "SB" && btSpeakerList[1].Info.IconType == "SB")
                    {
                        soundOutputData.modelName = "BT Buds Dual";
                    }
                    else
                    {
                        soundOutputData.modelName = "BT Dual";
                    }
                }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
                return false;
            }
            return true;
        }

        internal static bool GetUsbDeviceData(ref SoundOutputElementCommon.SoundOutputElementData soundOutputData)
        {
            try
            {
                int listCount;
                // The out count, not the array length, decides both the empty check and the single
                // or dual choice below.
                UsbSoundApi.UsbSoundDeviceListInfo[] usbdeviceList = UsbSoundApi.UsbSoundServiceGetDeviceListInfo(out listCount);
                FSLogger.InfoC($"listCount = {listCount}");

                if (usbdeviceList == null || listCount <= 0)
                {
                    FSLogger.InfoC($"usbdeviceList == null || listCount <= 0");
                    return false;
                }

                soundOutputData.soundOutputType = SoundOutputElementCommon.SoundOutput.UsbHeadSet;

                // One USB device shows its product name. Two or more show the first two product
                // names combined, labeled "USB Dual".
                if (listCount == 1)
                {
                    soundOutputData.deviceName = usbdeviceList[0].Product;
                    soundOutputData.modelName = "USB Single";
                }
                else
                {
                    soundOutputData.deviceName = ResourceSoundOutput.Combine2Speaker(usbdeviceList[0].Product, usbdeviceList[1].Product);
                    soundOutputData.modelName = "USB Dual";
                }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Stores the id first, because the auto-setting button callback reads it after the user
        /// chooses. The second button has a null handler, so choosing it only closes the popup.
        /// </summary>
        internal static void ShowPushDirectPopup(int multiRoomId)
        {
            directPopupId = multiRoomId;
            FSLogger.DebugC($"ShowPushDirectPopup directPopupId: {directPopupId}");
            string autoSettingButtonText = ResourceSoundOutput.Text(ResourceSoundOutput.TextType.AutoSetting);
            string step1ButtonText = ResourceSoundOutput.Text(ResourceSoundOutput.TextType.Step1);
            List<MessageBox.Button> buttons = new List<MessageBox.Button>()
            {
                new MessageBox.Button(autoSettingButtonText, OnAutoSettingButtonSelected),
                new MessageBox.Button(step1ButtonText, null),
            };

            string title = ResourceSoundOutput.Text(ResourceSoundOutput.TextType.MultiRoomDirectPopupTitle);
            string subtitle = ResourceSoundOutput.Text(ResourceSoundOutput.TextType.MultiRoomDirectPopupText);

            MessageBox messageBox = new MessageBox(title, subtitle, buttons, 0, DimType.ThemeDefaultDim);
            messageBox.Show();
        }

        internal static void GetMultiRoomSpeakerData(AcmApi.NetSpkListInfo speakerInfo, ref SoundOutputElementCommon.SoundOutputElementData soundOutputData)
        {
            soundOutputData.soundOutputType = SoundOutputElementCommon.SoundOutput.MultiroomLink;
            soundOutputData.deviceName = speakerInfo.m_strListName;
            soundOutputData.modelName = speakerInfo.m_strSpeakerType;
            // Only the value 2 counts as selected; any other m_nSelected value gives false.
            soundOutputData.multiRoomSelected = speakerInfo.m_nSelected == 2;
            soundOutputData.multiRoomId = speakerInfo.m_nID;
            FSLogger.DebugC($"deviceName: {soundOutputData.deviceName}");
            FSLogger.DebugC($"modelName: {soundOutputData.modelName}");
            FSLogger.DebugC($"multiRoomSelected: {speakerInfo.m_nSelected}");
            FSLogger.DebugC($"multiRoomId: {soundOutputData.multiRoomId}");
        }

        /// <summary>
        /// Writes the stored id plus both offsets to the push-direct config key. For directPopupId
        /// 5 the value is 5 + 10000 + 1000 = 11005. The current output is read here only for
        /// logging.
        /// </summary>
        static void OnAutoSettingButtonSelected()
        {
            FSLogger.DebugC($"OnAutoSettingButtonSelected directPopupId: {directPopupId}");
            var soundOutput = SoundOutput();
            FSLogger.DebugC($"currentSoundOutput: {FSLogger.GetEnumName(soundOutput)}");
            FSConfigAdapter.GetInstance().SetConfigInt(FSConfigAdapter.IntKey.AUDIO_OUTPUT_PUSH_DIRECT, (directPopupId + MULTI_ROOM_PUSH_DIRECT_MAGIC_NUMBER + MULTI_ROOM_EXCEPT_LOADING_MAGIC_NUMBER));
        }

        /// <summary>
        /// Falls back to true when the config can't be read. Otherwise it returns false only for
        /// the two line values that mark another device or nothing.
        /// </summary>
        internal static bool IsAudioOutSupport()
        {
            int mrtHpLine = 0;
            if (FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.MRT_HP_LINE, out mrtHpLine) == false)
            {
                FSLogger.ErrorC("Fail to get Systeminfo of MrtHpLine");
                return true;
            }
            return mrtHpLine != (int)SoundOutputElementCommon.MrtHpLine.MRT_HAS_OTHER_DEVICE && mrtHpLine != (int)SoundOutputElementCommon.MrtHpLine.MRT_HAS_NOTHING;
        }

        /// <summary>
        /// Falls back to true when the SPDIF flag can't be read, without checking
        /// IsAudioOutSupport. Otherwise either audio out or SPDIF makes the external speaker
        /// available.
        /// </summary>
        internal static bool ExternalSpeakerAvailable()
        {
            bool flagSpdifSupport = false;
            if (FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.SPDIF_SUPPORT, out flagSpdifSupport) == false)
            {
                FSLogger.ErrorC("Fail to get Systeminfo of SpdifSupport");
                return true;
            }
            FSLogger.DebugC($"SpdifSupport: {(flagSpdifSupport ? "T" : "F")}");
            return IsAudioOutSupport() || flagSpdifSupport;
        }

        /// <summary>
        /// Fills the entry with empty names, since this output has no device name or model to show.
        /// </summary>
        internal static bool GetExternalSpeakerData(ref SoundOutputElementCommon.SoundOutputElementData soundOutputData)
        {
            if (!ExternalSpeakerAvailable())
            {
                FSLogger.DebugC($"ExternalSpeaker does not available");
                return false;
            }
            soundOutputData.soundOutputType = SoundOutputElementCommon.SoundOutput.ExternalSpeaker;
            soundOutputData.deviceName = "";
            soundOutputData.modelName = "";
            return true;
        }

        /// <summary>
        /// Always returns true; unlike GetExternalSpeakerData, it makes no availability check.
        /// </summary>
        internal static bool GetCenterModeExternalSpeakerData(ref SoundOutputElementCommon.SoundOutputElementData soundOutputData)
        {
            soundOutputData.soundOutputType = SoundOutputElementCommon.SoundOutput.WallCenterModeExternalSpeaker;
            soundOutputData.deviceName = "";
            soundOutputData.modelName = "";
            return true;
        }

        /// <summary>
        /// This lazily cached flag, like the next two, stays null if the system-info read throws,
        /// so later reads retry instead of keeping the fallback.
        /// </summary>
        static bool? isCenterSpeaker = default(bool?);
        public static bool FlagCenterSpeaker
        {
            get
            {
                try
                {
                    if (isCenterSpeaker == null)
                    {
                        isCenterSpeaker = system_info.GetCustomBoolean("com.quavilor/featureconf/sound.center_speaker_support");
                        FSLogger.DebugC($"isCenterSpeaker? : {(isCenterSpeaker == true ? "T" : "F")}");
                    }
                    return (bool)isCenterSpeaker;
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
                // Falls back to false when the center-speaker feature can't be read.
                return false;
            }
        }

        static bool? flagSupportInternalSpeaker = default(bool?);
        public static bool FlagSupportInternalSpeaker
        {
            get
            {
                try
                {
                    if (flagSupportInternalSpeaker == null)
                    {
                        flagSupportInternalSpeaker = system_info.GetCustomBoolean("com.quavilor/featureconf/internal_speaker_supported");
                        FSLogger.DebugC($"flagSupportInternalSpeaker? : {(flagSupportInternalSpeaker == true ? "T" : "F")}");
                    }

                    return (bool)flagSupportInternalSpeaker;
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
                // Falls back to true here, unlike the other two feature flags, so a failed read
                // treats the internal speaker as present.
                return true;
            }
        }



        static bool? flagSupportLineOut = default(bool?);
        public static bool FlagSupportLineOut
        {
            get
            {
                try
                {
                    if (flagSupportLineOut == null)
                    {
                        flagSupportLineOut = system_info.GetCustomBoolean("com.quavilor/featureconf/product.hp_lineout_common_jack_support");
                        FSLogger.InfoC($"flagSupportLineOut? : {(flagSupportLineOut == true ? "T" : "F")}");
                    }

                    return (bool)flagSupportLineOut;
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
                // Falls back to false when the line-out common-jack feature can't be read.
                return false;
            }
        }

        /// <summary>
        /// Returns true only when the menu state lookup succeeds and it reports the menu as
        /// enabled; a failed lookup counts as disabled.
        /// </summary>
        public static bool FlagSoundOutputEnable()
        {
            if (Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnable(CompSettingEnableChecker.SOUND_OUTPUT, out bool enable))
            {
                FSLogger.DebugC($"{(enable ? "T" : "F")}");
                if (enable)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Returns true after showing the disable message when sound output is disabled, and false
        /// with no message when it is enabled.
        /// </summary>
        public static bool ShowDisableInfomation()
        {
            if (FlagSoundOutputEnable())
            { 
                return false;
            }
            CompSettingCommon.ShowDisableMessage();
            return true;
        }

        internal static bool IsHeadPhoneConnected()
        {

            // When the jack doubles as line-out, this always reports no headphone, before the
            // config or the earjack state is read.
            if (FlagSupportLineOut)
            {
                return false;
            }

            int mrtHpLine = 0;
            if (FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.MRT_HP_LINE, out mrtHpLine) == false)
            {
                FSLogger.ErrorC("Fail to get Systeminfo of MrtHpLine");
                return false;
            }
            // Only a set with a headphone jack goes on to read the earjack state; any other line
            // value, or a failed read, gives false.
            if (mrtHpLine != (int)SoundOutputElementCommon.MrtHpLine.MRT_JACK_SUPPORT)
            {
                return false;
            }

            // The earjack state is read from vconf, and only the value 1 counts as connected.
            Vconf.GetInt("memory/sysman/earjack",out int ret);
            return ret == 1;
        }
    }
}
