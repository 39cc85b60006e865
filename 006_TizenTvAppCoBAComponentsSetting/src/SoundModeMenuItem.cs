/*
 * Menu item that opens the sound equalizer settings, or explains in a message box why it cannot.
 * UpdateEnable recomputes Enable from the speaker route, the enable checker and the factory sound
 * mode, and reports whether it changed. OnSelected re-reads the route and ends in one of three
 * ways: it launches the ug-load app for a sound bar, launches the equalizer setting app, or shows
 * a message through SoundModeCommon.
 */
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.BPI;
using static Tizen.TV.Service.CoBA.BPI.MessageBox;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Util;
using Tizen.TV.Multimedia;
using Tizen.TV.System.Avoc;
using static Tizen.TV.System.Avoc.LibavocEnum;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class SoundModeMenuItem : CompSettingMenuBase
    {
        public SoundModeMenuItem(Element parent, bool aiStatus)
        {
            FSLogger.Debug(string.Format("aiStatus: {0}", aiStatus ? "T" : "F"));
            ID = "SoundModeSetting";
            this.parent = parent;
            this.aiStatus = aiStatus;
            this.Enable = true;
            SelectLoadingTime = 20;
        }

        /// <summary>
        /// Sound bar routes ask the checker for EXTENAL_EQUALIZER, and other routes ask for
        /// TV_EQUALIZER. When FlagMenuEnable returns false, Enable keeps its earlier value. Returns
        /// true only when the final Enable differs from its value on entry.
        /// </summary>
        public bool UpdateEnable()
        {
            bool previousEnable = Enable;

            SoundTvOutputRoute speakerSelection = SoundTvOutputRoute.INVAL;
            Audio.SoundManagerGetSpeakerSelection(ref speakerSelection);

            if (SoundModeCommon.FlagSoundBarMode(speakerSelection))
            {
                bool extenalEqualizer = true;
                if (Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnable(CompSettingEnableChecker.EXTENAL_EQUALIZER, out extenalEqualizer))
                {
                    Enable = extenalEqualizer;
                }
            }
            else
            {
                bool tvEqualizer = true;
                if (Singleton<CompSettingEnableChecker>.GetInstance().FlagMenuEnable(CompSettingEnableChecker.TV_EQUALIZER, out tvEqualizer))
                {
                    Enable = tvEqualizer;
                }
            }

            UpdateEnableBySoundMode(speakerSelection);

            FSLogger.Debug(string.Format("previousEnable: {0}, currentEnable: {1}", previousEnable ? "T" : "F", Enable ? "T" : "F"));
            if (Enable == previousEnable)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Can only turn Enable off, never on. On a non-sound-bar route, a successful factory sound
        /// mode read that is not basic disables the item. A failed read leaves Enable as it was.
        /// </summary>
        private void UpdateEnableBySoundMode(SoundTvOutputRoute speakerSelection)
        {
            if (!Enable)
            {
                return;
            }

            if (!SoundModeCommon.FlagSoundBarMode(speakerSelection))
            {
                using (var cd = new CheckDeadlock("AvocGetSoundMode"))
                {
                    int ret = Avocd.AvocGetSoundMode(out AvocAudioSoundModee type, AvocSaveTypee.eAVOC_SAVE_TYPE_FACTORY);
                    if (ret == 0 && type != AvocAudioSoundModee.eAVOC_AUDIO_SOUND_BASIC)
                    {
                        Enable = false;
                    }
                }
            }
        }

        public override void Update()
        {
            this.Title = ResourceSoundMode.Text(ResourceSoundMode.TextType.Common_TITLE_02);
        }

        public override string VoiceMenuCommandSid()
        {
            return "TV_SID_EQUALIZER_SETUP";
        }

        public override void OnSelected()
        {
            base.OnSelected();
            KPIManager.SendMenuSelect(this, parent);

            // A disabled item shows its message here and stops, so the code below runs with Enable
            // true.
            if (SoundModeCommon.ShowDisableInfomation(Enable))
            {
                return;
            }

            SoundTvOutputRoute speakerSelection = SoundTvOutputRoute.INVAL;
            Audio.SoundManagerGetSpeakerSelection(ref speakerSelection);
            if (SoundModeCommon.FlagSoundBarMode(speakerSelection))
            {
                if (!Enable)
                {
                    SoundModeCommon.ShowErrorInfomation(SoundModeCommon.MessageType.FunctionUnavailable);
                }
                else
                {
                    // launch ug-load, the ug of sound effect setting will be loaded by ug-load
                    var param = new Dictionary<string, string>();
                    param.Add("__K_EX_FORCE_BOOST", "enable");
                    param.Add("__K_RELOCATE_BELOW", CompSettingCommon.GetProcessName());
                    AppLauncher.LaunchApp("org.tizen.ug-load", param, false);
                }

                return;
            }

            // aiStatus is the value given at construction, not a fresh read of
            // SoundModeCommon.AIStatus.
            if (aiStatus && !Enable)
            {
                SoundModeCommon.ShowErrorInfomation(SoundModeCommon.MessageType.FunctionUnavailable);
                return;
            }

            // Example: a successful read of basic mode opens the equalizer setting app below this
            // process. A non-basic mode or a non-zero return code shows the SoundModeUnavailable
            // message.
            using (var cd = new CheckDeadlock("AvocGetSoundMode"))
            {
                int ret = Avocd.AvocGetSoundMode(out AvocAudioSoundModee type, AvocSaveTypee.eAVOC_SAVE_TYPE_FACTORY);
                if (ret == 0 && type == AvocAudioSoundModee.eAVOC_AUDIO_SOUND_BASIC)
                {
                    if (!Enable)
                    {
                        SoundModeCommon.ShowErrorInfomation(SoundModeCommon.MessageType.FunctionUnavailable);
                    }
                    else
                    {
                        CompSettingCommon.LaunchSettingApp("equalizer", CompSettingCommon.RelocateType.Below, false);
                    }
                }
                else
                {
                    SoundModeCommon.ShowErrorInfomation(SoundModeCommon.MessageType.SoundModeUnavailable);
                }
            }
        }

        /// <summary>
        /// Set once from the constructor argument; nothing in this class updates it afterwards.
        /// </summary>
        private bool aiStatus;
        private Element parent;
    }
}
