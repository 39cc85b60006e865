namespace Tizen.TV.Security.DrmDecrypt
{
    using System.Runtime.InteropServices;
    using System.ComponentModel;
    using Tizen.TV.Security.DrmDecrypt.emeCDM;

    /// <summary>
    ///  eCDMReturnType
    /// </summary>
    public enum eCDMReturnType
    {
        /// <summary>
        /// E_ERROR
        /// </summary>
        E_ERROR = -1,
        /// <summary>
        /// E_SUCCESS
        /// </summary>
        E_SUCCESS =0 ,
        /// <summary>
        /// E_NEED_KEY
        /// </summary>
        E_NEED_KEY =1 ,
        /// <summary>
        /// E_MAX = 999
        /// </summary>
        E_MAX = 999,
    };

    /// <summary>
    /// eMsdCipherAlgorithm
    /// </summary>
    public enum eMsdCipherAlgorithm
    {
        /// <summary>
        /// MSD_RC4 = 0
        /// </summary>
        MSD_RC4 = 0,
        /// <summary>
        /// MSD_AES128_CTR = 1
        /// </summary>
        MSD_AES128_CTR = 1,
        /// <summary>
        /// MSD_AES128_CBC = 2,
        /// </summary>
        MSD_AES128_CBC = 2,
        /// <summary>
        /// MSD_AES128_CBC_PKCS5 = 3,
        /// </summary>
        MSD_AES128_CBC_PKCS5 = 3,
    };

    /// <summary>
    /// eMsdCipherPhase
    /// </summary>
    public enum eMsdCipherPhase
    {
        /// <summary>
        /// MSD_PHASE_NONE = 0
        /// </summary>
        MSD_PHASE_NONE = 0,
        /// <summary>
        /// MSD_PHASE_INIT = 1,
        /// </summary>
        MSD_PHASE_INIT = 1,
        /// <summary>
        /// MSD_PHASE_UPDATE = 2
        /// </summary>
        MSD_PHASE_UPDATE = 2,
        /// <summary>
        /// MSD_PHASE_FINAL = 3,
        /// </summary>
        MSD_PHASE_FINAL = 3,
    };

    /// <summary>
    /// eMsdMediaFormat
    /// </summary>
    public enum eMsdMediaFormat
    {
        /// <summary>
        /// MSD_FORMAT_NONE = 0
        /// </summary>
        MSD_FORMAT_NONE = 0,
        /// <summary>
        /// MSD_FORMAT_FMP4 = 1
        /// </summary>
        MSD_FORMAT_FMP4 = 1,
        /// <summary>
        /// MSD_FORMAT_TS = 2
        /// </summary>
        MSD_FORMAT_TS = 2,
        /// <summary>
        /// MSD_FORMAT_ASF = 3
        /// </summary>
        MSD_FORMAT_ASF = 3,
        /// <summary>
        /// MSD_FORMAT_FMP4_AUDIO = 4
        /// </summary>
        MSD_FORMAT_FMP4_AUDIO = 4,
        /// <summary>
        /// MSD_FORMAT_FMP4_VIDEO = 5
        /// </summary>
        MSD_FORMAT_FMP4_VIDEO = 5,
        /// <summary>
        /// MSD_FORMAT_CLEAN_AUDIO = 6
        /// </summary>
        MSD_FORMAT_CLEAN_AUDIO = 6,
        /// <summary>
        /// MSD_FORMAT_PES = 7
        /// </summary>
        MSD_FORMAT_PES = 7,
    };

    /// <summary>
    ///  if_tz_enabled
    /// </summary>
    public enum if_tz_enabled
    {
        /// <summary>
        /// TZ_ENABLED_NO = 0
        /// </summary>
        TZ_ENABLED_NO = 0,
        /// <summary>
        /// TZ_ENABLED_YES = 1
        /// </summary>
        TZ_ENABLED_YES = 1,
    };

    /// <summary>
    ///  get_size_of_handle_and_size_s
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 8)]
    [Description("@So : " + "libdrmdecrypt.so.0" +
        "@Function :  get_size_of_handle_and_size_s")]
    public struct HandleSize
    {
        /// <summary>
        /// HandleSize.handle
        /// </summary>
        public uint handle;
        /// <summary>
        /// HandleSize.size
        /// </summary>
        public uint size;
        /// <summary>
        /// HandleSize.tz_enabled
        /// </summary>
        public if_tz_enabled tz_enabled;
    };

    ///
    /// <exclude />
    ///
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public unsafe delegate HandleSize* fpDecryptArray(
        int hdrm_context,
        ref sMsdCipherParam[] pparamarray,
        int numofparam,
        void* pextrainfo,
        uint uextrainfolen);

};
