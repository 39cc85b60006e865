using System;
using System.Runtime.InteropServices;

namespace Tizen.TV.Broadcast.Reminder
{
    /// <summary>
    /// Reminder Message to broad cast to other processes
    /// </summary>
    ///
    /// <remarks>
    /// @note It's struct resereved for other constants
    /// </remarks>
    ///
    public enum EReminderMessage
    {
        /// <summary>
        /// The message sent after country has changed<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x00 <br>
        /// Parameter : NONE <br>
        /// @note subscribing module : MHEG Stub or middle ware <br>
        ///     Remind List will be changed! <br>
        /// @see Not applicable. <br>
        /// </remarks>
        MESSAGE_COUNTRY_CHANGE = 0,

        /// <summary>
        /// The message sent when reminder widget has requested to erase itself<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x01 <br>
        /// Parameter : NONE <br>
        /// @note subscribing module : reminder widget application <br>
        /// @see Not applicable. <br>
        /// </remarks>
        MESSAGE_WIDGET_HIDE = MESSAGE_COUNTRY_CHANGE + 1,

        /// <summary>
        /// The message sent after REC_STOP_ACK is received<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x02 <br>
        /// Parameter : vector<CRMessageInfo> <br>
        /// @note subscribing module : reminder widget application <br>
        /// @see Not applicable. <br>
        /// </remarks>
        MESSAGE_PVR_NOTIFY_RECORD_STOP = MESSAGE_WIDGET_HIDE + 1,

        /// <summary>
        /// The message sent when recording did not start<br>
        /// </summary>
        ///
        /// <remarks>
        /// @if (HAVE_PVR_STATE_FAIL)
        /// 0x03 <br>
        /// Parameter : CReminderInfo  <br>
        /// @else
        ///  Not Applicable!
        /// @endif
        ///
        /// @note subscribing module : reminder widget application  <br>
        /// @see Not applicable. <br>
        /// </remarks>
        MESSAGE_PVR_NOTIFY_RECORD_FAIL = MESSAGE_PVR_NOTIFY_RECORD_STOP + 1,

        /// <summary>
        /// The message which has sent only for Manual Clock alarm<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x04 <br>
        /// Parameter :int nItemId<br>
        /// @note subscribing module : reminder widget application<br>
        /// @see Not applicable.<br>
        /// </remarks>
        MESSAGE_MANUAL_CLOCK_NOTIFY = MESSAGE_PVR_NOTIFY_RECORD_FAIL + 1,

        /// <summary>
        /// The message which notifies item to be deleted by other module<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x05<br>
        /// Parameter : int nUid,<br>
        ///             int nErrno<br>
        /// @note subscribing module : reminder widget application, EPG, PVR (Not supported yet!)<br>
        /// </remarks>
        MESSAGE_NOTIFICATION_DELETE_ITEM = MESSAGE_MANUAL_CLOCK_NOTIFY + 1,

        /// <summary>
        /// The message which notifies SD or EPG has responded popup button event<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x06<br>
        /// Parameter : int nPopupBtnIndex<br>
        /// @note subscribing module : reminder widget application, EPG, PVR (Not supported yet!)<br>
        /// </remarks>
        MESSAGE_NOTIFICATION_BUTTON_PRESS = MESSAGE_NOTIFICATION_DELETE_ITEM + 1,

        /// <summary>
        /// The message to notify user about Tune/Watch Remind Alarm.<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x07<br>
        /// Parameter : None<br>
        /// @note subscribing module : Daemon (popup, channel change), Widget Application (Remind Widget only)<br>
        /// The reason for passing pointer is legacy code and time has not permitted to change design yet.<br>
        /// </remarks>
        MESSAGE_REMIND_ALARM = MESSAGE_NOTIFICATION_BUTTON_PRESS + 1,


        /// <summary>
        /// The message to notify user about Watch Remind Notify.<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x08<br>
        /// Parameter : None<br>
/// @note subscribing module : Widget Application (Remind Widget only)<br>
        /// The reason for passing pointer is legacy code and time has not permitted to change design yet.<br>
        /// </remarks>
        MESSAGE_REMIND_WATCH = MESSAGE_REMIND_ALARM + 1,

        /// <summary>
        /// The event indicating earlier notification about about PVR start. <br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x09<br>
        /// Parameter : None<br>
        /// @note subscribing module : Daemon (popup, channel change), Widget Application (Remind Widget only)<br>
        /// The reason for passing pointer is legacy code and time has not permitted to change design yet.<br>
        /// </remarks>
        MESSAGE_REMIND_RECORD = MESSAGE_REMIND_WATCH + 1,

