using System.Runtime.CompilerServices;
using Tizen.Applications;
using Tizen.TV.Application.Utility;


namespace Tizen.TV.DownloadableApplications
{
    /// <summary>
    /// Specifies the downloadable application features that app want to receive.
    /// </summary>
    public enum APPFeature
    {
        /// <summary>
        /// Indicates that the app receives featured my app info
        /// </summary>
        FEATURED_MYAPP = 0x00000001,

        /// <summary>
        /// Indicates that the app receives featured recommended app info.
        /// </summary>
        FEATURED_RECOMMONDED = 0x00000002,

        /// <summary>
        /// Indicates that the app receives featured my app and recommended app info
        /// </summary>
        FEATURED_MYAPP_AND_RECOMMONDED = (FEATURED_MYAPP | FEATURED_RECOMMONDED),

        /// <summary>
        /// Indicates that the app receives featured ambient app info.
        /// </summary>
        FEATURED_AMBIENT = 0x00000004,

        /// <summary>
        /// Indicates that the app receives featured all app info.
        /// </summary>
        FEATURED_ALL = 0xFFFF,

        /// <summary>
        /// Same as FEATURED_ALL.
        /// </summary>
        AllFeatures = FEATURED_ALL,
    }

    /// <summary>
    /// Specifies the App View Mode style.
    /// </summary>
    public enum APPViewMode : uint
    {
        /// <summary>
        /// Displays the most played apps on the top.
        /// </summary>
        MOSTLYPLAYED = 0,

        /// <summary>
        /// Displays the custom mode.
        /// </summary>
        CUSTOM,

        /// <summary>
        /// Displays the last downloaded apps on the top.
        /// </summary>
        LASTDOWNLOAD,

        /// <summary>
        /// Displays the alphabetical order by name.
        /// </summary>
        A_TO_Z,

        /// <summary>
        /// Displays the reverse alphabetical order by name.
        /// </summary>
        Z_TO_A,

        /// <summary>
        /// Displays the installed apps.
        /// </summary>
        INSTALLED_MODE,
    }

    /// <summary>
    /// Specifies the App Lock state
    /// </summary>
    public enum AppLock : uint
    {
        /// <summary>
        /// Indicate the App is not locked
        /// </summary>
        APP_UNLOCK = 0,

        /// <summary>
        /// Indicate the App is locked.
        /// </summary>
        APP_LOCK,
    }

    /// <summary>
    /// Specifies the WAS DB sync state
    /// </summary>
    public enum WASDBSyncState : uint
    {
        /// <summary>
        /// The initial setup for app syncup hasn't started yet.
        /// </summary>
        SETUP_NOT_START = 0x00,

        /// <summary>
        /// The initial setup for app syncup is ongoing.
        /// </summary>
        SETUP_DOING = 0x01,

        /// <summary>
        /// The initial setup for app syncup completed successfully.
        /// </summary>
        SETUP_SUCCESSFUL = 0x02,

        /// <summary>
        /// Same as SETUP_SUCCESSFUL.
        /// </summary>
        Success = SETUP_SUCCESSFUL,

        /// <summary>
        /// The initial setup for app syncup is restoring data.
        /// </summary>
        SETUP_RESTORE = 0x03,

        /// <summary>
        /// The initial setup for app syncup is an unknown state
        /// </summary>
        SETUP_UNKNOWN = 0xFF
    }
}
