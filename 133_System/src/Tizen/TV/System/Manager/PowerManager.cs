using System;
using Tizen.TV.Security.Privilege;

namespace Tizen.TV.System.Manager
{
    /// <summary>
    /// Provides data for the power state changed event.
    /// </summary>
    /// <since_tizen> 3 </since_tizen>
    public class PowerStateChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets previous power state
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public PowerState PrevState { get; internal set; }
        /// <summary>
        /// Gets current power state
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public PowerState CurState { get; internal set; }
        /// <summary>
        /// Gets previous ambient mode
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public AmbientMode PrevMode { get; internal set; }
        /// <summary>
        /// Gets current ambient mode
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public AmbientMode CurMode { get; internal set; }
    }

    /// <summary>
    /// Provides data for the power state changing event.
    /// </summary>
    /// <since_tizen> 3 </since_tizen>
    public class PowerStateChangingEventArgs : EventArgs
    {
        /// <summary>
        /// Gets next power stat
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public PowerState NextState { get; internal set; }
        /// <summary>
        /// Gets the power off type
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public PowerOffType OffType { get; internal set; }
    }

    /// <summary>
    /// the boot information at wakeup.
    /// </summary>
    public class WakeUpEventArgs : EventArgs
    {
        /// <summary>
        /// Reason has an internal setter, while Info is a public field that any caller can assign.
        /// </summary>
        public PowerWakeupReason Reason { get; internal set; }
        /// <summary>
        /// Left null unless it is set explicitly.
        /// </summary>
        public BootInfo Info;
    }

    /// <summary>
    /// Provides data for the power off event.
    /// </summary>
    /// <since_tizen> 4 </since_tizen>
    public class PowerOffEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the reason of power off
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public PowerOffReason Reason { get; internal set; }
        /// <summary>
        /// Gets the type of power off. (Power off or Sleep)
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public PowerOffType OffType { get; internal set; }
        /// <summary>
        /// Gets the in-active mode flag
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public bool InActiveMode { get; internal set; }
    }

    /// <summary>
    /// Boot infomation
    /// </summary>   
    /// <since_tizen> 4 </since_tizen>
    public class BootInfo
    {
        /// <summary>
        /// Boot reason
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public string Reason { get; }

        /// <summary>
        /// Sub-boot reason
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public string SubReason { get; }

        /// <summary>
        /// Enum representation of boot reason
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public int ReasonId { get; }

        /// <summary>
        /// Power state
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public int PowerState { get; }

        /// <summary>
        /// Standby low power mode boot flag
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public bool LowPower { get; }

        /// <summary>
        /// Standby to reboot flag
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public bool StandbyReboot { get; }

        /// <summary>
        /// Description of reason
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public string Description { get; }

        /// <summary>
        /// Constructor with reason, subreason, reasonid, powerstate, lowpower, standby_reboot and discription
        /// </summary>
        /// <since_tizen> 4 </since_tizen>
        public BootInfo(string reason, string subreason, int reasonid, int powerstate,
               bool lowpower, bool standby_reboot, string description)
        {
            // Values are stored as given, with no null or range check. Once built, every property
            // is read-only.
            Reason = reason;
            SubReason = subreason;
            ReasonId = reasonid;
            this.PowerState = powerstate;
            LowPower = lowpower;
            StandbyReboot = standby_reboot;
            Description = description;
        }
    }
}
