using System.Runtime.InteropServices;
using System.ComponentModel;

namespace Tizen.TV.Broadcast.Pvr.Types
{
    /// @brief is enumeration of record type.
    public enum PsRecordType : int
    {
        /// @brief Base of record type
        None = -1,

        /// @brief General record type
        Normal = 0,

        /// @brief TimeShift type based on play state of time shift file
        TimeShiftPlay = 1,
        /// @brief TimeShift type based on pause state of time shift file
        TimeShiftPause = 2,

        /// @brief This time is record type of timer record file
        Timer = 3,

        /// @brief This time is record type of segment record file
        Segment = 4,

        /// @brief record of merged record files
        Composite = 5
    }

    /// @brief PVR File Info.
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Description("@So : /usr/lib/libpvr-service-api.so@Function : get_size_of_pvr_file_info")]
    public struct PvrFileInfo
    {
        /// @brief Type in general information.
        /// @addtogroup PVRINDEX_SEC_GENERALINFO
        /// @{
        /// @brief structure version
        public ushort version;
        /// @brief name of channel
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string channelName;
        /// @brief name of event
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string programeTitle;
        /// @brief number of logical channel number
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string channelNum;
        /// @brief Program Title Size
        public uint programeTitleSize;
        /// @brief Channel Name Size
        public uint channelNameSize;
        /// @brief start time of recording
        public uint startTime;
        /// @brief running time of index
        public uint duration;
        /// @brief position which has been played
        public uint resumePlayPos;
        /// @brief count of thumbnail
        public int thumbnailCount;
        /// @brief thumbnail type
        public int thumbnailType;
        //---------------------------------------
        /// @}
        /// @addtogroup PVRINDEX_SEC_VIDEO
        /// @{
        /// @brief pid of video
        public int videoPid;
        /// @brief pid of PCR
        public int PCRPid;
        /// @brief pid of audio
        public int audioPid;
        /// @brief resolution of video format stored
        public int resolution;
        /// @}
        //---------------------------------------
        /// @addtogroup PVRINDEX_SEC_CHANNEL
        /// @{
        /// @brief number of program
        public ushort programNum;
        /// @brief number of PTC
        public ushort PTC;
        /// @brief number of major
        public ushort major;
        /// @brief number of minor
        public ushort minor;
        /// @brief id of source
        public ushort sourceId;
        /// @brief type of satellite
        public ushort channelType;
        /// @brief SeriesCrid
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string programSeriesCrid;
        /// @}
        /// @addtogroup PVRINDEX_SEC_EPG
        /// @{
        /// @brief time zone
        public int timeZone;
        /// @brief FlagSeriesRecord
        public uint flagSeriesRecord;
        /// @brief FlagFrvCM
        public uint flagFrvCM;
        /// @brief length of guidance
        public ushort guidanceLength;
        /// @brief length of synopsis
        public ushort synposisLength;
        /// @brief information of guidance
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 150)]
        public string guidance;
        /// @brief information of synopsis
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4096)]
        public string synopsis;
        /// @brief ProgramSeriesTitle
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string programSeriesTitle;
        /// @brief StartTime of event
        public uint programStartTime;
        /// @brief EndTime of event
        public uint programEndTime;
        /// @brief Date of program
        public uint programDate;
        /// @brief Original StartTime of event
        public uint originalStartTime;
        /// @brief HD Flag
        public ushort flagHD;
        /// @brief Subtitle Flag
        public ushort flagSubtitle;
        /// @brief TTX Flag
        public ushort flagTTX;
        /// @brief AD Flag
        public ushort flagAD;
        /// @brief HHR Flag
        public ushort flagHHR;
        /// @brief flagService
        public ushort dataService;
        /// @}
        /// @addtogroup PVRINDEX_SEC_PROGRAM
        /// @brief contain infomation that we can know from only the event
        /// @{
        /// @brief the language of audio
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
        public string language;
        /// @brief genre of TV service
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 255)]
        public string genre;
        /// @brief flagLocked
        /// 0 = unlocked, 1 = locked
        public ushort flagLocked;
        /// @brief flagTimerRecord
        /// 0 = not timer record, 1 = timer record
        public ushort flagTimerRecord;
        /// @brief rating
        /// 0 = below 7 years old, 255 = unrated
        public ushort rating;
        /// @brief flagfavorite
        public int flagFavorite;
        /// @brief mode of TV
        public int tvMode;
        /// @brief languageId
        public ushort languageId;
        /// @brief id of genre
        public ushort genreId;
        /// @brief push vod
        public ushort flagPushVOD;
        /// @brief ProgramRepeatFlag
        public ushort repeatType;
        /// @brief CIPlus URI
        public ushort CIPUri;
        /// @}
         /// @addtogroup PVRINDEX_SEC_VIDEO_EXT
         /// @{
        /// @brief video type
        public int videoType;
        /// @}
        /// @addtogroup PVRINDEX_SEC_AUDIO_EXT
        /// @{
        /// @brief audio type
        public int audioType;
        /// @brief audio description type
        public int audioDescriptionPid;
        /// @brief audio description type
        public int audioDescriptionType;
        /// @}
        /// @addtogroup PVRINDEX_SEC_GROUP
        /// @{
        /// @brief Group title
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
        public string groupTitle;
        /// @brief Group title length
        public ushort groupLength;
        /// @}
        /// @addtogroup PVRINDEX_SEC_RECORDCONTROL
        /// @{
        /// @brief content IP delivery version
        public sbyte contentVersion;
        /// @}
        /// @addtogroup PVRINDEX_SEC_BROADCASTING_FLAGS
        /// @{
        /// @brief program CRID
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string programCrid;
        /// @}
        /// @addtogroup PVRINDEX_SEC_RECORDCONTROL
        /// @{
        /// @brief embargo time
        public uint embargoTime;
        /// @brief expiry time
        public uint expiryTime;
        /// @}
        /// @addtogroup PVRINDEX_SEC_BROADCASTING_FLAGS
        /// @{
        /// @brief CIPlus Changed PMT
        public ushort flagCIP13;
        /// @brief event id
        public ushort eventId;
        /// @brief play count
        public ushort playCount;
        /// @brief Series Program Title (Japan vendor)
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4096)]
        public string programSeriesTitleJapanTv;
        /// @brief record Complete
        public ushort recordComplete;
        /// @brief aspect
        public int aspec;
        /// @brief sports type
        public int sportsType;
        /// @}
        /// @addtogroup PVRINDEX_SEC_GUIDANCE
        /// @{
        /// @brief guidance type
        public uint guidanceType;
        /// @brief service profile
        public uint serviceProfile;
        /// @}
        /// @addtogroup PVRINDEX_SEC_MISCELLANEOUS
        /// @{
        public ushort incompleteReason;
        /// <summary>
        /// I1 marshals this flag as one byte, so the packed layout holds a single byte here instead
        /// of the four bytes used by the default bool marshaling; removing it shifts every later
        /// field.
        /// </summary>
        [MarshalAs(UnmanagedType.I1)]
        public bool bNotSupportTrickFlag;
        /// @}
        /// @addtogroup PVRINDEX_SEC_PRIVATE
        /// @{
        /// @brief Free Space
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 257)]
        public string privateData;
        /// @}
    }

    /// @brief Structure for Expired contents
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    [Description("@So : /usr/lib/libpvr-service-api.so@Function : get_size_of_expired_content_section")]
    public struct PsExpiredContentSection
    {
        /// @brief start position (Sec)
        public int startTime;
        /// @brief end position (Sec)
        public int endTime;
    }
}
