using System.Runtime.InteropServices;
using System.ComponentModel;

namespace Tizen.TV.Broadcast.Pvr.Types
{
    /// <summary>
    /// Method categories for the third-party result callback; their numbering is separate from
    /// PsMethod, so the two sets of values must not be compared.
    /// </summary>
    public enum PsMethodThird : uint
    {
        /// @brief NONE TYPE
        PS_METHOD_TYPE_NONE          = 0,
        /// @brief RECORD TYPE
        PS_METHOD_TYPE_RECORD        = 1,
        /// @brief TIMER RECORD TYPE
        PS_METHOD_TYPE_TIMER_RECORD  = 2,
        /// @brief TIMESHIFT TYPE
        PS_METHOD_TYPE_TIMESHIFT     = 3,
        /// @brief PLAY TYPE
        PS_METHOD_TYPE_PLAY          = 4,
        /// @brief SWITCH TO RECORD TYPE
        PS_METHOD_TYPE_SWITCH_TO_RECORD = 5,
        /// @brief DURATION ALREADY SET TYPE
        PS_METHOD_TYPE_DURATION_ALREADY = 6,
        /// @brief MAX
        PS_METHOD_TYPE_MAX           = 7,
        // The name the Live TV component (008) uses.
        Record = PS_METHOD_TYPE_RECORD,
        // Name the ViewPlugin Home tiles (139) use: a scheduled (timer) recording.
        Schduler = PS_METHOD_TYPE_TIMER_RECORD,
    };

    /// @brief Structure for PVR service result.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Description("@So : /usr/lib/libpvr-service-api.so@Function : get_size_of_pvr_result_third")]
    public struct PvrResultThirdPart
    {
        /// @brief PVR service Method(CMD)
        public PsMethodThird method;
        /// <summary>
        /// This field is second in the sequential, packed layout, between method and result, so its
        /// size and position affect every later offset in the struct.
        /// </summary>
        public PsCMD cmd;
        /// @brief PVR result
        public PsResultThird result;
        /// @brief result of PVR service
        public int error_type;
        /// @brief serviceId
        public ulong serviceId;
        /// @brief UID
        public ulong UID;
    }

    /// <summary>
    /// The delegate has to be kept referenced for as long as the native side may call it; otherwise
    /// the garbage collector can reclaim it while the native side still holds the pointer.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void PvrResultThirdPartCb(PvrResultThirdPart result, nint userData);
}
