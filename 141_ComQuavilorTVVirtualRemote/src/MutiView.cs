/*
 * Decides whether playback should go ahead when the screen may be split into several views.
 * CheckMutiViewPlayBack returns true outside multiview mode; inside it, it returns true only when
 * the app holding audio focus is the sub viewer and the current source is HDMI. Each property
 * re-reads the setting or the resource center on every access, with nothing cached.
 */
using System;
using System.Linq;
using Tizen.TV.Application;
using Tizen.TV.System;
using Tizen.TV.System.RscManCenter;
namespace Com.Quavilor.TV.VirtualRemote
{
    class MutiView {
        private static bool IsMultiviewMode()
        {
            string value = null;
            int i=0;
            int len=0;

            value = Vconf.GetString("memory/multiscreen/info");

            if (value != null)
            {
                len = value.Length;
                // Looks for the text "mode" and then reads the characters at offsets 7 and 8 from
                // it; in "mode":"on" these are 'o' and 'n', and the bound len-8 keeps i+8 inside
                // the string.
                while(i<len-8)
                {
                    // Only the first "mode" match decides, and anything other than "on" at those
                    // offsets returns false.
                    if(value[i]=='m' && value[i+1]=='o' && value[i+2]=='d' && value[i+3]=='e')
                    {
                        if(value[i+7]=='o' && value[i+8]=='n')
                        {
                            /* already mutiview is enabled */
                            CommLogger.Debug("Under Muti view Mode!!");
                            return true;
                        }
                        else
                        {
                            /* mutiview mode is disabled */
                            CommLogger.Debug("Under Non Muti view Mode!!");
                            return false;
                        }
                    }
                    i++;
                }
            }

            /* other cases(default:off, etc..) */
            CommLogger.Debug("Under Non Muti view Mode!!");
            return false;
        }

        private static string GetFocusAppId()
        {
            int id = 0;
            RscCenter.GetAudioFocus(out id);
            CommLogger.Error(string.Format("Audio Focus Id: {0}", id));
            // Maps the audio-focus zone id to the app id of the zone with that id, returning null
            // when the zone list is null or no zone matches.
            var zoneList = RscCenter.GetZoneList();

            if (zoneList == null) return null;

            foreach (RscZone rcs in zoneList)
            {
                if (rcs.GetZoneId() == id)
                {
                    CommLogger.Error("focus App Id: " + rcs.GetAppId());
                    return rcs.GetAppId();
                }
            }
            CommLogger.Error("Can not get Audio focus, Checked by resourceCenter!!");
            return null;
        }

        private static bool IsSourceTypeHDMI()
        {
            string value = Vconf.GetString("memory/eden/source/current_source");
            if (value != null)
            {
                CommLogger.Error("isRvuValue : "+value);
                if(value.Contains("SOURCE_TYPE_HDMI"))
                    return true;
            }
            return false;
        }

        public static bool CheckMutiViewPlayBack()
        {
            if(IsMutiView)
            {
                // Under multiview, a null focus id (no matching zone) also fails this test.
                if (GetFocusAppId()!="org.tizen.tv-viewer-sub1")
                {
                    return false;
                }

                if (!IsSourceTypeHDMI())
                {
                    return false;
                }
            }
            return true;
        }

        public static bool IsHDMIConnected  { get => IsSourceTypeHDMI(); }

        public static bool IsMutiView { get => IsMultiviewMode(); }

        public static string FocusId { get => GetFocusAppId(); }
    }
}
