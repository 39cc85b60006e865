using System;

namespace Tizen.TV.Content.MediaContent
{
    /// <summary>
    /// Sort order for content filter
    /// </summary>
    public enum ContentCollation
    {
        /// <summary>
        /// Default
        /// </summary>
        Default = 0,
        /// <summary>
        /// Nocase
        /// </summary>
        Nocase = 1,
        /// <summary>
        /// Rtim
        /// </summary>
        Rtim = 2,
        /// <summary>
        /// Localized
        /// </summary>
        Localized = 3

    }

    /// <summary>
    /// Collection filter type.
    /// </summary>
    public enum ContentCollectionType
    {
        /// <summary>
        /// Folder
        /// </summary>
        Folder = 0,
        /// <summary>
        /// Storage
        /// </summary>
        Storage = 1,
        /// <summary>
        /// Album
        /// </summary>
        Album = 2,
        /// <summary>
        /// PlayList
        /// </summary>
        PlayList = 3,
        /// <summary>
        /// Tag
        /// </summary>
        Tag = 4,
        /// <summary>
        /// Group
        /// </summary>
        Group = 5,
    }

    /// <summary>
    /// Sort order type.
    /// </summary>
    public enum ContentOrder
    {
        /// <summary>
        /// ascending order
        /// </summary>
        Asc = 0,
        /// <summary>
        /// descending order
        /// </summary>
        Desc = 1
    }

    /// <summary>
    /// Media storage type
    /// </summary>
    public enum ContentStorageType
    {
        /// <summary>
        /// Internal storage
        /// </summary>
        Internal = 0,
        /// <summary>
        /// External storage
        /// </summary>
        External = 1,
        /// <summary>
        /// External USB storage
        /// </summary>
        ExternalUSB = 2
    }

    /// <summary>
    /// Last phase of the scan information
    /// </summary>
    public enum MediaContentCompletePhase
    {
        /// <summary>
        /// Scanning phase Partial complete
        /// </summary>
        MEDIA_CONTENT_SCAN_PARTIAL_COMPLETE = 2,

        /// <summary>
        /// Scanning phase Finish
        /// </summary>
        MEDIA_CONTENT_SCAN_COMPLETE = 3,

        /// <summary>
        /// Metadata uploading of file has been done during searcing process
        /// </summary>
        MEDIA_CONTENT_EXTRACT_COMPLETE = 4
    }

    /// <summary>
    /// DB operation type
    /// </summary>
    public enum MediaContentDBUpdateType
    {
        /// <summary>
        /// insert
        /// </summary>
        Insert = 0,
        /// <summary>
        /// delete
        /// </summary>
        Delete = 1,
        /// <summary>
        /// update
        /// </summary>
        Update = 2
    }

    /// <summary>
    /// Represents the errors that occur during Media Content.
    /// </summary>
    public enum MediaContentError
    {
        /// <summary>
        /// No error has occurred
        /// </summary>
        None = 0,
        /// <summary>
        /// Invalid parameter
        /// </summary>
        InvalidParameter = -22,
        /// <summary>
        /// Out of Memory
        /// </summary>
        OutOfMemory = -12,
        /// <summary>
        /// Invalid operation
        /// </summary>
        InvalidOperation = -38,
        /// <summary>
        /// No space on device
        /// </summary>
        FileNoSpaceOnDevice = -28,
        /// <summary>
        /// Permission Denied
        /// </summary>
        PermissionDenied = -13,
        /// <summary>
        /// Media Contents returns unknow error
        /// </summary>
        TizenMediaContentError = -23134208,
        /// <summary>
        /// Operation in media DB is failed
        /// </summary>
        DatabaseFailed = -23134207,
        /// <summary>
        /// DB is busy
        /// </summary>
        DatabaseBusy = -23134206,
        /// <summary>
        /// Failed to connect a network socket
        /// </summary>
        NetworkFailed = -23134205,
        /// <summary>
        /// Unsupported Contents
        /// </summary>
        UnsupportedContent = -23134204,
        /// <summary>
        /// Not supported
        /// </summary>
        NotSupported = -1073741822
    }

