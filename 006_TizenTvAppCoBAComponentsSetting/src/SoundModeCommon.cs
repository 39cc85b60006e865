/*
 * Shared static helpers for the sound-mode setting. They decide whether the menu can act, and they
 * show the OK-only message boxes that explain why it cannot. ShowDisableInfomation reads the
 * current speaker route and passes a message type to ShowErrorInfomation, which takes its body
 * text from ContentsText. UpdateAiSoundStatus refreshes the shared AIStatus flag from vconf and
 * then from the Avoc daemon; other classes only see a current value after it has run.
 * FlagSoundBarMode and FlagExternalSpeaker classify a SoundTvOutputRoute.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.BPI;
using static Tizen.TV.Service.CoBA.BPI.MessageBox;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Multimedia;
using Tizen.TV.System.Avoc;
using static Tizen.TV.System.Avoc.LibavocEnum;

namespace Tizen.Tv.App.CoBA.Components.Setting
{
    public sealed class SoundModeCommon
    {
        /// <summary>
        /// Selects both the title and the body text of the message box that ShowErrorInfomation
        /// shows.
        /// </summary>
        public enum MessageType
        {
            SpearkerUnavailable,
            FunctionUnavailable,
            SoundModeUnavailable,
        }

        /// <summary>
        /// Process-wide flag written only by UpdateAiSoundStatus and read by the sound-mode
        /// classes; it stays false until that method finds the AI feature on.
        /// </summary>
        public static bool AIStatus { get; set; } = false;

        /// <summary>
        /// Returns false with no UI when flagEnable is true. Otherwise it shows a message box and
        /// returns true, so the caller should stop. The message depends on the route: any route
        /// other than TV_SPEAKER gets the speaker message, and TV_SPEAKER gets the function
        /// message.
        /// </summary>
        public static bool ShowDisableInfomation(bool flagEnable)
        {
            if (flagEnable)
            {
                return false;
            }

            SoundTvOutputRoute speakerSelection = SoundTvOutputRoute.INVAL;
            Audio.SoundManagerGetSpeakerSelection(ref speakerSelection);
            FSLogger.Debug(string.Format("speakerSelection: {0}", FSLogger.GetEnumName(speakerSelection)));
            if (speakerSelection != SoundTvOutputRoute.TV_SPEAKER)
            {
                SoundModeCommon.ShowErrorInfomation(SoundModeCommon.MessageType.SpearkerUnavailable);
            }
            else
            {
                SoundModeCommon.ShowErrorInfomation(SoundModeCommon.MessageType.FunctionUnavailable);
            }

            return true;
        }

        public static void ShowErrorInfomation(MessageType type)
        {
            var buttonList = new List<MessageBox.Button>
            {
                new MessageBox.Button(ResourceSoundMode.Text(ResourceSoundMode.TextType.Common_BUTTON_OK)),
            };

            // Only SoundModeUnavailable uses Common_TITLE_02, the same text the menu item uses as
            // its title; the other two types share Common_MESSAGE_TITLE_01.
            string title = (type == MessageType.SoundModeUnavailable)
                            ? ResourceSoundMode.Text(ResourceSoundMode.TextType.Common_TITLE_02)
                            : ResourceSoundMode.Text(ResourceSoundMode.TextType.Common_MESSAGE_TITLE_01);

            var messageBox = new MessageBox(title, ContentsText(type), buttonList);
            messageBox.Show();
        }

        private static string ContentsText(MessageType type)
        {
            switch (type)
            {
                case MessageType.SoundModeUnavailable:
                    return ResourceSoundMode.Text(ResourceSoundMode.TextType.Common_MESSAGE_CONTENTS_02);
                case MessageType.SpearkerUnavailable:
                    return ResourceSoundMode.Text(ResourceSoundMode.TextType.Common_MESSAGE_CONTENTS_01);
                case MessageType.FunctionUnavailable:
                    return ResourceSoundMode.Text(ResourceSoundMode.TextType.Common_MESSAGE_CONTENTS_03);
                default:
                    return "";
            }
        }

        /// <summary>
        /// Sets AIStatus to true when the vconf integer equals 1 or, failing that, when the Avoc
        /// scene value equals 1. A failed vconf read or any other value falls through to the Avoc
        /// query. An exception or any scene other than 1 ends with false.
        /// </summary>
        public static void UpdateAiSoundStatus()
        {
            int aiOnOffFlag;
            if (Tizen.TV.System.Vconf.GetInt("db/aisound-app/ava_onoff_flag", out aiOnOffFlag) != 0)
            {
                FSLogger.Info("Get db/aisound-app/ava_onoff_flag falied");
            }
            else
            {
                if (aiOnOffFlag == 1)
                {
                    FSLogger.Info("AVA On");
                    AIStatus = true;
                    return;
                }
            }

            // The daemon call runs inside a CheckDeadlock scope labeled with the call name, and
            // the using block disposes it even when the call throws.
            using (var cd = new CheckDeadlock("AvocGetAiAudioSceneBased"))
            {
                try
                {
                    var ret = Avocd.AvocGetAiAudioSceneBased(out int scene);
                    if (ret != 0)
                    {
                        FSLogger.Error("AvocGetAiAudioSceneBased failed");
                    }

                    FSLogger.Debug(string.Format("AvocGetAiAudioSceneBased: {0}", scene));
                    if (scene == 1)
                    {
                        AIStatus = true;
                        return;
                    }
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
            }

            AIStatus = false;
        }

        /// <summary>
        /// Returns false whenever the external-speaker handshaking config value is 0. With a
        /// non-zero value it returns false for the four listed routes and true for any other route,
        /// INVAL included. Example: handshaking 1 with HDMI_ARC gives true, and handshaking 1 with
        /// TV_SPEAKER gives false.
        /// </summary>
        public static bool FlagSoundBarMode(SoundTvOutputRoute speakerSelection)
        {
            int extSpeakerHandshaking;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.APP_NF33_EXTERNAL_SPEAKER_HANDSHAKING, out extSpeakerHandshaking);
            FSLogger.Debug(string.Format("extSpeakerHandshaking: {0}", extSpeakerHandshaking));
            if (extSpeakerHandshaking == 0)
            {
                return false;
            }

            FSLogger.Debug(string.Format("speakerSelection: {0}", FSLogger.GetEnumName(speakerSelection)));
            switch (speakerSelection)
            {
                case SoundTvOutputRoute.TV_SPEAKER:
                case SoundTvOutputRoute.DIGITAL_OPTICAL:
                case SoundTvOutputRoute.BT_SPEAKER:
                case SoundTvOutputRoute.WIRELESS_SPEAKER:
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true for the eleven listed routes and false for every other value, including
        /// TV_SPEAKER, BT_SPEAKER and INVAL.
        /// </summary>
        public static bool FlagExternalSpeaker(SoundTvOutputRoute speakerSelection)
        {
            switch (speakerSelection)
            {
                case SoundTvOutputRoute.DIGITAL_OPTICAL:
                case SoundTvOutputRoute.ANALOG_1:
                case SoundTvOutputRoute.ANALOG_2:
                case SoundTvOutputRoute.HOME_THEATRE:
                case SoundTvOutputRoute.USB_SPEAKER:
                case SoundTvOutputRoute.MONOURAL_SPEAKER:
                case SoundTvOutputRoute.STEREO_SPEAKER:
                case SoundTvOutputRoute.WIRELESS_SPEAKER:
                case SoundTvOutputRoute.USB:
                case SoundTvOutputRoute.HDMI_ARC:
                case SoundTvOutputRoute.HDMI:
                    return true;
            }

            return false;
        }
    }
}
