/*
 * Tracks a game-mode value for each HDMI port from the name a connected device reports, then sends
 * the stored values to the Avoc service. CheckAVOCGameDevice turns a source type into a port index
 * and writes 0, 1 or 2 into the shared static array. UnplugAVOCGameDevice clears one slot, and
 * InitAVOCGameDeviceAll zeroes every slot. SetAVOCGameMode reads the game-mode config and, when it
 * is at least 1, converts each nonzero slot's index back to an Avoc input source and sends the
 * slot value as that port's game mode. Slots must be filled before SetAVOCGameMode runs for
 * anything to be sent.
 */
using System;
using System.Linq;
using Tizen.TV.App.Hotplug.Common;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.System.Avoc;
using SourceType = Tizen.TV.Service.CoBA.Core.Manager.SourceType;

namespace Tizen.TV.App.Hotplug.Util
{
    class MBRAvocUtil
    {
        /// <summary>
        /// One slot per port index 0–5, shared by all methods. 0 means nothing to send; nonzero
        /// values are cast directly to AvocGameModee in SetAVOCGameMode.
        /// </summary>
        internal static int[] AVOCGameModeCheck = new int[MaxHdmiNum];

        private const int MaxHdmiNum = 6;

        private const string AMAZON     = "Amazon Fire TV";
        private const string GAMEMODE_XBOX360   = "XBOX 360";
        private const string GAMEMODE_XBOX    = "XBOX";
        private const string GAMEMODE_PS4   = "PlayStation 4";
        private const string GAMEMODE_PS5   = "PlayStation 5";
        private const string GAMEMODE_NS    = "Nintendo Switch";
        private const string GAMEMODE_PC    = "PC";
        private const string GAMEMODE_NVIDIA    = "NVIDIA";

        /// <summary>
        /// Leaves every port untouched when the config read fails or the configured value is below
        /// 1. For example, if slot 2 holds 2, index 2 is cast to MBR_SOURCE_HDMI, resolved to a
        /// source type, then to an Avoc input, and 2 is sent with the show-value save type.
        /// </summary>
        public static void SetAVOCGameMode()
        {
            int nGameMode = 0;
            bool result = FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.GameMode, out nGameMode);
            if (!result)
            {
                FSLogger.Debug("Get IntKey.GameMode is failed");
                return;
            }
            if(nGameMode < 1)
            {
                FSLogger.Error("not support game mode");
                return;
            }
            for (int i = 0; i < MaxHdmiNum; i++)
            {
                FSLogger.Info($"m_nAVOCGameModeCheck{i}:{AVOCGameModeCheck[i]}");
                // Zero slots are skipped, so only ports recorded by CheckAVOCGameDevice get a
                // call.
                if (AVOCGameModeCheck[i] == 0)
                    continue;
                int nSourceType = MBRDetectionUtil.GetHDMISourceByEnum((MBR_SOURCE_HDMI)i);
                FSLogger.Info($"nSourceType {nSourceType}");

                LibavocEnum.AvocInputSourcee avocSource = LibavocEnum.AvocInputSourcee.AVOC_INPUT_SOURCE_HDMI1;
                avocSource = ConvertSourceTypeToAvocSource(nSourceType);
                FSLogger.Info($"avocSource : {avocSource}");

                LibavocEnum.AvocGameModee gameMode = (LibavocEnum.AvocGameModee)AVOCGameModeCheck[i];
                LibavocEnum.AvocErrore returnValue = LibavocEnum.AvocErrore.AVOC_ERROR_NONE;

                LibavocEnum.AvocSaveTypee saveType = LibavocEnum.AvocSaveTypee.AVOC_SAVE_MODE_SHOW_VALUE;

                // The result is only logged, so a failure on one port does not stop the loop for
                // the remaining ports.
                returnValue = Avocd.AvocSetGameModeBySource(avocSource, gameMode, saveType);
                FSLogger.Info($"returnValue : {returnValue} (success :{LibavocEnum.AvocErrore.AVOC_ERROR_NONE})");
            }
        }

        /// <summary>
        /// Any source type that cannot be matched to HDMI1–6 is therefore sent as HDMI1.
        /// </summary>
        public static LibavocEnum.AvocInputSourcee ConvertSourceTypeToAvocSource(int nSourceType)
        {
            switch (nSourceType)
            {
              case (int)SourceType.HDMI1:
                return LibavocEnum.AvocInputSourcee.AVOC_INPUT_SOURCE_HDMI1;
              case (int)SourceType.HDMI2:
                return LibavocEnum.AvocInputSourcee.AVOC_INPUT_SOURCE_HDMI2;
              case (int)SourceType.HDMI3:
                return LibavocEnum.AvocInputSourcee.AVOC_INPUT_SOURCE_HDMI3;
              case (int)SourceType.HDMI4:
                return LibavocEnum.AvocInputSourcee.AVOC_INPUT_SOURCE_HDMI4;
              case (int)SourceType.HDMI5:
                return LibavocEnum.AvocInputSourcee.AVOC_INPUT_SOURCE_HDMI5;
              case (int)SourceType.HDMI6:
                return LibavocEnum.AvocInputSourcee.AVOC_INPUT_SOURCE_HDMI6;
              default: // Default is HDMI1 even in the invalid case.
                return LibavocEnum.AvocInputSourcee.AVOC_INPUT_SOURCE_HDMI1;
            }
        }

