namespace Tizen.TV.System.Manager
{
    /// <summary>
    /// Designate a reaseon of power off.
    /// </summary>
    /// <since_tizen>3</since_tizen>
    public enum PowerOffReason
    {
        /// <summary>
        /// To suspend.
        /// </summary>
        ToSuspend = 0x40000000,
        /// <summary>
        /// Ignore lock.
        /// </summary>
        IgnoreLock = 0x20000000,
        /// <summary>
        /// OFFTimer.
        /// </summary>
        OFFTimer = 1,
        /// <summary>
        /// Sleeptimer.
        /// </summary>
        SleepTimer,
        /// <summary>
        /// Power key.
        /// </summary>
        PowerKey,
        /// <summary>
        /// Off message.
        /// </summary>
        OFFMessage,
        /// <summary>
        /// No signal.
        /// </summary>
        NoSignal,
        /// <summary>
        /// FAN error.
        /// </summary>
        FanError,
        /// <summary>
        /// No schedule to record.
        /// </summary>
        NoScheduleToRecord,
        /// <summary>
        /// Ontimer without key input.
        /// </summary>
        OnTimerNoInput,
        /// <summary>
        /// AV control.
        /// </summary>
        AVControl,
        /// <summary>
        /// MFM DPMS.
        /// </summary>
        MFMDPMS,
        /// <summary>
        /// Auto power off.
        /// </summary>
        AutoPowerOff,
        /// <summary>
        /// Upgrade.
        /// </summary>
        Upgrade,
        /// <summary>
        /// Service reset.
        /// </summary>
        ServiceReset,
        /// <summary>
        /// Factory reset.
        /// </summary>
        FactoryReset,
        /// <summary>
        /// Data sync.
        /// </summary>
        DataSync,
        /// <summary>
        /// OCM.
        /// </summary>
        OCM,
        /// <summary>
        /// ART App.
        /// </summary>
        ArtApp,
        /// <summary>
        /// Protocol MDC.
        /// </summary>
        ProtocolMDC,
        /// <summary>
        /// Protocol SNMP.
        /// </summary>
        ProtocolSNMP,
        /// <summary>
        /// Protocol Crestron.
        /// </summary>
        ProtocolCrestron,
        /// <summary>
        /// Protocol Ikusi.
        /// </summary>
        ProtocolIkusi,
        /// <summary>
        /// Server.
        /// </summary>
        Server,
        /// <summary>
        /// Temperature control.
        /// </summary>
        TemperatureControl,
        /// <summary>
        /// EWBS.
        /// </summary>
        EWBS,
        /// <summary>
        /// Screee saver.
        /// </summary>
        ScreeSaver,
        /// <summary>
        /// ART App to suspend.
        /// </summary>
        ArtAppToSuspend,
        /// <summary>
        /// Vendor change.
        /// </summary>
        VendorChange,
        /// <summary>
        /// Standby scan.
        /// </summary>
        StandbyScan,
        /// <summary>
        /// Ambient mode change.
        /// </summary>
        AmbientModeChange,
        /// <summary>
        /// Serdes error.
        /// </summary>
        SerdesError,
        /// <summary>
        /// Invalid wakeup reason.
        /// </summary>
        InvalidWakeupReason,
        /// <summary>
        /// Force reboot.
        /// </summary>
        ForceReboot,
        /// <summary>
        /// HW test.
        /// </summary>
        HWTest,
        /// <summary>
        /// Error recovery.
        /// </summary>
        ErrorRecovery,
        /// <summary>
        /// Configuration change .
        /// </summary>
        ConfigurationChange,
        /// <summary>
        /// FRC PMIC Error.
        /// </summary>
        FrcPMICError,
        /// <summary>
        /// Max.
        /// </summary>
        Max,
        /// <summary>
        /// Weekly restart.
        /// </summary>
        WeeklyRestart,
        /// <summary>
        /// MBR.
        /// </summary>
        MBR,
        /// <summary>
        /// DPMS.
        /// </summary>
        DPMS,
        /// <summary>
        /// Off sensing.
        /// </summary>
        OffSensing,
        /// <summary>
        /// EL sensing.
        /// </summary>
        ELSensing,
        /// <summary>
        /// Thermal shut down.
        /// </summary>
        ThermalShutDown,
        /// <summary>
        /// Maintenance mode.
        /// </summary>
        MaintenanceMode
    }
}
