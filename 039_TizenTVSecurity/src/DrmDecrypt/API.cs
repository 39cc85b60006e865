/*
 * Puts a Cynara privilege check in front of a native DRM decryption library. A single static API
 * instance is built the first time the class is used. Its constructor captures the process
 * security label and user id, and initializes Cynara. It stores these values in static fields that
 * every check shares. Each public static method first runs DrmDecryptArrayCheckPrivilege on that
 * instance, which throws unless access is allowed. Only then does it forward its arguments to the
 * matching native export and return that result unchanged.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Tizen.TV.Security.DrmDecrypt
{
    public class API
    {
        private static string privilegeName;
        private static string smackLabel;
        /// <summary>
        /// User id of the calling process, taken from Cynara once at construction and reused for
        /// every check.
        /// </summary>
        private static string uid;
        /// <summary>
        /// Client session passed to Cynara; it stays empty.
        /// </summary>
        private static string clientSession;

        [DllImport("/usr/lib/libdrmdecrypt.so.0", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern int set_drm_real_decryptarray(int hDRMContext, IntPtr pFuncDecryptArray);

        [DllImport("/usr/lib/libdrmdecrypt.so.0", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern int unset_drm_real_decryptarray(int hDRMContext);

        [DllImport("/usr/lib/libdrmdecrypt.so.0", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private unsafe static extern HandleSize* decryptarray([MarshalAs(UnmanagedType.SysUInt), In] int hdrm_context, [MarshalAs(UnmanagedType.LPArray), In] sMsdCipherParam[] pparamarray, [MarshalAs(UnmanagedType.SysUInt), In] int numofparam, [In] void* pextrainfo, [In] uint uextrainfolen);

        [DllImport("/usr/lib/libdrmdecrypt.so.0", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern int release_handle(ref HandleSize handle_and_size);

        [DllImport("/usr/lib/libdrmdecrypt.so.0", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        private static extern eCDMReturnType eme_decryptarray(eCDMReturnType eme_decryptor, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] ref sMsdCipherParam[] pparamarray, int numofparam, IntPtr pextrainfo, uint uextrainfolen, [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 2)] ref HandleSize[] pparamarray_decrypted);

        /// <summary>
        /// Runs once, from the privChecker initializer. If Cynara cannot be initialized it throws.
        /// Because that happens during type initialization, callers see a
        /// TypeInitializationException on their first use of any static member.
        /// </summary>
        public API()
        {
            privilegeName = "http://developer.quavilor.com/privilege/drminfo";
            try { smackLabel = File.ReadAllText("/proc/self/attr/current"); } catch (IOException) { smackLabel = ""; } // no security module here: the check runs unlabelled

            uid = Privilege.Cynara.GetUid();
            clientSession = "";

            if (Privilege.Cynara.CynaraInitialize(false) != 0)
            {
                throw new Exception("Cynara Initialization Fail");
            }
        }

        /// <summary>
        /// Pairs with the CynaraInitialize call made in the constructor.
        /// </summary>
        ~API()
        {
            Privilege.Cynara.CynaraFinish();
        }

        private void DrmDecryptArrayCheckPrivilege()
        {
            try
            {
                // Sends the label, the empty session, the uid and the privilege name. Any result
                // other than CYNARA_API_ACCESS_ALLOWED counts as denial and is logged, then raised
                // as MethodAccessException.
                int res = Privilege.Cynara.CynaraCheck(smackLabel,
                                                    clientSession,
                                                    uid,
                                                    privilegeName);
                if (res != (int)Privilege.Cynara.CynaraResult.CYNARA_API_ACCESS_ALLOWED)
                {
                    Log.Error("Tizen.TV.Security.DrmDecrypt", "CynaraCheck Failed. Access Denied (return value : " + res + " /smackLabel : " + smackLabel +
                                                        " /privilege name : " + privilegeName + " )");
                    throw new System.MethodAccessException("CynaraCheck Failed. Access Denied. Only Supported for Applications which have Partner Level Certificate.");
                }
            }
            catch (ObjectDisposedException ode)
            {
                // An ObjectDisposedException from the check is rethrown as a plain Exception that
                // keeps its message.
                Log.Fatal("Tizen.TV.Security.DrmDecrypt", "Not Initialize Cynara : " + ode.Message);
                throw new Exception(ode.Message + " :: Cynara Initialization Fail");
            }
        }

        /// <summary>
        /// Created during type initialization, so the constructor, and with it the Cynara setup,
        /// has run before any public static method body executes.
        /// </summary>
        private static API privChecker = new API();

        public static int SetDrmRealDecryptarray(int hDRMContext, fpDecryptArray pFuncDecryptArray)
        {
            privChecker.DrmDecryptArrayCheckPrivilege();

            int ret = (int)eDrmApiReturnType.DRM_API_ERROR;

            // The native library receives only a raw function pointer, and that pointer does not
            // keep the delegate alive. The caller must hold a reference to pFuncDecryptArray for
            // as long as native code may call it, or the GC can collect the delegate.
            IntPtr ptr = Marshal.GetFunctionPointerForDelegate(pFuncDecryptArray);

            ret = set_drm_real_decryptarray(hDRMContext, ptr);

            return ret;
        }

        public static int UnsetDrmRealDecryptarray(int hDRMContext)
        {
            privChecker.DrmDecryptArrayCheckPrivilege();

            int ret = (int)eDrmApiReturnType.DRM_API_ERROR;

            ret = unset_drm_real_decryptarray(hDRMContext);

            return ret;
        }

        public unsafe static HandleSize* DecryptArray(int hdrm_context, ref sMsdCipherParam[] pparamarray, int numofparam, ref int pextrainfo, uint uextrainfolen)
        {
            privChecker.DrmDecryptArrayCheckPrivilege();

            HandleSize* ret;
            // The native call gets the address of this local copy, so anything it writes there is
            // not copied back into the caller's pextrainfo.
            int p1 = pextrainfo;
            sMsdCipherParam[] p2 = pparamarray;

            // The pointer comes straight from native code and is returned without any check.
            ret = decryptarray(hdrm_context, p2, numofparam, &p1, uextrainfolen);

            return ret;
        }

        public static int ReleaseHandle(HandleSize handle_and_size)
        {
            privChecker.DrmDecryptArrayCheckPrivilege();

            int ret = (int)eDrmApiReturnType.DRM_API_ERROR;

            // release_handle receives a reference to this copy, so changes it makes to the struct
            // are not visible to the caller.
            HandleSize p1 = handle_and_size;

            ret = release_handle(ref p1);

            return ret;
        }

        public static eCDMReturnType EmeDecryptarray(eCDMReturnType eme_decryptor, ref sMsdCipherParam[] pparamarray, int numofparam, IntPtr pextrainfo, uint uextrainfolen, ref HandleSize[] pparamarray_decrypted)
        {
            privChecker.DrmDecryptArrayCheckPrivilege();

            eCDMReturnType ret = eCDMReturnType.E_ERROR;

            // SizeParamIndex = 2 makes the marshaller use numofparam as the element count of both
            // arrays when it copies them back.
            ret = eme_decryptarray(eme_decryptor, ref pparamarray, numofparam, pextrainfo, uextrainfolen, ref pparamarray_decrypted);

            return ret;
        }
    }
}
