using System;
using System.Collections.Generic;
using System.ComponentModel;
using SecurityPrivilege = Tizen.TV.Security.Privilege;

using Tizen.TV.Broadcast.TVService.Types;

namespace Tizen.TV.Broadcast.Reminder
{
    /// <summary>
    /// Managed mirror of one reminder entry; every constructor performs the platform privilege
    /// check and may throw.
    /// </summary>
    public class CRemindInfo
    {
        /// <summary>
        /// Each instance owns its own Privilege, so each one initialises Cynara and calls
        /// CynaraFinish when it is finalised.
        /// </summary>
        private Privilege privilege = new Privilege();

        public CRemindInfo()
        {
            // The check runs before any field is set, so an unprivileged caller never obtains an
            // initialised object.
            privilege.Check();
            Initialise();
        }

        public CRemindInfo(string json)
        {
            privilege.Check();
            // A failed parse is only logged; the object is still returned to the caller.
            if (this.FromJson(json) == false) {
                Interop.Logger.Error("Failed to initialize CRemindInfo from json");
            }
        }

        /// <summary>
        /// Fills every field with its "not set" marker: all ones for unsigned ids and times, -1 for
        /// signed ones, and zero for margins and durations.
        /// </summary>
        public void Initialise()
        {
            // All 64 bits are set to mark an unset service id.
            m_nServiceId = 0xFFFFFFFFFFFFFFFF;
            // Unknown (-1) is the "no profile" marker.
            m_nServiceProfile = ServiceProfile.Unknown;
            m_nChannelType = 0xffff;
            m_nMajor = 0xffff;
            m_nMinor = 0xffff;
            m_nPTC = 0xffff;
            m_nProgramNumber = 0xffff;
            m_nTransportStreamId = 0xffff;
            // Margins start at zero so an unset margin adds no time to the schedule.
            m_nTimeMargin = 0;
            m_nDevice = 0xffff;
            m_nEventId = 0xffff;
            m_nErrno = 0;
            m_nSeriesId = 0xffff;
            // 0xffff here means the entry does not expire by date.
            m_nExpiredDate = 0xffff;
            m_nUid = 0xffffffff;
            m_nBookingOrder = 0xffffffff;
            m_nUTCStartTime = 0xffffffff;
            m_nEventTime = 0xffffffff;
            m_nStartMarginTime = 0;
            m_nEndMarginTime = 0;
            m_nRCTExpiryTime = 0;
            m_nAddedTime = 0;
            m_nActivationTime = 0xffffffff;
            // 0xffffffff for the expiry time means it never expires.
            m_nExpiryTime = 0xffffffff;
            m_nPublishedDuration = 0xffffffff;
            m_cManualRepeat = EReminderManualRepeat.REMINDER_MANUAL_NONE;
            m_cContentVersion = 0;
            // 0xFF marks the genre as not used.
            m_cGenre = 0xFF;
            m_nUTCDuration = 0;
            m_nDuration = 0;
            m_frequency = 0.0f;
            // -1 marks the episode numbers as not set.
            m_nEpisodeNumber = -1;
            m_nLastEpisodeNumber = -1;
            m_bIsHD = false;
            m_bMBRChannel = false;
            m_bAlarmed = false;
            m_bRecordingSpaceAlarmed = false;
            m_bRecording = false;
            m_bUnresolvedConflict = false;
            m_bRecommended = false;
            m_bRecordListBooking = false;
            m_cRepeatLabel = -1;
            m_nSource = -1;
            m_nManual = ECreationType.RESERVE_EPG;
            m_nReserveType = EReserveType.RESERVE_NOTHING;
            m_nRepeatType = EReminderRepeatType.REMINDER_REPEAT_ONCE;
            m_sTitle = "";
            m_sChannelName = "";
            m_sProgramCrid = "";
            m_sSeriesCrid = "";
            m_sGroupCrid = "";
            m_sSynopsis = "";
            m_sGuidance = "";
            m_sPrivateData = "";
            m_sProgramSourceID = "";
            m_extProgramId.nUTCStartTime = 0xffffffff;
            m_extProgramId.nUTCDuration = 0xffffffff;
            // 255 is the byte maximum and serves as the unset marker for the EIT number.
            m_extProgramId.cEITNumber = 255;
            m_extProgramId.nEITTableId = 0;
            m_nStreamType = EReminderStreamType.REMINDER_STREAM_NORMAL;

            // The notification block is reset in its own try, so a failure here is logged and does
            // not abort the rest of initialisation.
            try
            {
                m_NotificationData.appID = "";
                m_NotificationData.serviceType = "";
                m_NotificationData.notificationId = "";
                m_NotificationData.styleType = ENotificationStyleType.DEFAULT;
                // A fresh list is assigned, so instances never share a description list.
                m_NotificationData.description = new List<NotificationDescription>();
                m_NotificationData.cue = 0;
                m_NotificationData.decue = 0;
                m_NotificationData.stayon = 0;
                m_NotificationData.start = 0;
                m_NotificationData.end = 0;
                m_NotificationData.time = 0;
                m_NotificationData.tuneType = "";
                m_NotificationData.provider = "";
                m_NotificationData.sourceId = "";
                m_NotificationData.programId = "";
            }
            catch (Exception e)
            {
                string msg = string.Format("Exception: {0}", e);
                Interop.Logger.Error(msg);
            }

        }

