/*
 * Maps one sound output entry to a UI type and to subtitle text. SoundOutputElementData carries
 * the output kind and the device and model names. GenerateUiType resolves the entry in three
 * stages: first by output type, then by device name, then by model code, and it falls back to
 * MultiRoom. GenerateSubtile uses the output type and then the device name. For external speakers,
 * both methods read a vconf string holding an external BT speaker name, and then combine the
 * roomizing config flag with SoundOutputCommon.IsAudioOutSupport to choose the dual or optical
 * variants.
 */
using Newtonsoft.Json.Linq;
using Tizen.TV.Network.BluetoothDevice;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.Settings;
using Tizen.TV.System;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class SoundOutputElementCommon
    {
        /// <summary>
        /// What the headphone/line jack (system info MrtHpLine) has.
        /// </summary>
        public enum MrtHpLine
        {
            MRT_HAS_NOTHING = 0,
            MRT_HAS_OTHER_DEVICE = 1,
            MRT_JACK_SUPPORT = 2,
        }

        /// <summary>
        /// Only None is numbered explicitly, so the rest count up from it: HDMI is 1 and HDMIBass
        /// is 6.
        /// </summary>
        public enum DualType
        {
            None = 0,
            HDMI,
            Wifi,
            Optical,
            SoundFrame,
            OpticalBass,
            HDMIBass,
        }
        /// <summary>
        /// Every value is numbered explicitly, so reordering the declarations does not change them.
        /// Values 6 and 7 are not defined, and WallCenterModeReceiver (12) is declared before 11.
        /// </summary>
        public enum SoundOutput
        {
            TvSpeaker = 0,
            ExternalSpeaker = 1,
            Receiver = 2,
            SoundShare = 3,
            MultiroomLink = 4,
            BluetoothHeadSet = 5,
            TvDualReceiver = 8,
            TvDualExternal = 9,
            TvDualMultiRoom = 10,
            WallCenterModeReceiver = 12,
            WallCenterModeExternalSpeaker = 11,
            LineOut = 14,
            HeadPhone = 13,
            UsbHeadSet = 15,
            TVDualSoundFrame = 16,
            OpticalBass = 18,
            HDMIBass =17

        }
        /// <summary>
        /// GenerateUiType and GenerateSubtile read only soundOutputType, deviceName and modelName
        /// from this data.
        /// </summary>
        public class SoundOutputElementData
        {
            public bool multiRoomSelected = false;
            public int multiRoomId = 0;
            public SoundOutput soundOutputType;
            public string deviceName;
            public string modelName;
            public SpeakerInfo btInfo;            
            public bool flagSelect = false;
        }

        /// <summary>
        /// Types with a fixed mapping return at once. Other types fall through to the deviceName
        /// switch and then to the modelName switch. For example, BluetoothHeadSet with deviceName
        /// "BT Headphone" gives BtHeadphone, and MultiroomLink with an unmatched device name and
        /// modelName "M3" gives Multiroom2ndGen.
        /// </summary>
        public static ResourceSoundOutput.UIType GenerateUiType(SoundOutputElementData soundOutputElementData)
        {
            switch (soundOutputElementData.soundOutputType)
            {
                case SoundOutput.TvSpeaker:
                    return ResourceSoundOutput.UIType.TvSpeaker;                
                case SoundOutput.TvDualReceiver:                    
                    return ResourceSoundOutput.UIType.TvDualReceiver;
                case SoundOutput.TvDualMultiRoom:
                    return ResourceSoundOutput.UIType.TvDualMultiRoom;
                case SoundOutput.ExternalSpeaker:
                case SoundOutput.TvDualExternal:
                    // Only ExternalSpeaker checks the vconf name; a non-empty name gives SoundBar
                    // before the config checks run, and TvDualExternal skips this check.
                    if(soundOutputElementData.soundOutputType == SoundOutput.ExternalSpeaker)
                    {
                        var opticalName = Vconf.GetString("memory/org.tizen.bt-settings-external-controller/ext_bt_spk_name");
                        FSLogger.InfoC("opticalName: %s1", s1: opticalName);
                        if (!string.IsNullOrEmpty(opticalName))
                        {
                            return ResourceSoundOutput.UIType.SoundBar;
                        }
                    }
                    bool isTriLearn = false;
                    FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.PROP_BOOL_PLATFORM_REFERENCE_ENVIRONMENT_ROOMIZING_ENABLE, out isTriLearn);
                    // If audio out is supported or roomizing is off, ExternalSpeaker gives
                    // TvDualETC and TvDualExternal gives TvDualHdmiAutoLowLatency. Only when there
                    // is no audio out and roomizing is on do they give TvDualOptical and
                    // TvDualGenAI.
                    if (SoundOutputCommon.IsAudioOutSupport() || !isTriLearn)
                    {
                        if (soundOutputElementData.soundOutputType == SoundOutput.ExternalSpeaker)
                        {
                            return ResourceSoundOutput.UIType.TvDualETC;
                        }
                        return ResourceSoundOutput.UIType.TvDualHdmiAutoLowLatency;
                    }
                    if (soundOutputElementData.soundOutputType == SoundOutput.ExternalSpeaker)
                    {
                        return ResourceSoundOutput.UIType.TvDualOptical;
                    }
                    return ResourceSoundOutput.UIType.TvDualGenAI;
                case SoundOutput.WallCenterModeExternalSpeaker:
                    return ResourceSoundOutput.UIType.TvDualWallCenterMode;
                case SoundOutput.WallCenterModeReceiver:
                    return ResourceSoundOutput.UIType.WallCenterModeReceiver;
                case SoundOutput.LineOut:
                    return ResourceSoundOutput.UIType.LineOut;
                case SoundOutput.HeadPhone:
                    return ResourceSoundOutput.UIType.HeadPhone;
                case SoundOutput.TVDualSoundFrame:
                    return ResourceSoundOutput.UIType.TvDualSoundFrame;
                case SoundOutput.OpticalBass:
                    return ResourceSoundOutput.UIType.TvDualOpticalBass;
                case SoundOutput.HDMIBass:
                    return ResourceSoundOutput.UIType.TvDualHDMIBass;
            }

            // BT Audio devices
            FSLogger.DebugC("soundOutputElementData.deviceName: %s1", s1: soundOutputElementData.deviceName);
            // The match is exact and case-sensitive. A null deviceName matches no case, so it
            // falls through to the model switch.
            switch (soundOutputElementData.deviceName)
            {
                case "BT Audio Devices":
                    return ResourceSoundOutput.UIType.BtHeadset;
                case "BT Headphone":
                    return ResourceSoundOutput.UIType.BtHeadphone;
                case "BT SoundShare":
                    return ResourceSoundOutput.UIType.BtSoundShare;
                case "Receiver":
                    return ResourceSoundOutput.UIType.Receiver;
                case "Ambient360":
                    return ResourceSoundOutput.UIType.Ambient360;
                case "Multiroom":
                    return ResourceSoundOutput.UIType.Multiroom2ndGen;
                case "Soundbar":
                    return ResourceSoundOutput.UIType.SoundBar;
            }

            // external speaker
            FSLogger.DebugC("soundOutputElementData.modelName: %s1", s1: soundOutputElementData.modelName);
            switch (soundOutputElementData.modelName)
            {
                case "BT Single":
                    return ResourceSoundOutput.UIType.BtSoundShare;
                case "BT Dual":
                    return ResourceSoundOutput.UIType.BtSoundShareDual;
                case "BT Buds":
                    return ResourceSoundOutput.UIType.BtBuds;
                case "BT Buds Dual":
                    return ResourceSoundOutput.UIType.BtBudsDual;
                case "USB Single":
                    return ResourceSoundOutput.UIType.UsbSoundShare;
                case "USB Dual":
                    return ResourceSoundOutput.UIType.UsbSoundShareDual;
                // Several codes share a UI type: SD and SA both give SoundBar, and BA gives the
                // same BtSoundShare as "BT Single".
                case "SD":
                case "SA":
                    return ResourceSoundOutput.UIType.SoundBar;
                case "MA":
                    return ResourceSoundOutput.UIType.Ambient360;
                case "MR":
                    return ResourceSoundOutput.UIType.MultiRoom360;
                case "MD":
                case "MM":
                    return ResourceSoundOutput.UIType.MultiRoom;
                case "M2":
                case "M3":
                case "M4":
                case "M5":
                    return ResourceSoundOutput.UIType.Multiroom2ndGen;
                case "S2":
                    return ResourceSoundOutput.UIType.SoundBar2ndGen;
                case "BA":
                    return ResourceSoundOutput.UIType.BtSoundShare;
                case "VL":
                    return ResourceSoundOutput.UIType.SoundBarVl;
                case "SF":
                    return ResourceSoundOutput.UIType.SoundBarSoundFrame;
                case "F2":
                    return ResourceSoundOutput.UIType.SoundFrame2;
                // An unrecognized or null modelName ends here with an error log and the MultiRoom
                // UI type.
                default:
                    FSLogger.ErrorC("Cannot Set UI Type");
                    return ResourceSoundOutput.UIType.MultiRoom;
            }
        }

        /// <summary>
        /// Five output types get fixed text. All others use the device name, where "BT Audio
        /// Devices" is replaced by the headset subtitle text and any other name is returned as it
        /// is, including null.
        /// </summary>
        public static string GenerateSubtile(SoundOutputElementData soundOutputElementData)
        {
            switch (soundOutputElementData.soundOutputType)
            {
                case SoundOutput.TvSpeaker:
                    return ResourceSoundOutput.Text(ResourceSoundOutput.TextType.TvSpeakerSubtile);
                case SoundOutput.ExternalSpeaker:
                    return ExternalSpeakerTitle();
                case SoundOutput.WallCenterModeExternalSpeaker:
                    return ResourceSoundOutput.Text(ResourceSoundOutput.TextType.WallCenterModeExternalSpeakerTitle);
                case SoundOutput.LineOut:
                    return ResourceSoundOutput.Text(ResourceSoundOutput.TextType.LineOut);
                case SoundOutput.HeadPhone:
                    return ResourceSoundOutput.Text(ResourceSoundOutput.TextType.HeadPhone);
            }

            if (soundOutputElementData.deviceName == "BT Audio Devices")
            {
                return ResourceSoundOutput.Text(ResourceSoundOutput.TextType.BtHeadsetSubtile);
            }
            return soundOutputElementData.deviceName;
        }

        /// <summary>
        /// A non-empty vconf speaker name takes priority. Otherwise the roomizing flag and
        /// audio-out support pick the title. Roomizing on without audio out gives DualOpticalTitle,
        /// and roomizing off with audio out gives DualGenAiTitle. When both are true or both false,
        /// the title stays ExternalSpeakerTitle.
        /// </summary>
        private static string ExternalSpeakerTitle()
        {
            var opticalName = Vconf.GetString("memory/org.tizen.bt-settings-external-controller/ext_bt_spk_name");
            FSLogger.InfoC("opticalName: %s1", s1: opticalName);
            if (!string.IsNullOrEmpty(opticalName))
            {
                var opticalMixWithDeviceName = ResourceSoundOutput.Text(ResourceSoundOutput.TextType.OpticalMixWithDeviceName);
                // Without a template text, the bare speaker name is used so that the title is not
                // empty.
                if (string.IsNullOrEmpty(opticalMixWithDeviceName))
                {
                    FSLogger.ErrorC("OpticalMixWithDeviceName is null");
                    return opticalName;
                }
                // The speaker name fills the template's first placeholder; a template with no
                // placeholder leaves the name out.
                return string.Format(opticalMixWithDeviceName, opticalName);
            }

            var textType = ResourceSoundOutput.TextType.ExternalSpeakerTitle;
            // This is the same roomizing flag that GenerateUiType reads as isTriLearn.
            FSConfigAdapter.GetInstance().GetConfigBool(FSConfigAdapter.BoolKey.PROP_BOOL_PLATFORM_REFERENCE_ENVIRONMENT_ROOMIZING_ENABLE, out var supportOptical);
            bool supportGenAi= SoundOutputCommon.IsAudioOutSupport();
            if (supportOptical)
            {
                if (!supportGenAi)
                {
                    textType = ResourceSoundOutput.TextType.DualOpticalTitle;
                }
            }
            else
            {
                if (supportGenAi)
                {
                    textType = ResourceSoundOutput.TextType.DualGenAiTitle;
                }
            }
            FSLogger.DebugC("supportOptical: %s1, textType: %s2", s1: supportOptical?"T":"F", s2: FSLogger.GetEnumName(textType));
            return ResourceSoundOutput.Text(textType);

        }
    }
}
