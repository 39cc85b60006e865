/*
 * Reads vconf flags about broadcast data apps and the current source, with one read per call and
 * no cached state. A flag counts as set only when the read succeeds and the value is true.
 * CheckMhegOrHbbtv checks MHEG before HbbTV and stops at the first match.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using Tizen.TV.System;
using Tizen.TV.NUI.Component;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    class SourceCheck
    {
        public static bool IsMhegRunning()
        {
            int ret = Tizen.TV.System.Vconf.GetBool("memory/org.tizen.ug-mheg/running", out bool value);
            // A failed read is treated the same as a false value.
            if (ret == (int)Tizen.TV.System.TvVconfError.None && value)
            {
                CommLogger.Error("mheg is running!");
                return true;
            }
            else
                return false;
        }

        public static bool CheckMhegOrHbbtv()
        {
            try
            {
                int ret;
                bool isValue;

                // Check MHEG app (MHEG-IC adn MHEG-5) is enabled
                // If, NUMERIC_KEY_ACTIVE is true, skip remaining checks.
                ret = Tizen.TV.System.Vconf.GetBool("memory/org.tizen.ug-mheg/numeric-key-active", out isValue);
                if (ret == (int)Tizen.TV.System.TvVconfError.None && isValue)
                {
                    CommLogger.Error("MHEG enabled");
                    return true;
                }

                // Check HBB-TV app is enabled
                ret = Tizen.TV.System.Vconf.GetBool("memory/hbbtv/numerical-keys-registered", out isValue);
                if (ret == (int)Tizen.TV.System.TvVconfError.None && isValue)
                {
                    CommLogger.Error("HBBTV enabled");
                    return true;
                }
            }
            catch (Exception e)
            {
                // Any exception from either read is logged and the method falls through to false.
                CommLogger.Error(string.Format("Exception: {0}", e));
            }

            return false;
        }

        public static string GetSourceType()
        {
            // Returns the value of the same key that CheckMbrMode searches for an RVU source type.
            return Tizen.TV.System.Vconf.GetString("memory/eden/source/current_source");
        }
    }
}
