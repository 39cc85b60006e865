using System;
using System.IO;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.System.Manager
{
    /// <summary>
    /// The Internal storage class provides cleanup unnecessary file api
    /// </summary>
    /// <since_tizen> 3 </since_tizen>
    public class InternalStorage
    {
        /// <since_tizen> 6 </since_tizen>
        private static string PlatformPrivilege = "http://tizen.org/privilege/internal/default/platform";
        internal static void ThrowIfPrivilegeMissing()
        {
            // Each call opens and closes its own Cynara session, so nothing is cached between
            // calls.
            if (!CheckPrivilege(PlatformPrivilege))
            {
                throw new MethodAccessException(PlatformPrivilege);
            }
        }
        private static bool CheckPrivilege(string privilegeName)
        {
            string smackLabel;
            string uid;
            string clientSession = "";

            bool isAllowed = false;
            // A failed Cynara initialisation is treated as denial, so the caller gets
            // MethodAccessException rather than an IOException.
            if ((int)Cynara.CynaraResult.CYNARA_API_SUCCESS != Cynara.CynaraInitialize(false))
            {
                return isAllowed;
            }
            // The SMACK label is read again on every check.
            try { smackLabel = File.ReadAllText(@"/proc/self/attr/current"); }
            catch (global::System.IO.IOException) { smackLabel = ""; } // a host without a security module has no label: the check runs unlabelled
            uid = Cynara.GetUid();
            try
            {
                if ((int)Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED == Cynara.CynaraCheck(smackLabel, clientSession, uid, privilegeName))
                {
                    isAllowed = true;
                }
                else
                {
                    isAllowed = false;
                }
                // CynaraFinish sits inside the try block. If CynaraCheck throws
                // ObjectDisposedException, finish is skipped and the result is false.
                Cynara.CynaraFinish();
            }
            catch (ObjectDisposedException)//Avoid accessing the disposed object
            {
                isAllowed = false;
            }

            return isAllowed;
        }
        /// <summary>
        /// This call will remove all files within Smartcard cache directory.
        /// </summary>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <return>0 [int] on success, non-zero on error</return>
        /// <exception cref="System.MethodAccessException"> Required platform privileges are not allowed. </exception>
        public static int InternalStorageCleanupUnnecessaryFiles()
        {
            // The check throws before the native cleanup, so files are removed only when the
            // privilege is held.
            ThrowIfPrivilegeMissing();
            return Interop.InternalStorage.internal_storage_clean_up_unnecessary_files_0();
        }
    }
}