        /// <summary>
        /// The event indicating notification about PVR start. <br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x0A<br>
        /// Parameter : None<br>
        /// @note subscribing module : Daemon (popup, channel change), Widget Application (Remind Widget only)<br>
        /// The reason for passing pointer is legacy code and time has not permitted to change design yet.<br>
        /// </remarks>
        MESSAGE_RECORD_DUE = MESSAGE_REMIND_RECORD + 1,

        /// <summary>
        /// The event indicating PVR Stop<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x0B<br>
        /// Parameter : int nApp, // App type <br>
/// CRMessageInfo cMessageInfo (UID and etc) <br>
        /// @note subscribing module : Daemon (popup, channel change), Widget Application (Remind Widget only)<br>
        /// The reason for passing pointer is legacy code and time has not permitted to change design yet.<br>
        /// </remarks>
        MESSAGE_RECORD_STOP = MESSAGE_RECORD_DUE + 1,

        /// <summary>
        /// List has been changed. List changed enough notifications to contain reason.<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x0C<br>
        /// Parameter : int nCmd, //typedef enum : ListChngCmd<br>
///             int nApp, //typedef enum : ListChngApp<br>
///             int nUID,<br>
///             int nCrid **Not Supported**<br>
        /// @note subscribing module : Widget Application (Remind Widget), ChannelChange<br>
        /// </remarks>
        MESSAGE_REMIND_LIST_CHANGED = MESSAGE_RECORD_STOP + 1,

        /// <summary>
        /// Cancel and Delete Schedules(Reminder and PVR)<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x0D<br>
        /// Parameter : EReminderCancelType<br>
        /// @note subscribing module : Reminder<br>
        /// </remarks>
        MESSAGE_REMINDER_CANCEL_SCHEDULES = MESSAGE_REMIND_LIST_CHANGED + 1,

        /// <summary>
        /// The message response to REC_STOP_ACK to notify PSI can be updated.<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x0E<br>
        /// Parameter : CReminderInfo<br>
        /// @note subscribing module : ChannelChanger<br>
        /// </remarks>
        MESSAGE_RECORD_END = MESSAGE_REMINDER_CANCEL_SCHEDULES + 1,

        /// <summary>
        /// The message to tell that Reservation Tune is failed.<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x0F<br>
        /// Parameter : CReminderInfo<br>
        /// @note subscribing module : Watch & Record Popup, Watch Popup<br>
        /// </remarks>
        MESSAGE_RECORD_START_FAIL = MESSAGE_RECORD_END + 1,

        /// <summary>
        /// The message to tell that the record is failed at time to stop.<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x10<br>
        /// Parameter : CReminderInfo<br>
        /// @note subscribing module : Watch & Record Popup<br>
        /// </remarks>
        MESSAGE_RECORD_STOP_FAIL = MESSAGE_RECORD_START_FAIL + 1,

        /// <summary>
        /// The message to send previous reservation was done<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x11<br>
        /// Parameter : None(Cancel original schedules and pass to another Rect thread)<br>
        /// @note subscribing module : Reminder<br>
        /// </remarks>
        MESSAGE_INSTANT_RECORD = MESSAGE_RECORD_STOP_FAIL + 1,

        /// <summary>
        /// The design relic which should not be used!
        /// </summary>
        ///
        /// <remarks>
        /// 0x12<br>
        /// Parameter : None<br>
        /// </remarks>
        MESSAGE_RECORD_LENGTH = MESSAGE_INSTANT_RECORD + 1,

        /// <summary>
        /// The design relic which should not be used!
        /// </summary>
        ///
        /// <remarks>
        /// 0x13<br>
        /// Parameter : (const CReminderInfo *pReminderInfo)<br>
        /// </remarks>
        MESSAGE_RECORD_DELAYED = MESSAGE_RECORD_LENGTH + 1,

        /// <summary>
        /// The message to delete CReminderInfo List<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x14<br>
        /// Parameter : (EDeleteOption cmd, int appid , CReminderInfo target) <br>
        /// The reason for passing target information is to scale up in future.<br>
        /// </remarks>
        MESSAGE_DELETE_REMINDER = MESSAGE_RECORD_DELAYED + 1,

