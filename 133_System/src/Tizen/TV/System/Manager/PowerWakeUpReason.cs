namespace Tizen.TV.System.Manager
{
    /// <summary>
    /// Designate a reason of booting.
    /// </summary>
    /// <since_tizen>3</since_tizen>
    public enum PowerWakeupReason
    {
        /// <summary>
        /// Master.
        /// </summary>
        Master,
        /// <summary>
        /// Remote controller.
        /// </summary>
        RemoteController,
        /// <summary>
        /// On timer.
        /// </summary>
        OnTimer,
        /// <summary>
        /// Factory mode.
        /// </summary>
        FactoryMode,
        /// <summary>
        /// Password reset.
        /// </summary>
        PasswordReset,
        /// <summary>
        /// On uprade.
        /// </summary>
        OnUpgrade,
        /// <summary>
        /// Key 0.
        /// </summary>
        Key0,
        /// <summary>
        /// Key 1.
        /// </summary>
        Key1,
        /// <summary>
        /// Key 2.
        /// </summary>
        Key2,
        /// <summary>
        /// Key 3.
        /// </summary>
        Key3,
        /// <summary>
        /// Key 4.
        /// </summary>
        Key4,
        /// <summary>
        /// Key 5.
        /// </summary>
        Key5,
        /// <summary>
        /// Key 6.
        /// </summary>
        Key6,
        /// <summary>
        /// Key 7.
        /// </summary>
        Key7,
        /// <summary>
        /// Key 8.
        /// </summary>
        Key8,
        /// <summary>
        /// Keu 9.
        /// </summary>
        Keu9,
        /// <summary>
        /// Key source tv.
        /// </summary>
        KeySourceTV,
        /// <summary>
        /// Key source PC.
        /// </summary>
        KeySourcePC,
        /// <summary>
        /// Values 18 and 19 are never assigned, so RecordTimer starts at 20 and the following
        /// members count up from it.
        /// </summary>
        RecordTimer = 20,
        HotelChannelListUpdate,
        DPMSPowerOff,
        GemstarDownload,
        /// <summary>
        /// Value 24 is skipped. GemstarDownload is 23 and this member is 25.
        /// </summary>
        DPMSPowerNextSourceOn = 25,
        AdjustTime,
        /// <summary>
        /// Value 27 is skipped. AdjustTime is 26 and this member is 28.
        /// </summary>
        CommonDataDownload = 28,
        MDCSource,
        StandbyTimer,
        /// <summary>
        /// Value 31 is skipped. From here every member takes the previous value plus one, so
        /// BackgroundEPG is 33 and KeyDisneyPlus is 124. Inserting or removing a member anywhere
        /// below shifts every later value. A code already stored or received as an integer would
        /// then map to a different reason, so new reasons belong at the end.
        /// </summary>
        PanelPowerKey = 32,
        BackgroundEPG,
        PowerWakeupFactoryViewMode,
        RebootForRemoteAccess,
        SmartGuideDownload,
        OneConnectNotConnected,
        CompanionStandby,
        PrePowerOn,
        MorningBrief,
        MobilePowerOnBT,
        WakeUpReserved,
        Youtube,
        WebCasting,
        WowlanPulse4,
        WowlanPulse5,
        WowlanPulse6,
        WowlanPulse7,
        WowlanPulse8,
        StandbyReboot,
        MotionSensor,
        MasterStandbyBoot,
        IOTKeepAlive,
        Zigbee,
        EPhyAnypacket,
        EPhyMagicPacket,
        LFDNetworkStandby,
        LFDDSTUpdate,
        LFDSetOnTimer,
        LFDPowerOnSource,
        LFDLLDPMode,
        EWBSMode,
        InputSourceHDMI,
        HotelStandbyTimer,
        HotelWOL,
        HotelVirtualStandby,
        MotionDetect,
        SmartController,
        AVKeyPlay,
        AVKeyOpen,
        AVKeyColdStart,
        InactiveMode,
        EWMode,
        PeriodicKeepAliveTimer,
        LFDSetWOL,
        KeyTemperatureUp,
        KeyTemperatureDown,
        KeyRoomControl,
        KeyLightOn,
        KeyLightOff,
        KeyDoNotDisturb,
        KeyMakeUpRoom,
        KeyNetflix,
        ProximitySensor,
        HallSWSensor,
        KeyPenSeeButton,
        BrightnessSensor,
        FlashReset,
        KeyBTAmbient,
        BTBLEScan,
        HdmiCec,
        CIOnTimer,
        Voice,
        BTScreenon,
        BTScreenoff,
        WIFIScreenon,
        WIFIScreenoff,
        /// <summary>
        /// SerdesError here is a wake-up code and is unrelated to PowerOffReason.SerdesError, which
        /// has its own numbering.
        /// </summary>
        SerdesError,
        AlwaysFresh,
        AmbientReady,
        VoiceLpm,
        DPMSBackgroundPowerOff,
        IOTPowerOn,
        OSUpgrade,
        TAPView,
        OutdoorMode,
        AlwaysOnVoice,
        Dpms,
        TAPViewScreenon,
        AirPlay,
        /// <summary>
        /// WeeklyRestart and the Protocol members below are separate values from the PowerOffReason
        /// members with similar names. The two enums cannot be cast into each other by name.
        /// </summary>
        WeeklyRestart,
        WeeklyRestartBg,
        ProtocolMdc,
        ProtocolSnmp,
        ProtocolCrestron,
        ProtocolIkusi,
        ProtocolServer,
        AOTFullPower,
        AOTLowPower,
        ELSensing,
        KeyPrimeVideo,
        KeyTVPlus,
        Dehumid,
        KeyDisneyPlus,
        /// <summary>
        /// The names the apps use; the flight mode wakeup the list above lacks takes the next number.
        /// </summary>
        DEVICE_POWER_WAKEUP_INTERNAL_FLIGHT_MODE,
        KEY_BT_AMBIENT = KeyBTAmbient,
        VOICE = Voice,
        POWER_WAKEUP_REASON_ALARM_TIMER = OnTimer,
    }
}
