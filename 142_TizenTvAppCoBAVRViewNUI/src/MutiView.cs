/*
 * Reports multiview state, the audio-focus app and whether the current source is HDMI, using vconf
 * keys and the resource center. CheckMutiViewPlayBack combines these to decide whether playback is
 * allowed. RegisterNotify subscribes to the multiscreen info key so that each change destroys the
 * keypad setting list, and DeRegisterNotify removes the same callback. The public properties
 * re-read the system on every access, and nothing is cached.
 */
using System;
using System.Collections.Generic;
using Tizen.TV.System.RscManCenter;
using Tizen.TV.System;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    internal class MutiView
    {
        #region Vconf
        /// <summary>
        /// Called by vconf on each change of the multiscreen info key; both pointer arguments are
        /// ignored.
        /// </summary>
        private static void MutiViewChangeCB(IntPtr node, IntPtr userData)
        {
            KeyPadSetting.Instance.OnDestorySettingList();
        }

        public static void RegisterNotify()
        {
            Vconf.NotifyKeyChanged("memory/multiscreen/info", MutiViewChangeCB, IntPtr.Zero);
        }

        public static void DeRegisterNotify()
        {
            Vconf.IgnoreKeyChanged("memory/multiscreen/info", MutiViewChangeCB);
        }
        #endregion
        #region GetAttributes
        /// <summary>
        /// Scans for the first "mode" and reads the characters 7 and 8 places after its 'm'. For
        /// example, in text mode":"on the letters o and n fall at those offsets, giving true. A
        /// null string or one without "mode" gives false.
        /// </summary>
        private static bool IsMultiviewMode()
        {
            string str = null;
            int indx = 0;
            int len = 0;

            str = Vconf.GetString("memory/multiscreen/info");
            if (str != null)
            {
                len = str.Length;
                while (indx < len - 1)
                {
                    // Only the first "mode" found decides the result; later occurrences are never
                    // examined.
                    if (str[indx] == 'm' && str[indx + 1] == 'o' && str[indx + 2] == 'd' && str[indx + 3] == 'e')
                    {
                        if (str[indx + 7] == 'o' && str[indx + 8] == 'n')
                        {
                            CommLogger.Debug("Under Muti view Mode!!");
                            return true;
                        }
                        else
                        {
                            CommLogger.Debug("Under Non Muti view Mode!!");
                            return false;
                        }
                    }

                    indx++;
                }
            }
            
            CommLogger.Debug("Under Non Muti view Mode!!");
            return false;
        }

        /// <summary>
        /// Matches the current audio focus id against each zone's id and returns that zone's app
        /// id. Returns null when the zone list is null or no zone matches.
        /// </summary>
        private static string GetFocusAppId()
        {
            string focusAppId = null;
            List<RscZone> list;
            int focusId = 0;
            RscCenter.GetAudioFocus(out focusId);
            CommLogger.Error($"Audio Focus Id: {focusId}");

            list = RscCenter.GetZoneList();
            if (list == null)
            {
                return null;
            }
            foreach (var item in list)
            {
                if (item.GetZoneId() == focusId)
                {
                    CommLogger.Error("focus App Id: " + item.GetAppId());
                    return item.GetAppId();
                }
            }
            CommLogger.Error("Can not get Audio focus, Checked by resourceCenter!!");
            // Still null here, so a missing match returns null.
            return focusAppId;
        }

        /// <summary>
        /// True only when the current source string contains SOURCE_TYPE_HDMI; a null string gives
        /// false.
        /// </summary>
        private static bool IsSourceTypeHDMI()
        {
            string source = Vconf.GetString("memory/eden/source/current_source");
            if (source != null)
            {
                CommLogger.Error("isRvuValue : " + source);
                if (source.Contains("SOURCE_TYPE_HDMI"))
                {
                    return true;
                }
            }

            return false;
        }
        #endregion

        #region Attributes
        /// <summary>
        /// Each read calls vconf again, so consecutive reads can differ.
        /// </summary>
        public static bool IsHDMIConnected => IsSourceTypeHDMI();
        public static bool IsMutiView => IsMultiviewMode();

        /// <summary>
        /// Returns true outside multiview. Also true when the focus app id is null or contains the
        /// sub-viewer id. Otherwise it is true only for the main viewer on an HDMI source without
        /// MV HDMI sub support. For example, multiview on, focus "org.tizen.tv-viewer", HDMI source
        /// and IsSupportMvHdmiSub true gives false.
        /// </summary>
        public static bool CheckMutiViewPlayBack()
        {
            if (IsMutiView)
            {
                string focusAppId = GetFocusAppId();

                if (focusAppId != null && !focusAppId.Contains("org.tizen.tv-viewer-sub"))
                {
                    if (focusAppId == "org.tizen.tv-viewer" && IsSourceTypeHDMI() && !EnviromentCheck.IsSupportMvHdmiSub())
                        return true;
                    else
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public static string FocusId => GetFocusAppId();
        #endregion
    }
}