        /// <summary>
        /// The message to delete CReminderInfo List from past<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x15 <br>
        /// Parameter : NONE <br>
        /// @note This message will not be used any longer! PVR request this because VFS need to be empty when PVR starts. But it doesn't  make sense that PVR boot up after reminder <br>
        /// </remarks>
        MESSAGE_REMIND_DELETE_PAST_ITEM = MESSAGE_DELETE_REMINDER + 1,

        /// <summary>
        /// The message to  send response after delete item from list whose start time is past! <br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x16 <br>
        /// Parameter : NONE <br>
        /// @note This message will not be used any longer! PVR request this because VFS need to be empty when PVR starts. But it doesn't  make sense that PVR boot up after reminder.
        /// </remarks>
        MESSAGE_REMIND_DELETE_PAST_ITEM_COMPLETED = MESSAGE_REMIND_DELETE_PAST_ITEM + 1,


        /// <summary>
        /// The message which start checking changes of storages.
        /// </summary>
        ///
        /// <remarks>
        /// 0x17 <br>
        /// Parameter : NONE <br>
        /// </remarks>
        MESSAGE_REMINDER_CHECK_START = MESSAGE_REMIND_DELETE_PAST_ITEM_COMPLETED + 1,

        /// <summary>
        /// The message which notify to stop checking changes of storages.
        /// </summary>
        ///
        /// <remarks>
        /// 0x18 <br>
        /// Parameter : NONE <br>
        /// </remarks>
        MESSAGE_REMINDER_CHECK_STOP = MESSAGE_REMINDER_CHECK_START + 1,

        /// <summary>
        /// The message which notify to user recording exists on usb device after formatting without recording item.
        /// It's a spec out (NA).
        /// </summary>
        ///
        /// <remarks>
        /// 0x19 <br>
        /// Parameter : NONE <br>
        /// </remarks>
        MESSAGE_REMINDER_EXIST_RECORD = MESSAGE_REMINDER_CHECK_STOP + 1,

        /// <summary>
        /// The message which notify request remind conflict window when received command by input pad (red button)<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x1A <br>
        /// </remarks>
        MESSAGE_REMINDER_CONFLICT_WINDOW_REQUEST = MESSAGE_REMINDER_EXIST_RECORD + 1,

        /// <summary>
        /// The message which notify delete all items for city specific(Ex, Turkey)<br>
        /// Parameter  :CCRGlobalDeleteClause(CA,SD) or None(Tuner)<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x1B<br>
        /// </remarks>
        MESSAGE_REMINDER_DELETE_REMOTE_CHANNEL = MESSAGE_REMINDER_CONFLICT_WINDOW_REQUEST + 1,

        /// <summary>
        /// The message which notify to stop instant recording before start remind record item<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x1c<br>
        /// </remarks>
        MESSAGE_REMINDER_STOP_INSTANT_RECORDING = MESSAGE_REMINDER_DELETE_REMOTE_CHANNEL + 1,

        /// <summary>
        /// The message to pass the response for popup remind by key<br/>
        /// </summary>
        ///
        /// <remarks>
        /// 0x1d<br>
        /// </remarks>
        MESSAGE_REMINDER_POPUP_BUTTON =  MESSAGE_REMINDER_STOP_INSTANT_RECORDING + 1,

        /// <summary>
        /// The message to respond conflict remind window event to other module<br/>
        /// </summary>
        ///
        /// <remarks>
        /// 0x1e<br>
        /// </remarks>
        MESSAGE_REMINDER_CONFLICT_WINDOW_RESPONSE =  MESSAGE_REMINDER_POPUP_BUTTON + 1,

        /// <summary>
        /// The message which notify device reserve ack<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x1f<br>
        /// </remarks>
        MESSAGE_REMIND_DEVICE_RESERVE_ACK = MESSAGE_REMINDER_CONFLICT_WINDOW_RESPONSE + 1,

        /// <summary>
        /// The Message to cancel reminder app's activation and to restore evasion.
        /// </summary>
        ///
        /// <remarks>
        /// 0x20
        /// </remarks>
        MESSAGE_DEACTIVATE_REMINDER_APP =  MESSAGE_REMIND_DEVICE_RESERVE_ACK + 1,

