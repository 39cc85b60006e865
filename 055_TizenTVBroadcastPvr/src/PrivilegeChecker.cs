using System;
using System.IO;
using System.Runtime.InteropServices;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.Broadcast.Pvr
{
    /// <summary>
    /// Whether this TV records at all (its PVR feature), and whether this process holds a
    /// privilege (asked of Cynara with the process's own label and uid).
    /// </summary>
    internal static class PrivilegeChecker
    {
        private const string PvrSupportKey = "com.quavilor/featureconf/pvr.pvr_support";

        [DllImport("libcapi-system-info.so.0", EntryPoint = "system_info_get_custom_bool")]
        private static extern int system_info_get_custom_bool(string key, out bool value);

        /// <summary>
        /// False when the feature is off or can't be read.
        /// </summary>
        internal static bool IsSupported()
        {
            bool supported;
            if (system_info_get_custom_bool(PvrSupportKey, out supported) != 0)
            {
                Interop.Logger.Error("PVR support can't be read");
                return false;
            }
            return supported;
        }

        internal static bool IsAllowed(string privilege)
        {
            if (Cynara.CynaraInitialize(false) != (int)Cynara.CynaraResult.CYNARA_API_SUCCESS)
            {
                Interop.Logger.Error("Cynara initialization fail");
                return false;
            }
            string smackLabel;
            try
            {
                smackLabel = File.ReadAllText("/proc/self/attr/current");
            }
            catch (IOException)
            {
                // A host without a security module has no label to read: the check runs unlabelled.
                smackLabel = "";
            }
            try
            {
                return Cynara.CynaraCheck(smackLabel, "", Cynara.GetUid(), privilege) == (int)Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED;
            }
            catch (ObjectDisposedException)
            {
                return false;
            }
            finally
            {
                Cynara.CynaraFinish();
            }
        }
    }
}
