/*
 * Wraps two vconf keys under db/mbr that store the plug-and-play source number and the MSO name.
 * Setters treat a vconf return code of 0 as success, log either outcome, and return nothing to the
 * caller.
 */
using System.Text;
using Tizen.TV.System;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.App.Hotplug.Common;

namespace Tizen.TV.App.Hotplug.Util
{
    internal class MBRVconfUtil
    {
        private const string MBR_VCONKEY_PNPSOURCE = "db/mbr/pnpsource";
        private const string MBR_VCONKEY_PNPMSONAME = "db/mbr/pnpmsoname";

        public static void SetMBRPnpSource(int mbrPnpSource)
        {
            int result = -1;
            result = Vconf.SetInt(MBR_VCONKEY_PNPSOURCE, mbrPnpSource);
            if (result == 0)
            {
                FSLogger.Info(string.Format("set mbrPnpSource:{0}", mbrPnpSource));
            }
            else
            {
                FSLogger.Error(string.Format("faile to set mbrPnpSource:{0}", mbrPnpSource));
            }
        }

        public static int GetMBRPnpSource()
        {
            // -5 is returned whenever the read result code is nonzero, so a stored -5 and a failed
            // read look the same to callers.
            int mbrPnpSource = -5;
            int getResult = Vconf.GetInt(MBR_VCONKEY_PNPSOURCE, out mbrPnpSource);
            if (getResult == 0)
            {
                FSLogger.Info(string.Format("get mbrPnpSource:{0}", mbrPnpSource.ToString()));
                return mbrPnpSource;
            }
            else
            {
                return -5;
            }
        }

        public static void SetMBRPnpMsoName(string mbrPnpMsoName)
        {
            int result = -1;
            result = Vconf.SetString(MBR_VCONKEY_PNPMSONAME, mbrPnpMsoName);
            if (result == 0)
            {
                FSLogger.Info("set mbrPnpMsoName:" + mbrPnpMsoName);
            }
            else
            {
                FSLogger.Error("faile to set mbrPnpMsoName:" + mbrPnpMsoName);
            }
        }

        public static string GetMBRPnpMsoName()
        {
            // No status code is available here; the value is logged and passed through exactly as
            // Vconf.GetString returns it.
            string mbrPnpMsoName = Vconf.GetString(MBR_VCONKEY_PNPMSONAME);
            FSLogger.Info("get mbrPnpMsoName:" + mbrPnpMsoName);
            return mbrPnpMsoName;
        }
    }
}
