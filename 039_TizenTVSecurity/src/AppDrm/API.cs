using System.Runtime.InteropServices;
using Tizen;
using Tizen.TV.Security;

/**
 * @namespace Tizen.TV.Security.AppDrm
 * @brief It provides access to the SSP(Smart Security Platform) SDK AppDRM APIs.
 * AppDRM library for tizen.
 */
namespace Tizen.TV.Security.AppDrm
{
    /**
     * @class Library
     * @brief A helper class used to specify the AppDRM native library.
     */
    internal class Library
    {
        internal const string Name = "/usr/lib/libappdrm.so.0";
    }

    /**
     * @class API
     * @brief The wrapper class for AppDRM functions.
     */
    public class API
    {
        private static string privilegeName;
        private static string smackLabel;
        private static string uid;
        private static string clientSession;

        /**
         * Constructor.
         * @remarks This function initialize cynara service and session and Check whether the caller has privilege of itself or not.
         *
         * @privilege http://tizen.org/privilege/internal/default/platform \n
         *
         * @exception  System.MethodAccessException Caller has no ( http://tizen.org/privilege/internal/default/platform ) privilege
        */
        public API()
        {
            // Privilege, label, uid and session are static and set by each constructor call, so
            // every instance shares the values from the most recent construction.
            privilegeName = "http://tizen.org/privilege/internal/default/platform" ;

            // get User id and attribute of client
            try { smackLabel = System.IO.File.ReadAllText ("/proc/self/attr/current"); } catch (global::System.IO.IOException) { smackLabel = ""; } // no security module here: the check runs unlabelled
            uid = Tizen.TV.Security.Privilege.Cynara.GetUid();

            // An empty session is sent with every privilege check.
            clientSession = "";

            //Initialize Cynara
            if (Tizen.TV.Security.Privilege.Cynara.CynaraInitialize(false) != 0) {
                throw new System.Exception("Cynara Initialization Fail");
            }
        }

        /// <summary>
        /// Because the checker instance is static, this finalizer runs only when that instance is
        /// collected, which ends the Cynara session that all checks use.
        /// </summary>
        ~API()
        {
            Tizen.TV.Security.Privilege.Cynara.CynaraFinish();
        }

        private void AppDrmCheckPrivilege()
        {
            int check_result = Tizen.TV.Security.Privilege.Cynara.CynaraCheck(smackLabel, clientSession, uid, privilegeName);
            // Only a Cynara result of 2 counts as allowed. Any other value, including an error, is
            // refused.
            if (check_result != 2) {
                throw new System.MethodAccessException("Only allowed for platform level privileged app");
            }
        }

