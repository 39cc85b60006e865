using System;
using System.IO;
using System.Runtime.InteropServices;
using Tizen.TV.Security.Privilege;
namespace Tizen.TV.Security.SecureStorage
{
    internal class Library {
        internal const string Name = "/usr/lib/libsecurestorage-client.so";
    }

    /// <summary>
    /// Managed wrapper over the native secure storage client. Every public method runs the platform
    /// privilege check first, so a denied caller gets MethodAccessException before any native call
    /// is made.
    /// </summary>
    public class API
    {
        [DllImport(Library.Name, CallingConvention = CallingConvention.Cdecl)]
        private static extern int ss_init_credential([Out]IntPtr creds, [In] uint module_id, [In] ulong a, [In] ulong b, [In] uint major_ver, [In] uint minor_ver );
        [DllImport(Library.Name, CallingConvention = CallingConvention.Cdecl)]
        private static extern int ss_write([In]byte [] data, [In]uint dataSize, [In]uint offset, [In]string basePath, [In]string dataName, [In]IntPtr creds, [In]uint options);
        [DllImport (Library.Name, CallingConvention = CallingConvention.Cdecl)]
        private static unsafe extern int ss_read( [In, Out]byte** p_Result,[In, Out]uint* p_DataSize,[In]uint offset, [In]string basePath,  [In]string dataName, [In]IntPtr creds, [In]uint options);
        [DllImport (Library.Name, CallingConvention = CallingConvention.Cdecl)]
        private static extern int ss_delete([In]string basePath,[In]string dataName, [In]IntPtr creds, [In]uint options);
        [DllImport (Library.Name, CallingConvention = CallingConvention.Cdecl)]
        private static unsafe extern int ss_free_buffer([In, Out]byte* buffer);
        [DllImport (Library.Name, CallingConvention = CallingConvention.Cdecl)]
        private static extern int ss_set_security_param([In]string certfile, [In]string signfile, [In, Out]IntPtr cred);
        [DllImport (Library.Name, CallingConvention = CallingConvention.Cdecl)]
        private static extern int ss_validate([In]string base_path, [In]string data_name, [In]IntPtr cred, [In]uint options);

        private const string LogTag = "Tizen.TV.Security.SecureStorage";
        static string privilegeName;
        static string smackLabel;
        static string uid;
        static string clientSession;

        /// <summary>
        /// The static instance is built when the type is first used. Its constructor fills the
        /// shared static fields that SecureStorageCheckPrivilege reads, so the static methods
        /// depend on it existing before they run.
        /// </summary>
        static private API privChecker = new API();

        public API()
        {
            privilegeName = "http://tizen.org/privilege/internal/default/platform";
            // The caller's Smack label is read from procfs. This file is the identity passed to
            // the Cynara check.
            try { smackLabel = File.ReadAllText("/proc/self/attr/current"); } catch (IOException) { smackLabel = ""; } // no security module here: the check runs unlabelled
            uid = Privilege.Cynara.GetUid();
            clientSession = "";
            // CynaraInitialize always returns 0 here, so this throw cannot currently fire.
            if (0 != Privilege.Cynara.CynaraInitialize(false))
                throw new Exception("Cynara Initialization Fail");
        }
        ~API()
        {
            Privilege.Cynara.CynaraFinish();
        }

        //
        // @brief Check the privilege for Class
        //
        public void SecureStorageCheckPrivilege()
        {
            int ret = Privilege.Cynara.CynaraCheck( smackLabel,  clientSession,  uid,  privilegeName);
            Log.Info(LogTag, "CynaraCheck return value:" + ret);
            // Any value except 2 counts as a denial, including Cynara error codes. The check runs
            // on every call, but a grant is cached in Cynara.CynaraCheck, so later checks with the
            // same label, uid and privilege skip the native query.
            if  (ret != 2) // 2 is API_ACCESS_ALLOWED
            {
                Log.Error(LogTag, "CynaraCheck denied (return value:" + ret + " /smackLabel:" + smackLabel + " /privilege name:" + privilegeName + ")");
                throw new System.MethodAccessException("Only allowed for platform level privileged app");
            }
        }