        /// <summary>
        /// This Message shall be used for by CM module to make reminder of CM recordings. Message content shall be added to remind list with below values<br>
        /// Mandatory Parameters: Title, Major, Minor, Duration, Activation Time, RepeatType = REMINDER_REPEAT_ONCE, Reserve type = RESERVE_RECORD <br>
        /// Non mandatory/Optional Parameters: Channel Name, Start Margin, Recording Source<br>
        /// To stop recording of CM record, this Message can be used with below values as mandatory fields, EventType = EVENT_RECORD_STOP, Reserve type = RESERVE_RECORD<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x21
        /// </remarks>
        MESSAGE_CM_UPDATE = MESSAGE_DEACTIVATE_REMINDER_APP + 1,

        /// <summary>
        /// for program trigger signal in TVS side
        /// </summary>
        ///
        /// <remarks>
        ///  0x22
        /// </remarks>
        MESSAGE_REMINDER_TVS_PROGRAM_SIGNAL =  MESSAGE_CM_UPDATE + 1,

    }

    /// <summary>
    /// Repeat type of reminder
    /// </summary>
    ///
    /// <remarks>
    /// EREMINDER_REPEAT - It's not used.<br>
    /// </remarks>
    public enum EReminderRepeatType
    {
        /// <summary>
        /// Once<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x00<br>
        /// </remarks>
        REMINDER_REPEAT_ONCE,

        /// <summary>
        /// Everyday<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x01<br>
        /// </remarks>
        REMINDER_REPEAT_EVERYDAY,

        /// <summary>
        /// Monday to Friday<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x02<br>
        /// </remarks>
        REMINDER_REPEAT_MON_FRI,

        /// <summary>
        /// Saturday to Sunday<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x03<br>
        /// </remarks>
        REMINDER_REPEAT_SAT_SUN,

        /// <summary>
        /// Manual item<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x04<br>
        /// </remarks>
        REMINDER_REPEAT_MANUAL,

        /// <summary>
        /// max number of item<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x05<br>
        /// </remarks>
        REMINDER_REPEAT_MAX

    }

    /// <summary>
    /// Weekday<br>
    /// </summary>
    ///
    public enum EWeekday
    {
        /// <summary>
        /// Sunday<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x00 <br>
        /// </remarks>
        WEEK_SUN = 0,

        /// <summary>
        /// Monday<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x01 <br>
        /// </remarks>
        WEEK_MON = 1,

        /// <summary>
        /// Tuesday<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x02 <br>
        /// </remarks>
        WEEK_TUE = 2,

        /// <summary>
        /// Wednesday<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x03 <br>
        /// </remarks>
        WEEK_WED = 3,

        /// <summary>
        /// Thursday<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x04 <br>
        /// </remarks>
        WEEK_THU = 4,

        /// <summary>
        /// Friday<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x05 <br>
        /// </remarks>
        WEEK_FRI = 5,

        /// <summary>
        /// Saturday<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x06 <br>
        /// </remarks>
        WEEK_SAT = 6,

        /// <summary>
        /// Max Week Day<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x07 <br>
        /// </remarks>
        MAX_WEEK_DAY
    }

/////////////////////////////////////////////////////////////////////////////////////////////////
/////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// The Type of List to inquires<br>
    /// Reserve/Record/Watch/Auto/Manual and etc..  <br>
    /// </summary>
    ///
    /// <remarks>
    /// This is used when collecting OTL list by other modules.<br>
    /// Manual is not compatible with this but the other modules. <br>
    /// If the OTL is manual , You may have to get the manual item list entirely.<br>
    /// </remarks>
    public enum EOrderByType
    {
        /// <summary>
        /// 0x00 = order by StartTime<br>
        /// </summary>
        ORDER_BY_START_TIME,


        /// <summary>
        /// 0x01 = order by title name<br>
        /// </summary>
        ORDER_BY_TITLE,


        /// <summary>
        /// 0x02= order by Major / Minor (This is only for PVR lis
        /// </summary>
        ORDER_BY_MAJOR_MINOR,


    }

/////////////////////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// The flag of alarm type<br>
    /// </summary>
    ///
    /// <remarks>
    /// RecList will check this one.<br>
    /// </remarks>
    public enum ERemAlterativeType
    {
        /// <summary>
        /// booking.<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x00<br>
        /// </remarks>
        REM_ALTERNATIVE_BOOKING,


        /// <summary>
        /// conflict.<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x01
        /// should care that I keep this flag in OLD CReminderInfo so that restore to keep existing values
        /// <br>
        /// </remarks>
        REM_ALTERNATIVE_CONFLICT
    }


