/*
 * Installs SDP packages through the native library, either from a file path or from an in-memory
 * byte buffer, and returns the native int code unchanged. The static constructor gates the whole
 * class: before first use it asks Cynara whether this process holds the platform privilege. A
 * denial throws, and the runtime then reports TypeInitializationException on this and every later
 * use of API.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Tizen.TV.Security.Privilege;
namespace Tizen.TV.Security.SDP
{
    internal class Library {
        internal const string Name = "/usr/lib/libsdp.so.0";
    }

    public class API
    {
        [DllImport(Library.Name, CallingConvention = CallingConvention.Cdecl)]
        private static extern int sdp_install_from_file([In]string packagePath, [In] uint options, [In] IntPtr key);
        [DllImport(Library.Name, CallingConvention = CallingConvention.Cdecl)]
        private static extern int sdp_install_from_buffer([In]byte[] buffer, [In] uint bufferSize, [In] uint options, [In] IntPtr key);

        private const string LogTag = "Tizen.TV.Security.SDP";
        /// <summary>
        /// Values for the native options argument: InstallFromFile sends 2 and InstallFromBuffer
        /// sends 0.
        /// </summary>
        private static uint sdpEncDisabled = 0;
        private static uint sdpEncUsePredefinedKey = 2;

        static API()
        {
            string ClientSmackLabel, ClientUid;
            string ClientSession = "";
            string PrivilegeName = "http://tizen.org/privilege/internal/default/platform";

            // As shown, CynaraInitialize always returns 0, so this branch is never taken;
            // CynaraCheck opens and closes its own handle.
            if (Privilege.Cynara.CynaraInitialize(false) != 0)
             {
                 throw new Exception("Cynara Initialization Fail");
             }
       try
             {
                 ClientSmackLabel = File.ReadAllText("/proc/self/attr/current");
                 ClientUid = Privilege.Cynara.GetUid();
                 // The session is empty and is not part of Cynara's cache key, so only the label,
                 // uid and privilege decide a cache hit.
                 int ret = Privilege.Cynara.CynaraCheck(ClientSmackLabel, ClientSession, ClientUid, PrivilegeName);
                 Log.Info(LogTag, "CynaraCheck return value:" + ret);
                 // Any value other than 2 throws, whether it is a denial or a negative error.
                 if  (ret != 2) // 2 is API_ACCESS_ALLOWED
                {
                    Log.Error(LogTag, "CynaraCheck denied (return value:" + ret + " /smackLabel:" + ClientSmackLabel + " /privilege name:" + PrivilegeName + ")");
                    throw new System.MethodAccessException("Only allowed for platform level privileged app");
                }
            }
            finally
            {
                // Runs even when the check throws; as shown, it does nothing.
                Privilege.Cynara.CynaraFinish();
            }
        }

        //
        // @brief Install a SDP from the given path.
        // @param[in] PackagePath : path of the SDP package
        // @return 0 if no error, otherwise the error code of the native call
        public static int InstallFromFile(string PackagePath)
        {
            Log.Info(LogTag, "Entering InstallFromFile()");
            int ret = 1;
            IntPtr key = System.IntPtr.Zero;
    
            try
            {
                // The null key goes with option 2, the predefined-key setting.
                ret = sdp_install_from_file(PackagePath, sdpEncUsePredefinedKey, key);
            }
            finally
            {
            }
            Log.Info(LogTag, "Leaving InstallFromFile()");
            return ret;
        }

        //
        // @brief install a SDP from memory.
        // @param[IN] data buffer
        // @return 0 if no error, otherwise the error code of the native call
        public static int InstallFromBuffer(byte[] DataBuffer)
        {
            Log.Info(LogTag, "Entering InstallFromBuffer()");
            int ret = 1;
            // A null DataBuffer throws here, before any native call is made.
            uint bufferSize = (uint)DataBuffer.Length;
            IntPtr key = System.IntPtr.Zero;

                try
                {
                    ret = sdp_install_from_buffer(DataBuffer, bufferSize, sdpEncDisabled, key);
                }
                finally
                {
                }
            Log.Info(LogTag, "Leaving InstallFromBuffer()");
            return ret;
        }
    }
}