    /// <summary>
    /// Image orientation enum
    /// </summary>
    public enum MediaContentOrientation
    {
        /// <summary>
        /// Orientation NA
        /// </summary>
        NotAvailable = 0,
        /// <summary>
        /// Normal
        /// </summary>
        Normal = 1,
        /// <summary>
        /// HFlip
        /// </summary>
        HFlip = 2,
        /// <summary>
        /// Rot180
        /// </summary>
        Rot180 = 3,
        /// <summary>
        /// VFlip
        /// </summary>
        VFlip = 4,
        /// <summary>
        /// Transpose
        /// </summary>
        Transpose = 5,
        /// <summary>
        /// Rot90
        /// </summary>
        Rot90 = 6,
        /// <summary>
        /// Transverse
        /// </summary>
        Transverse = 7,
        /// <summary>
        /// Rot270
        /// </summary>
        Rot270 = 8
    }

    /// <summary>
    /// Content media type.
    /// </summary>
    public enum MediaContentType
    {
        /// <summary>
        /// Image
        /// </summary>
        Image = 0,
        /// <summary>
        /// Video
        /// </summary>
        Video = 1,
        /// <summary>
        /// Sound
        /// </summary>
        Sound = 2,
        /// <summary>
        /// Music
        /// </summary>
        Music = 3,
        /// <summary>
        /// Others
        /// </summary>
        Others = 4,
        /// <summary>
        /// PVR Type
        /// </summary>
        Pvr = 5,
        /// <summary>
        /// UHD Type
        /// </summary>
        UHD = 6,
        /// <summary>
        /// SCSA Type
        /// </summary>
        SCSA = 7
    }

    /// <summary>
    /// Get media item updated on scanning
    /// </summary>
    public enum MediaContentUpdateItemType
    {
        /// <summary>
        /// File
        /// </summary>
        File = 0,
        /// <summary>
        /// Directory
        /// </summary>
        Directory = 1
    }

    /// <summary>
    /// The enumeration for media folder scan status
    /// </summary>
    public enum MediaFolderScanStatus
    {
        /// <summary>
        /// Status none
        /// </summary>
        None = 0,
        /// <summary>
        /// Preparing scan
        /// </summary>
        Prepare = 1,
        /// <summary>
        /// Metadata extracting is on going
        /// </summary>
        Processing = 2,
        /// <summary>
        /// Scanning stopped
        /// </summary>
        Stop = 3,
        /// <summary>
        /// Scanning done
        /// </summary>
        Done = 4,
        /// <summary>
        /// Storage metadata exteacting is on going
        /// </summary>
        MetaProcessing = 5,
        /// <summary>
        /// Storage metadata exteacting is stopped
        /// </summary>
        MetaStop = 6,
        /// <summary>
        /// Storage metadata exteacting is done
        /// </summary>
        Complete = 7
    }

    /// <summary>
    /// Media content group entries
    /// </summary>
    public enum MediaGroupType
    {
        /// <summary>
        /// Media display name
        /// </summary>
        DisplayName = 0,

        /// <summary>
        /// Media Content Type (To use as a tag, input with (int) type)
        /// </summary>
        Type,

        /// <summary>
        /// MIME Type of content
        /// </summary>
        MimeType,

        /// <summary>
        /// Media size
        /// </summary>
        Size,

        /// <summary>
        /// Added time
        /// </summary>
        AddedTime,

        /// <summary>
        /// Modified time
        /// </summary>
        ModifiedTime,

        /// <summary>
        ///  Media title
        /// </summary>
        Title,

        /// <summary>
        /// Artist name
        /// </summary>
        Artist,

        /// <summary>
        /// Album artist name
        /// </summary>
        AlbumArtist,

        /// <summary>
        /// Music genre
        /// </summary>
        Genre,

        /// <summary>
        /// Composer of audio or video
        /// </summary>
        Composer,

        /// <summary>
        /// Released year
        /// </summary>
        Year,

        /// <summary>
        /// Recording date (yyyymmddThhmmss)
        /// </summary>
        RecordedDate,

        /// <summary>
        /// Music copyright
        /// </summary>
        Copyright,

        /// <summary>
        /// Track number of Music
        /// </summary>
        Tracknum,

        /// <summary>
        /// Media description
        /// </summary>
        Description,

        /// <summary>
        /// Longitude position where media is captured
        /// </summary>
        Longitude,

        /// <summary>
        /// Latitude position where media is captured
        /// </summary>
        Latitude,

        /// <summary>
        /// Altitude position where media is captured
        /// </summary>
        Altitude,

        /// <summary>
        /// Burst shot ID. To use as a tag, input with the ID string (burst_id) or a target path (ex, a file path)
        /// </summary>
        BurstImage,