    /// <summary>
    /// For AUS Freeview requirement 1.3 0040 : Free view Recordable indication<br>
    /// </summary>
    ///
    /// <remarks>
    /// EFreeviewAusRecordableState<br>
    /// </remarks>
    public enum EFreeviewAusRecordableState
    {
        /// <summary>
        /// recording is started.<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x00<br>
        /// </remarks>
        RECORD_START = 0x00,


        /// <summary>
        /// recording is failed...<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x01
        /// </remarks>
        RECORD_FAIL,


        /// <summary>
        /// schedule of  recording is changed.<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x02
        /// </remarks>
        SCHEDULE_CHANGED
    }


    /// <summary>
    /// Error type for remind <br>
    /// </summary>
    ///
    /// <remarks>
    /// Used for remind not compatible case between analog and digital<br>
    /// </remarks>
    public enum EErrorType
    {
        /// <summary>
        /// Success.<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x00<br>
        /// </remarks>
        NO_ERROR,


        /// <summary>
        /// I/O Error.<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x01
        /// </remarks>
        IO_ERROR,


        /// <summary>
        /// Capacity Error.<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x02
        /// </remarks>
        CAPACITY_ERROR,


        /// <summary>
        /// Abnormal Error.<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x03
        /// </remarks>
        ABNORMAL_ERROR,


        /// <summary>
        /// Device Error.<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x04
        /// </remarks>
        DEVICE_ERROR,


        /// <summary>
        /// Duplicate error<br>
        /// add the item which is already added
        /// </summary>
        ///
        /// <remarks>
        /// 0x05
        /// </remarks>
        DUP_ERROR
    }


    /// <summary>
    /// The number of seconds per day<br>
    /// </summary>
    ///
    /// <remarks>
    /// ETimeTOSeconds<br>
    /// </remarks>
    public enum EDaySeconds
    {
        /// <summary>
        /// 1 day.<br>
        /// </summary>
        ///
        /// <remarks>
        /// 1 * 24 h * 60 min * 60 sec<br>
        /// </remarks>
        ONEDAYTOSECONDS    = 86400,


        /// <summary>
        /// 2 day.<br>
        /// </summary>
        ///
        /// <remarks>
        /// 2 * 24 h * 60 min * 60 sec<br>
        /// </remarks>
        TWODAYTOSECONDS     = 172800,


        /// <summary>
        /// 3 day.<br>
        /// </summary>
        ///
        /// <remarks>
        /// 3 * 24 h * 60 min * 60 sec<br>
        /// </remarks>
        THREEDAYTOSECONDS   = 259200,


        /// <summary>
        /// 4 day.<br>
        /// </summary>
        ///
        /// <remarks>
        /// 4 * 24 h * 60 min * 60 sec<br>
        /// </remarks>
        FOURDAYTOSECONDS    = 345600,


        /// <summary>
        /// 5 day.<br>
        /// </summary>
        ///
        /// <remarks>
        /// 5 * 24 h * 60 min * 60 sec<br>
        /// </remarks>
        FIVEDAYTOSECONDS    = 432000,


        /// <summary>
        /// 6 day.<br>
        /// </summary>
        ///
        /// <remarks>
        /// 6 * 24 h * 60 min * 60 sec<br>
        /// </remarks>
        SIXDAYTOSECONDS     = 518400,


        /// <summary>
        /// 7 day.<br>
        /// </summary>
        ///
        /// <remarks>
        /// 7 * 24 h * 60 min * 60 sec<br>
        /// </remarks>
        SEVENDAYTOSECONDS   = 604800
    }


    /// <summary>
    /// The type of Listing info<br>
    /// </summary>
    ///
    /// <remarks>
    /// EReminderScheduled<br>
    /// </remarks>
    public enum EScheduledType
    {
        /// <summary>
        /// 0x0 = TYPE_VIEW<br>
        /// Default Type<br>
        /// </summary>
        SCHEDULED_VIEW,


        /// <summary>
        /// 0x1 = TYPE_RECORD<br>
        /// PVR record Type<br>
        /// </summary>
        SCHEDULED_RECORD,


        /// <summary>
        /// 0x2 = TYPE_ALL<br>
        /// 0003 decided for REC_EXTRACT_ALL<br>
        /// </summary>
        ///
        /// <remarks>
        /// The original purpose is Both of  SCHEDULED_VIEW and SCHEDULED_RECORD<br>
/// ...But can't rely on this kind of magic<br>
///  Now we use EXTRACT_ACT<br>
        /// </remarks>
        SCHEDULED_ALL,
    }


/////////////////////////////////////////////////////////////////////////////////////////////////

