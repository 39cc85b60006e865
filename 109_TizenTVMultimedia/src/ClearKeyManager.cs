using static Interop;
using static Interop.DRMManagerAPI;
using System;
using System.Runtime.InteropServices;
namespace Tizen.TV.Multimedia
{

    /// <summary>
    /// This class serves as a container for ClearKeyManager information and functionalities.
    /// It encapsulates all properties and methods required to handle the ClearKeyManager information and functionalities.
    /// </summary>
    internal sealed class ClearKeyManager : DRMManager
    {
        /// <summary>
        ///  DRM type
        /// </summary>
        public override DRMType Type => DRMType.ClearKey;

        /// <summary>
        /// A constructor of the ClearKeyManager class.
        /// </summary>
        internal ClearKeyManager() : base() { }

        /// <summary>
        /// Initializes the DRM manager.
        /// </summary>
        /// <remarks>
        /// Calling this method after the player prepared by the DRM manager is not allowed.
        /// </remarks>
        /// <since_tizen> 3 </since_tizen>
        public override void Init(string appId = null)
        {
            base.Init(appId);
        }

        /// <summary>
        /// Set the EME Key
        /// </summary>
        /// <remarks>
        /// Calling this method after the player prepared by the DRM manager is not allowed.
        /// </remarks>
        /// <param name="clearKey">a string containing the json array of EME key.</param>
        /// <feature>http://tizen.org/feature/multimedia.tizen_drm</feature>
        /// <exception cref="ArgumentNullException">The provided parameter argument is null.</exception>
        /// <since_tizen> 3 </since_tizen>
        public override void InstallClearKey(string clearKey)
        {
            if (clearKey == null)
            {
                throw new ArgumentNullException("need to pass valid clearKey string");
            }

            // param1 receives an unmanaged ANSI copy of the key string. param2 carries the
            // string's character count as a pointer-sized value.
            SetDataParam setData = new SetDataParam();
            setData.param1 = Marshal.StringToHGlobalAnsi(clearKey);
            setData.param2 = new IntPtr(clearKey.Length);

            // The struct is copied into an unmanaged block because SetData takes a raw pointer.
            // The block is freed in finally whether or not the call succeeds.
            IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(setData));
            Marshal.StructureToPtr(setData, ptr, false);
            try
            {
                DMGRRet ret = SetData(DRMSession, "install_eme_key", ptr);

                // On failure ThrowIfFailed disposes this manager before throwing, so the instance
                // cannot be reused after a failed install.
                ret.ThrowIfFailed(this, String.Format("InstallEMEKey for {0} is failed.", Type));
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {
                Marshal.FreeHGlobal(ptr);
            }
        }
    }
}