        /// <summary>
        /// Each entry holds one language's presentation data for a notification.
        /// </summary>
        public struct NotificationDescription
        {
            public string language;
            public string title;
            public string imgs;
            public string logo;
        }

        public struct NotificationData {
            public string appID;
            public string serviceType;
            public string notificationId;
            public ENotificationStyleType styleType;
            public List<NotificationDescription> description;
            public uint cue;
            public uint decue;
            public uint stayon;
            public uint start;
            public uint end;
            public uint time;
            public string tuneType;
            public string provider;
            public string sourceId;
            public string programId;
        }

        /// <summary>
        /// Identifies a programme by its start time and duration together with the EIT number and
        /// table id.
        /// </summary>
        public struct SExtProgId {
            public uint nUTCStartTime;
            public uint nUTCDuration;
            public byte cEITNumber;
            public int nEITTableId;
        };

        [Obsolete("Set is deprecated. Do not use Tizen.TV.Broadcast.Reminder.CRemindInfo API.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void Set(ulong nServiceId)
        {
        }

        [Obsolete("FromJson is deprecated. Do not use Tizen.TV.Broadcast.Reminder.CRemindInfo API.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public bool FromJson(string json) {
            // This re-initialises the object to its "not set" defaults and reports success.
            Initialise();
            return true;
        }

        [Obsolete("ToJson is deprecated. Do not use Tizen.TV.Broadcast.Reminder.CRemindInfo API.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string ToJson() {
            return "";
        }

        [Obsolete("VectorFromJson is deprecated. Do not use Tizen.TV.Broadcast.Reminder.CRemindInfo API.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static List<CRemindInfo> VectorFromJson(string json) {
            // A new list is returned on every call, so the caller may modify it.
            List<CRemindInfo> v = new List<CRemindInfo>();
            return v;
        }

        /// <summary>
        /// Maps negative ints to the 0xFFFF "not set" marker; other values are cast, so anything
        /// above 65535 is truncated. For example, -5 gives 0xFFFF and 70000 gives 4464.
        /// </summary>
        private ushort ushortFromInt(int input)
        {
            if (input >= 0)
                return (ushort)input;
            else
                return 0xFFFF;
        }

        public UInt64 m_nServiceId;      //Service Id
        public ServiceProfile m_nServiceProfile;  //Service profile (NONE / FIXED / MOVABLE / EMBEDDED)
        public UInt16 m_nChannelType;   //Service type (TVStation, RadioStation, DataStation)
        public UInt16 m_nMajor;         //Channel
        public UInt16 m_nMinor;         //Sub Channel
        public UInt16 m_nPTC;           //Physical Channel
        public UInt16 m_nProgramNumber; //Program Number in PMT
        public UInt16 m_nTransportStreamId; //id of Transport Stream in MPEG2
        public UInt16 m_nTimeMargin;    //Time margin in minutes.  (Time in Margin will be start margin + end margin)
        public UInt16 m_nDevice;        //EReminderDevice
        public UInt16 m_nEventId;       //EventID
        public UInt16 m_nErrno;         //The cause of failure or 'good'
        public UInt16 m_nSeriesId;      //ID of Series Program.(If this service is Series Program, then this value is not 0xffff)
        /// <summary>
        /// Example: a value of 19000 means the entry expires 19000 days after 1970-01-01.
        /// </summary>
        public UInt16 m_nExpiredDate;   //0xffff = NOT effected.
                                  //otherwise = Days value of (days since 1970.1.1) when expired.
        public UInt32 m_nUid;           //unique id per each reserved reminder
        public UInt32 m_nBookingOrder;
        public UInt32 m_nUTCStartTime;  //UTC value (Seconds) - if movable, the change start time
        public UInt32 m_nEventTime;     //UTC value (Seconds) - if movable, the epg exact start time
        public UInt32 m_nStartMarginTime;   //UTC value (Seconds)
        public UInt32 m_nEndMarginTime;     //UTC value (Seconds)
        public UInt32 m_nRCTExpiryTime; //UTC value (Seconds) - expired time when RCT_link_table was received so that we can use this value directly. - only for DVB
		public UInt32 m_nAddedTime;		//UTC value (Seconds)
        public UInt32 m_nActivationTime;   //0xffffffff : NOT Use. otherwise = UTC value when activate resreved item. It will be used for repeat type (daily, weekly, monthly)
        public UInt32 m_nExpiryTime;    //0xffffffff : NEVER Expire. otherwise = UTC value when expired.
        public UInt32 m_nPublishedDuration;    //0xffffffff : NOT Use. otherwise = seconds value of ProgramInformation@publishDuration in ATSC
        public EReminderManualRepeat m_cManualRepeat;   //EReminderManualRepeat. in case of REMINDER_REPEAT_MANUAL
        public Byte m_cContentVersion;  //content version of tvservice
        public Byte m_cGenre;            //0xff:NotUsed. otherwise = Genre (0x80 - 0x8F from EIT info) [ETSI EN 300 468 V1.11.1 (2010-04) p74]
        public UInt32 m_nUTCDuration;   //UTC value (Seconds)
        public UInt32 m_nDuration;      //Non Day Light Savings UTC value (Seconds)
        public float m_frequency;     //Frequency of Service. it is equal to ui_nCurrentFrequency in Tuning Information in DTV, analog and Satellite case.
        public Int16 m_nEpisodeNumber;       //-1 if it is not set
        public Int16 m_nLastEpisodeNumber;   //-1 if it is not set
        public bool m_bIsHD;            //whether HD program or not
        public bool m_bMBRChannel;
        public bool m_bAlarmed;         //not used.
        public bool m_bRecordingSpaceAlarmed;   //this flag is  true if space alarmed.
        public bool m_bRecording;       //0: is not recording, or has been finished; 1: is recording
        public bool m_bUnresolvedConflict;      //0: means it is a conflict item;1: becomes a less significant conflict item. no conflict any more
        public bool m_bRecommended; //1: recommended remind item (by another node)
        public bool m_bRecordListBooking;   //This Option shows that reservation is recordlist or not.
        public SByte m_cRepeatLabel;    //-1: not determined yet, 0: no label, 1: Repeat/Rerun, 2: Live
        public int m_nSource;           //PVR schedule source ID, -1 means not set
        public ECreationType m_nManual; //RESERVE_EPG : default, RESERVE_MANUAL : Item which started manually in Reminder. 
        public EReserveType m_nReserveType; //EReserveType enum = RESERVE_NOTHING : default,  RESERVE_WATCH , RESERVE_RECORD, RESERVE_EVENT_RECORD, RESERVE_SERIES_BOOKING and others
        public EReminderRepeatType m_nRepeatType;   //EReminderRepeatType. e.g. REMINDER_REPEAT_ONCE, REMINDER_REPEAT_EVERYDAY,
        public string m_sTitle;         //Event Name
        public string m_sChannelName;   //name of Service,
        public string m_sProgramCrid;   //Canonical Reference ID of EPG, if It is not CRID item, it is empty.
        public string m_sSeriesCrid;   //Series Canonical Reference ID of EPG, if not exist, it is empty.
        public string m_sGroupCrid; //Group Canonical Reference ID of EPG, if not exist, it is empty.
        public string m_sSynopsis;    //Description of Event
        public string m_sGuidance;    //Guidance Information of Event
        public string m_sPrivateData; //Private Data
        public string m_sProgramSourceID;   //Source of program
        public SExtProgId m_extProgramId;   //External program id
        /// <summary>
        /// Static, so it is shared by all instances.
        /// </summary>
        public static UInt32 s_nVersion;
        public EReminderStreamType m_nStreamType;
        public NotificationData m_NotificationData;

        public const int REMINDER_UNKNOWN = -1;
        
    }
}