    /// <summary>
    /// CreationType and Manual type  <br>
    /// </summary>
    ///
    public enum ECreationType
    {
        /// <summary>
        /// OTL generated by EPG<br>
        /// </summary>
        ///
        /// <remarks>
        /// If the reserve is triggered by EPG , you'll get this type of Item<br>
        /// when you request type of Watch, you'll get epg items as well as those will be entirely added with ERemTYPE_WATCH at ReminderAPI<br>
        /// </remarks>
        RESERVE_EPG,


        /// <summary>
        /// manually added epg item by the request of LM module.<br>
        /// </summary>
        ///
        /// <remarks>
        /// If a user manually add something , or want to extract MANUAL type of OTL<br>
        /// </remarks>
        RESERVE_MANUAL,
    }

/////////////////////////////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// The type which describes the condition for deleting specific items<br>
    /// </summary>
    ///
    /// <remarks>
    /// EDeleteOption<br>
    /// </remarks>
    public enum EDeleteType
    {
        /// <summary>
        /// Delete all of the analog channels<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x00<br>
        /// </remarks>
        DELETE_TYPE_ALL_ANALOG,


        /// <summary>
        /// Delete all of the digital channels<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x01<br>
        /// </remarks>
        DELETE_TYPE_ALL_DIGITAL,


        /// <summary>
        /// Delete channels matched with requested PTC<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x02<br>
        /// </remarks>
        DELETE_TYPE_MATCHING_PTC,


        /// <summary>
        /// Delete channels matched with requested channel<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x03<br>
        /// </remarks>
        DELETE_TYPE_MATCHING_CHANNEL,


        /// <summary>
        /// Delete channels matched with requested channelType<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x04<br>
        /// </remarks>
        DELETE_TYPE_MATCHING_CHANNEL_TYPE,


        /// <summary>
        /// Delete channels matched with requested serviceprofile (fixed/profile)<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x05<br>
        /// </remarks>
        DELETE_TYPE_MATCHING_SERVICE_PROFILE,


        /// <summary>
        /// Delete channels matched with requested tvmode (ara/dvb-t)<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x06<br>
        /// </remarks>
        DELETE_TYPE_MATCHING_TV_MODE,


        /// <summary>
        /// Delete channels matched with requested series<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x07<br>
        /// </remarks>
        DELETE_TYPE_MATCHING_SERIES,


        /// <summary>
        /// Delete channels matched with requested group<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x08<br>
        /// </remarks>
        DELETE_TYPE_MATCHING_GROUP,


        /// <summary>
        /// Delete channels of network type is remote for Turkey reset<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x09<br>
        /// </remarks>
        DELETE_TYPE_REMOTE_CHANNEL
    }


    /// <summary>
    /// Error types for timer recording<br>
    /// </summary>
    public enum ETimerRecordingErrorType
    {
        /// <summary>
        /// stopped due to the change of time<br>
        /// </summary>
        TIMER_RECORDING_ERROR_BY_TIME_CHANGE = 1000
    }



    /// <summary>
    /// Reminder manual repeat day<br>
    /// </summary>
    ///
    public enum EReminderManualRepeat
    {
        /// <summary>
        /// No repeat days<br>
        /// </summary>
        REMINDER_MANUAL_NONE = 0x0,

        /// <summary>
        /// Sunday<br>
        /// </summary>
        REMINDER_MANUAL_SUN  = 0x01,

        /// <summary>
        /// Monday<br>
        /// </summary>
        REMINDER_MANUAL_MON  = 0x02,

        /// <summary>
        /// Tuesday<br>
        /// </summary>
        REMINDER_MANUAL_TUE  = 0x04,

        /// <summary>
        /// Wednesday<br>
        /// </summary>
        REMINDER_MANUAL_WED  = 0x08,

        /// <summary>
        /// Thursday<br>
        /// </summary>
        REMINDER_MANUAL_THU  = 0x10,

        /// <summary>
        /// Friday<br>
        /// </summary>
        REMINDER_MANUAL_FRI  = 0x20,

        /// <summary>
        /// Saturday<br>
        /// </summary>
        REMINDER_MANUAL_SAT  = 0x40
    }


    /// <summary>
    /// The type of reservation reminder has<br>
    /// </summary>
    ///
    public enum EReserveType
    {
        /// <summary>
        /// No remind will be added<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x00<br>
        /// USED for PSI Check to empty the remind items which has RESERVE_RECORD and RESERVE_NOTHING<br>
        /// </remarks>
        RESERVE_NOTHING,


