/*
 * Builds one sound output row for the settings screen, meaning its context menu and its UI JSON.
 * Each Update first rebuilds Menu from the stored data: a disconnect item for Bluetooth headsets,
 * surround items for multiroom links, or no menu at all. It then renders the JSON through
 * ResourceSoundOutput with the current dim flag. UpdateEnable only records that flag, so it takes
 * effect on the next Update.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Network.Speaker;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    sealed class SoundOutputElement : SettingAcceleratorElementBase
    {
        SoundOutputElementCommon.SoundOutputElementData soundOutputElementData;
        /// <summary>
        /// True when the row is disabled; UIData receives it as the dim argument.
        /// </summary>
        bool flagDim = false;

        /// <summary>
        /// Config value that turns the loading state on for multiroom link rows.
        /// </summary>
        static readonly int MULTI_ROOM_SPEAKER_LOADING = 2;

        public SoundOutputElement(Component parent, SoundOutputElementCommon.SoundOutputElementData data)
            : base(parent)
        {
            this.soundOutputElementData = data;
        }

        public override void Update()
        {
            GenerateMenu();
            UIJson = UIData(this.soundOutputElementData, this.flagDim);
            base.Update();
        }

        /// <summary>
        /// Unlike the parameterless Update, this overload passes a loading flag and does not call
        /// base.Update after setting UIJson.
        /// </summary>
        public void Update(bool flagLoading)
        {
            GenerateMenu();
            UIJson = UIData(this.soundOutputElementData, this.flagDim, flagLoading);
        }

        public override void UpdateEnable(bool enable)
        {
            this.flagDim = !enable;
        }

        void GenerateMenu()
        {
            bool btSupport = SoundOutputCommon.FlagSupportBt(false);
            // A fresh list is built on every call, so items from an earlier output type never
            // linger. It is replaced by null when no menu applies.
            Menu = new List<MenuItem>();
            switch (soundOutputElementData.soundOutputType)
            {
                case SoundOutputElementCommon.SoundOutput.BluetoothHeadSet:
                    Menu.Add(new DisconnectMenuItem(this, soundOutputElementData.deviceName));
                    break;
                case SoundOutputElementCommon.SoundOutput.MultiroomLink:
                    if (AcmApi.CanEnterMultiroomLinkSettings())
                    {
                        GenerateMultiRoomLinkMenu(btSupport);
                    }
                    else
                    {
                        // When multiroom link settings cannot be entered, the row gets no menu at
                        // all rather than an empty list.
                        Menu = null;
                    }
                    break;
                default:
                    Menu = null;
                    break;
            }
        }

        void GenerateMultiRoomLinkMenu(bool btSupport)
        {
            FSLogger.DebugC("soundOutputElementData.modelName: %s1", soundOutputElementData.modelName ?? "null");

            // Listed model names get both the Disable and Edit surround items, while any other
            // name, including null, gets only Setup. For example, "M3" yields two items and "X1"
            // yields one.
            switch (soundOutputElementData.modelName)
            {
                case "M2":
                case "M3":
                case "M4":
                case "M5":
                case "S2":
                case "F2":
                    Menu.Add(new DisableSurroundMenuItem(this));
                    Menu.Add(new EditSurroundMenuItem(this));
                    break;
                default:
                    Menu.Add(new SetupSurroundMenuItem(this));
                    break;
            }
        }

        string UIData(SoundOutputElementCommon.SoundOutputElementData soundOutputElementData, bool dim, bool flagLoading = false)
        {
            FSLogger.DebugC("soundOutputType: %s1", FSLogger.GetEnumName(soundOutputElementData.soundOutputType));
            FSLogger.DebugC("deviceName: %s1", soundOutputElementData.deviceName ?? "null");
            FSLogger.DebugC("modelName: %s1", soundOutputElementData.modelName ?? "null");


            var inputData = new ResourceSoundOutput.InputData();
            inputData.uiType = SoundOutputElementCommon.GenerateUiType(soundOutputElementData);
            inputData.subtitle = SoundOutputElementCommon.GenerateSubtile(soundOutputElementData);
            inputData.flagLoading = flagLoading;

            // For multiroom links the caller's flagLoading is ignored and the config value
            // decides. A value of 2 gives true even from Update(false), and any other value gives
            // false even from Update(true).
            if (soundOutputElementData.soundOutputType == SoundOutputElementCommon.SoundOutput.MultiroomLink)
            {
                int configSpeakerLoading;
                FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.MULTIROOM_SPEAKER_CHANGE_LOADING, out configSpeakerLoading);
                inputData.flagLoading = configSpeakerLoading == MULTI_ROOM_SPEAKER_LOADING;
            }

            FSLogger.DebugC("uiType: %s1", FSLogger.GetEnumName(inputData.uiType));
            FSLogger.DebugC("subtitle: %s1", inputData.subtitle ?? "null");
            FSLogger.DebugC("flagLoading: %s1", inputData.flagLoading ? "T" : "F");

            return ResourceSoundOutput.Data(inputData, dim);
        }
    }
}
