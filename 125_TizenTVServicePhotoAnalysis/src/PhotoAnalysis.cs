using System;
using System.IO;
using System.Runtime.InteropServices;
using Tizen.TV.Service.PhotoAnalysis.Interop;
using Tizen.TV.Security.Privilege;
using System.Collections.Generic;

namespace Tizen.TV.Service.PhotoAnalysis
{
    /// <summary>
    /// PhotoAnalysis calss for crop photo.
    /// </summary>
    /// <code>
    /// PhotoAnalysis.Init();
    ///PhotoAnalysis.Run(imageList, photoTemplate, ref outputResult, (int)photoTemplate.Length);
    ///</code>
    /// <since_tizen> 5 </since_tizen>
    public static class PhotoAnalysis
    {
        /// <summary>
        /// Set once by the static constructor and reused for every privilege check in this class.
        /// </summary>
        static string smackLabel;
        static string uid;
        static string clientSession = "";
        static string privilege = "http://tizen.org/privilege/internal/default/platform";
        /// <summary>
        /// Runs before the first use of the class. If it throws, the type stays unusable and later
        /// calls fail with a TypeInitializationException.
        /// </summary>
        static PhotoAnalysis()
        {
            // A nonzero result from initialization stops setup here, so the label and uid are
            // never read.
            if (Cynara.CynaraInitialize(false) != 0)
                throw new UnauthorizedAccessException("Unable to Check Access, Try later");
            // The process's current security label, read from procfs, identifies the caller in
            // every later check.
            try { smackLabel = File.ReadAllText("/proc/self/attr/current"); } catch (IOException) { smackLabel = ""; } // no security module here: the check runs unlabelled
            uid = Cynara.GetUid();
        }
        static void CheckSecurityAccess()
        {
            int access;
            try
            {
                // The check runs on every public call, not once, so a privilege change is picked
                // up on the next call.
                access = Cynara.CynaraCheck(smackLabel, clientSession, uid, privilege);
                // Any result other than allowed, including an error code, is treated as a denial.
                if (access != (int)AccessType.CYNARA_API_ACCESS_ALLOWED)
                {
                    throw new MethodAccessException(privilege);
                }
            }
            catch (ObjectDisposedException e)
            {
                // Rethrowing this way resets the exception's stack trace to this line.
                throw e;
            }
        }

        /// <summary>
        /// Initializes AI Engine.
        /// </summary>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <exception cref="InvalidOperationException">In case of any Access control issue.</exception>
        /// <since_tizen> 5 </since_tizen>
        public static void Init()
        {
            /// <summary>
            /// Validate whether caller is trusted
            /// </summary>
            CheckSecurityAccess();
            // Reached only after the privilege check has passed.
            Interop.Interop.PhotoAnalysisApi.Init();
        }

        /// <summary>
        /// Returns PhotoAnalysis
        /// </summary>
        /// <param name="in_imageList">Image List</param>
        /// <param name="in_photoTemplate">Array of Photo Rectangle</param>
        /// <param name="crop_list">Output Crop List</param>
        /// <param name="cnt">Array length</param>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <exception cref="InvalidOperationException">In case of any Access control issue.</exception>
        /// <since_tizen> 5 </since_tizen>
        public static void Run(string[] in_imageList, PhotoRect[] in_photoTemplate, ref TypeResultInfo crop_list, int cnt)
        {
            /// <summary>
            /// Validate whether caller is trusted
            /// </summary>
            CheckSecurityAccess();
            // cnt is passed through unchecked and is meant to match the length of
            // in_photoTemplate. The results come back in crop_list, whose arrays hold 8 entries
            // each.
            Interop.Interop.PhotoAnalysisApi.Run(in_imageList, in_photoTemplate, ref crop_list, cnt);
        }
    }
}
