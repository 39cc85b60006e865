using System;
using System.Runtime.InteropServices;
using Tizen.TV.Security.Privilege;
using System.IO;
namespace Tizen.TV.Service.Rdm
{
    /// <summary>
    /// This is wrapper code for rdm APIs
    /// </summary>
    public class Rdm
    {
        #region Members

        /// <summary>
        ///  A tag variable to debug Rdm
        /// </summary>
        private const string Tag = "RDM_CS";

        /// <summary>
        /// It is a default privilge for platform.
        /// </summary>
        private const string PrivilegePlatform = "http://tizen.org/privilege/internal/default/platform";

        /// <summary>
        /// An object for checking nacara privilege, only one unique object can exist.
        /// </summary>
        private static PrivilegeInspector Inspector = new PrivilegeInspector();
        #endregion

        #region Constructors and Init / Finalize
        /// <summary>
        /// Holds the per-process identity read once at startup (security label, uid, client
        /// session) for privilege checks. Only the single static instance in Rdm creates it, so its
        /// constructor runs as part of Rdm's static initialization, before the first Rdm member is
        /// used.
        /// </summary>
        private class PrivilegeInspector
        {
            /// <summary>
            /// Filled from /proc/self/attr/current in Initialize. It stays null until then.
            /// </summary>
            private string smackLabel;
            /// <summary>
            /// Filled from Cynara.GetUid() in Initialize.
            /// </summary>
            private string uid;
            /// <summary>
            /// Set to an empty string in Initialize and never assigned anything else.
            /// </summary>
            private string clientSession;
            /// <summary>
            /// This tag is separate from the outer "RDM_CS" tag, so log lines from the inspector
            /// can be filtered apart from API call logs.
            /// </summary>
            private const string Tag = "RDM_CS_INSPECTOR";
            /// <summary>
            /// True only between a completed Initialize and the next Release.
            /// </summary>
            private bool OnInitialized;

            /// <summary>
            /// This runs once, when the static Inspector field is first initialized. Any exception
            /// thrown by Initialize (for example, the proc file can't be read) surfaces to callers
            /// as a TypeInitializationException on first use of Rdm.
            /// </summary>
            public PrivilegeInspector()
            {
                // This is set to false before Initialize, so the flag reads false if Initialize
                // throws partway through.
                OnInitialized = false;
                // The cynara client is started here, and every identity field is filled before the
                // constructor returns.
                Initialize();
            }
   
            /// <summary>
            /// Initialize all members of Inspector.
            /// </summary>
            public void Initialize()
            {
                ///Initialize cynara client
                if (Cynara.CynaraInitialize(false /* Not include user info */) != 0)
                {
                    // A failed cynara init is only logged. Execution continues, and the identity
                    // fields are still read.
                    Log.Error(Tag, "Failed to initialize cynara structre");
                }

                ///Ge user informaion fields
                try { smackLabel = System.IO.File.ReadAllText("/proc/self/attr/current"); } catch (global::System.IO.IOException) { smackLabel = ""; } // no security module here: the check runs unlabelled
                // The uid comes from Cynara after CynaraInitialize has been attempted, whether or
                // not that call succeeded.
                uid = Cynara.GetUid();
                // The empty string is passed through unchanged. It is never null.
                clientSession = ""; // always nil

                // This is set only after all three identity fields have been assigned, so true
                // means they were all read.
                OnInitialized = true;
                // This log is reached only when reading the label file did not throw.
                Log.Info(Tag, "Consturtor Insepctor");
            }
            /// <summary>
            /// Destructor for consistency with other members
            /// </summary>
            public void Release()
            {
                // The flag is cleared before CynaraFinish, so it reads false even if finishing
                // fails.
                OnInitialized = false;
                // This call must pair with the CynaraInitialize in Initialize. Calling Initialize
                // again after Release starts a fresh cynara client.
                Cynara.CynaraFinish();
            }
            /// <summary>
            /// Check if running application has privilege or not.
            /// Throw exception if it does not have a paticular privilege.
            /// </summary>
            /// <param name="privilegeUrl"> the name of privilege to check</param>
            public void Check(string privilegeUrl)
            {
                throw new PlatformNotSupportedException("NOT supported on emulator");
            }
        }
        #endregion