        /// <summary>
        /// notice about tune reservation<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x01<br>
        /// USED when requesting the items to CReminderInfo-m_nServiceIdd is valid to call. (NOT DVB or movable.)<br>
        /// </remarks>
        RESERVE_WATCH,


        /// <summary>
        /// time recording<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x02<br>
        /// Timer Event<br>
        /// USED when requesting the items to CReminderInfo-m_sCridd size is not valid to call. (Not EPG)<br>
        /// </remarks>
        RESERVE_TIME_RECORD,


        /// <summary>
        /// recording item in guide plus epg<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x03<br>
        /// Event base recording <br>
        /// USED when requesting the items to CReminderInfo-m_sCrid.GetLength () is 0<br>
        /// </remarks>
        RESERVE_PROGRAM_RECORD,


        /// <summary>
        /// Program crid based recording in epg<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x04<br>
        /// </remarks>
        RESERVE_PROGRAM_CRID,


        /// <summary>
        /// series crid based recording in epg<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x05<br>
        /// </remarks>
        RESERVE_SERIES_CRID,


        /// <summary>
        /// record is ready<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x06<br>
        /// It's used in Reminder.  Just notification for UI Service. after that,<br>
        /// That's Avoid RECORD_START_ACK can be missed by UI Service<br>
        /// </remarks>
        RESERVE_RECORD_READY,


        /// <summary>
        /// recording started.<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x07<br>
        /// Save because to avoid missing of Popup by RECORD_START_ACK.<br>
        /// </remarks>
        RESERVE_RECORD_STARTED,


        /// <summary>
        /// recording success.<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x08<br>
        /// Save because to avoid missing of Popup by RECORD_START_ACK.<br>
        /// </remarks>
        RESERVE_RECORD_SUCCESS,


        /// <summary>
        /// recording failed.<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x09<br>
        /// Save because to avoid missing of Popup by RECORD_START_ACK.<br>
        /// </remarks>
        RESERVE_RECORD_FAILED,


        /// <summary>
        /// set remind recording item as instatnt record<br>
        /// Added to request remind record item to act instant record by eit changes<br/>
        /// </summary>
        ///
        /// <remarks>
        /// 0x0a<br>
        /// used when previous reservation is done.<br>
        /// </remarks>
        RESERVE_INSTANT_ACT,


        /// <summary>
        /// no action remind only use for recordlist<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x0b<br>
        /// only use for recordlist<br>
        /// 기존에 RecordList라는 UI에서는 Remind List에 item을 개별로 구분하여 표시하였지만, LS8-8의 Group UI Concept가 변경됨으로 인하여,<br>
        /// LSP11에서는 Record/Remind List의 standard를 만들면서 모두 통합된 개념으로 UI를 표현하고자 하나 통합 시켜 공유하능한 Reminder List내에 RecordList에<br>
        /// 쓰이는 GroupList를 구분하기 위하여 사용된다. 이값은 CReminderInfo->m_bRecordListBooking의 값에 따라 설정방법이 변경된다.<br>
        /// </remarks>
        RESERVE_RECORDLIST_GROUP,


        /// <summary>
        /// Record For Japan Series : JPTerrestrial, JPSatellite<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x0c<br>
        /// used only japan series recording.<br>
        /// </remarks>
        RESERVE_JAPAN_SERIES_RECORD,

        /// <summary>
        /// The record is finished with success. <br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x0d<br>
        /// </remarks>
        RESERVE_COMPELETE,


        /// <summary>
        /// time recording<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x02<br>
        /// USED when requesting the items to CReminderInfo-m_sCridd size is not valid to call. (Not EPG)<br>
        /// </remarks>
        RESERVE_RECORD = RESERVE_TIME_RECORD,


        /// <summary>
        /// recording item in guide plus epg<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x03<br>
        /// USED when requesting the items to CReminderInfo-m_sCrid.GetLength () is 0<br>
        /// </remarks>
        RESERVE_EVENT_RECORD = RESERVE_PROGRAM_RECORD,


        /// <summary>
        /// recording serises in guide plus epg<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x05<br>
        /// USED when requesting the items to CReminderInfo-m_sCrid.GetLength () is NOT 0<br>
        /// </remarks>
        RESERVE_SERIES_BOOKING = RESERVE_SERIES_CRID,


        /// <summary>
        /// recording started.<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x07<br>
        /// Save because to avoid missing of Popup by RECORD_START_ACK.<br>
        /// </remarks>
        RESERVE_ACT = RESERVE_RECORD_STARTED,