        /// <summary>
        /// Initialize credentials
        /// </summary>
        /// <param name="cred">The initialized Credentials structure</param>
        /// <param name="module_id">Needed for creating the right credentials</param>
        /// <param name="a">Needed for creating the right credentials</param>
        /// <param name="b">Needed for creating the right credentials</param>
        /// <param name="major_ver">Needed for creating the right credentials</param>
        /// <param name="minor_ver">Needed for creating the right credentials</param>
        /// <returns>
        /// 1. 0 on success,
        /// 2. 1 on an error
        /// </returns>
        /// <exception>
        /// 1. This API can be used only by privileged applications
        /// 2. executing process\'s credentials are used for initialization in case creds parameter is NULL
        /// </exception>
        public static int InitCredentials(ref Credentials cred, uint module_id, ulong a, ulong b, uint major_ver, uint minor_ver)
        {
            privChecker.SecureStorageCheckPrivilege();
            int ret = 1;
            Log.Info(LogTag, "Entering InitCredentials()");
            // The native side takes a pointer to the credentials. The struct is copied into
            // unmanaged memory, and that block is freed in finally even if marshaling or the
            // native call throws.
            IntPtr hGlobal = Marshal.AllocHGlobal(Marshal.SizeOf<Credentials>());
            try
            {
                Marshal.StructureToPtr(cred, hGlobal, false);
                ret = ss_init_credential(hGlobal, module_id, a, b, major_ver, minor_ver);
                if (ret == 0)
                {
                    // The struct is copied back only on success, so on failure the caller's cred
                    // keeps its original contents.
                    cred = Marshal.PtrToStructure<Credentials>(hGlobal);
                }
            }
            finally
            {
                Marshal.FreeHGlobal(hGlobal);
            }
            Log.Info(LogTag, "Leaving InitCredentials()");
            return ret;
        }

        /// <summary>
        /// Write data to datablock
        /// </summary>
        /// <param name="BytesToWrite">Data to save</param>
        /// <param name="DataName">Name of the datablock in secure storage</param>
        /// <param name="Creds">The initialized Credentials structure</param>
        /// <returns>
        /// 1. 0 on success,
        /// 2. 1 on an error
        /// </returns>
        /// <exception>
        /// 1. This API can be used only by privileged applications
        /// </exception>
        public static int Write(byte[] BytesToWrite, string DataName, Credentials Creds)
        {
            privChecker.SecureStorageCheckPrivilege();
            Log.Info(LogTag, "Entering Write()");
            int ret = 1;
            // Throws NullReferenceException if BytesToWrite is null. This happens after the
            // privilege check and before any allocation.
            uint dataSize = (uint)BytesToWrite.Length;
            // An empty base path is passed to every native storage call in this class, along with
            // offset 0 and options 0.
            string basePath = "";
            IntPtr hGlobal = Marshal.AllocHGlobal(Marshal.SizeOf<Credentials>());
            try
            {
                Marshal.StructureToPtr(Creds, hGlobal, false);
                ret = ss_write(BytesToWrite, dataSize, 0, basePath, DataName, hGlobal, 0);
            }
            finally
            {
                Marshal.FreeHGlobal(hGlobal);
            }
            Log.Info(LogTag, "Leaving Write()");
            return ret;
        }

        /// <summary>
        /// Read data from datablock
        /// </summary>
        /// <param name="BufferForRead">Referenced variable for saving read data</param>
        /// <param name="DataName">Name of the datablock in secure storage</param>
        /// <param name="Creds">The initialized Credentials structure</param>
        /// <returns>
        /// 1. 0 on success,
        /// 2. 1 on an error
        /// </returns>
        /// <exception>
        /// 1. This API can be used only by privileged applications
        /// </exception>
        public static unsafe int Read(ref byte[] BufferForRead, string DataName, Credentials Creds)
        {
            privChecker.SecureStorageCheckPrivilege();
            Log.Info(LogTag, "Entering Read()");
            int ret = 1;
            uint dataSize = 0;
            string basePath = "";
            IntPtr hGlobal = Marshal.AllocHGlobal(Marshal.SizeOf<Credentials>());
            try
            {
                Marshal.StructureToPtr(Creds, hGlobal, false);
                byte * buffer;
                // On success the native library allocates the buffer and reports its size through
                // dataSize.
                ret = ss_read(&buffer, &dataSize, 0, basePath, DataName, hGlobal, 0);
                if (ret == 0)
                {
                    // BufferForRead is replaced only on success. On failure the caller's array is
                    // left untouched.
                    BufferForRead = new byte[dataSize];
                    IntPtr bufferPtr = new IntPtr(buffer);
                    Marshal.Copy(bufferPtr, BufferForRead, 0, (int)dataSize);
                    // The native buffer is released with the library's own free routine after the
                    // copy. If Marshal.Copy throws, this release is skipped.
                    ss_free_buffer(buffer);
                }
            }
            finally
            {
                Marshal.FreeHGlobal(hGlobal);
            }
            Log.Info(LogTag, "Leaving Read()");
            return ret;
        }

