using System;
using System.IO;
using System.Runtime.InteropServices;
using Tizen.TV.Service.PhotoAnalysis.Interop;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.Service.PhotoAnalysis
{
    /// <summary>
    /// Auto layout class for crop photo.
    /// </summary>
    /// <code>
    /// AutoLayout.Run(ref m_in_imageList, 0, ref m_out_result);
    ///</code>
    /// <since_tizen> 5 </since_tizen>
    public static class AutoLayout
    {
        /// <summary>
        /// Kept separately from PhotoAnalysis, so each class sets up its own access check on first
        /// use.
        /// </summary>
        static string smackLabel;
        static string uid;
        static string clientSession = "";
        static string privilege = "http://tizen.org/privilege/internal/default/platform";

        /// <summary>
        /// Any failure here, including a failed label read, makes every later call to AutoLayout
        /// fail.
        /// </summary>
        static AutoLayout()
        {
            if (Cynara.CynaraInitialize(false) != 0)
                throw new UnauthorizedAccessException("Unable to Check Access, Try later");
            try { smackLabel = File.ReadAllText("/proc/self/attr/current"); } catch (IOException) { smackLabel = ""; } // no security module here: the check runs unlabelled
            uid = Cynara.GetUid();
        }
        static void CheckSecurityAccess()
        {
            int access;
            try
            {
                // The empty client session is passed to every check.
                access = Cynara.CynaraCheck(smackLabel, clientSession, uid, privilege);
                // Any value other than allowed counts as a denial, including error codes.
                if (access != (int)AccessType.CYNARA_API_ACCESS_ALLOWED)
                {
                    throw new MethodAccessException(privilege);
                }
            }
            catch (ObjectDisposedException e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Returns AutoLayout
        /// </summary>
        /// <param name="in_imageList">Input Image List</param>
        /// <param name="is_shuffle">shuffle</param>
        /// <param name="out_result">Output Result</param>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <exception cref="InvalidOperationException">In case of any Access control issue.</exception>
        /// <since_tizen> 5 </since_tizen>
        public static void Run(ref InputImageList in_imageList, int is_shuffle, ref ResultLayout out_result)
        {
            /// <summary>
            /// Validate whether caller is trusted
            /// </summary>
            CheckSecurityAccess();
            // The image list is marshalled as 15 fixed paths of 256 characters each. Cnt in that
            // list is not checked against the array.
            Interop.Interop.AutoLayoutApi.Run(ref in_imageList, is_shuffle, ref out_result);
        }
    }
}
