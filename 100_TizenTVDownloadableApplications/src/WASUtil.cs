/*
 * Queries the WAS container for its used memory and network speed through native interop calls.
 * Each method first checks the platform privilege, then calls its native function. A nonzero
 * native return is logged and rethrown as DownLoadableAppException; a zero return means the value
 * is logged and handed back through the out parameter. The class keeps no state, so the two
 * methods can be called in any order.
 */
using Tizen.Applications;

namespace Tizen.TV.DownloadableApplications
{
    public class WASUtil
    {
        private const string Tag = "DownloadableApplications";

        /// <summary>
        /// Get Used memory of the current WAS container
        /// </summary>
        /// <param name="usedMemory">Used memory(KB)</param>
        public void GetUsedMemory(out string usedMemory)
        {
            // The privilege check comes first, so an unprivileged caller gets the exception before
            // any native call is made.
            if (!Tizen.TV.Application.Utility.PrivilegeUtil.IsAllowedStatic("http://developer.quavilor.com/privilege/was.platform")) {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }

            // Any nonzero native result counts as failure, so the caller must catch
            // DownLoadableAppException instead of checking the returned string.
            if (global::Interop.WASUtil.WASGetUsedMemory_0(out usedMemory) != 0) {
                Log.Error(Tag, string.Format("Call get usedMemeoy api fail "));
                throw new DownLoadableAppException("Send get used memory to Webappservice module fail");
            }
            else {
                Log.Info(Tag, string.Format("Call get usedMemeoy api ok "));
                Log.Info(Tag, string.Format("UsedMemeoy {0}", usedMemory));
            }
        }

        /// <summary>
        /// Get network speed of the current WAS container
        /// </summary>
        /// <param name="netWorkSpeed">Network speed</param>
        public void GetNetWorkSpeed(out string netWorkSpeed)
        {
            if (!Tizen.TV.Application.Utility.PrivilegeUtil.IsAllowedStatic("http://developer.quavilor.com/privilege/was.platform")) {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }

            // Same pattern as GetUsedMemory: zero means success, and any other value throws after
            // an error log.
            if (global::Interop.WASUtil.WASGetNetWorkSpeed_0(out netWorkSpeed) != 0) {
                Log.Error(Tag, string.Format("Call get network speed api fail "));
                throw new DownLoadableAppException("Send get network speed rquest to Webappservice module fail");
            }
            else {
                Log.Info(Tag, string.Format("Call get network speed api ok "));
                Log.Info(Tag, string.Format("NetWorkSpeed {0}", netWorkSpeed));
            }
        }
    }
}
