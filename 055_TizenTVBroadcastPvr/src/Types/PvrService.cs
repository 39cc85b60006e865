using System.Runtime.InteropServices;
using System.ComponentModel;

namespace Tizen.TV.Broadcast.Pvr.Types
{
    /// @brief Enumeration of PVR service method.
    public enum PsMethod : uint
    {
        /// @brief play start.
        PlayStart = 0,
        /// @brief play pause.
        PlayPause = 1,
        /// @brief play step frame.
        StepFrame = 2,
        /// @brief play resume.
        PlayResume = 3,
        /// @brief play forward.
        PlayForward = 4,
        /// @brief play rewind.
        PlayRewind = 5,
        /// @brief play skip to specific position.
        PlaySkip = 6,
        /// @brief play stop.
        PlayStop = 7,
        /// @brief record start.
        RecordStart = 8,
        /// @brief record pause.
        RecordPause = 9,
        /// @brief record resume.
        RecordResume = 10,
        /// @brief record stop.
        RecordStop = 11,
        /// @brief switch to record.
        SwitchToRecord = 12,
        /// @brief PVR stop
        StopPvr = 13,
        /// @brief format
        Format = 14,
        /// <summary>
        /// Values 0 to 17 are commands the caller issues; from 100 upward they are notifications,
        /// and from 200 upward they are state changes reported back.
        /// </summary>
        PerformanceTest = 15,

        /// @brief Check the recordable state
        PrecheckRecordingAvailable = 16,
        /// @brief pre play start.
        PrePlayStart = 17,
        /// @brief play begin.
        PlayBegin = 100,
        /// @brief play end.
        PlayEnd = 101,
        /// @brief remove device.
        RemoveDev = 102,
        /// @brief send signal state.
        SendSignalState = 103,
        /// @brief send thumbnail result.
        SendThumbnailResult = 104,
        /// @brief send system play error.
        SendSysPlayError = 105,
        /// @brief send system record error.
        SendSysRecordError = 106,
        /// @brief send channel change, when conflict happens.
        SendChannelChange = 107,
        /// @brief upload record duration
        UploadRecordDuration = 108,
        /// <summary>
        /// Values 109 to 113 follow on from UploadRecordDuration in the same notification block,
        /// and the block ends at 114 so that it stays below the 200 group.
        /// </summary>
        RecordException = 109,
        RecordNoSignalStop = 110,
        RecordDiskLessFifty = 111,
        RecordDiskLessAlert = 112,
        RecordLaunchFailed = 113,
        RecordStopMLS = 114,

        /// @brief pvr state change
        PvrStateChange = 200,
        /// @brief rating change
        RatingChange = 201,
        /// @brief other recording changed main channel
        OneRecordingChangeChannel = 202,
        /// @brief two recordings changed main channel
        TwoRecordingChangeChannel = 203,
        /// @brief playback will be stopped by cip module
        StopPlaybackByCip = 204,
        /// @brief recording will be stopped by cip module
        StopRecordByCip = 205,
        /// @brief all recordings changed main channel
        AllRecordingChangeChannel = 206,
        /// @brief notify that duration info was already udpated
        SetDurationAlready = 207,
        /// @brief stop timeshift by cip module
        StopTimershiftByCip = 208,
        /// @brief recording that package could not be decrypted because no required channel was found
        NoneRecordingChangeChannel = 209,
        /// @brief stop timeshift by cip module
        StopTimeshiftByCipForValsalin = 210,
        /// <summary>
        /// These continue the 200 group numbering without gaps after 210; a new value added here
        /// should use 214.
        /// </summary>
        SendSysRecordErrorDiskNeedRepair = 211,
        SendSysPlayErrorDiskNeedRepair = 212,
        GetRecordingServiceidList = 213
    }

    /// @brief Enumeration of switch to record type.
    public enum PsSwitchType : uint
    {
        /// @brief from the beginning
        Beginning = 0,
        /// @brief from the current program
        CurrentProgram = 1,
        /// <summary>
        /// Max counts the two real switch modes and is not a mode itself.
        /// </summary>
        Max = 2
    }

    /// @brief Structure for PVR service result.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Description("@So : /usr/lib/libpvr-service-api.so@Function : get_size_of_pvr_service_result")]
    public struct PvrServiceResult
    {
        /// @brief method of PVR service
        public PsMethod method;
        /// @brief result of PVR service
        public int result;
        /// @brief handle of PVR service
        public int handle;
        /// @brief storage path
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
        public string mntPath;
        /// @brief bitrate
        public int bitRate;
        /// @brief duration
        public int duration;
        /// @brief serviceid
        public ulong serviceId;
        /// @brief to check whether it is tallerio parental lock or cicam parendatl lock.
        public int bIsTallerioParentalLock;
    }

    /// @brief Callback for receiving data when synchronous session is closed.
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public delegate void PvrServiceResultCb(PvrServiceResult result, nint userData);
}