        /// <summary>
        /// Branch order matters because the exact "XBOX 360" match is tested before the "XBOX"
        /// prefix test. For example, "XBOX One" stores 2, "Nintendo Switch" stores 1 and "XBOX 360"
        /// stores 0. Name comparisons are ordinal and case-sensitive. An unrecognized name leaves
        /// the slot unchanged.
        /// </summary>
        public static void CheckAVOCGameDevice(int nSourceType, string DeviceName, string ProviderName)
        {
            FSLogger.Info($"SourceType {nSourceType}");
            int hdmiIdx = (int)(MBRDetectionUtil.ConvertSourceTypeToPortIndex(nSourceType));//Convert to General port index.
            FSLogger.Info($"hdmiIdx {hdmiIdx}");

            // Keeps the array index in range: any port index outside 0–5 is logged and ignored.
            if (hdmiIdx < 0 || hdmiIdx >= MaxHdmiNum)
            {
                FSLogger.Error("invalid source");
                return;
            }
            if (string.IsNullOrEmpty(DeviceName))
            {
                FSLogger.Error("pDeviceName null");
                return;
            }

            FSLogger.Info($"SourceType: {nSourceType}, DeviceName: {DeviceName}");

            // This must stay ahead of the StartsWith(GAMEMODE_XBOX) branch, or "XBOX 360" would
            // receive 2.
            if (DeviceName.Equals(GAMEMODE_XBOX360))
            {
                AVOCGameModeCheck[hdmiIdx] = 0;
                FSLogger.Info($"game mode not support");
            }
            else if (DeviceName.Equals(GAMEMODE_PS4))
            {
                AVOCGameModeCheck[hdmiIdx] = 2;
                FSLogger.Info($"AVOCGameModeCheck[{hdmiIdx}] : {AVOCGameModeCheck[hdmiIdx]}");
            }
            else if (DeviceName.Equals(GAMEMODE_PS4) || DeviceName.Equals(GAMEMODE_PS5)
                || DeviceName.StartsWith(GAMEMODE_XBOX))
            {
                AVOCGameModeCheck[hdmiIdx] = 2;
                FSLogger.Info($"game mode auto support");
            }
            else if (DeviceName.Equals(GAMEMODE_NS))
            {
                AVOCGameModeCheck[hdmiIdx] = 1;
                FSLogger.Info($"game mode on support");
            }
            else
            {
                // The provider name is consulted only for device names not matched above. A
                // missing provider, or any pairing other than "PC" with "NVIDIA", leaves the slot
                // as it was.
                if (string.IsNullOrEmpty(ProviderName))
                {
                    return;
                }

                FSLogger.Info("ProviderName: " + ProviderName);
                if (DeviceName.Equals(GAMEMODE_PC) && ProviderName.Equals(GAMEMODE_NVIDIA))
                {
                    AVOCGameModeCheck[hdmiIdx] = 1;
                    FSLogger.Info($"game mode on support");
                }
            }
        }
        /// <summary>
        /// Clears the port's slot so the next SetAVOCGameMode skips it, after the same range check
        /// used by CheckAVOCGameDevice.
        /// </summary>
        public void UnplugAVOCGameDevice(int SourceType)
        {
            FSLogger.Info($"SourceType {SourceType}");
            int hdmiIdx = (int)(MBRDetectionUtil.ConvertSourceTypeToPortIndex(SourceType));//Convert to General port index.
            FSLogger.Info($"hdmiIdx {hdmiIdx}");

            if (hdmiIdx < 0 || hdmiIdx >= MaxHdmiNum)
            {
                FSLogger.Error("invalid source");
                return;
            }
            AVOCGameModeCheck[hdmiIdx] = 0;
        }
        /// <summary>
        /// Replaces the array with MaxHdmiNum zeros. The HDMI count read from config is only logged
        /// and does not change the array size.
        /// </summary>
        public static void InitAVOCGameDeviceAll()
        {
            int nNumOfHDMI = 0;

            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.NumberOfHDMI, out nNumOfHDMI);
            FSLogger.Info($"[NumberOfHdmi|{nNumOfHDMI}]");

            AVOCGameModeCheck = Enumerable.Repeat(0, MaxHdmiNum).ToArray();
        }
    }
}