        /// <summary>
        /// Media rating
        /// </summary>
        Rating,

        /// <summary>
        /// Author of media
        /// </summary>
        Author,

        /// <summary>
        /// Provider of media
        /// </summary>
        Provider,

        /// <summary>
        /// Content name
        /// </summary>
        ContentName,

        /// <summary>
        /// Category
        /// </summary>
        Category,

        /// <summary>
        /// Location area tag where media is captured
        /// </summary>
        LocationTag,

        /// <summary>
        /// Age rating
        /// </summary>
        AgeRating,

        /// <summary>
        /// Keyword
        /// </summary>
        Keyword,

        /// <summary>
        /// Weather
        /// </summary>
        Weather,

        /// <summary>
        /// Modified month
        /// </summary>
        ModifiedMonth,

        /// <summary>
        /// Modified date
        /// </summary>
        ModifiedDate,

        /// <summary>
        /// Album
        /// </summary>
        Album,

        /// <summary>
        /// Max
        /// </summary>
        Max,

        /// <summary>
        /// Recording Duration in sec
        /// </summary>
        PvrDuration,

        /// <summary>
        /// TimeZone Offset format(ex. 0900)
        /// </summary>
        PvrTimeZone,

        /// <summary>
        /// Physical Transmission Channel
        /// </summary>
        PvrPtc,

        /// <summary>
        /// Major Channel No
        /// </summary>
        PvrMajor,

        /// <summary>
        /// Minor Channel No
        /// </summary>
        PvrMinor,

        /// <summary>
        /// Channel Type
        /// </summary>
        PvrChannelType,

        /// <summary>
        /// Channel Name
        /// </summary>
        PvrChannelName,

        /// <summary>
        /// Lcn of selected channel where PVR record is from
        /// </summary>
        PvrChannelNum,

        /// <summary>
        /// Title for the current program of the channel where PVR record is from
        /// </summary>
        PvrProgramTitle,

        /// <summary>
        /// Program unique number of the current program
        /// </summary>
        PvrProgramNum,

        /// <summary>
        /// EIT CRID of the current program
        /// </summary>
        PvrProgramCrid,

        /// <summary>
        /// Guidance for the current program
        /// </summary>
        PvrGuidance,

        /// <summary>
        /// Synopsis information for the current program
        /// </summary>
        PvrSynopsis,

        /// <summary>
        /// Genre of the program. It will be same as contents genre, if no genre data is provided from the stream
        /// </summary>
        PvrGenre,

        /// <summary>
        /// Audion Language (ISO639)
        /// </summary>
        PvrLanguage,

        /// <summary>
        /// EIT Embargo Time in UTC
        /// </summary>
        PvrEmbragoTime,

        /// <summary>
        /// EIT Expiry Time in UTC
        /// </summary>
        PvrExpiryTime,

        /// <summary>
        /// RecordStartTime Time in UTC
        /// </summary>
        PvrStartTime,

        /// <summary>
        /// EIT StartTime Time in duke/local format
        /// </summary>
        PvrProgramStartTime,

        /// <summary>
        /// EIT StopTime Time in duke/local format
        /// </summary>
        PvrProgramEndTime,

        /// <summary>
        /// Program Date
        /// </summary>
        PvrProgramDate,

        /// <summary>
        /// Parentrating of recorded program( Family mode feature)
        /// </summary>
        PvrParentalRating,

        /// <summary>
        /// Check timer record or not
        /// </summary>
        PvrTimerRecord,

        /// <summary>
        /// Check series record or not
        /// </summary>
        PvrSeriesRecord,

        /// <summary>
        /// Check HD or not
        /// </summary>
        PvrHD,

        /// <summary>
        /// Check subtitle or not
        /// </summary>
        PvrSubtitle,

        /// <summary>
        /// Check Teletext service or not
        /// </summary>
        PvrTTX,

        /// <summary>
        /// Check Audio Description or not
        /// </summary>
        PvrAD,

        /// <summary>
        /// Check Hard of Hearnig Radio Program or not
        /// </summary>
        PvrHardofHearingRadio,

        /// <summary>
        /// Check Data Service or not
        /// </summary>
        PvrDataService,

        /// <summary>
        /// Check lock contents or not
        /// </summary>
        PvrContentLock,

        /// <summary>
        /// Check watch contents or not
        /// </summary>
        PvrContentWatch,