        [DllImport(Library.Name, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int appdrm_generate_license_request([In, MarshalAs(UnmanagedType.LPStr)]string appids, out byte* request, out System.UInt32 request_len);

        /**
        * @brief Generates license request message.
        * @param[in] string   appids
        * @param[out] byte[]  request
        * @param[out] uint    request_len
        * @return 0 for success, otherwise not 0
        * @retval     1 for General Error
        * @retval     0 for Success
        *
        * @privilege http://tizen.org/privilege/internal/default/platform \n
        * @application_type{tizen-platform}
        *
        * @exception  System.MethodAccessException Caller has no ( http://tizen.org/privilege/internal/default/platform ) privilege
        */
        public static unsafe int GenerateLicenseRequest(string appids, ref byte[] BufferOfrequest, ref System.UInt32 request_len)
        {
            // The privilege check comes before any native call, so an unprivileged caller never
            // reaches the library.
            privChecker.AppDrmCheckPrivilege();

            int result = -1;
            System.UInt32 byte_len = 0;

            try
            {
                byte* pArr = null;
                result = appdrm_generate_license_request(appids, out pArr, out byte_len);

                if( result == 0)
                {
                    // The buffer and length are filled in only on success. On failure, the
                    // caller's references are left unchanged.
                    BufferOfrequest = new byte[byte_len];
                    System.IntPtr p = new System.IntPtr(pArr);
                    Marshal.Copy(p, BufferOfrequest, 0, (int)byte_len);
                    // The native buffer is released with the library's own free, after it has been
                    // copied into managed memory.
                    free(pArr);
                    request_len = byte_len;
                }

            }
            finally {
            }

            return result;
        }


        [DllImport(Library.Name, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int appdrm_install_license([In, MarshalAs(UnmanagedType.LPStr)]string license_file, [In, MarshalAs(UnmanagedType.LPStr)]string response, [In]uint response_len, [In]void* useless);

        /**
        * @brief Save a license file.
        * @param[in] string license_file
        * @param[in] string response
        * @param[in] int response_len
        * @param[in] nullptr useless
        * @return 0 for success, otherwise not 0
        * @retval     1 for General Error
        * @retval     0 for Success
        *
        * @privilege http://tizen.org/privilege/internal/default/platform \n
        * @application_type{tizen-platform}
        *
        * @exception  System.MethodAccessException Caller has no ( http://tizen.org/privilege/internal/default/platform ) privilege
        */
        public static unsafe int InstallLicense(string license_file, string response, uint response_len, void* useless)
        {
            privChecker.AppDrmCheckPrivilege();
            int result = -1;
            result = appdrm_install_license(license_file, response, response_len, useless);
            return result;
        }

        [DllImport(Library.Name, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int appdrm_load_license([In, MarshalAs (UnmanagedType.LPStr)]string license_file, [Out]void* license_handle);

        /**
        * @brief Load license file
        * @param[in] string license_file
        * @param[out] int license_handle
        * @return 0 for success, otherwise not 0
        * @retval     1 for General Error
        * @retval     0 for Success
        *
        * @privilege http://tizen.org/privilege/internal/default/platform \n
        * @application_type{tizen-platform}
        *
        * @exception  System.MethodAccessException Caller has no ( http://tizen.org/privilege/internal/default/platform ) privilege
        */
        public static unsafe int LoadLicense(string license_file, ref int license_handle)
        {
            privChecker.AppDrmCheckPrivilege();
            int result = -1;
            int handle = 0;
            // The native call writes the handle into a local int, which is then copied out to the
            // caller.
            result = appdrm_load_license(license_file, &handle);
            license_handle = handle;
            return result;
        }


        [DllImport(Library.Name, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int appdrm_decrypt_spm([In] void* license_handle, [In, MarshalAs (UnmanagedType.LPStr)]string encrypted_file, [Out] byte** decrypted_file, [Out] int* decrypted_len);

        /**
        * @brief Decrypt an encrypted file with a loaded license
        * @param[in]  int     license_handle
        * @param[in]  string  encrypted_file
        * @param[out] byte[]  decrypted_file
        * @param[out] int*    decrypted_len
        * @return 0 for success, otherwise not 0
        * @retval     1 for General Error
        * @retval     0 for Success
        *
        * @privilege http://tizen.org/privilege/internal/default/platform \n
        * @application_type{tizen-platform}
        *
        * @exception  System.MethodAccessException Caller has no ( http://tizen.org/privilege/internal/default/platform ) privilege
        */
        public static unsafe int DecryptSpm(int license_handle, string encrypted_file, ref byte[] decrypted_file, ref int decrypted_len)
        {
            privChecker.AppDrmCheckPrivilege();
            int result = -1;
            int dec_len = 0;
            byte* pArr2 = null;
            // The handle is passed by address from a local copy, not by value.
            result = appdrm_decrypt_spm(&license_handle, encrypted_file, &pArr2, &dec_len);
            // The length is copied out even on failure, but the buffer is replaced only when the
            // result is 0.
            decrypted_len = dec_len;

            if(result == 0)
            {
                decrypted_file = new byte[(int)dec_len];
                System.IntPtr p = new System.IntPtr(pArr2);
                Marshal.Copy(p, decrypted_file, 0, (int)dec_len);
                free(pArr2);
            }

            return result;
        }

        [DllImport(Library.Name, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int appdrm_release_license([In]void* license_handle);

        /**
        * @brief Release license handle
        * @param[in] int license_handle
        * @return 0 for success, otherwise not 0
        * @retval     1 for General Error
        * @retval     0 for Success
        *
        * @application_type{tizen-platform}
        */
        public static unsafe int ReleaseLicense(int license_handle)
        {
            // This is the only entry point that skips the privilege check.
            int result = -1;
            result = appdrm_release_license(&license_handle);
            return result;
        }

        [DllImport(Library.Name, CallingConvention = CallingConvention.Cdecl)]
        private static extern unsafe int free([In] byte* buffer);

        /// <summary>
        /// This field is initialized with the type, so Cynara starts before the first API call. If
        /// it fails, the type initializer throws and every call fails.
        /// </summary>
        private static API privChecker = new API();
    }
}
