namespace Tizen.TV.Broadcast.Pvr.Types
{
    /// @brief is enumeration of result.
    public enum PsResult : uint
    {
        /// @brief Error base
        None = 0,

        /// @brief Process is completed successfully
        OK = 0,
        /// @brief Process is failed
        Err = 1,
        /// @brief transaction is busy
        TransactionBusy = 2,
        /// @brief Invalid handle
        InvalidHandle = 3,
        /// @brief Invalid parameter
        InvalidParameter = 4,
        /// @brief Time out
        Timeout = 5,
        /// @brief function call of wrong sequence
        WrongSequence = 6,
        /// @brief TV Service Api Failure
        TvsApiFailure = 7,
        /// @brief Not enough space
        NotEnoughSpace = 8,
        /// @brief Invalid Service ID
        InvalidServiceId = 9,
        /// @brief Channel locked
        ChannelLocked = 10,
        /// @brief Not enough reorder
        NotEnoughRecorder = 11,
        /// @brief Not enough player
        NotEnoughPlayer = 12,
        /// @brief Not enough editor
        NotEnoughEditor = 13,
        /// @brief File not found
        FileNotExist = 14,
        /// @brief Fail to update database
        UpdateDatabaseFailed = 15,
        /// @brief Fail to connect media player
        ConnectMediaFailed = 16,
        /// <summary>
        /// Values from here to 18 continue the general error group, so a new general code must take
        /// 19 or higher and stay below 100, where the device errors start.
        /// </summary>
        InvalidRequest = 17,
        NotDataAvailable = 18,

        /// @brief Device Error base
        DeviceErr = 100,
        /// @brief No device
        NoDevice = 101,
        /// @brief No Signal
        NoSignal = 102,
        /// @brief Low Priority
        lowPriority = 103,
        /// @brief Retry because system time is not synchronized
        TimeNotSet = 104,

        /// @brief Executing format
        NowFormating = 150,
        /// @brief Executing fsck
        NowFsck = 151,
        /// @brief Executing OTN
        NowOTN = 152,
        /// @brief Executing delete
        NowDelete = 153,
        /// @brief Executing pf test
        NowPfTesting = 154,
        /// @brief Device is not formatted
        DeviceNotFormatted = 155,
        /// @brief No result for device test
        DeviceNoPfResult = 156,
        /// @brief Information of format result
        InfoDiskFormat = 157,
        /// @brief Information of testing result for device
        InfoDiskPfTest = 158,
        /// @brief Information that dose not have device
        InfoNoDisk = 159,
        /// @brief Information of lack space
        InfoLessSpace = 160,
        /// @brief The message to delete the file
        InfoNeedDeleteFile = 161,
        /// @brief Do not play/record service for specific case
        InfoSimulcast = 162,

        /// @brief Invalid Source
        InvalidSource = 200,
        /// @brief Invalid application
        InvalidApp = 201,
        /// @brief Invalid service
        InvalidService = 202,

        /// @brief Demo mode
        DemoMode = 250,

        /// @brief No data when finish the search
        InfoDataNotSet = 251,

        /// @brief Dual view mode in MHEG - Non-recording possible
        DualViewMode = 252,

        /// @brief PIN control or Maturity lock
        ChildLock = 253,
        /// <summary>
        /// Only the lock case above carries the explanation, so this value has no comment of its
        /// own; because it is distinct, callers can tell the two kinds of lock apart.
        /// </summary>
        ParentalLock = 254,

        /// @brief Data service
        DataService = 255,

        /// @brief Scrambled channel
        Scrambled = 256,

        /// @brief Copyright channel
        Copyright = 257,

        /// @brief Analog channel
        ChannelAnalog = 258,

        /// @brief Audio only channel
        AudioOnly = 259,

        /// @brief Service is NOT available
        ServiceNotAvailable = 260,

        /// @brief Record CNXT PVR service error.
        VirtualChannelRecord = 261,

        /// @brief StopRecord PVR service error.
        StopRecordMin = 400,
        /// <summary>
        /// Values 401 to 405 lie strictly between StopRecordMin and StopRecordMax, so a range check
        /// against those two bounds finds every stop-record reason; a new reason must stay below
        /// 450 to be caught.
        /// </summary>
        StopTsChangeChannel = 401,
        StopTsEnterExternalSource = 402,
        StopRecordSystemErr = 403,
        StopRecordSystemNoData = 404,
        StopRecordStreamLoopBack = 405,
        StopRecordMax = 450,

        /// @brief It's is not recordable, but playable.
        NotRecordCopyrightBroadcasting = 451,

        /// @brief PVR service error.
        Max = 452
    }

    /// @brief is enumeration of filesystem type.
    public enum PsFsType : int
    {
        /// <summary>
        /// None is -1 so that it cannot collide with VFAT, which is 0; a cleared field therefore
        /// reads as VFAT, not as None.
        /// </summary>
        None = -1,
        /// @brief VFAT format
        VFAT = 0,
        /// @brief EXFAT format.
        EXFAT,
        /// @brief EXT4 format.
        EXT4,
        /// @brief NTFS format.
        NTFS,
        /// @brief EXT3 format.
        EXT3,
        /// @brief VFS EXT file system
        XFS,
        /// @brief NO Supportable file system type in TV platform. Manufacturer should check this.
        MAX = 99
    }

    /// @brief is enumeration of Play Again option.
    public enum PsResultThird : uint
    {
        /// <summary>
        /// These take the implicit values 0 and 1, so success is the zero value and a
        /// default-initialized result reads as success.
        /// </summary>
        RESULT_SUCC,
        RESULT_FAILED
    }

    /// @brief PVR Info type
    public enum PsPvrInfoType : uint
    {
        /// No cicam inserted.
        NoCicamInfo = 0,
        /// [0 ~ 0xFE] : playcount number, 0xFF : count unknown
        PlayCount = 1,
        /// less than zero.
        NotValid = 2,
        /// the cicam is not authorized vendor.
        NotVerified = 3,
        /// cicam is not inserted
        CicamNotInserted = 4
    }

    /// @brief is enumeration of Thumbnail type.
    public enum PsPvrThumbType : uint
    {
        /// Thumbnail all ok. Complete thumbnail is created.
        Ok = 0,
        /// Partial Thumbnail is created. "CIPT00000002" thumbnail.
        PartialRetention = 1,
        /// Thumbnail is incompletely released.
        Invalid = 2,
    }
}