        /// <summary>
        /// recording success.<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x08<br>
        /// Save because to avoid missing of Popup by RECORD_START_ACK.<br>
        /// </remarks>
        RESERVE_RECORD_COMPLETE = RESERVE_RECORD_SUCCESS,


        /// <summary>
        /// recording failed.<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x09<br>
        /// Save because to avoid missing of Popup by RECORD_START_ACK.<br>
        /// </remarks>
        RESERVE_FAIL = RESERVE_RECORD_FAILED
    }


    /// <summary>
    /// Which Year is Starting point of reminder<br>
    /// </summary>
    ///
    /// <remarks>
    /// EYearOfTheCenturyTurn<br>
    /// </remarks>
    public enum EInitYear
    {
        /// <summary>
        /// Since 2013<br>
        /// </summary>
        ///
        /// <remarks>
        /// Middle of 2013 <br>
        /// Because it's already manufatured in 2012.02(O1-11W product) and market to sell in 2012.05,This product changes Y2038 Problem from 32bit to 64bit<br>
        /// </remarks>
        MANUFACTURE_YEAR    = 2013,


        /// <summary>
        /// 1970. <br>
        /// </summary>
        ///
        /// <remarks>
        /// The Start of UTIME Year    <br>
        /// </remarks>
        DEFAULT_YEAR        = 1970,


        /// <summary>
        /// Latest date in TDT. <br>
        /// </summary>
        ///
        /// <remarks>
        /// It determines the latest time of TDT. Latest date value is 2099.12.31  <br>
        /// DO NOT CHANGE THIS VALUE UNTIL 2099.12.31. <br>
        /// </remarks>
        VALID_LAST_YEAR        = 2099
    }


    /// <summary>
    /// remind channel type<br>
    /// </summary>
    ///
    /// <remarks>
    /// EReminderStream<br>
    /// </remarks>
    public enum EReminderStreamType
    {
        /// <summary>
        /// normal channel<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x00<br>
        /// </remarks>
        REMINDER_STREAM_NORMAL,


        /// <summary>
        /// virtual channel remind<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x01<br>
        /// </remarks>
        REMINDER_STREAM_VIRTUAL_CHANNEL,


        /// <summary>
        /// metadata remind<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x02<br>
        /// </remarks>
        REMINDER_STREAM_META_DATA,

        /// <summary>
        /// ATSC 3.0 StreamType <br>
        /// </summary>
        REMINDER_STREAM_ATSC30
    }


    /// <summary>
    /// The option related what information does need for the functions<br>
    /// </summary>
    /// <remarks >ReminderExtractOption</remarks>
    public enum EExtractType
    {
        /// <summary>
        /// UIDOnly<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x00<br>
        /// CReminderInfo is cleared except for uid which can inquire DB more quickly.<br>
        /// </remarks>
        EXTRACT_ALL,


        /// <summary>
        /// everything<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x01<br>
        /// </remarks>
        EXTRACT_ACT,


        /// <summary>
        /// uidonly<br>
        /// </summary>
        ///
        /// <remarks>
        /// 0x02<br>
        /// default using this.<br>
        /// </remarks>
        EXTRACT_SCHEDULED,


        /// <summary>
        /// only for REMINDER_RECORD<br>
        /// </summary>
        ///
        /// <remarks>
        /// extra information about recording is needed. like unlimited and and so on<br>
        /// </remarks>
        EXTRACT_FAILED,


        /// <summary>
        /// every member information<br>
        /// </summary>
        ///
        /// <remarks>
/// if you need all about schedule. like Tune Reserve ...<br>
        /// </remarks>
        EXTRACT_FULL,
    }


    /// <summary>
    /// Marks how a parameter value is typed.
    /// </summary>
    public enum PTParamType
    {
        /// <summary>
        /// Zero is the default for an unset value.
        /// </summary>
        VARTYPE_UNKNOWN = 0,
        /// <summary>
        /// The spelling is part of the public name; renaming it would break existing callers.
        /// </summary>
        VARTYPE_SERAILIZABLE = 1
    }

    /// <summary>
    /// Reminder notification style type
    /// </summary>
    public enum ENotificationStyleType
    {
        /// <summary>
        /// Default style
        /// </summary>
        DEFAULT = 0,

        /// <summary>
        /// Rich style
        /// </summary>
        RICH = 1
    };

}