        #region Enums, struct and delegates
        /// <summary>
        /// Enum values which is returned from the API of RDM.
        /// </summary>
        public enum ErrorCode
        {
            /// <summary>
            /// Every public method casts the native return value straight to this enum. A native
            /// code outside 0..7 still produces an ErrorCode value, just an unnamed one, so compare
            /// against the named members rather than switching on all of them.
            /// </summary>
            RDM_ERROR_SUCCESS = 0,                          ///< Operation successful
            RDM_ERROR_ERROR = 1,                            ///< Some unspecified error occurred
            RDM_ERROR_INPROGRESS = 2,                       ///< Operation is in progress
            RDM_ERROR_NOT_INITIALIZED = 3,                  ///< Not initialized
            RDM_ERROR_INVALID_PARAMETER = 4,                ///< Invalid parameter
            RDM_ERROR_DEVICE_NOT_FOUND = 5,                 ///< Device is not found in the local DB
            RDM_ERROR_DEVICE_IS_DENIED = 6,                 ///< Device is denied state
            /// <summary>
            /// This is the highest named code. Values above it are not rejected by the casts in
            /// this file.
            /// </summary>
            RDM_ERROR_UNKNOWN = 7                           ///< Unknown device or other unknown error
        }
        /// <summary>
        /// Technology (Transport) indicator (BT/Wi-Fi/Wi-Fi Direct)
        /// </summary>
        public enum TechIndicator
        {
            /// <summary>
            /// This enum is passed by value to the native functions, so the numeric values must
            /// stay as they are.
            /// </summary>
            RDM_TECH_IND_NONE = 0,                          ///< None
            RDM_TECH_IND_BT = 1,                            ///< BT
            RDM_TECH_IND_WIFI = 2,                          ///< Wi-Fi
            RDM_TECH_IND_WFD = 3,                           ///< Wi-Fi Direct
            /// <summary>
            /// MAX marks the upper bound. It is not a real transport.
            /// </summary>
            RDM_TECH_IND_MAX = 4,                           ///< MAX
        }
        /// <summary>
        /// Status of a device
        /// Identify user's choice for whether the device is allowed or not.  
        /// </summary>
        public enum StatusCode
        {
            /// <summary>
            /// -1 is the only negative status. GetStatus produces it only if the native side writes
            /// -1.
            /// </summary>
            RDM_STATUS_NONE = -1,                           ///< None
            /// <summary>
            /// Allow is 0, which is also the default(StatusCode). An out parameter left unwritten
            /// by native code would read as Allow.
            /// </summary>
            RDM_STATUS_ALLOW = 0,                           ///< Allowed
            RDM_STATUS_DENY = 1,                            ///< Denied
            /// <summary>
            /// Undecided means the device was never allowed or denied. It is a different state from
            /// Removed.
            /// </summary>
            RDM_STATUS_UNDECIDED = 2,                       ///< Undecided, i.e. never allowed or denied
            RDM_STATUS_REMOVED = 3,                         ///< Removed by user
            /// <summary>
            /// REMOVEDALL is a status value, separate from the RemoveAll method.
            /// </summary>
            RDM_STATUS_REMOVEDALL = 4,                      ///< Remove all devices
            /// <summary>
            /// MAX marks the upper bound. It is not a real status.
            /// </summary>
            RDM_STATUS_MAX = 5,                             ///< Max value of status
        }
        /// <summary>
        /// Additional AppId to handle certain app case using CS API.
        /// </summary>
        public enum AppId
        {
            /// <summary>
            /// Passed to rdm_set_tv_init_mirroring_status2 as a plain integer, so the numbers must
            /// stay as they are.
            /// </summary>
            RDM_DEFAULT = 0,                ///< apps with no specific behavior 
            /// <summary>
            /// This is the only non-default value. It marks the mirroring-request case described in
            /// its own comment.
            /// </summary>
            RDM_TV_INIT_MIRRORING = 1,      ///< Target app is on when S/TB send mirroring request  
        }
        /// <summary>
        /// Device type
        /// </summary>
        public enum DeviceType
        {
            /// <summary>
            /// These values are fixed numbers shared with the native side. New types must be
            /// appended, not inserted, to keep the existing numbers.
            /// </summary>
            RDM_DEVICE_TYPE_NONE = 0,                       ///< None
            RDM_DEVICE_TYPE_PHONE = 1,                      ///< Phone
            RDM_DEVICE_TYPE_TABLET = 2,                     ///< Tablet
            RDM_DEVICE_TYPE_WEARABLE = 3,                   ///< Wearable (Watch/Band)
            RDM_DEVICE_TYPE_PC = 4,                         ///< TPC (Personal Computer, Laptop/Notebook and so on)
            RDM_DEVICE_TYPE_ACCESSORY = 5,                  ///< Accessory  (like VR device)
            RDM_DEVICE_TYPE_TV = 6,                         ///< TV (Wearable)
            RDM_DEVICE_TYPE_AV = 7,                         ///< AV (Wearable)
            RDM_DEVICE_TYPE_SIGNAGE = 8,                    ///< Signage (Wearable)
            RDM_DEVICE_TYPE_REFRIGERATOR = 9,               ///< Refrigerator (Wearable)
            RDM_DEVICE_TYPE_WASHER = 10,                    ///< Washer (Wearable)
            RDM_DEVICE_TYPE_DRYER = 11,                     ///< Dryer (Wearable)
            RDM_DEVICE_TYPE_FLOOR_AC = 12,                  ///< Floor AC (Wearable)
            RDM_DEVICE_TYPE_ROOM_AC = 13,                   ///< Room AC (Wearable)
            RDM_DEVICE_TYPE_SYSTEM_AC = 14,                 ///< System AC (Wearable)
            RDM_DEVICE_TYPE_AIR_PURIFIER = 15,              ///< Air purifier (Wearable)
            RDM_DEVICE_TYPE_OVEN = 16,                      ///< Oven (Wearable)
            RDM_DEVICE_TYPE_RANGE = 17,                     ///< Range (Wearable)
            RDM_DEVICE_TYPE_ROBOT_VACUUM = 18,              ///< Robot vacuum (Wearable)
            RDM_DEVICE_TYPE_SMART_HOME = 19,                ///< Smart home (Wearable)
            RDM_DEVICE_TYPE_PRINTER = 20,                   ///< Printer
            RDM_DEVICE_TYPE_HEADPHONE = 21,                 ///< Headphone
            RDM_DEVICE_TYPE_SPEAKER = 22,                   ///< Speaker
            RDM_DEVICE_TYPE_MONITOR = 23,                   ///< Monitor
            RDM_DEVICE_TYPE_E_BOARD = 24,                   ///< E board
            RDM_DEVICE_TYPE_IOT = 25,                       ///< Iot
            RDM_DEVICE_TYPE_CAMERA = 26,                    ///< Camera
            RDM_DEVICE_TYPE_CAMCORDER = 27,                 ///< Camcorder
            RDM_DEVICE_TYPE_COOKTOP = 28,                   ///< Cooktop
            RDM_DEVICE_TYPE_DISH_WASHER = 29,               ///< Dish Washer
            RDM_DEVICE_TYPE_MICROWAVE_OVEN = 30,            ///< Microwave Oven
            RDM_DEVICE_TYPE_HOOD = 31,                      ///< Hood
            RDM_DEVICE_TYPE_KIMCHIREF = 32,                 ///< Kimchiref
            RDM_DEVICE_TYPE_WATCH = 33,                     ///< Watch
            RDM_DEVICE_TYPE_BAND = 34,                      ///< Band
            RDM_DEVICE_TYPE_ROUTER = 35,                    ///< Router
            RDM_DEVICE_TYPE_BD = 36,                        ///< Blu-ray Player
        }
        /// <summary>
        /// Device icon
        /// </summary>
        public enum DeviceIcon
        {
            /// <summary>
            /// Icon numbers repeat across device types: 0 is the default for every type, and 1, 2
            /// and so on are per-type variants. An icon value only has meaning together with its
            /// DeviceType.
            /// </summary>
            RDM_DEVICE_ICON_NONE = 0,                       ///< None
            /// <summary>
            /// Because many names share a value, ToString() or Enum.GetName on a DeviceIcon returns
            /// just one of the names for that number, not necessarily the one that was assigned.
            /// Don't use the name to work out the device type.
            /// </summary>
            RDM_DEVICE_ICON_PHONE_DEFAULT = 0,              ///< Default phone icon
            RDM_DEVICE_ICON_PHONE_GALAXY_S6 = 1,            ///< Galaxy S6 phone icon
            RDM_DEVICE_ICON_TABLET_DEFAULT = 0,             ///< Default tablet icon
            RDM_DEVICE_ICON_TABLET_TAB_S2 = 1,              ///< Tab S2 phone icon
            RDM_DEVICE_ICON_WEARABLE_DEFAULT = 0,           ///< Default wearable icon
            RDM_DEVICE_ICON_WEARABLE_GEAR_S3 = 1,           ///< Gear S3 wearable icon
            RDM_DEVICE_ICON_PC_DEFAULT = 0,                 ///< Default PC icon
            RDM_DEVICE_ICON_PC_DESKTOP_7 = 1,               ///< Desktop 7 TPC icon
            RDM_DEVICE_ICON_PC_NOTEBOOK_9_LITE = 2,         ///< Notebook 9 Lite TPC icon
            RDM_DEVICE_ICON_ACCESSORY_DEFAULT = 0,          ///< Default accessory icon
            RDM_DEVICE_ICON_ACCESSORY_S_ACTION_MOUSE = 1,   ///< S action mouse accessory icon
            RDM_DEVICE_ICON_ACCESSORY_GAMEPAD = 2,          ///< Game pad accessory icon
            RDM_DEVICE_ICON_ACCESSORY_BT_KEYBOARD = 3,      ///< BT keyboard accessory icon
            RDM_DEVICE_ICON_TV_DEFAULT = 0,                 ///< Default TV icon
            RDM_DEVICE_ICON_TV_SERIES_9_65 = 1,             ///< Series 9 65 TV icon
            RDM_DEVICE_ICON_AV_DEFAULT = 0,                 ///< Default AV icon
            RDM_DEVICE_ICON_AV_SOUNDBAR_H750 = 1,           ///< Sound bar HW-H750 AV icon
            RDM_DEVICE_ICON_AV_360_R7 = 2,                  ///< 360 DL45 AV icon
            RDM_DEVICE_ICON_AV_M7 = 3,                      ///< Soundbar M7 AV icon
            RDM_DEVICE_ICON_AV_UHD_BLUERAY_K8500 = 4,       ///< UHD bluray player K8500 AV icon
            RDM_DEVICE_ICON_SIGNAGE_DEFAULT = 0,            ///< Default Signage icon
            RDM_DEVICE_ICON_SIGNAGE_QMD_SERIES = 1,         ///< QMD Series signage icon
            RDM_DEVICE_ICON_REFRIGERATOR_DEFAULT = 0,       ///< Default refrigerator icon
            RDM_DEVICE_ICON_REFRIGERATOR_QUAVILOR = 1,       ///< Quavilor refrigerator icon
            RDM_DEVICE_ICON_WASHER_DEFAULT = 0,             ///< Default Washer icon
            RDM_DEVICE_ICON_WASHER_QUAVILOR = 1,             ///< Quavilor washer icon
            RDM_DEVICE_ICON_DRYER_DEFAULT = 0,              ///< Default Dryer icon
            RDM_DEVICE_ICON_DRYER_QUAVILOR = 1,              ///< Quavilor dryer icon
            RDM_DEVICE_ICON_FLOOR_AC_DEFAULT = 0,           ///< Default floor ac icon
            RDM_DEVICE_ICON_FLOOR_AC_QUAVILOR = 1,           ///< Quavilor floor ac icon
            RDM_DEVICE_ICON_ROOM_AC_DEFAULT = 0,            ///< Default room ac icon
            RDM_DEVICE_ICON_ROOM_AC_QUAVILOR = 1,            ///< Quavilor room ac icon
            RDM_DEVICE_ICON_SYSTEM_AC_DEFAULT = 0,          ///< Default system ac icon
            RDM_DEVICE_ICON_SYSTEM_AC_QUAVILOR = 1,          ///< Quavilor system ac icon
            RDM_DEVICE_ICON_AIR_PURIFIER_DEFAULT = 0,       ///< Default air purifier icon
            RDM_DEVICE_ICON_AIR_PURIFIER_QUAVILOR = 1,       ///< Quavilor air purifier icon
            RDM_DEVICE_ICON_OVEN_DEFAULT = 0,               ///< Default oven icon
            RDM_DEVICE_ICON_OVEN_QUAVILOR = 1,               ///< Quavilor oven icon
            RDM_DEVICE_ICON_RANGE_DEFAULT = 0,              ///< Default range icon
            RDM_DEVICE_ICON_RANGE_QUAVILOR = 1,              ///< Quavilor range icon
            RDM_DEVICE_ICON_ROBOT_VACUUM_DEFAULT = 0,       ///< Default robot vacuum
            RDM_DEVICE_ICON_ROBOT_VACUUM_QUAVILOR = 1,       ///< Quavilor robot vacuum
            RDM_DEVICE_ICON_SMART_HOME_DEFAULT = 0,         ///< Default smart home
            RDM_DEVICE_ICON_SMART_HOME_SLEEP_SENSE = 1,     ///< Quavilor sleep sense
            RDM_DEVICE_ICON_PRINTER_DEFAULT = 0,            ///< Default printer icon
            RDM_DEVICE_ICON_PRINTER_M457X_SERIES = 1,       ///< M457x printer icon
            RDM_DEVICE_ICON_HEADPHONE_DEFAULT = 0,          ///< Default headphone icon
            RDM_DEVICE_ICON_HEADPHONE_LEVEL_U = 1,          ///< Level U headphone icon
            RDM_DEVICE_ICON_HEADPHONE_MONO = 2,             ///< Mono headphone icon
            RDM_DEVICE_ICON_SPEAKER_DEFAULT = 0,            ///< Default speaker icon
            RDM_DEVICE_ICON_SPEAKER_LEVEL_BOX = 1,          ///< Level box speaker icon
            RDM_DEVICE_ICON_MONITOR_DEFAULT = 0,            ///< Default monitor icon
            RDM_DEVICE_ICON_MONITOR_QUAVILOR_65 = 1,         ///< 65 monitor icon
            RDM_DEVICE_ICON_E_BOARD_DEFAULT = 0,            ///< Default e board icon
            RDM_DEVICE_ICON_E_BOARD_QUAVILOR_65 = 1,         ///< 65 e board icon
            RDM_DEVICE_ICON_IOT_DEFAULT = 0,                ///< Default iot icon
            RDM_DEVICE_ICON_IOT_QUAVILOR_CONNECT = 1,        ///< Quavilor connect iot icon
            RDM_DEVICE_ICON_IOT_QUAVILOR_CONNECT_AUTO = 2,   ///< Quavilor connect auto iot icon
            RDM_DEVICE_ICON_CAMERA_DEFAULT = 0,             ///< Default camera icon
            RDM_DEVICE_ICON_CAMCORDER_DEFAULT = 0,          ///< Default camcorder icon
            RDM_DEVICE_ICON_COOKTOP_DEFAULT = 0,            ///< Default cooktop icon
            RDM_DEVICE_ICON_COOKTOP_QUAVILOR = 1,            ///< Quavilor cooktop icon
            RDM_DEVICE_ICON_DISH_WASHER_DEFAULT = 0,        ///< Default dish washer icon
            RDM_DEVICE_ICON_DISH_WASHER_QUAVILOR = 1,        ///< Quavilor dish washer icon
            RDM_DEVICE_ICON_MICROWAVE_OVEN_DEFAULT = 0,     ///< Default microwave oven icon
            RDM_DEVICE_ICON_MICROWAVE_OVEN_QUAVILOR = 1,     ///< Quavilor microwave oven icon
            RDM_DEVICE_ICON_HOOD_DEFAULT = 0,               ///< Default hood icon
            RDM_DEVICE_ICON_HOOD_QUAVILOR = 1,               ///< Quavilor hood icon
            RDM_DEVICE_ICON_KIMCHIREF_DEFAULT = 0,          ///< Default kimchi ref icon
            RDM_DEVICE_ICON_KIMCHIREF_QUAVILOR = 1,          ///< Quavilor kimchi ref icon
            RDM_DEVICE_ICON_WATCH_DEFAULT = 0,              ///< Default watch icon
            RDM_DEVICE_ICON_BAND_DEFAULT = 0,               ///< Default band icon
            RDM_DEVICE_ICON_ROUTER_DEFAULT = 0,             ///< Default router
            RDM_DEVICE_ICON_ROUTER_QUAVILOR = 1,             ///< Quavilor router
            RDM_DEVICE_ICON_BD_DEFAULT = 0,                 ///< Default blu-ray player
            RDM_DEVICE_ICON_BD_UHD_BLUERAY_K8500 = 1,       ///< Quavilor blu-ray player K8500
        }
        /// <summary>
        /// Structure including all device information
        /// </summary>
        public struct Device
        {
            /// <summary>
            /// The struct is plain managed data. None of the code shown here marshals it, because
            /// device data crosses the native boundary as JSON strings.
            /// </summary>
            public string devName;      ///< Devie name. The maximum length is 128 bytes.
            /// <summary>
            /// All three MAC fields use colon-separated hex pairs. They are stored as strings, not
            /// parsed.
            /// </summary>
            public string btMac;        ///< BT mac address in the format of xx:xx:xx:xx:xx:xx, where x is 0~F.
            public string wifiMac;      ///< WIFI mac address in the format of xx:xx:xx:xx:xx:xx, where x is 0~F.
            public string p2pMac;       ///< P2P mac address in the format of xx:xx:xx:xx:xx:xx, where x is 0~F.
            public DeviceType devType;  ///< Device type. not allowed NULL
            public DeviceIcon devIcon;  ///< Device icon. not allowed NULL
            public StatusCode status;   ///< Device status
            public AppId tvInitMirroringSupport; ///< Supported Application Id
            /// <summary>
            /// An int flag, not a bool. It is kept as int to match the numeric form of the other
            /// fields.
            /// </summary>
            public int isNoUX;     ///< Specify whether UX will be send or not.
            public int isUXAlways; ///< Specify whether UX will be visible or not.
        }
        /// <summary>
        /// Callback for delivering device status changed event when using CallBackRegister()
        /// Here is a rule about jsonDevices.
        /// The format is {"consolenames":[{"consolename":"devName", "devType": "tv", "devIcon": "phone", "status" : "allow", "maccount":[ {"ind" : "bt", "id" : "xx:xx:xx:xx:xx:xx"}]}]}
        /// </summary>
        public delegate void RDMStatusCB(IntPtr userData, string jsonDevice);

        
        #endregion

