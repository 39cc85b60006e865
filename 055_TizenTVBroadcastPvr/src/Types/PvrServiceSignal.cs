using System.Runtime.InteropServices;
using System.ComponentModel;

namespace Tizen.TV.Broadcast.Pvr.Types
{
    /// @brief Enumeration of PVR service signals.
    public enum PsSignalType : uint
    {
        /// @brief none
        None = 0,
        /// @brief Record state change
        RecordStateChange = 1,
        /// @brief Record error
        RecordError = 2,
        /// @brief Play state change
        PlayStateChange = 3, // play video
        /// @brief Play error
        PlayError = 4, // play video
        /// @brief Record type change
        RecordTypeChange = 5,
        /// @brief Change Sas Data
        SasDataChange = 6, //  sas data
        /// @brief Notify that pre-record is started
        NotifyPreRecordStart = 7,
        /// @brief Notify that pre-record for Ca is started
        NotifyPreRecordStartCa = 8,
        /// @brief Notify that recording is completed
        NotifyRecordDone = 9,
        /// @brief Notify that pre-play is started
        NotifyPrePlayStart = 10,
        /// @brief notify playing end when playing reach the end of video file
        NotifyPlayDone = 11,
        /// @brief notify thumbnail generation is started
        NotifyPreThumbStart = 12,
        /// @brief notify that thumbnail is successfully generated
        ThumbDone = 13,
        /// @brief notify that thumbnail generation is failed
        ThumbError = 14,
        /// @brief notify that trick mode is started
        NotifyTrickmodeStart = 15,
        /// @brief notify that skip mode is started
        NotifySkipStart = 16,
        /// @brief notify that demux is ready for recording
        NotifyDemuxReadyForRecordStart = 17,
        /// <summary>
        /// Max is one past the last real signal, so a valid signal type is below 18.
        /// </summary>
        Max = 18
    }

    /// @brief Structure for signal to UI.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Description("@So : /usr/lib/libpvr-service-api.so@Function : get_size_of_pvr_service_signal")]
    public struct PvrServiceSignal
    {
        /// @brief signal type
        public PsSignalType signalType;
        /// @brief the status of signal
        public int result;
        /// @brief client id
        public int handle;
        /// @brief service number related with signal
        public ulong serviceId;
        /// @brief unique number to recognize session
        public int profileType;
        /// @brief on pif 1 ~ 5
        public int screenId;
        /// @brief Path of file related with signal
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
        public string uri;
        /// @brief data contained in signal
        public PsSignalDataType data;

        /// <summary>
        /// The fixed eight-byte size with every field at offset 0 lets the same payload be read as
        /// one 64-bit value, two ints, four shorts or eight bytes. For example, on a little-endian
        /// device, l[0] is the low half of ll.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 8)]
        public unsafe struct PsSignalDataType
        {
            /// <summary>
            /// All four views overlap this single 8-byte field, so writing through one of them
            /// overwrites what the other views read.
            /// </summary>
            [FieldOffset(0)]
            public ulong ll;
            [FieldOffset(0)]
            public fixed int l[2];
            [FieldOffset(0)]
            public fixed short s[4];
            [FieldOffset(0)]
            public fixed sbyte c[8];
        }
    }

    /// <summary>
    /// Cdecl has to match the calling convention of the native library, or the stack is not cleaned
    /// up correctly when the callback returns.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void PvrServiceSignalCb(PvrServiceSignal psSignal, nint userData);
}