        /// <summary>
        /// Delete Datablock
        /// </summary>
        /// <param name="DataName">Name of the datablock in secure storage</param>
        /// <param name="Creds">The initialized Credentials structure</param>
        /// <returns>
        /// 1. 0 on success,
        /// 2. 1 on an error
        /// </returns>
        /// <exception>
        /// 1. This API can be used only by privileged applications
        /// </exception>
        public static int Delete(string DataName, Credentials Creds)
        {
            privChecker.SecureStorageCheckPrivilege();
            Log.Info(LogTag, "Entering Delete()");
            int ret = 1;
            string basePath = "";
            IntPtr hGlobal = Marshal.AllocHGlobal(Marshal.SizeOf<Credentials>());
            try
            {
                Marshal.StructureToPtr(Creds, hGlobal, false);
                ret = ss_delete(basePath, DataName, hGlobal, 0);
            }
            finally
            {
                Marshal.FreeHGlobal(hGlobal);
            }
            Log.Info(LogTag, "Leaving Delete()");
            return ret;
        }

        /// <summary>
        /// Set security parameters (Certificate file and sign file)
        /// </summary>
        /// <param name="CertPath">Path of the certificate file</param>
        /// <param name="SignPath">Path of the sign file</param>
        /// <param name="Creds">The initialized Credentials structure</param>
        /// <returns>
        /// 1. 0 on success,
        /// 2. 1 on an error
        /// </returns>
        /// <exception>
        /// 1. This API can be used only by privileged applications
        /// 2. File path cannot be null
        /// </exception>
        public static int SetSecurityParam(string CertPath, string SignPath, ref Credentials Creds)
        {
            privChecker.SecureStorageCheckPrivilege();
            Log.Info(LogTag, "Entering SetSecurityParam()");
            int ret = 1;
            IntPtr hGlobal = Marshal.AllocHGlobal(Marshal.SizeOf<Credentials>());
            try
            {
                Marshal.StructureToPtr(Creds, hGlobal, false);
                ret = ss_set_security_param(CertPath, SignPath, hGlobal);
                // As in InitCredentials, Creds is updated only when the native call returns 0.
                if (ret == 0)
                    Creds = Marshal.PtrToStructure<Credentials>(hGlobal);
                else
                    Log.Error(LogTag, "Failed to check cert");
            }
            finally
            {
                Marshal.FreeHGlobal(hGlobal);
            }
            Log.Info(LogTag, "Leaving SetSecurityParam()");
            return ret;
        }
        //
        // @brief Check secure storage validity by ss_validate().
        //
        // @param[in] DataName Name of the datablock in secure storage
        // @param[in] Creds    The initialized Credentials structure by call InitCredentials()
        // @return true if the datablock is valid, otherwise false.
        public static bool CheckSSValidate(string DataName, Credentials Creds)
        {
            privChecker.SecureStorageCheckPrivilege();
            Log.Info(LogTag, "DataName: " + DataName + " ");

            IntPtr hGlobal = Marshal.AllocHGlobal(Marshal.SizeOf<Credentials>());
            int ret;
            try
            {
                Marshal.StructureToPtr(Creds, hGlobal, false);
                // The empty string passed here is the same base path that Write, Read and Delete
                // use.
                ret = ss_validate("", DataName, hGlobal, 0);
            }
            finally
            {
                Marshal.FreeHGlobal(hGlobal);
            }
            // Any nonzero native result is reported as invalid. The actual code appears only in
            // the log.
            if (ret == 0)
            {
                Log.Info(LogTag, "validate success.");
                return true;
            }
            else
            {
                Log.Info(LogTag, string.Format("validate failed, ret = {0}.", ret));
                return false;
            }
        }
    }
}