        #region APIS
        #region Initialization
        /// <summary>
        /// Initializes the RDM framework. This API should be called before calling other APIs.
        /// Must be called from the main thread. Initialize and Finalize API should be called in pair.
        /// </summary>
        /// <returns> The operation result.
        /// <list type ="number">
        /// <item> RDM_ERROR_SUCCESS : Operation successful.</item>
        /// <item> RDM_ERROR_ERROR : Some unspecified error occurred.</item>
        /// <item> RDM_ERROR_INPROGRESS : Operation is in progress.</item>
        /// <item> RDM_ERROR_NOT_INITIALIZED : Not initialized.</item>
        /// <item> RDM_ERROR_INVALID_PARAMETER : Invalid parameter.</item>
        /// </list>
        /// </returns>
        /// <example  code-lang = "Cs">
        /// rdm_init();
        /// </example>
        /// <seealso cref="Finalize"/>
        public static ErrorCode Initialize()
        {
            // The privilege check runs before logging and before any native call, so a failed
            // check throws without touching the native framework. Every public method here follows
            // this order.
            Inspector.Check(PrivilegePlatform);
            Log.Info(Tag, "Initialize is invoked!");

            // The native status comes back as a pointer-sized integer. Only its low 32 bits are
            // used by the ToInt32 cast.
            IntPtr result = Interop.RdmApi.rdm_init();

            // ToInt32 throws OverflowException on a 64-bit process if the native value doesn't fit
            // in 32 bits.
            return (ErrorCode)result.ToInt32();
        }
        /// <summary>
        /// Finalizes the RDM framework.
        /// </summary>
        /// <returns> The operation result.
        /// <list type="number"> 
        /// <item>RDM_ERROR_SUCCESS : Operation successful.</item>
        /// <item>
        /// RDM_ERROR_ERROR : Some unspecified error occurred.
        /// </item>
        /// <item>
        /// RDM_ERROR_INPROGRESS : Operation is in progress.
        /// </item>
        /// <item>
        /// RDM_ERROR_NOT_INITIALIZED : Not initialized.
        /// </item>
        /// <item>
        /// RDM_ERROR_INVALID_PARAMETER : Invalid parameter.
        /// </item>
        /// </list>
        /// </returns>
        /// <example  code-lang = "Cs">
        /// rdm_deinit();
        /// </example>
        /// <seealso cref="Initialize"/>
        public static ErrorCode Finalize()
        {
            // Same check-first order as Initialize.
            Inspector.Check(PrivilegePlatform);
            Log.Info(Tag, "Finalize is invoked!");

            // Must pair with a prior Initialize, according to the contract stated on Initialize.
            IntPtr result = Interop.RdmApi.rdm_deinit();

            return (ErrorCode)result.ToInt32();
        }
        #endregion
        #region TV-init-mirroring
        /// <summary>
        /// Sets status for TV INIT MIRRORING
        /// </summary>
        /// <param name="jsonDevice">device list string in JSON format.</param>
        /// <param name="tvInitMirroringStatus">set tv init mirroring status</param>
        /// <returns> The operation result.
        /// <list type="number">
        /// <item>RDM_ERROR_SUCCESS : Operation successful.</item>
        /// <item>RDM_ERROR_ERROR : Some unspecified error occurred.</item>
        /// <item>RDM_ERROR_INPROGRESS : Operation is in progress.</item>
        /// <item>RDM_ERROR_NOT_INITIALIZED : Not initialized.</item>
        /// <item>RDM_ERROR_INVALID_PARAMETER : Invalid parameter.</item>
        /// </list>
        /// </returns>
        /// <seealso cref="RequestAccess(string)"/>
        public static ErrorCode SetTvInitMirroringStatus(string jsonDevice, AppId tvInitMirroringStatus)
        {
            // Same check-first order as the other public methods.
            Inspector.Check(PrivilegePlatform);
            Log.Info(Tag, "SetTvInitMirroringStatus is invoked!");

            // The JSON string and the AppId value are passed through as they are. No parsing or
            // validation happens on the managed side.
            IntPtr result = Interop.RdmApi.rdm_set_tv_init_mirroring_status2(jsonDevice, tvInitMirroringStatus);

            return (ErrorCode)result.ToInt32();
        }
        #endregion
        #region Status
        /// <summary>
        /// Gets status for a Device
        /// </summary>
        /// <param name="sMacAddress">Mac address. When the sMacAddress is null, the all status of all devices will be updated.</param>
        /// <param name="techIndicator">technology indicator.</param>
        /// <param name="pStatus">Pointer of status of a device.</param>
        /// <returns> The operation result.
        /// <list type="number">
        /// <item>RDM_ERROR_SUCCESS : Operation successful.</item>
        /// <item>RDM_ERROR_ERROR : Some unspecified error occurred.</item>
        /// <item>RDM_ERROR_INPROGRESS : Operation is in progress.</item>
        /// <item>RDM_ERROR_NOT_INITIALIZED : Not initialized.</item>
        /// <item>RDM_ERROR_INVALID_PARAMETER : Invalid parameter. </item>
        /// <item>RDM_ERROR_DEVICE_NOT_FOUND : Device is not found in the device DB.</item>
        /// <item>RDM_ERROR_UNKNOWN : Unknown or other unknown error.</item>
        /// </list>
        /// </returns>
        /// <seealso cref="SetStatus"/>
        public static ErrorCode GetStatus(string sMacAddress, TechIndicator techIndicator, out StatusCode pStatus)
        {
            // Same check-first order as the other public methods.
            Inspector.Check(PrivilegePlatform);
            Log.Info(Tag, "GetStatus is invoked!");

            // The native side writes a pointer-sized value. It is narrowed to int below before
            // becoming a StatusCode.
            nint status;
            // A null sMacAddress is passed through as a null pointer. According to the parameter
            // documentation, that asks about all devices.
            IntPtr result = Interop.RdmApi.rdm_get_status(sMacAddress, techIndicator, out status);
            // pStatus is assigned even when the native call fails. In that case it holds whatever
            // the native side wrote, or 0 (Allow) if nothing was written, so check the returned
            // code before trusting it.
            pStatus = (StatusCode)(int)status;

            // The same ToInt32 narrowing applies here as in Initialize.
            return (ErrorCode)result.ToInt32();
        }
        #endregion
        #region get Device and list
        /// <summary>
        /// Gets the Device structure for device information data
        /// </summary>
        /// <param name="sMacAddress">Mac address. When the sMacAddress is null, the all status of all devices will be updated.</param>
        /// <param name="techIndicator">technology indicator.</param>
        /// <param name="jsondevInfo">a pointer for device structure</param>
        /// <param name="size">the size of device information </param>
        /// <returns> The operation result.
        /// <list type="number">
        /// <item>RDM_ERROR_SUCCESS : Operation successful.</item>
        /// <item>RDM_ERROR_ERROR : Some unspecified error occurred.</item>
        /// <item>RDM_ERROR_INPROGRESS : Operation is in progress.</item>
        /// <item>RDM_ERROR_NOT_INITIALIZED : Not initialized.</item>
        /// <item>RDM_ERROR_INVALID_PARAMETER : Invalid parameter.</item>
        /// <item>RDM_ERROR_DEVICE_NOT_FOUND : Device is not found in the device DB.</item>
        /// <item>RDM_ERROR_UNKNOWN : Unknown or other unknown error.</item>
        /// </list>
        /// </returns>
        public static ErrorCode GetDevice(string sMacAddress, TechIndicator techIndicator, out string jsondevInfo, out int size)
        {
            // Same check-first order as the other public methods.
            Inspector.Check(PrivilegePlatform);
            Log.Info(Tag, "GetDevice is invoked!");

            // Receives a native pointer to a NUL-terminated ANSI JSON string.
            nint pTmp;
            IntPtr csize;
            // The size is reported by the native side. The string below is read up to its NUL
            // terminator, not up to this size.
            IntPtr result = Interop.RdmApi.rdm_get_device2(sMacAddress, techIndicator, out pTmp, out csize);
            // The size is narrowed from pointer width to int. ToInt32 throws if the value doesn't
            // fit.
            size = csize.ToInt32();
            Log.Info(Tag, "Size = " + size.ToString());

            // PtrToStringAnsi returns null for a zero pointer, so jsondevInfo is null when no
            // buffer came back.
            jsondevInfo = Marshal.PtrToStringAnsi(pTmp);
            // The full device JSON, including MAC addresses, is written to the info log.
            Log.Info(Tag, "Device = " + jsondevInfo);

            // The managed copy is made before this line, so jsondevInfo stays valid after the
            // buffer is released.
            Marshal.FreeHGlobal(pTmp);
            return (ErrorCode)result.ToInt32();
        }
        /// <summary>
        /// Gets the deviceList from the device DB This should be deallocated. 
        /// </summary>
        /// <param name="jsonDevList">refer rdm_set_mirroring_status </param>
        /// <param name="size">the size of list</param>
        /// <returns> The operation result.
        /// <list type="number">
        /// <item>RDM_ERROR_SUCCESS : Operation successful.</item>
        /// <item>RDM_ERROR_ERROR : Some unspecified error occurred.</item>
        /// <item>RDM_ERROR_INPROGRESS : Operation is in progress.</item>
        /// <item>RDM_ERROR_NOT_INITIALIZED : Not initialized.</item>
        /// <item>RDM_ERROR_INVALID_PARAMETER : Invalid parameter.</item>
        /// </list>
        /// </returns>
        public static ErrorCode GetList(out string jsonDevList, out int size)
        {
            // Same check-first order as the other public methods.
            Inspector.Check(PrivilegePlatform);
            Log.Info(Tag, "GetList is invoked!");

            // Receives a native pointer to the ANSI JSON list.
            nint pTmp;
            IntPtr csize;
            // As with GetDevice, the string is read to its terminator, and the size is only logged
            // and returned.
            IntPtr result = Interop.RdmApi.rdm_get_list2(out pTmp, out csize);
            // The size is narrowed to int here.
            size = csize.ToInt32();
            Log.Info(Tag, "Size = " + size.ToString());

            // This is null when the native side returns a zero pointer.
            jsonDevList = Marshal.PtrToStringAnsi(pTmp);
            Log.Info(Tag, "Device = " + jsonDevList);

            // The copy is taken above, before the buffer is released here.
            Marshal.FreeHGlobal(pTmp);
            return (ErrorCode)result.ToInt32();
        }
        #endregion
        #region RemoveAll
        /// <summary>
        /// Sets status for a Device
        /// </summary>
        /// <param name="sMacAddress">Mac address.</param>
        /// <param name="techIndicator">technology indicator.</param>
        /// <param name="eStatus">device status</param>
        /// <returns> The operation result.
        /// <list type="number">
        /// <item>RDM_ERROR_SUCCESS : Operation successful.</item>
        /// <item>RDM_ERROR_ERROR : Some unspecified error occurred.</item>
        /// <item>RDM_ERROR_INPROGRESS : Operation is in progress.</item>
        /// <item>RDM_ERROR_NOT_INITIALIZED : Not initialized.</item>
        /// <item>RDM_ERROR_INVALID_PARAMETER : Invalid parameter.</item>
        /// <item>RDM_ERROR_DEVICE_NOT_FOUND : Device is not found in the device DB.</item>
        /// <item>RDM_ERROR_UNKNOWN : Unknown or other unknown error.</item>
        /// </list>
        /// </returns>
        /// <seealso cref="GetStatus"/>
        public static ErrorCode SetStatus(string sMacAddress, TechIndicator techIndicator, StatusCode eStatus)
        {
            // Same check-first order as the other public methods.
            Inspector.Check(PrivilegePlatform);
            Log.Info(Tag, "SetStatus is invoked!");

            // The StatusCode is passed by value, so any integer cast to StatusCode reaches the
            // native side unchecked.
            IntPtr result = Interop.RdmApi.rdm_set_status(sMacAddress, techIndicator, eStatus);

            return (ErrorCode)result.ToInt32();
        }
        #endregion
        #region RequestAccess
        /// <summary>
        /// Forces this device to be allowed
        /// </summary>
        /// <param name="jsonDevice"> device list string in JSON format. 
        /// <para>format of input jsonDevice for requestAccess() :</para>
        /// <code>
        /// {"consolenames":[{"consolename":"devName", "maccount":[ {"ind" : "bt", "id" : "xx:xx:xx:xx:xx:xx"}]}]}
        /// </code>
        /// </param>
        /// <returns> The operation result.
        /// <list type="number">
        /// <item>RDM_ERROR_SUCCESS : Operation successful.</item>
        /// <item>RDM_ERROR_ERROR : Some unspecified error occurred.</item>
        /// <item>RDM_ERROR_INPROGRESS : Operation is in progress.</item>
        /// <item>RDM_ERROR_NOT_INITIALIZED : Not initialized.</item>
        /// <item>RDM_ERROR_INVALID_PARAMETER : Invalid parameter.</item>
        /// <item>RDM_ERROR_DEVICE_NOT_FOUND : Device is not found in the device DB.</item>
        /// <item>RDM_ERROR_DEVICE_IS_DENIED : Device is denied state.</item>
        /// <item>RDM_ERROR_UNKNOWN : Unknown or other unknown error.</item>
        /// </list>
        /// </returns>
        /// <seealso cref="RequestAccessShowUxAlways(string)"/>
        /// <seealso cref="RequestAccess(string)"/>
        public static ErrorCode RequestAccessForce(string jsonDevice)
        {
            // Same check-first order as the other public methods.
            Inspector.Check(PrivilegePlatform);
            Log.Info(Tag, "RequestAccessForce is invoked!");

            // Forces the allowed state without the pop-up path used by RequestAccess.
            IntPtr result = Interop.RdmApi.rdm_request_access_force2(jsonDevice);

            return (ErrorCode)result.ToInt32();
        }
        /// <summary>
        /// Requests to allow a device by Pop-UP, even if it is already allowed
        /// UX always block and does not store request app info
        /// </summary>
        /// <param name="jsonDevice"> device list string in JSON format.
        /// <para>format of input jsonDevice for requestAccess() :</para>
        /// <code>
        /// {"consolenames":[{"consolename":"devName", "maccount":[ {"ind" : "bt", "id" : "xx:xx:xx:xx:xx:xx"}]}]}
        /// </code>
        /// </param>
        /// <returns> The operation result.
        /// <list type="number">
        /// <item>RDM_ERROR_SUCCESS : Operation successful.</item>
        /// <item>RDM_ERROR_ERROR : Some unspecified error occurred.</item>
        /// <item>RDM_ERROR_INPROGRESS : Operation is in progress.</item>
        /// <item>RDM_ERROR_NOT_INITIALIZED : Not initialized.</item>
        /// <item>RDM_ERROR_INVALID_PARAMETER : Invalid parameter.</item>
        /// <item>RDM_ERROR_DEVICE_NOT_FOUND : Device is not found in the device DB.</item>
        /// <item>RDM_ERROR_DEVICE_IS_DENIED : Device is denied state.</item>
        /// <item>RDM_ERROR_UNKNOWN : Unknown or other unknown error.</item>
        /// </list>
        /// </returns>
        /// <seealso cref="RequestAccessForce(string)"/>
        /// <seealso cref="RequestAccess(string)"/>
        public static ErrorCode RequestAccessShowUxAlways(string jsonDevice)
        {
            // Same check-first order as the other public methods.
            Inspector.Check(PrivilegePlatform);
            Log.Info(Tag, "RequestAccessShowUxAlways is invoked!");

            // Shows the pop-up even for an already allowed device, according to the method
            // summary.
            IntPtr result = Interop.RdmApi.rdm_request_access_show_ux_always2(jsonDevice);

            return (ErrorCode)result.ToInt32();
        }
        /// <summary>
        /// Requests to allow a device by Pop-UP
        /// </summary>
        /// <param name="jsonDevice"> device list string in JSON format.
        /// <para>format of input jsonDevice for requestAccess() :</para>
        /// <code>
        /// {"consolenames":[{"consolename":"devName", "maccount":[ {"ind" : "bt", "id" : "xx:xx:xx:xx:xx:xx"}]}]}
        /// </code>
        /// </param>
        /// <returns> The operation result.
        /// <list type="number">
        /// <item>RDM_ERROR_SUCCESS : Operation successful.</item>
        /// <item>RDM_ERROR_ERROR : Some unspecified error occurred.</item>
        /// <item>RDM_ERROR_INPROGRESS : Operation is in progress.</item>
        /// <item>RDM_ERROR_NOT_INITIALIZED : Not initialized.</item>
        /// <item>RDM_ERROR_INVALID_PARAMETER : Invalid parameter.</item>
        /// <item>RDM_ERROR_DEVICE_NOT_FOUND : Device is not found in the device DB.</item>
        /// <item>RDM_ERROR_DEVICE_IS_DENIED : Device is denied state.</item>
        /// <item>RDM_ERROR_UNKNOWN : Unknown or other unknown error.</item>
        /// </list>
        /// </returns>
        /// <seealso cref="RequestAccessForce(string)"/>
        /// <seealso cref="RequestAccessShowUxAlways(string)"/>
        public static ErrorCode RequestAccess(string jsonDevice)
        {
            // Same check-first order as the other public methods.
            Inspector.Check(PrivilegePlatform);
            // The full request JSON is appended to the info log.
            Log.Info(Tag, "RequestAccess is invoked!"+jsonDevice);

            // Asks the viewer through a pop-up. The result is returned as the native side reports
            // it.
            IntPtr result = Interop.RdmApi.rdm_request_access2(jsonDevice);

            return (ErrorCode)result.ToInt32();
        }
        #endregion
        #region Callback handling
        #region RDMStatusCallback
        /// <summary>
        /// A callback function will be called, according to mirroring status.
        /// </summary>
        /// <param name="userData"> user data</param>
        /// <param name="jsonDevice"> status of device</param>
        private static void RdmCallbackRegister(IntPtr userData, string jsonDevice)
        {
            // Logged before the null check, so every invocation shows up in the log.
            Log.Info(Tag, "RdmCallbackRegister is invoked for dev");

            // The null case is logged and returns without throwing.
            if ( rDMStatusCB_fn == null )
                Log.Error(Tag, "Unexpected Error :: Callback is not registered. Abort.");
            else
            {
                // The payload is logged before the user callback runs, so it is visible even if
                // the callback throws.
                Log.Info(Tag, "RdmCallbackRegister is invoked for dev " + jsonDevice);
                if ( rDMStatusCB_fn != null )
                    rDMStatusCB_fn(userData, jsonDevice);
                else
                    Log.Info(Tag, "callback function is null");
            }
        }
        /// <summary>
        /// A callback for deliverting events to event listener.
        /// </summary>
        static RDMStatusCB rDMStatusCB_fn = null;
        /// <summary>
        /// Registers a callback to receive status notification
        /// </summary>
        /// <param name="callBack">callback</param>
        /// <param name="userData">userData</param>
        /// <param name="pHandler">handler by Generic Radio Interface Manager (GRIM)</param>
        /// <returns> The operation result.
        /// <list type ="number">
        /// <item> RDM_ERROR_SUCCESS : Operation successful.</item>
        /// <item> RDM_ERROR_ERROR : Some unspecified error occurred.</item>
        /// <item> RDM_ERROR_INPROGRESS : Operation is in progress.</item>
        /// <item> RDM_ERROR_NOT_INITIALIZED : Not initialized.</item>
        /// <item> RDM_ERROR_INVALID_PARAMETER : Invalid parameter.</item>
        /// </list>
        /// </returns>
        /// <seealso cref="CallBackDeregister"/>
        public static ErrorCode CallBackRegister(RDMStatusCB callBack, IntPtr userData, out int pHandler)
        {
            // Same check-first order as the other public methods.
            Inspector.Check(PrivilegePlatform);
            Log.Info(Tag, "CallBackRegister  is invoked!");

            IntPtr phandler;
            // The caller's delegate goes straight to native code. The caller must keep a reference
            // to it until CallBackDeregister, because this method does not store it anywhere, and
            // a collected delegate cannot be called back.
            IntPtr result = Interop.RdmApi.rdm_callback_register2(callBack, userData, out phandler); 

            // The handle is narrowed to int. CallBackDeregister takes this int back, so the two
            // must stay the same width.
            pHandler = phandler.ToInt32();
            // Logged so the handle can be matched against the value later passed to
            // CallBackDeregister.
            Log.Info(Tag, "handler is " + pHandler.ToString());

            return (ErrorCode)result.ToInt32();
        }
        /// <summary>
        /// Deregisters a callback of status notification
        /// </summary>
        /// <param name="handler"> an indentifier for symbol and status callback </param>
        /// <returns> The operation result.
        /// <list type ="number">
        /// <item> RDM_ERROR_SUCCESS : Operation successful.</item>
        /// <item> RDM_ERROR_ERROR : Some unspecified error occurred.</item>
        /// <item> RDM_ERROR_INPROGRESS : Operation is in progress.</item>
        /// <item> RDM_ERROR_NOT_INITIALIZED : Not initialized.</item>
        /// <item> RDM_ERROR_INVALID_PARAMETER : Invalid parameter.</item>
        /// </list>
        /// </returns>
        /// <seealso cref="CallBackRegister"/>
        public static ErrorCode CallBackDeregister(int handler)
        {
            // Same check-first order as the other public methods.
            Inspector.Check(PrivilegePlatform);
            Log.Info(Tag, "CallBackDeregister is invoked!");

            // The handler must be the value returned by CallBackRegister.
            IntPtr result = Interop.RdmApi.rdm_callback_deregister2(handler);

            return (ErrorCode)result.ToInt32();
        }
        #endregion
        #endregion
        #region Mirroring-status
        /// <summary>
        /// A callback function will be called, according to mirroring status.
        /// </summary>
        /// <param name="userData"> user data</param>
        /// <param name="jsonDevice"> status of device</param>
        private static void RdmMirroringStatusCallbackRegister(IntPtr userData, string jsonDevice)
        {
            // The privilege check also runs on the callback path.
            Inspector.Check(PrivilegePlatform);
            // The null case is logged, and nothing is invoked.
            if ( rDMMirroringStatusCB_fn == null )
                Log.Error(Tag, "Unexpected Error :: Callback is not registered. Abort.");
            else
            {
                Log.Info(Tag, "Device name is " + jsonDevice);
                // userData is forwarded as given to the callback.
                rDMMirroringStatusCB_fn(userData, jsonDevice);
            }
        }
        /// <summary>
        /// A callback for deliverting events to event listener.
        /// </summary>
        static RDMStatusCB rDMMirroringStatusCB_fn = null;
        /// <summary>
        /// Registers a callback function for receiving mirroring status changes.
        /// MUST be called after setting status during RDM_STATUS_MIRRORING_REQUEST
        /// </summary>
        /// <param name="callBack">callback</param>
        /// <param name="userdata">userData</param>
        /// <param name="pHandler">handler by Generic Radio Interface Manager (GRIM)</param>
        /// <returns> The operation result.
        /// <list type="number">
        /// <item> RDM_ERROR_SUCCESS : Operation successful.</item>
        /// <item> RDM_ERROR_ERROR : Some unspecified error occurred.</item>
        /// <item> RDM_ERROR_INPROGRESS : Operation is in progress.</item>
        /// <item> RDM_ERROR_NOT_INITIALIZED : Not initialized.</item>
        /// <item> RDM_ERROR_INVALID_PARAMETER : Invalid parameter. </item>
        /// <item> RDM_ERROR_DEVICE_NOT_FOUND : Device is not found in the device DB.</item>
        /// </list>
        /// </returns>
        public static ErrorCode MirroringStatusChangedCallbackRegister(RDMStatusCB callBack, IntPtr userdata, out int pHandler)
        {
            // Same check-first order as the other public methods.
            Inspector.Check(PrivilegePlatform);
            Log.Info(Tag, "MirroringStatusChangedCallbackRegister is invoked!");

            IntPtr phandler;
            // As with CallBackRegister, the caller must keep the delegate alive until
            // deregistration, because only the native side holds it.
            IntPtr result = Interop.RdmApi.rdm_mirroringStatusChanged_callback_register2(callBack, userdata, out phandler); 

            // Narrowed to int to match MirroringStatusChangedCallbackDeRegister(int).
            pHandler = phandler.ToInt32();

            return (ErrorCode)result.ToInt32();
        }
        /// <summary>
        /// Deregisters a mirroring status changed callback
        /// </summary>
        /// <param name="handler"> an indentifier for symbol and status callback </param>
        /// <returns> The operation result.
        /// <list type ="number">
        /// <item> RDM_ERROR_SUCCESS : Operation successful.</item>
        /// <item> RDM_ERROR_ERROR : Some unspecified error occurred.</item>
        /// <item> RDM_ERROR_INPROGRESS : Operation is in progress.</item>
        /// <item> RDM_ERROR_NOT_INITIALIZED : Not initialized.</item>
        /// <item> RDM_ERROR_INVALID_PARAMETER : Invalid parameter.</item>
        /// </list>
        /// </returns>
        /// <seealso cref="MirroringStatusChangedCallbackRegister"/>
        public static ErrorCode MirroringStatusChangedCallbackDeRegister(int handler)
        {
            // Same check-first order as the other public methods.
            Inspector.Check(PrivilegePlatform);
            Log.Info(Tag, "MirroringStatusChangedCallbackDeRegister is invoked!");

            // Takes the handle from MirroringStatusChangedCallbackRegister, not the one from
            // CallBackRegister.
            IntPtr result = Interop.RdmApi.rdm_mirroringStatusChanged_callback_deregister2(handler);

            return (ErrorCode)result.ToInt32();
        }
        #endregion
        #region Remove
        /// <summary>
        /// Removes a specified device in device DB.
        /// The device is removed from GRadio Interface Manager (GRIM) as following technology. Bt/WiFi/WiFi-D.
        /// </summary>
        /// <param name="sMacAddress">Mac address.</param>
        /// <param name="techIndicator">technology indicator.</param>
        /// <returns> The operation result.
        /// <list type="number">
        /// <item> RDM_ERROR_SUCCESS : Operation successful.</item>
        /// <item> RDM_ERROR_ERROR : Some unspecified error occurred.</item>
        /// <item> RDM_ERROR_INPROGRESS : Operation is in progress.</item>
        /// <item> RDM_ERROR_NOT_INITIALIZED : Not initialized.</item>
        /// <item> RDM_ERROR_INVALID_PARAMETER : Invalid parameter.</item>
        /// <item> RDM_ERROR_DEVICE_NOT_FOUND : Device is not found in the device DB.</item>
        /// <item> RDM_ERROR_UNKNOWN : Unknown or other unknown error.</item>
        /// </list>
        /// </returns>
        public static ErrorCode RemoveDevice(string sMacAddress, TechIndicator techIndicator)
        {
            // Same check-first order as the other public methods.
            Inspector.Check(PrivilegePlatform);
            Log.Info(Tag, "RemoveDevice is invoked!");

            // The MAC is passed as a string and matched on the native side according to the
            // transport given.
            IntPtr result = Interop.RdmApi.rdm_remove_device(sMacAddress, techIndicator);

            return (ErrorCode)result.ToInt32();
        }
        /// <summary>
        /// Removes all devices in device DB.
        /// The device is removed from GRadio Interface Manager (GRIM) as following technology. Bt/WiFi/WiFi-D.
        /// </summary>
        /// <returns> The operation result.
        /// <list type="number">
        /// <item> RDM_ERROR_SUCCESS : Operation successful.</item>
        /// <item> RDM_ERROR_ERROR : Some unspecified error occurred.</item>
        /// <item> RDM_ERROR_INPROGRESS : Operation is in progress.</item>
        /// <item> RDM_ERROR_NOT_INITIALIZED : Not initialized.</item>
        /// <item> RDM_ERROR_INVALID_PARAMETER : Invalid parameter.</item>
        /// <item> RDM_ERROR_DEVICE_NOT_FOUND : Device is not found in the device DB.</item>
        /// <item> RDM_ERROR_UNKNOWN : Unknown or other unknown error.</item>
        /// </list>
        /// </returns>
        public static ErrorCode RemoveAll()
        {
            // Same check-first order as the other public methods.
            Inspector.Check(PrivilegePlatform);
            Log.Info(Tag, "RemoveAll is invoked!");

            // There is no confirmation step at this layer. Every stored device is targeted.
            IntPtr result = Interop.RdmApi.rdm_remove_all();

            return (ErrorCode)result.ToInt32();
        }
        #endregion
        #endregion
    }
}