        /// <summary>
        /// Check Audio Only program or not
        /// </summary>
        PvrHasAudioOnly,

        /// <summary>
        /// Check media is pvr recorded or not
        /// </summary>
        PvrIsLocalRecorded,

        /// <summary>
        /// Resolution of primary video of program
        /// </summary>
        PvrResolution,

        /// <summary>
        /// Aspect Ratio of the program
        /// </summary>
        PvrAspectRadio,

        /// <summary>
        /// Modified month of the recorded media
        /// </summary>
        PvrModifiedMonth,

        /// <summary>
        /// Modified date of the recorded media
        /// </summary>
        PvrModifiedDate,

        /// <summary>
        /// Type of the sports program
        /// </summary>
        PvrSportsType,

        /// <summary>
        /// Length of the guidance of the program
        /// </summary>
        PvrGuidanceLength,

        /// <summary>
        /// TV Mode
        /// </summary>
        PvrTVMode,

        /// <summary>
        /// Watched count
        /// </summary>
        PvrPlayCount,

        /// <summary>
        /// Private Data
        /// </summary>
        PvrPrivateData,

        /// <summary>
        /// PVR Max
        /// </summary>
        PvrMAX,

        /// <summary>
        /// UHD Content Title
        /// </summary>
        UHDContentTitle,

        /// <summary>
        /// Release Date
        /// </summary>
        UHDReleaseDate,

        /// <summary>
        /// Sub Type
        /// </summary>
        UHDSubType,

        /// <summary>
        /// File Name
        /// </summary>
        UHDFileName,

        /// <summary>
        /// Watched count
        /// </summary>
        UHDPlayedCount,

        /// <summary>
        /// UHD Max
        /// </summary>
        UHDMax,

        /// <summary>
        /// Max Value
        /// </summary>
        MediaMax,
    }

    /// <summary>
    /// The enumeration for aspect ratio of PVR recorded contents.
    /// </summary>
    /// <since_tizen> 5 </since_tizen>
    public enum MediaPVRAspectRatio
    {
        /// <summary>
        /// Unknown
        /// </summary>
        Unknown = 0,
        /// <summary>
        /// 1:1
        /// </summary>
        A100_100,
        /// <summary>
        /// 3:4
        /// </summary>
        A300_400,
        /// <summary>
        /// 9:16
        /// </summary>
        A900_1600,
        /// <summary>
        /// 100:221
        /// </summary>
        A100_221
    }

    /// <summary>
    /// The enumeration for resolution of PVR recorded contents.
    /// </summary>
    /// <since_tizen> 5 </since_tizen>
    public enum MediaPVRResolution
    {
        /// <summary>
        /// Default
        /// </summary>
        Default = 0,
        /// <summary>
        /// 288i
        /// </summary>
        R288I,
        /// <summary>
        /// 480i
        /// </summary>
        R480I,
        /// <summary>
        /// 480p
        /// </summary>
        R480P,
        /// <summary>
        /// 576i
        /// </summary>
        R576I,
        /// <summary>
        /// 576p
        /// </summary>
        R576P,
        /// <summary>
        /// 720p
        /// </summary>
        R720P,
        /// <summary>
        /// 1080i
        /// </summary>
        R1080I,
        /// <summary>
        /// 1080p
        /// </summary>
        R1080P,
        /// <summary>
        /// Audio Only
        /// </summary>
        AudioOnly,
        /// <summary>
        /// Max Number of Resolution
        /// </summary>
        Max
    }

    /// <summary>
    /// Scanning progress status
    /// </summary>
    public enum MediaStorageScanStatus
    {
        /// <summary>
        /// Status none
        /// </summary>
        None = 0,
        /// <summary>
        /// Preparing scan
        /// </summary>
        Prepare = 1,
        /// <summary>
        /// Metadata extracting is on going
        /// </summary>
        Processing = 2,
        /// <summary>
        /// Scanning stopped
        /// </summary>
        Stop = 3,
        /// <summary>
        /// Scanning done
        /// </summary>
        Done = 4,
        /// <summary>
        /// Storage metadata exteacting is on going
        /// </summary>
        MetaProcessing = 5,
        /// <summary>
        /// Storage metadata exteacting is stopped
        /// </summary>
        MetaStop = 6,
        /// <summary>
        /// Storage metadata exteacting is done
        /// </summary>
        Complete = 7,
        /// <summary>
        /// Max
        /// </summary>
        Max = 8
    }
}
