/*
 * Builds the JSON strings that describe source tiles, layers, launchers and edit popups, filling
 * them with localized text and full icon paths. Most builders look up a (component type, source
 * name) pair in resourceTable. They pass its string ID to ResourceHelper.Text and its relative
 * icon names to ResourcePath, then serialize a UIJsonData or a hand-built JObject. Device settings
 * read from system configuration are fetched lazily and cached in static fields, and some tables
 * fix them when the type is initialized. Most lookup failures are logged and turned into null, an
 * empty string or default JSON fields.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

using System;
using System.Collections.Generic;

using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.UIFW.UIConfig;
using Tizen.TV.Application.Utility;
using Tizen.TV.System.Config;

using Tizen.TV.Service.CoBA.Core.Manager;
using PowerState = Tizen.TV.Service.CoBA.Core.Manager.SourcePowerState;
using Tizen.Tv.App.CoBA.Text.Source;

using System.Reflection;
using System.Runtime.Loader;



namespace Tizen.Tv.App.CoBA.Components.Source
{
    public static class ResourceSource
    {
        #region Other public Constants

        /// <summary>
        /// PACKAGE_ID is used both to find the package install path for BASE_PATH and as the
        /// package passed to ResourceUtility.GetResourcePath for icons outside PRINCIPLE_PATH.
        /// </summary>
        public static readonly string PACKAGE_ID = "com.quavilor.tv.coba.source";

        #endregion Constants

        #region Path definition

        /// <summary>
        /// Relative prefixes that the tables below prepend to icon file names. Only PRINCIPLE_PATH
        /// changes how ResourcePath resolves a name; names with any other prefix go to the package
        /// resource lookup as written.
        /// </summary>
        private static readonly string HOME_PATH = "HOME/";
        private static readonly string EDEN_HOME_PATH = "EDEN_HOME/";
        /// <summary>
        /// ResourcePath resolves names with this prefix as shared common resources, stripping both
        /// the prefix and the ".svg" extension. For example,
        /// "PRINCIPLE/FLUX/i_icon_device_m_tv.svg" is looked up as "i_icon_device_m_tv".
        /// </summary>
        private static readonly string PRINCIPLE_PATH = "PRINCIPLE/FLUX/";
        private static readonly string SOURCE_PATH = "SOURCE/";
        private static readonly string SOURCE_BD_PATH = "SOURCE/bd/";
        private static readonly string SOURCE_MLED_PATH = "MLED/Source/";

        /// <summary>
        /// IsNoHdmiIdent reads this system configuration key once. When it reads true,
        /// SourcePreview dims sources that report no signal instead of showing their power state.
        /// </summary>
        private static readonly string FMS_NO_HDMI_IDENT = "com.quavilor/featureconf/hdmi_cable_ident_dont_support";
        #endregion

        #region Private Variables

        /// <summary>
        /// Cache for BASE_PATH; null means the package path has not been queried yet.
        /// </summary>
        private static string basePath = null;
        /// <summary>
        /// This field is set during type initialization, so the first use of any static member of
        /// this class queries the package manager for the install path.
        /// </summary>
        private static readonly string SHARED_BASE_PATH = BASE_PATH;

        /// <summary>
        /// Directory that holds the per-locale text resource assemblies. It is computed on first
        /// read as the package install path plus "/shared/res/" and reused afterwards.
        /// </summary>
        private static string BASE_PATH
        {
            get
            {
                if (basePath == null)
                {
                    // The result is stored before anything else reads it, so later reads skip the
                    // package manager call.
                    basePath = PackageManagerAgent.GetInstance().Path(PACKAGE_ID) + "/shared/res/";
                    FSLogger.DebugC("[%s1] Resource Base Path : [%s2]", PACKAGE_ID, basePath);
                }
                return basePath;
            }
        }

        #endregion

        #region Private public Constants

        /// <summary>
        /// Maps each context menu entry to the string ID that MenuTitle passes to
        /// ResourceHelper.Text. A MenuItem value without an entry here makes MenuTitle throw
        /// KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<MenuItem, string> menuItemList = new Dictionary<MenuItem, string>
            {
                            { MenuItem.AddToHome, "TV_SID_ADD_TO_HOME" },
                            { MenuItem.AnynetPlus, "SID_ANYNETPLUS_HDMI_CEC" },
                            { MenuItem.Edit, "COM_SID_EDIT" },
                            { MenuItem.UniversalRemote, "TV_SID_UNIVERSAL_REMOTE" },
                            { MenuItem.ViewInformation, "SID_INFORMATION" },
                            { MenuItem.SetUpTV, "TV_SID_SET_UP_TV" }
        };

        /// <summary>
        /// View type names written into the "type" field of the output JSON. Several component
        /// types share one view name; for example, SourceLauncher and SourceLauncherText both
        /// become "IconTitleLauncher". Those tiles differ only in which fields are filled.
        /// </summary>
        private static readonly Dictionary<ComponentType, string> componentTypeList = new Dictionary<ComponentType, string>
        {
            {ComponentType.System, "SystemTileView"},
            {ComponentType.SourcePreviewLayer, "Layer"},
            {ComponentType.SourcePreview, "SourcePreview"},
            {ComponentType.SourceLauncher, "IconTitleLauncher"},
            {ComponentType.SourceLauncherMovable, "SourceLauncherMovable"},
            {ComponentType.SourceLauncherText, "IconTitleLauncher"},
            {ComponentType.SourceLauncherIcon, "SourceLauncherIcon"},
            {ComponentType.SourceLauncherPreviewLayer, "Layer"},
            {ComponentType.SourceLauncherPreview, "SourceLauncherPreview"},
            {ComponentType.BrandLogo, "Content"},
            {ComponentType.FeaturedPreviewLayer, "Layer"},
        };

        /// <summary>
        /// Fallback launcher icon. Only Item1 is set, so GetEditMenuResource gets null for its
        /// third icon when it passes Item2 through ResourcePath.
        /// </summary>
        private static readonly Tuple<string, string, string, string> commonSourceLauncherIcons =
            new Tuple<string, string, string, string>(string.Concat(PRINCIPLE_PATH, "i_icon_device_m_hdmi.svg"), null, null, null);
        /// <summary>
        /// Keyed by ReceiverType. The enum's upper-case aliases share values with these two
        /// members, so either spelling finds the same icon.
        /// </summary>
        private static readonly Dictionary<ReceiverType, string> receiverDeviceLauncherIcons = new Dictionary<ReceiverType, string>
        {
            {ReceiverType.Receiver, string.Concat(PRINCIPLE_PATH, "i_icon_device_m_receiver.svg")},
            {ReceiverType.SoundBar, string.Concat(PRINCIPLE_PATH, "i_icon_device_m_soundbar.svg")}
        };


        /// <summary>
        /// Core lookup table. Each key pairs a component type with a source name, or with null for
        /// layers that have a single entry; Tuple compares by value, so a freshly built key finds
        /// its row. Item1 is a string ID for ResourceHelper.Text, Item2 and Item3 are relative
        /// focused and unfocused icon names, and Item4 and Item5 are null in every row. The table
        /// is built once when the type initializes, so the signage, single-port and micro HDMI
        /// checks inside it stay fixed for the life of the process.
        /// </summary>
        private static readonly Dictionary<Tuple<ComponentType, string>, Tuple<string, string, string, string, string>> resourceTable =
                new Dictionary<Tuple<ComponentType, string>, Tuple<string, string, string, string, string>>
            {
                {new Tuple<ComponentType, string>(ComponentType.System, null),
                                    new Tuple<string, string, string, string, string>(FSSystemProperty.IsSignage ? "UID_SOURCE" : "TV_SID_HOME_CBSEP_CONNECTED_DEVICES", FSSystemProperty.IsSignage ? string.Concat(HOME_PATH, "ic_tab_source_sel.svg") : string.Concat(HOME_PATH, "home_i_icon_system_connect.svg"), FSSystemProperty.IsSignage ? string.Concat(HOME_PATH, "ic_tab_source.svg") : null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourcePreviewLayer, null),
                                    new Tuple<string, string, string, string, string>("TV_SID_EDEN_SOURCES", null, null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.FeaturedPreviewLayer, null),
                                    new Tuple<string, string, string, string, string>("COM_FEATURED_KR_RECO", null, null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "TV"),
                                    new Tuple<string, string, string, string, string>("COM_SID_TV", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_tv.svg"), string.Concat(PRINCIPLE_PATH, "i_icon_device_m_tv.svg"), null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "TVPlus"),
                                    new Tuple<string, string, string, string, string>("COM_SID_TV", string.Concat(SOURCE_PATH, "source_icon_device_quavilortvplus.svg"), string.Concat(SOURCE_PATH, "source_icon_device_quavilortvplus.svg"), null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "TVPlusOnly"),
                                    new Tuple<string, string, string, string, string>("TV_SID_QUAVILOR_TV_PLUS", string.Concat(SOURCE_PATH, "source_icon_device_quavilortvplus.svg"), string.Concat(SOURCE_PATH, "source_icon_device_quavilortvplus.svg"), null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "AV1"),
                                    new Tuple<string, string, string, string, string>("UID_SOURCE_AV", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_av.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "AV2"),
                                    new Tuple<string, string, string, string, string>("UID_SOURCE_AV", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_av.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "AV3"),
                                    new Tuple<string, string, string, string, string>("UID_SOURCE_AV", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_av.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "COMP1"),
                                    new Tuple<string, string, string, string, string>("UID_SOURCE_COMPONENT", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_component.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "COMP2"),
                                    new Tuple<string, string, string, string, string>("UID_SOURCE_COMPONENT", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_component.svg"), null, null, null)},

		        {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "COMP3"),
                                    new Tuple<string, string, string, string, string>("UID_SOURCE_COMPONENT", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_component.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "HDMI1"),
                                    new Tuple<string, string, string, string, string>(IsOneHdmiPort ? "COM_SID_HDMI" : "COM_SID_HDMI1", string.Concat(PRINCIPLE_PATH, SourceTypeConverter.CheckReplacedWithMicroHdmi(SourceType.HDMI1) ? "i_icon_device_m_microhdmi.svg" : IsOneHdmiPort ? "i_icon_device_m_hdmi.svg" : "i_icon_device_m_hdmi1.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "HDMI2"),
                                    new Tuple<string, string, string, string, string>(IsOneHdmiPort ? "COM_SID_HDMI" : "COM_SID_HDMI2", string.Concat(PRINCIPLE_PATH, SourceTypeConverter.CheckReplacedWithMicroHdmi(SourceType.HDMI2) ? "i_icon_device_m_microhdmi.svg" : IsOneHdmiPort ? "i_icon_device_m_hdmi.svg" : "i_icon_device_m_hdmi2.svg"), null, null, null)},

		        {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "HDMI3"),
                                    new Tuple<string, string, string, string, string>(IsOneHdmiPort ? "COM_SID_HDMI" : "COM_SID_HDMI3", string.Concat(PRINCIPLE_PATH, SourceTypeConverter.CheckReplacedWithMicroHdmi(SourceType.HDMI3) ? "i_icon_device_m_microhdmi.svg" : IsOneHdmiPort ? "i_icon_device_m_hdmi.svg" : "i_icon_device_m_hdmi3.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "HDMI4"),
                                    new Tuple<string, string, string, string, string>(IsOneHdmiPort ? "COM_SID_HDMI" : "COM_SID_HDMI4", string.Concat(PRINCIPLE_PATH, SourceTypeConverter.CheckReplacedWithMicroHdmi(SourceType.HDMI4) ? "i_icon_device_m_microhdmi.svg" : IsOneHdmiPort ? "i_icon_device_m_hdmi.svg" : "i_icon_device_m_hdmi4.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "HDMI5"),
                                    new Tuple<string, string, string, string, string>(IsOneHdmiPort ? "COM_SID_HDMI" : "COM_SID_HDMI5", string.Concat(PRINCIPLE_PATH, SourceTypeConverter.CheckReplacedWithMicroHdmi(SourceType.HDMI5) ? "i_icon_device_m_microhdmi.svg" : IsOneHdmiPort ? "i_icon_device_m_hdmi.svg" : "i_icon_device_m_hdmi5.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "HDMI6"),
                                    new Tuple<string, string, string, string, string>(IsOneHdmiPort ? "COM_SID_HDMI" : "COM_SID_HDMI6", string.Concat(PRINCIPLE_PATH, SourceTypeConverter.CheckReplacedWithMicroHdmi(SourceType.HDMI6) ? "i_icon_device_m_microhdmi.svg" : IsOneHdmiPort ? "i_icon_device_m_hdmi.svg" : "i_icon_device_m_hdmi6.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "HDMI7"),
                                    new Tuple<string, string, string, string, string>(IsOneHdmiPort ? "COM_SID_HDMI" : "COM_SID_HDMI7", string.Concat(PRINCIPLE_PATH, SourceTypeConverter.CheckReplacedWithMicroHdmi(SourceType.HDMI7) ? "i_icon_device_m_microhdmi.svg" : IsOneHdmiPort ? "i_icon_device_m_hdmi.svg" : "i_icon_device_m_hdmi7.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "HDMI8"),
                                    new Tuple<string, string, string, string, string>(IsOneHdmiPort ? "COM_SID_HDMI" : "COM_SID_HDMI8", string.Concat(PRINCIPLE_PATH, SourceTypeConverter.CheckReplacedWithMicroHdmi(SourceType.HDMI8) ? "i_icon_device_m_microhdmi.svg" : IsOneHdmiPort ? "i_icon_device_m_hdmi.svg" : "i_icon_device_m_hdmi8.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "USB"),
                                    new Tuple<string, string, string, string, string>("UID_SOURCE_USB", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_usb.svg"), null, null, null)},

		        {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "PTP"),
                                    new Tuple<string, string, string, string, string>("COM_SID_PTP", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_camera.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "DLNA"),
                                    new Tuple<string, string, string, string, string>("UID_SOURCE_NETWORK", string.Concat(PRINCIPLE_PATH, "i_icon_convergence_l_accessory.svg"), null, null, null)},

		        {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "RVU"),
                                    new Tuple<string, string, string, string, string>("UID_SOURCE_RVU", null, null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "WIDI"),
                                    new Tuple<string, string, string, string, string>("UID_SOURCE_SCREEN_MIRRORING", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_screenmirroring.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "CONNECTION_GUIDE"),
                                    new Tuple<string, string, string, string, string>("COM_CONNECTION_GUIDE_ABBR_EDEN", string.Concat(SOURCE_PATH, "source_icon_connectionguide.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "UNIVERSAL_REMOTE"),
                                    new Tuple<string, string, string, string, string>("COM_UNIVERSAL_REMOTE_SETUP", string.Concat(SOURCE_PATH, "source_icon_universalremote.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "HDBT"),
                                    new Tuple<string, string, string, string, string>("COM_LFD_SID_NON_HDBT", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_hdbt.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "USBCAM"),
                                    new Tuple<string, string, string, string, string>("TV_SID_CE_CCOCT_CAMERA_EXPERIENCE", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_Logicam.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "DISPLAYPORT"),
                                    new Tuple<string, string, string, string, string>("COM_IDS_TXT_DISPLAY_PORT_ABBR_EN", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_dpport.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "USB_C"),
                                    new Tuple<string, string, string, string, string>("COM_SID_SMNT_CASEP_USB_C", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_usbc.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "SDI1"),
                                    new Tuple<string, string, string, string, string>("COM_SID_SIGNAGE_HOME_SDI", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_sdi.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "SDI2"),
                                    new Tuple<string, string, string, string, string>("COM_SID_SIGNAGE_HOME_SDI", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_sdi.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "SDI3"),
                                    new Tuple<string, string, string, string, string>("COM_SID_SIGNAGE_HOME_SDI", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_sdi.svg"), null, null, null)},

		        {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "SDI4"),
                                    new Tuple<string, string, string, string, string>("COM_SID_SIGNAGE_HOME_SDI", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_sdi.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "DVI1"),
                                    new Tuple<string, string, string, string, string>("COM_SID_DVI", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_dvi.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "DVI2"),
                                    new Tuple<string, string, string, string, string>("COM_SID_DVI", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_dvi.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "DVI3"),
                                    new Tuple<string, string, string, string, string>("COM_SID_DVI", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_dvi.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourcePreview, "OPS"),
                                    new Tuple<string, string, string, string, string>("COM_TV_OPS", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_ops.svg"), null, null, null)},


                {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "TV"),
                                    new Tuple<string, string, string, string, string>(null, null, null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "TVPlus"),
                                    new Tuple<string, string, string, string, string>(null, null, null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "TVPlusOnly"),
                                    new Tuple<string, string, string, string, string>(null, null, null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "AV1"),
                                    new Tuple<string, string, string, string, string>("UID_SOURCE_AV", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_av.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "AV2"),
                                    new Tuple<string, string, string, string, string>("UID_SOURCE_AV", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_av.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "AV3"),
                                    new Tuple<string, string, string, string, string>("UID_SOURCE_AV", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_av.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "COMP1"),
                                    new Tuple<string, string, string, string, string>("UID_SOURCE_COMPONENT", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_component.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "COMP2"),
                                    new Tuple<string, string, string, string, string>("UID_SOURCE_COMPONENT", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_component.svg"), null, null, null)},

		        {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "COMP3"),
                                    new Tuple<string, string, string, string, string>("UID_SOURCE_COMPONENT", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_component.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "HDMI1"),
                                    new Tuple<string, string, string, string, string>(IsOneHdmiPort ? "COM_SID_HDMI" : "COM_SID_HDMI1", string.Concat(PRINCIPLE_PATH, SourceTypeConverter.CheckReplacedWithMicroHdmi(SourceType.HDMI1) ? "i_icon_device_m_microhdmi.svg" : IsOneHdmiPort ? "i_icon_device_m_hdmi.svg" : "i_icon_device_m_hdmi1.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "HDMI2"),
                                    new Tuple<string, string, string, string, string>(IsOneHdmiPort ? "COM_SID_HDMI" : "COM_SID_HDMI2", string.Concat(PRINCIPLE_PATH, SourceTypeConverter.CheckReplacedWithMicroHdmi(SourceType.HDMI2) ? "i_icon_device_m_microhdmi.svg" : IsOneHdmiPort ? "i_icon_device_m_hdmi.svg" : "i_icon_device_m_hdmi2.svg"), null, null, null)},

		        {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "HDMI3"),
                                    new Tuple<string, string, string, string, string>(IsOneHdmiPort ? "COM_SID_HDMI" : "COM_SID_HDMI3", string.Concat(PRINCIPLE_PATH, SourceTypeConverter.CheckReplacedWithMicroHdmi(SourceType.HDMI3) ? "i_icon_device_m_microhdmi.svg" : IsOneHdmiPort ? "i_icon_device_m_hdmi.svg" : "i_icon_device_m_hdmi3.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "HDMI4"),
                                    new Tuple<string, string, string, string, string>(IsOneHdmiPort ? "COM_SID_HDMI" : "COM_SID_HDMI4", string.Concat(PRINCIPLE_PATH, SourceTypeConverter.CheckReplacedWithMicroHdmi(SourceType.HDMI4) ? "i_icon_device_m_microhdmi.svg" : IsOneHdmiPort ? "i_icon_device_m_hdmi.svg" : "i_icon_device_m_hdmi4.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "HDMI5"),
                                    new Tuple<string, string, string, string, string>(IsOneHdmiPort ? "COM_SID_HDMI" : "COM_SID_HDMI5", string.Concat(PRINCIPLE_PATH, SourceTypeConverter.CheckReplacedWithMicroHdmi(SourceType.HDMI5) ? "i_icon_device_m_microhdmi.svg" : IsOneHdmiPort ? "i_icon_device_m_hdmi.svg" : "i_icon_device_m_hdmi5.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "HDMI6"),
                                    new Tuple<string, string, string, string, string>(IsOneHdmiPort ? "COM_SID_HDMI" : "COM_SID_HDMI6", string.Concat(PRINCIPLE_PATH, SourceTypeConverter.CheckReplacedWithMicroHdmi(SourceType.HDMI6) ? "i_icon_device_m_microhdmi.svg" : IsOneHdmiPort ? "i_icon_device_m_hdmi.svg" : "i_icon_device_m_hdmi6.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "HDMI7"),
                                    new Tuple<string, string, string, string, string>(IsOneHdmiPort ? "COM_SID_HDMI" : "COM_SID_HDMI7", string.Concat(PRINCIPLE_PATH, SourceTypeConverter.CheckReplacedWithMicroHdmi(SourceType.HDMI7) ? "i_icon_device_m_microhdmi.svg" : IsOneHdmiPort ? "i_icon_device_m_hdmi.svg" : "i_icon_device_m_hdmi7.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "HDMI8"),
                                    new Tuple<string, string, string, string, string>(IsOneHdmiPort ? "COM_SID_HDMI" : "COM_SID_HDMI8", string.Concat(PRINCIPLE_PATH, SourceTypeConverter.CheckReplacedWithMicroHdmi(SourceType.HDMI8) ? "i_icon_device_m_microhdmi.svg" : IsOneHdmiPort ? "i_icon_device_m_hdmi.svg" : "i_icon_device_m_hdmi8.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "USB"),
                                    new Tuple<string, string, string, string, string>("UID_SOURCE_USB", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_usb.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "PTP"),
                                    new Tuple<string, string, string, string, string>("COM_SID_PTP", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_camera.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "DLNA"),
                                    new Tuple<string, string, string, string, string>("UID_SOURCE_NETWORK", string.Concat(PRINCIPLE_PATH, "i_icon_convergence_l_accessory.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "RVU"),
                                    new Tuple<string, string, string, string, string>("UID_SOURCE_RVU", null, null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "WIDI"),
                                    new Tuple<string, string, string, string, string>("UID_SOURCE_SCREEN_MIRRORING", null, null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "HDBT"),
                                    new Tuple<string, string, string, string, string>("COM_LFD_SID_NON_HDBT", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_hdbt.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "USBCAM"),
                                    new Tuple<string, string, string, string, string>("TV_SID_CE_CCOCT_CAMERA_EXPERIENCE", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_Logicam.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "DISPLAYPORT"),
                                    new Tuple<string, string, string, string, string>("COM_IDS_TXT_DISPLAY_PORT_ABBR_EN", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_dpport.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "USB_C"),
                                    new Tuple<string, string, string, string, string>("COM_SID_SMNT_CASEP_USB_C", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_usbc.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "SDI1"),
                                    new Tuple<string, string, string, string, string>("COM_SID_SIGNAGE_HOME_SDI", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_sdi.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "SDI2"),
                                    new Tuple<string, string, string, string, string>("COM_SID_SIGNAGE_HOME_SDI", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_sdi.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "SDI3"),
                                    new Tuple<string, string, string, string, string>("COM_SID_SIGNAGE_HOME_SDI", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_sdi.svg"), null, null, null)},

		        {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "SDI4"),
                                    new Tuple<string, string, string, string, string>("COM_SID_SIGNAGE_HOME_SDI", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_sdi.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "DVI1"),
                                    new Tuple<string, string, string, string, string>("COM_SID_DVI", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_dvi.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "DVI2"),
                                    new Tuple<string, string, string, string, string>("COM_SID_DVI", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_dvi.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "DVI3"),
                                    new Tuple<string, string, string, string, string>("COM_SID_DVI", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_dvi.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncher, "OPS"),
                                    new Tuple<string, string, string, string, string>("COM_TV_OPS", string.Concat(PRINCIPLE_PATH, "i_icon_device_m_ops.svg"), null, null, null)},


                {new Tuple<ComponentType, string>(ComponentType.SourceLauncherPreviewLayer, "FUNCLAYER_UHDBD"),
                                    new Tuple<string, string, string, string, string>("COM_BDP_SID_UHD_BLURAY_MENU", null, null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncherPreview, "FUNC_UHDBDPlayDisc"),
                                    new Tuple<string, string, string, string, string>("COM_BDP_SID_HOME_PLAY_DISC_TEXT_KR_MTK", string.Concat(SOURCE_BD_PATH, "bd_functions_menu_play_disc.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncherPreview, "FUNC_UHDBDDiscMenu"),
                                    new Tuple<string, string, string, string, string>("COM_STR_DISC_MENU", string.Concat(SOURCE_BD_PATH, "bd_functions_menu_disc_menu.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncherPreview, "FUNC_UHDBDTitleMenu"),
                                    new Tuple<string, string, string, string, string>("COM_SID_TITLE_MENU", string.Concat(SOURCE_BD_PATH, "bd_functions_menu_title_menu.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncherPreview, "FUNC_UHDBDTools"),
                                    new Tuple<string, string, string, string, string>("COM_SID_TOOLS", string.Concat(SOURCE_BD_PATH, "bd_functions_menu_tools.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncherPreview, "FUNC_UHDBDSettings"),
                                    new Tuple<string, string, string, string, string>("SID_SETTINGS", string.Concat(SOURCE_BD_PATH, "bd_functions_menu_settings.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncherPreview, "FUNC_UHDBDConnectedDevice"),
                                    new Tuple<string, string, string, string, string>("SID_SELECT_DEVICE", string.Concat(SOURCE_BD_PATH, "bd_functions_menu_connected_device.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncherPreview, "FUNC_UHDBDOpenCloseTray"),
                                    new Tuple<string, string, string, string, string>("COM_BDP_SID_OPEN_CLOSE_RAY", string.Concat(SOURCE_BD_PATH, "bd_functions_menu_open_tray.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncherPreview, "FUNC_UHDBDPower"),
                                    new Tuple<string, string, string, string, string>("COM_SID_POWER", string.Concat(SOURCE_BD_PATH, "bd_functions_menu_power.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncherPreview, "FUNC_Record"),
                                    new Tuple<string, string, string, string, string>("UID_RECORD", string.Concat(SOURCE_BD_PATH, "bd_functions_menu_power.svg"), null, null, null)},

		        {new Tuple<ComponentType, string>(ComponentType.SourceLauncherPreview, "FUNC_Source"),
                                    new Tuple<string, string, string, string, string>("TV_SID_ONSCREEN_REMOTE_HOME_THEATER_SOURCE", string.Concat(SOURCE_PATH, "op_icon_hts_source.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncherPreview, "FUNC_SoundMode"),
                                    new Tuple<string, string, string, string, string>("SID_SOUND_MODE", string.Concat(SOURCE_PATH, "op_icon_sound_mode.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncherPreview, "FUNC_DiskTray"),
                                    new Tuple<string, string, string, string, string>("COM_BDP_SID_OPEN_CLOSE_RAY", string.Concat(SOURCE_PATH, "op_icon_disk_tray.svg"), null, null, null)},

                {new Tuple<ComponentType, string>(ComponentType.SourceLauncherPreview, "FUNC_Tools"),
                                    new Tuple<string, string, string, string, string>("COM_SID_TOOLS", string.Concat(SOURCE_PATH, "op_icon_tools.svg"), null, null, null)},
        };
        #endregion

        #region Public common method
        /// <summary>
        /// There is no try block, so a receiver type without an entry in
        /// receiverDeviceLauncherIcons throws KeyNotFoundException to the caller.
        /// </summary>
        public static string GetReceiverLauncherIcon(ReceiverType receiverType)
        {
            return ResourcePath(receiverDeviceLauncherIcons[receiverType]);
        }

        /// <summary>
        /// Also has no try block. Returns null when the string ID has no translation for the
        /// current language.
        /// </summary>
        public static string MenuTitle(MenuItem type)
        {
            return ResourceHelper.Text(menuItemList[type]);
        }

        /// <summary>
        /// Builds the system tab tile with a JObject rather than UIJsonData, so a key appears only
        /// when it is added. On signage products both icons are set. On other products Item3 is
        /// null and "unfocused_icon" is left out entirely. Returns null when any lookup or JSON
        /// step throws.
        /// </summary>
        public static string SystemLayer(int highContrast)
        {
            try
            {
                var key = new Tuple<ComponentType, string>(ComponentType.System, null);

                var uiData = new JObject();
                uiData.Add("type", componentTypeList[ComponentType.System]);
                uiData.Add("title", ResourceHelper.Text(resourceTable[key].Item1));
                uiData.Add("focused_icon", ResourcePath(resourceTable[key].Item2));

                var unfocusedIcon = resourceTable[key].Item3;

                // Skipping the key, rather than writing null, keeps unfocused_icon out of the JSON
                // entirely on non-signage products.
                if (!string.IsNullOrEmpty(unfocusedIcon))
                {
                    uiData.Add("unfocused_icon", ResourcePath(unfocusedIcon));
                }

                // Fixed layer options for the UI. "composition_item" is written as a JSON boolean,
                // not a string.
                var uiExtension = new JObject();
                uiExtension.Add("layer_type", "systemlist");
                uiExtension.Add("layer_style", "systemlist01");
                uiExtension.Add("composition_item", true);

                uiData.Add("extension", uiExtension);
                // JObject.ToString produces indented JSON, while UIJsonData.ToJson produces
                // compact JSON; both parse the same.
                return uiData.ToString();
            }
            catch (KeyNotFoundException e)
            {
                FSLogger.InfoC("KeyNotFoundException : %s1", e.Message);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
            // Reached only when a lookup or JSON step threw, so callers get null here, not an
            // empty object.
            return null;
        }

        /// <summary>
        /// The UIJsonData is created before the try, so the caller still gets JSON with the "Layer"
        /// type and default fields even when a lookup fails. The extension is assigned inside the
        /// try, because the constructor was told not to create one.
        /// </summary>
        public static string SourcePreviewLayer()
        {
            var uiData = new UIJsonData(componentTypeList[ComponentType.SourcePreviewLayer], false);

            try
            {
                // Wall, MLED, smart monitor and projector products use a different title string ID
                // instead of the table entry.
                if (FSSystemProperty.IsTheWall || FSSystemProperty.IsMLED || FSSystemProperty.IsSmartMonitor || FSSystemProperty.IsProjector)
                {
                    uiData.title = ResourceHelper.Text("TV_SID_EDEN_SOURCES_KR_SHORCUT");
                }
                else
                {
                    var key = new Tuple<ComponentType, string>(ComponentType.SourcePreviewLayer, null);
                    uiData.title = ResourceHelper.Text(resourceTable[key].Item1);
                }
                uiData.item_separator = false;
                uiData.extension = new SourceCommonExtension();
            }
            catch (KeyNotFoundException e)
            {
                FSLogger.Exception(e);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
            return uiData.ToJson();
        }

        /// <summary>
        /// Same shape as SourcePreviewLayer, but always takes its title from the
        /// FeaturedPreviewLayer row, without any product check.
        /// </summary>
        public static string FeaturedPreviewLayer()
        {
            var uiData = new UIJsonData(componentTypeList[ComponentType.FeaturedPreviewLayer], false);

            try
            {
                var key = new Tuple<ComponentType, string>(ComponentType.FeaturedPreviewLayer, null);
                uiData.title = ResourceHelper.Text(resourceTable[key].Item1);
                uiData.item_separator = false;
                uiData.extension = new SourceCommonExtension();
            }
            catch (KeyNotFoundException e)
            {
                FSLogger.Exception(e);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
            return uiData.ToJson();
        }


        /// <summary>
        /// Builds one source preview tile. BuildCommonSourcePreview fills the title and icons from
        /// the SourcePreview row for previewData.source. This method then adds the loading time,
        /// priority and extension fields. If the source has no row, the KeyNotFoundException skips
        /// every later assignment, and the JSON keeps the extension's defaults: power state Off and
        /// not dimmed.
        /// </summary>
        public static string SourcePreview(SourceCommonData previewData)
        {
            var uiData = new UIJsonData(componentTypeList[ComponentType.SourcePreview], true);

            try
            {
                BuildCommonSourcePreview(previewData, ref uiData);
                uiData.select_loading_time = 20;
                // For example, the source currently playing gets priority 10 and every other
                // source gets 0.
                uiData.priority = previewData.current_source ? 10 : 0;
                uiData.extension.current_source = previewData.current_source;
                uiData.extension.icon_downscale = previewData.icon_downscale;
                uiData.extension.icon_fit = previewData.icon_fit;

                // The badge path is fixed and resolved through the package resources, because
                // SOURCE_MLED_PATH is not PRINCIPLE_PATH.
                if (previewData.bottom_badge_icon == true)
                {
                    uiData.extension.bottom_badge_icon = ResourcePath(string.Concat(SOURCE_MLED_PATH, "i_mled_thewall+_badge.svg"));
                }

                // A tile can be dimmed in two ways. When unplugged sources are shown,
                // connection_state decides: a disconnected source is dimmed and forced to Off
                // whatever power_state says. Because connection_state defaults to false, a caller
                // that never sets it gets a dimmed tile. When unplugged sources are not shown,
                // only the cable identification setting matters.
                if (FSSystemProperty.IsUnpluggedSourceDisplayed == true)
                {
                    if (previewData.connection_state)
                    {
                        uiData.extension.power_state = previewData.power_state;
                    }
                    else
                    {
                        uiData.extension.dim = true;
                        // Clearing the icon means a dimmed tile shows no power-off badge on top of
                        // the dim effect.
                        uiData.extension.power_off_icon = null;
                        uiData.extension.power_state = (int)PowerState.Off;
                    }
                }
                else
                {
                    // When the product cannot identify HDMI cables, a NoSignal report is treated
                    // like a powered-off source. Any other state is passed through unchanged.
                    if (IsNoHdmiIdent && previewData.power_state == Convert.ToInt32(SourcePowerState.NoSignal))
                    {
                        uiData.extension.dim = true;
                        uiData.extension.power_off_icon = null;
                        uiData.extension.power_state = (int)PowerState.Off;
                    }
                    else
                    {
                        uiData.extension.power_state = previewData.power_state;
                    }
                }
            }
            catch (KeyNotFoundException e)
            {
                FSLogger.InfoC("KeyNotFoundException : %s1", e.Message);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
            return uiData.ToJson();
        }

        /// <summary>
        /// Minimal preview tile with only title, icon and loading time. The extension stays null
        /// and is serialized as null. An unknown key leaves title and icon null.
        /// </summary>
        public static string SourcePreviewWithoutExtension(string key)
        {
            var uiData = new UIJsonData(componentTypeList[ComponentType.SourcePreview], false);

            try
            {
                var resourceKey = new Tuple<ComponentType, string>(ComponentType.SourcePreview, key);

                uiData.select_loading_time = 20;
                uiData.title = ResourceHelper.Text(resourceTable[resourceKey].Item1);
                uiData.focused_icon = ResourcePath(resourceTable[resourceKey].Item2);
            }
            catch (KeyNotFoundException e)
            {
                FSLogger.InfoC("KeyNotFoundException : %s1", e.Message);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
            return uiData.ToJson();
        }

        /// <summary>
        /// Builds a launcher tile. The table key always uses ComponentType.SourceLauncher;
        /// componentType only chooses the final view type. Each group of sources below decides
        /// differently whether caller-supplied title and icon override the table. The extension
        /// stays null unless a disconnected source has to be dimmed.
        /// </summary>
        public static string SourceLauncher(SourceCommonData launcherData, ComponentType componentType = ComponentType.SourceLauncher)
        {
            var uiData = new UIJsonData(componentTypeList[ComponentType.SourceLauncher]);

            try
            {
                var key = new Tuple<ComponentType, string>(ComponentType.SourceLauncher, launcherData.source);

                switch (launcherData.source)
                {
                    // The launcher rows for TV and TVPlus hold only nulls, so both fields come out
                    // null here and any caller values are ignored. TVPlusOnly is not listed and
                    // falls to the default case.
                    case "TV":
                    case "TVPlus":
                        uiData.title = ResourceHelper.Text(resourceTable[key].Item1);
                        uiData.focused_icon = ResourcePath(resourceTable[key].Item2);
                        break;
                    case "AV1":
                    case "AV2":
                    case "AV3":
                    case "COMP1":
                    case "COMP2":
                    case "COMP3":
                    case "DISPLAYPORT":
                    case "OPS":
                        // The caller's title and icon win whenever they are not null; an empty
                        // string counts as a value and is kept.
                        uiData.title = NullCoalescingOperator(launcherData.title, ResourceHelper.Text(resourceTable[key].Item1));
                        uiData.focused_icon = NullCoalescingOperator(launcherData.focused_icon, ResourcePath(resourceTable[key].Item2));
                        break;
                    case "SDI1":
                    case "SDI2":
                    case "SDI3":
                    case "SDI4":
                    case "DVI1":
                    case "DVI2":
                    case "DVI3":
                        // The port digit is appended to the table text. For "SDI1", Substring(3)
                        // is "1", so the title is the SDI text followed by "1"; for "DVI3" it is
                        // the DVI text followed by "3".
                        uiData.title = NullCoalescingOperator(launcherData.title, ResourceHelper.Text(resourceTable[key].Item1) + launcherData.source.Substring(3));
                        uiData.focused_icon = NullCoalescingOperator(launcherData.focused_icon, ResourcePath(resourceTable[key].Item2));
                        break;
                    case "HDMI1":
                    case "HDMI2":
                    case "HDMI3":
                    case "HDMI4":
                    case "HDMI5":
                    case "HDMI6":
                    case "HDMI7":
                    case "HDMI8":
                    case "HDBT":
                    case "USB_C":
                        uiData.title = NullCoalescingOperator(launcherData.title, ResourceHelper.Text(resourceTable[key].Item1));
                        // The table icon is used only when the caller gave neither a title nor an
                        // icon. If the caller renamed the source but gave no icon, focused_icon
                        // stays null, and that later selects the text-only launcher view.
                        uiData.focused_icon = NullCoalescingOperator(launcherData.focused_icon, launcherData.title == null ? ResourcePath(resourceTable[key].Item2) : null); /* Set receiver icon */
                        break;
                    case "USB":
                        uiData.title = NullCoalescingOperator(launcherData.title, ResourceHelper.Text(resourceTable[key].Item1));
                        // The USB icon always comes from the table, even when the caller supplied
                        // one.
                        uiData.focused_icon = ResourcePath(resourceTable[key].Item2);
                        break;
                    case "PTP":
                    case "DLNA":
                    case "RVU":
                    case "WIDI":
                    case "USBCAM":
                        uiData.title = NullCoalescingOperator(launcherData.title, ResourceHelper.Text(resourceTable[key].Item1));
                        // When the table has no icon, as in the RVU and WIDI launcher rows, the
                        // generic HDMI icon is used. This works because ResourcePath returns null
                        // for a null name, which lets the fallback apply.
                        uiData.focused_icon = NullCoalescingOperator(ResourcePath(resourceTable[key].Item2), ResourcePath(commonSourceLauncherIcons.Item1));
                        break;
                    // Unlisted sources, TVPlusOnly among them, get no title or icon and never
                    // touch the table, so they do not throw here.
                    default:
                        break;
                }

                /* For a use case with unchecked icon*/
                uiData.unfocused_icon = launcherData.unfocused_icon;

                uiData.select_loading_time = 20;

                // The view type is chosen in this order: a BrandLogo request first; then a caller
                // title with no resolved icon, which gives the text-only view; then no caller
                // title, which gives the icon-only view; otherwise the view for componentType. For
                // example, HDMI2 with caller title "Console" and no icon keeps focused_icon null
                // and becomes "IconTitleLauncher" through SourceLauncherText.
                if (componentType == ComponentType.BrandLogo)
                {
                    FSLogger.DebugC("BrandLogo Source!!!");
                    uiData.type = componentTypeList[ComponentType.BrandLogo];
                }
                else if (launcherData.title != null && uiData.focused_icon == null)
                {
                    FSLogger.DebugC("Text Only Launcher Source!!!");
                    uiData.type = componentTypeList[ComponentType.SourceLauncherText];
                }
                else if (launcherData.title == null && uiData.focused_bg_icon == null)
                {
                    FSLogger.DebugC("Icon Only Launcher Source!!!");
                    uiData.type = componentTypeList[ComponentType.SourceLauncherIcon];
                }
                else
                {
                    // A componentType with no entry in componentTypeList throws
                    // KeyNotFoundException. The exception is logged, and the type set in the
                    // constructor stays.
                    uiData.type = componentTypeList[componentType];
                }

                // Unlike SourcePreview, only the unplugged-source setting is checked here. The
                // extension is created on demand because this UIJsonData was built without one.
                if (FSSystemProperty.IsUnpluggedSourceDisplayed == true)
                {
                    if (!(launcherData.connection_state))
                    {
                        uiData.extension = new SourceCommonExtension();

                        uiData.extension.dim = true;
                        uiData.extension.power_off_icon = null;
                        uiData.extension.power_state = (int)PowerState.Off;
                    }
                }
            }
            catch (KeyNotFoundException e)
            {
                FSLogger.InfoC("KeyNotFoundException : %s1", e.Message);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
            return uiData.ToJson();
        }

        /// <summary>
        /// Returns left unless it is null; an empty string does not count as missing. Both
        /// arguments are evaluated before the call, so a table lookup on the right side still runs,
        /// and can throw, even when left is set.
        /// </summary>
        private static string NullCoalescingOperator(string left, string right)
        {
            return left != null ? left : right;
        }

        /// <summary>
        /// Returns the untranslated string ID, or the caller's title, rather than display text. The
        /// key uses componentType, so with the default SourceLauncher the TV, TVPlus and TVPlusOnly
        /// rows give null, while ComponentType.SourcePreview gives their preview string IDs.
        /// Unknown sources and missing rows give null.
        /// </summary>
        public static string SourceRawTitle(SourceCommonData commonData, ComponentType componentType = ComponentType.SourceLauncher)
        {
            string rawTitle = null;

            try
            {
                var key = new Tuple<ComponentType, string>(componentType, commonData.source);

                switch (commonData.source)
                {
                    case "TV":
                    case "TVPlus":
                    case "TVPlusOnly":
                        rawTitle = resourceTable[key].Item1;
                        break;
                    case "AV1":
                    case "AV2":
                    case "AV3":
                    case "COMP1":
                    case "COMP2":
                    case "COMP3":
                    case "HDMI1":
                    case "HDMI2":
                    case "HDMI3":
                    case "HDMI4":
                    case "HDMI5":
                    case "HDMI6":
                    case "HDMI7":
                    case "HDMI8":
                    case "HDBT":
                    case "USBCAM":
                    case "USB":
                    case "USB_C":
                    case "SDI1":
                    case "SDI2":
                    case "SDI3":
                    case "SDI4":
                    case "DVI1":
                    case "DVI2":
                    case "DVI3":
                    case "OPS":
                    case "PTP":
                    case "DLNA":
                    case "RVU":
                    case "WIDI":
                    case "DISPLAYPORT":
                        // The caller's title wins when it is not null, so a renamed source returns
                        // its custom name here instead of a string ID.
                        rawTitle = NullCoalescingOperator(commonData.title, resourceTable[key].Item1);
                        break;
                    default:
                        break;
                }
            }
            catch (KeyNotFoundException e)
            {
                FSLogger.InfoC("KeyNotFoundException : %s1", e.Message);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
            return rawTitle;
        }

        /// <summary>
        /// Builds the tile shown while a source is being moved. The extension exists only when
        /// isMultipleColor is true; otherwise it is serialized as null.
        /// </summary>
        public static string SourceLauncherMovable(SourceCommonData previewData)
        {
            // from_hotplug alone makes this true. That is why the later from_hotplug branch can
            // write to the extension without a null check.
            var isMultipleColor = ((previewData.from_hotplug == true) || (previewData.icon_downscale == true)) || (previewData.icon_fit == true);
            var uiData = new UIJsonData(componentTypeList[ComponentType.SourceLauncherMovable], isMultipleColor);

            try
            {
                BuildCommonSourcePreview(previewData, ref uiData);

                // Multicolour tiles drop the check and power-off badges that SourceCommonExtension
                // resolves by default.
                if (isMultipleColor)
                {
                    uiData.extension.check_icon = null;
                    uiData.extension.power_off_icon = null;
                    uiData.extension.icon_downscale = previewData.icon_downscale;
                    uiData.extension.icon_fit = previewData.icon_fit;
                }

                if (previewData.from_hotplug == true)
                {
                    // This instruction text is added only for tiles that arrived through hotplug.
                    uiData.extension.text = ResourceHelper.Text("TV_SID_MOVE_TILE_LOCATION_PRESS_SELECT_BUTTON");
                }
            }
            catch (KeyNotFoundException e)
            {
                FSLogger.InfoC("KeyNotFoundException : %s1", e.Message);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
            return uiData.ToJson();
        }

        /// <summary>
        /// Shared by SourcePreview and SourceLauncherMovable. It always reads the SourcePreview
        /// row, so a null or unknown source throws KeyNotFoundException at the first lookup, and
        /// the caller's catch handles it.
        /// </summary>
        private static void BuildCommonSourcePreview(SourceCommonData previewData, ref UIJsonData uiJsonObj)
        {
            var key = new Tuple<ComponentType, string>(ComponentType.SourcePreview, previewData.source);

            uiJsonObj.title = NullCoalescingOperator(previewData.title, ResourceHelper.Text(resourceTable[key].Item1));

            // Same digit suffix as in SourceLauncher: "DVI2" becomes the DVI text plus "2".
            // Contains matches anywhere in the name, not only at its start.
            if (previewData.source.Contains("SDI") || previewData.source.Contains("DVI"))
            {
                uiJsonObj.title = NullCoalescingOperator(previewData.title, ResourceHelper.Text(resourceTable[key].Item1) + previewData.source.Substring(3));
            }
            else
            {
                uiJsonObj.title = NullCoalescingOperator(previewData.title, ResourceHelper.Text(resourceTable[key].Item1));
            }

            uiJsonObj.subtitle = previewData.subtitle;
            // Icon precedence is: caller icon first, then the service icon for TVPlus sources,
            // then the table icon.
            uiJsonObj.focused_icon = NullCoalescingOperator(previewData.focused_icon, NullCoalescingOperator(CheckServiceCommonResourcePath(key), ResourcePath(resourceTable[key].Item2)));
            uiJsonObj.unfocused_icon = NullCoalescingOperator(previewData.unfocused_icon, NullCoalescingOperator(CheckServiceCommonResourcePath(key), ResourcePath(resourceTable[key].Item3)));
            // When no unfocused icon is found, the focused one is reused, so both fields are set
            // whenever a focused icon exists.
            uiJsonObj.unfocused_icon = NullCoalescingOperator(uiJsonObj.unfocused_icon, uiJsonObj.focused_icon);
        }

        /// <summary>
        /// Returns a path only for SourcePreview keys whose source name contains "TVPlus", which
        /// covers both TVPlus and TVPlusOnly. An empty path is turned into null so that callers
        /// fall through to the table icon.
        /// </summary>
        private static string CheckServiceCommonResourcePath(Tuple<ComponentType, string> resourceKey)
        {
            string iconPath = null;

            if ((resourceKey.Item2 != null) && (resourceKey.Item1 == ComponentType.SourcePreview))
            {
                if (resourceKey.Item2.Contains("TVPlus"))
                {
                    iconPath = CommonServiceResourcePath(CommonResourceService.SERVICETAG_TVPLUS, CommonResourceService.TVPLUS_SOURCE_ICON);
                }
            }
            return string.IsNullOrEmpty(iconPath) ? null : iconPath;
        }

        /// <summary>
        /// Title-only layer with item_separator turned on. The only row for this component type in
        /// the table is "FUNCLAYER_UHDBD".
        /// </summary>
        public static string SourceLauncherPreviewLayer(string key)
        {
            var uiData = new UIJsonData(componentTypeList[ComponentType.SourceLauncherPreviewLayer], false);

            try
            {
                var resourceKey = new Tuple<ComponentType, string>(ComponentType.SourceLauncherPreviewLayer, key);
                uiData.title = ResourceHelper.Text(resourceTable[resourceKey].Item1);
                uiData.item_separator = true;
            }
            catch (KeyNotFoundException e)
            {
                FSLogger.InfoC("KeyNotFoundException : %s1", e.Message);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
            return uiData.ToJson();
        }

        /// <summary>
        /// Function button tile for disc player and home theater controls, keyed by names such as
        /// "FUNC_UHDBDPlayDisc". An unknown key leaves title and icon null.
        /// </summary>
        public static string SourceLauncherPreview(string key)
        {
            var uiData = new UIJsonData(componentTypeList[ComponentType.SourceLauncherPreview], false);

            try
            {
                var resourceKey = new Tuple<ComponentType, string>(ComponentType.SourceLauncherPreview, key);

                uiData.title = ResourceHelper.Text(resourceTable[resourceKey].Item1);
                uiData.focused_icon = ResourcePath(resourceTable[resourceKey].Item2);
            }
            catch (KeyNotFoundException e)
            {
                FSLogger.InfoC("KeyNotFoundException : %s1", e.Message);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
            return uiData.ToJson();
        }

        /// <summary>
        /// Resolves every field of one table row. The dictionary indexer throws
        /// KeyNotFoundException for a missing pair, and nothing here catches it, so callers have to
        /// handle it. Null names in the row come back as null, because ResourcePath and Text both
        /// return null for null input.
        /// </summary>
        public static void GetResourceInfoWithFullPath(ComponentType type, string key, out Tuple<string, string, string, string, string> info)
        {
            var resourceKey = new Tuple<ComponentType, string>(type, key);
            var resource = resourceTable[resourceKey];

            if (resource != null)
            {
                info = new Tuple<string, string, string, string, string>(
                    ResourceHelper.Text(resource.Item1),
                    ResourcePath(resource.Item2),
                    ResourcePath(resource.Item3),
                    ResourcePath(resource.Item4),
                    ResourcePath(resource.Item5)
                    );
            }
            else
            {
                info = null;
            }
        }

        public static string SharedBasePath()
        {
            return "";
        }
        /// <summary>
        /// Reading BASE_PATH here also logs it on every call.
        /// </summary>
        public static string BasePath()
        {
            FSLogger.DebugC("%s1", BASE_PATH);
            return BASE_PATH;
        }

        public static string GetMSSourceLayerTitle()
        {
            return ResourceHelper.Text("TV_SID_MVIEW_CADEC_ADD_VIEW");
        }

        /// <summary>
        /// Only the listed TextType values map to string IDs. Other values return a marker string
        /// with the enum name; for example, TextType.TITLE_YES yields "Wrong Type:TITLE_YES".
        /// TextType.OK shares Ok's value and so hits the Ok case.
        /// </summary>
        public static string GetText(TextType type)
        {
            switch (type)
            {
                case TextType.Information:
                    return ResourceHelper.Text("TV_SID_EDEN_INFORMATION_SINGULAR");
                case TextType.Ok:
                    return ResourceHelper.Text("COM_SID_OK");
                case TextType.UpdateingTryAgain:
                    return ResourceHelper.Text("COM_TV_SID_SMART_HUB_UPDATED_TRY_AGAIN_LATER_KR_SMARTHUB");
                case TextType.Cancel:
                    return ResourceHelper.Text("COM_SID_CANCEL");
                case TextType.COM_SID_INFORMATION_KR_AENNAE:
                    return ResourceHelper.Text("COM_SID_INFORMATION_KR_AENNAE");
                case TextType.TV_SID_MULTI_VIEW_NAME_KR_REMOTE:
                    return ResourceHelper.Text("TV_SID_MULTI_VIEW_NAME_KR_REMOTE");
                case TextType.TV_SID_MULTIVIEW_CAOCT_LAUNCH:
                    return ResourceHelper.Text("TV_SID_MULTIVIEW_CAOCT_LAUNCH");
                case TextType.TV_SID_MVIEW_MIX_CANOV_CURRENT_FUNCTION_UNAVAIL_APP_INSTEAD:
                    return ResourceHelper.Text("TV_SID_MVIEW_MIX_CANOV_CURRENT_FUNCTION_UNAVAIL_APP_INSTEAD");
                case TextType.TV_SID_CHI_HOME_MIX_CCJJUL_CURRENT_FUNCTION_UNAVAIL_INSTEAD:
                    return ResourceHelper.Text("TV_SID_CHI_HOME_MIX_CCJJUL_CURRENT_FUNCTION_UNAVAIL_INSTEAD");
                case TextType.TV_SID_ACC_MIX_CAOCT_FUNCTION_NOT_AVAIL_USING_KR_MULTIVIEW:
                    return ResourceHelper.Text("TV_SID_ACC_MIX_CAOCT_FUNCTION_NOT_AVAIL_USING_KR_MULTIVIEW");
                case TextType.TV_SID_SETTINGS_CCJUL_MAGNIFICATION:
                    return ResourceHelper.Text("TV_SID_SETTINGS_CCJUL_MAGNIFICATION");
                default:
                    return "Wrong Type:" + type.ToString();
            }
        }
        #endregion

        #region Private General method
        /// <summary>
        /// Turns a relative name from the tables into a full path. Null or empty input returns
        /// null, which callers rely on for their fallbacks. PRINCIPLE_PATH names go to the common
        /// resource lookup without prefix or extension; all others go to the package lookup as
        /// written. An exception gives "" rather than null, and "" does not trigger
        /// NullCoalescingOperator fallbacks.
        /// </summary>
        private static string ResourcePath(string resourceName)
        {
            if (string.IsNullOrEmpty(resourceName))
            {
                FSLogger.DebugC("resourceName is NULL");

                return null;
            }
            else
            {
                string resPath = "";
                string _resourceName = "";
                try
                {
                    if (resourceName.StartsWith(PRINCIPLE_PATH))
                    {
                        // Replace removes every ".svg" in the name, not only the final extension,
                        // and the prefix is then cut off by its length.
                        _resourceName = resourceName.Replace(".svg", "").Substring(PRINCIPLE_PATH.Length);
                        resPath = ResourceUtility.GetCommonResourcePath(_resourceName);
                    }
                    else
                    {
                        resPath = ResourceUtility.GetResourcePath(PACKAGE_ID, resourceName);
                    }
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC("Exception: %s1", e.Message);

                    resPath = "";
                }

                FSLogger.DebugC("IN:[%s1|%s2] OUT:[%s3]", resourceName, _resourceName, resPath);

                return resPath;
            }
        }

        /// <summary>
        /// Returns null when either argument is null or empty, "" when the lookup throws, and
        /// otherwise the service's path. CheckServiceCommonResourcePath turns the "" into null.
        /// </summary>
        private static string CommonServiceResourcePath(string serviceTag, string iconName)
        {
            if (string.IsNullOrEmpty(serviceTag) || string.IsNullOrEmpty(iconName))
            {
                FSLogger.DebugC("[ERROR] serviceTag %s1, iconName %s2", serviceTag, iconName);
                return null;
            }
            else
            {
                string iconPath = "";

                try
                {
                    iconPath = ResourceUtility.GetCommonServiceResourcePath(serviceTag, iconName);
                    FSLogger.DebugC("[%s1, %s2] -> [%s3]", serviceTag, iconName, iconPath);
                }
                catch (Exception e)
                {
                    FSLogger.ErrorC("Exception: %s1", e.Message);
                    iconPath = "";
                }
                return iconPath;
            }
        }
        #endregion

        #region Source Special Resource
        /// <summary>
        /// Cache for IsNoHdmiIdent; null means the flag has not been read yet.
        /// </summary>
        private static bool? noHdmiIdent = null;
        /// <summary>
        /// Reads the feature flag on first use and caches it. On an exception it returns false
        /// without caching, so the next read tries again.
        /// </summary>
        private static bool IsNoHdmiIdent
        {
            get
            {
                if (noHdmiIdent is null)
                {
                    try
                    {
                        noHdmiIdent = system_info.GetCustomBoolean(FMS_NO_HDMI_IDENT);

                        FSLogger.DebugC("[%s1|%s2]", FMS_NO_HDMI_IDENT, ((bool)noHdmiIdent) ? "T" : "F");
                    }
                    catch (Exception e)
                    {
                        FSLogger.ErrorC("Exception:[%s1] - %s2", FMS_NO_HDMI_IDENT, e.Message);
                        return false;
                    }
                }
                return (bool)noHdmiIdent;
            }
        }
        /// <summary>
        /// Cache for IsOneHdmiPort; null means the port count has not been computed yet.
        /// </summary>
        private static bool? isOneHdmiPort = null;
        /// <summary>
        /// True only when the generic HDMI port count is exactly 1 after a USB-C port is taken off;
        /// any other count, including 0, gives false. It is read while resourceTable is built,
        /// where a true value switches the HDMI rows to the unnumbered string ID and icon.
        /// Exceptions give false without caching.
        /// </summary>
        public static bool IsOneHdmiPort
        {
            get
            {
                if (isOneHdmiPort is null)
                {
                    try
                    {
                        int numberOfHdmi;
                        FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.EDEN_SRC_NUMBER_OF_HDMI_PORT, out numberOfHdmi);
                        FSLogger.DebugC("[NumberOfHdmi|%d1]", numberOfHdmi);

                        // An exception from either configuration read leaves the cache null, so
                        // the next read tries again.
                        int hdmiPortForUSBC = system_info.GetCustomInt("com.quavilor/featureconf/product.smart_monitor_hdmi_port_for_usb_type_c");
                        FSLogger.DebugC("[hdmiPortForUSBC|%d1]", hdmiPortForUSBC);

                        // Any positive value removes exactly one port, whatever the value is.
                        if (hdmiPortForUSBC > 0)
                        {
                            /*
                             * If there is hdmi port for usb-c, hdmi port number will be reduced by 1.
                             * For example, there are total two hdmi ports and one hdmi port for usb-c.
                             * In this case, hdmi port for generic hdmi is just one.
                             */
                            numberOfHdmi--;
                        }

                        // Example: a configured count of 2 with a positive USB-C port value
                        // becomes 1, so the result is true.
                        isOneHdmiPort = (numberOfHdmi == 1) ? true : false;
                    }
                    catch (Exception e)
                    {
                        FSLogger.ErrorC("Exception:[NumberOfHdmi] - %s1", e.Message);
                        return false;
                    }
                }
                return (bool)isOneHdmiPort;
            }
        }

        /// <summary>
        /// Cache for IsBDPlayerReplacedWithExternalDevice. It is declared before the edit menu
        /// tables, so it already holds null when their initializers read the property.
        /// </summary>
        private static bool? isBDPlayerReplacedWithExternalDevice = null;
        /// <summary>
        /// Feature flag read once. While it is true, the disc player entry of the edit menu uses
        /// the external device string ID and the generic HDMI icon. Exceptions give false, and the
        /// flag is read again on the next access.
        /// </summary>
        public static bool IsBDPlayerReplacedWithExternalDevice
        {
            get
            {
                if (isBDPlayerReplacedWithExternalDevice is null)
                {
                    try
                    {
                        isBDPlayerReplacedWithExternalDevice = system_info.GetCustomBoolean("com.quavilor/featureconf/sourceservice.editname_bdplayer_to_externaldevice");
                        FSLogger.DebugC("[editname_bdplayer_to_externaldevice => %s1]", ((bool)isBDPlayerReplacedWithExternalDevice) ? "T" : "F");
                    }
                    catch (Exception e)
                    {
                        FSLogger.ErrorC("Exception:[IsBDPlayerReplacedWithExternalDevice] - %s1", e.Message);
                        return false;
                    }
                }
                return (bool)isBDPlayerReplacedWithExternalDevice;
            }
        }
        #endregion

        #region USB detail info define
        /// <summary>
        /// Labels for the USB information popup, keyed by DetailInfoItem. Every member of that enum
        /// has an entry, so the lookups in UsbDetailInfoResource cannot miss.
        /// </summary>
        private static readonly Dictionary<DetailInfoItem, string> usbDetailInfoResourceTable = new Dictionary<DetailInfoItem, string>
        {
            { DetailInfoItem.Title, "SID_INFORMATION" },
            { DetailInfoItem.DeviceType, "SID_DEVICE_TYPE" },
            { DetailInfoItem.Name, "SID_NAME" },
            { DetailInfoItem.PictureMode, "SID_PICTURE_MODE" },
            { DetailInfoItem.Space, "TV_SID_USED_SPACE" },
            { DetailInfoItem.OK, "COM_SID_OK" },
        };

        /// <summary>
        /// Values the caller fills for the USB information popup. They are written into the JSON
        /// unchanged, next to translated labels. DeviceType defaults to "USB".
        /// </summary>
        public class UsbDetailInfo
        {
            public string DeviceType { get; set; } = "USB";
            public string Name { get; set; }
            public string PictureMode { get; set; }
            public string TotalSize { get; set; }
            public string UsedSize { get; set; }
        }

        /// <summary>
        /// Builds the popup JSON with a JObject and no try block, so a failure in a lookup or icon
        /// resolution propagates to the caller. The USB icon comes from the SourcePreview "USB"
        /// row. Each info line is an object with a translated "label" and the raw "value"; the
        /// space line carries total and used size instead of a single value.
        /// </summary>
        public static string UsbDetailInfoResource(UsbDetailInfo detailInfo)
        {
            var key = new Tuple<ComponentType, string>(ComponentType.SourcePreview, "USB");

            var data = new JObject();

            data.Add("title", ResourceHelper.Text(usbDetailInfoResourceTable[DetailInfoItem.Title]));
            data.Add("usb_icon", ResourcePath(resourceTable[key].Item2));
            data.Add("ok", ResourceHelper.Text(usbDetailInfoResourceTable[DetailInfoItem.OK]));

            var deviceType = new JObject();
            deviceType.Add("label", ResourceHelper.Text(usbDetailInfoResourceTable[DetailInfoItem.DeviceType]));
            deviceType.Add("value", detailInfo.DeviceType);
            data.Add("device_type", deviceType);

            var name = new JObject();
            name.Add("label", ResourceHelper.Text(usbDetailInfoResourceTable[DetailInfoItem.Name]));
            name.Add("value", detailInfo.Name);
            data.Add("name", name);

            var pictureMode = new JObject();
            pictureMode.Add("label", ResourceHelper.Text(usbDetailInfoResourceTable[DetailInfoItem.PictureMode]));
            pictureMode.Add("value", detailInfo.PictureMode);
            data.Add("picture_mode", pictureMode);

            var space = new JObject();
            space.Add("label", ResourceHelper.Text(usbDetailInfoResourceTable[DetailInfoItem.Space]));
            space.Add("total_size", detailInfo.TotalSize);
            space.Add("used_size", detailInfo.UsedSize);
            data.Add("space", space);

            return data.ToString();
        }

        #endregion

        #region Edit menu resources
        /// <summary>
        /// Mixes fixed popup keys with EditMenuItem names. The disc player's string ID depends on
        /// IsBDPlayerReplacedWithExternalDevice and is fixed when the type is initialized.
        /// </summary>
        private static readonly Dictionary<string, string> editMenuResource = new Dictionary<string, string>
                    {
                        { "popupTitle", "COM_TV_SID_EDIT_DEVICE_TYPE_KR_DEVICE" },
                        { "deviceIcon", "TV_SID_DEVICE_ICON" },
                        { "editName", "COM_TV_DEVICE_NAME" },
                        { "ok", "COM_SID_OK" },
                        { "mixItems", "COM_TV_SID_MIX_ITEMS" },
                        { EditMenuItem.CABLE_BOX.ToString(), "TV_SID_SOURCE_CABLE_BOX" },
                        { EditMenuItem.GAME_CONSOLE.ToString(), "TV_SID_GAME_CONSOLE" },
                        { EditMenuItem.PC.ToString(), "COM_SID_PC" },
                        { EditMenuItem.DISC_PLAYER.ToString(),
                            IsBDPlayerReplacedWithExternalDevice == true ? "COM_SID_EXTERNAL_DEVICE" : "COM_TV_BLU_RAY_PLAYER" },
                        { EditMenuItem.HOME_THEATER.ToString(), "TV_SID_HOME_THEATER_SYSTEM" },
                    };

        /// <summary>
        /// Three icon names per device type, keyed by EditMenuItem name. GetEditMenuResource
        /// resolves all three, while EditMenu uses only the first.
        /// </summary>
        private static readonly Dictionary<string, Tuple<string, string, string>> editMenuResourceTable = new Dictionary<string, Tuple<string, string, string>>
                {
                    { EditMenuItem.CABLE_BOX.ToString(),
                            new Tuple<string, string, string>(
                                string.Concat(PRINCIPLE_PATH, "i_icon_device_m_cablebox.svg"),
                                string.Concat(PRINCIPLE_PATH, "i_icon_device_m_cablebox.svg"),
                                string.Concat(PRINCIPLE_PATH, "i_icon_device_m_cablebox.svg")) },
                    { EditMenuItem.GAME_CONSOLE.ToString(),
                            new Tuple<string, string, string>(
                                string.Concat(PRINCIPLE_PATH, "i_icon_device_m_gamepad.svg"),
                                string.Concat(PRINCIPLE_PATH, "i_icon_device_m_gamepad.svg"),
                                string.Concat(PRINCIPLE_PATH, "i_icon_device_m_gamepad.svg")) },
                    { EditMenuItem.PC.ToString(),
                            new Tuple<string, string, string>(
                                string.Concat(PRINCIPLE_PATH, "i_icon_device_m_pc.svg"),
                                string.Concat(PRINCIPLE_PATH, "i_icon_device_m_pc.svg"),
                                string.Concat(PRINCIPLE_PATH, "i_icon_device_m_pc.svg")) },
                    { EditMenuItem.DISC_PLAYER.ToString(),
                            new Tuple<string, string, string>(
                                IsBDPlayerReplacedWithExternalDevice == true ? string.Concat(PRINCIPLE_PATH, "i_icon_device_m_hdmi.svg") : string.Concat(PRINCIPLE_PATH, "i_icon_device_m_discplayer.svg"),
                                IsBDPlayerReplacedWithExternalDevice == true ? string.Concat(PRINCIPLE_PATH, "i_icon_device_m_hdmi.svg") : string.Concat(PRINCIPLE_PATH, "i_icon_device_m_blueray.svg"),
                                IsBDPlayerReplacedWithExternalDevice == true ? string.Concat(PRINCIPLE_PATH, "i_icon_device_m_hdmi.svg") : string.Concat(PRINCIPLE_PATH, "i_icon_device_m_blueray.svg")) },
                    { EditMenuItem.HOME_THEATER.ToString(),
                            new Tuple<string, string, string>(
                                string.Concat(PRINCIPLE_PATH, "i_icon_device_m_tvhometheater.svg"),
                                string.Concat(PRINCIPLE_PATH, "i_icon_device_m_tvhometheater.svg"),
                                string.Concat(PRINCIPLE_PATH, "i_icon_device_m_tvhometheater.svg")) },
                };
        /// <summary>
        /// JsonConvert turns each instance into an object with enumType, name and iconPath keys, so
        /// these field names are part of the output.
        /// </summary>
        private class DeviceData
        {
            public string enumType;
            public string name;
            public string iconPath;

            public DeviceData(string enumType, string name, string iconPath)
            {
                this.enumType = enumType;
                this.name = name;
                this.iconPath = iconPath;
            }
        }

        /// <summary>
        /// payload must contain sourceId, sourceNumber, mbrIndex, deviceType, sourceName,
        /// isSourceNameReplaced, sourceTypeName and sourceIcon. A missing key throws
        /// KeyNotFoundException, and the method then returns "".
        /// </summary>
        public static string EditMenu(Dictionary<string, string> payload)
        {
            try
            {
                var data = new JObject();

                var editSourceInfo = new JObject();
                editSourceInfo.Add("sourceId", payload["sourceId"]);
                editSourceInfo.Add("sourceNumber", payload["sourceNumber"]);
                editSourceInfo.Add("mbrIndex", payload["mbrIndex"]);
                // A deviceType of "none" is written as an empty string; any other value is copied
                // as given.
                editSourceInfo.Add("deviceType", payload["deviceType"] == "none" ? "" : payload["deviceType"]);
                editSourceInfo.Add("sourceName", payload["sourceName"]);
                editSourceInfo.Add("isSourceNameReplaced", payload["isSourceNameReplaced"]);

                var sourceData = new JObject();
                // The current source's own entry has an empty enumType, unlike the device list
                // entries, which carry an EditMenuItem name.
                sourceData.Add("enumType", "");
                sourceData.Add("name", payload["sourceTypeName"]);
                sourceData.Add("iconPath", payload["sourceIcon"]);

                editSourceInfo.Add("sourceData", sourceData);

                data.Add("editSourceInfo", editSourceInfo);

                var fixedInfo = new JObject();
                fixedInfo.Add("popupTitle", ResourceHelper.Text(editMenuResource["popupTitle"]));
                fixedInfo.Add("deviceIcon", ResourceHelper.Text(editMenuResource["deviceIcon"]));
                fixedInfo.Add("editName", ResourceHelper.Text(editMenuResource["editName"]));
                fixedInfo.Add("ok", ResourceHelper.Text(editMenuResource["ok"]));
                fixedInfo.Add("mixItems", ResourceHelper.Text(editMenuResource["mixItems"]));

                data.Add("fixedInfo", fixedInfo);

                // The five device choices are always listed in this fixed order, each with
                // translated text and its first icon.
                var dataList = new List<DeviceData>();
                dataList.Add(new DeviceData(EditMenuItem.CABLE_BOX.ToString(), ResourceHelper.Text(editMenuResource[EditMenuItem.CABLE_BOX.ToString()]), ResourcePath(editMenuResourceTable[EditMenuItem.CABLE_BOX.ToString()].Item1)));
                dataList.Add(new DeviceData(EditMenuItem.GAME_CONSOLE.ToString(), ResourceHelper.Text(editMenuResource[EditMenuItem.GAME_CONSOLE.ToString()]), ResourcePath(editMenuResourceTable[EditMenuItem.GAME_CONSOLE.ToString()].Item1)));
                dataList.Add(new DeviceData(EditMenuItem.PC.ToString(), ResourceHelper.Text(editMenuResource[EditMenuItem.PC.ToString()]), ResourcePath(editMenuResourceTable[EditMenuItem.PC.ToString()].Item1)));
                dataList.Add(new DeviceData(EditMenuItem.DISC_PLAYER.ToString(), ResourceHelper.Text(editMenuResource[EditMenuItem.DISC_PLAYER.ToString()]), ResourcePath(editMenuResourceTable[EditMenuItem.DISC_PLAYER.ToString()].Item1)));
                dataList.Add(new DeviceData(EditMenuItem.HOME_THEATER.ToString(), ResourceHelper.Text(editMenuResource[EditMenuItem.HOME_THEATER.ToString()]), ResourcePath(editMenuResourceTable[EditMenuItem.HOME_THEATER.ToString()].Item1)));

                // The list is serialized to a string first, so "deviceDataList" holds a JSON
                // string that contains an array, and readers have to parse it a second time.
                var deviceDataList = JsonConvert.SerializeObject(dataList);

                data.Add("deviceDataList", deviceDataList);

                return data.ToString();
            }
            catch (KeyNotFoundException e)
            {
                FSLogger.InfoC("KeyNotFoundException : %s1", e.Message);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
            // On failure the caller gets an empty string, not null.
            return "";
        }

        /// <summary>
        /// For EditMenuItem.None, the icons come from the SourceLauncher row of sourceType: the
        /// first is null, the second is the row's focused icon or the generic HDMI icon when that
        /// is null, and the third is null. Other items read all three icons from
        /// editMenuResourceTable. Any failure, such as an unknown sourceType, is logged and sets
        /// info to null.
        /// </summary>
        public static void GetEditMenuResource(EditMenuItem itemType, string sourceType, out Tuple<string, string, string> info)
        {
            try
            {
                if (itemType == EditMenuItem.None)
                {
                    GetResourceInfoWithFullPath(ComponentType.SourceLauncher, sourceType, out Tuple<string, string, string, string, string> resource);
                    // resource was resolved by GetResourceInfoWithFullPath, so its Item2 is
                    // already a full path. The ?? operator falls back only on null, not on "".
                    info = new Tuple<string, string, string>(null, resource?.Item2 ?? ResourcePath(commonSourceLauncherIcons.Item1), ResourcePath(commonSourceLauncherIcons.Item2));
                }
                else
                {
                    info = new Tuple<string, string, string>(
                        ResourcePath(editMenuResourceTable[itemType.ToString()].Item1),
                        ResourcePath(editMenuResourceTable[itemType.ToString()].Item2),
                        ResourcePath(editMenuResourceTable[itemType.ToString()].Item3)
                    );
                }
                // Returning here skips the null assignment that follows the catch blocks.
                return;
            }
            catch (KeyNotFoundException e)
            {
                FSLogger.InfoC("KeyNotFoundException : %s1", e.Message);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
            info = null;
        }

        /// <summary>
        /// There is no try block, and EditMenuItem.None has no entry, so passing it throws
        /// KeyNotFoundException to the caller.
        /// </summary>
        public static string EditMenuItemTitle(EditMenuItem itemType)
        {
            return ResourceHelper.Text(editMenuResource[itemType.ToString()]);
        }
        #endregion

        #region MBR mode resources

        /// <summary>
        /// Two icon names per MBR activity mode, keyed by mode name. The third is null in every row
        /// and resolves to null.
        /// </summary>
        private static readonly Dictionary<string, Tuple<string, string, string>> activityModeResourceTable = new Dictionary<string, Tuple<string, string, string>>
        {
            {
                MbrActivityMode.STB.ToString(),
                new Tuple<string, string, string>(
                    string.Concat(PRINCIPLE_PATH, "i_icon_device_m_cablebox.svg"),
                    string.Concat(PRINCIPLE_PATH, "i_icon_device_m_cablebox.svg"),
                    null)
            },
            {
                MbrActivityMode.BD.ToString(),
                new Tuple<string, string, string>(
                    string.Concat(PRINCIPLE_PATH, "i_icon_device_m_blueray.svg"),
                    string.Concat(PRINCIPLE_PATH, "i_icon_device_m_blueray.svg"),
                    null)
            },
            {
                MbrActivityMode.HTSOut.ToString(),
                new Tuple<string, string, string>(
                    string.Concat(PRINCIPLE_PATH, "i_icon_device_m_tvhometheater.svg"),
                    string.Concat(PRINCIPLE_PATH, "i_icon_device_m_tvhometheater.svg"),
                    null)
            },
            {
                MbrActivityMode.HTSIn.ToString(),
                new Tuple<string, string, string>(
                    string.Concat(PRINCIPLE_PATH, "i_icon_device_m_tvhometheater.svg"),
                    string.Concat(PRINCIPLE_PATH, "i_icon_device_m_tvhometheater.svg"),
                    null)
            },
            {
                MbrActivityMode.STBHTS.ToString(),
                new Tuple<string, string, string>(
                    string.Concat(PRINCIPLE_PATH, "i_icon_device_m_tvhometheater.svg"),
                    string.Concat(PRINCIPLE_PATH, "i_icon_device_m_tvhometheater.svg"),
                    null)
            },
            {
                MbrActivityMode.BDHTS.ToString(),
                new Tuple<string, string, string>(
                    string.Concat(PRINCIPLE_PATH, "i_icon_device_m_tvhometheater.svg"),
                    string.Concat(PRINCIPLE_PATH, "i_icon_device_m_tvhometheater.svg"),
                    null)
            },
            {
                MbrActivityMode.OTT.ToString(),
                new Tuple<string, string, string>(
                    string.Concat(PRINCIPLE_PATH, "i_icon_device_m_streamingmediaplayer.svg"),
                    string.Concat(PRINCIPLE_PATH, "i_icon_device_m_streamingmediaplayer.svg"),
                    null)
            },
            {
                MbrActivityMode.OTTHTS.ToString(),
                new Tuple<string, string, string>(
                    string.Concat(PRINCIPLE_PATH, "i_icon_device_m_tvhometheater.svg"),
                    string.Concat(PRINCIPLE_PATH, "i_icon_device_m_tvhometheater.svg"),
                    null)
            },
        };

        /// <summary>
        /// Any failure, including a mode without a row, is logged and sets info to null rather than
        /// throwing.
        /// </summary>
        public static void GetActivityModeResource(MbrActivityMode modeType, out Tuple<string, string, string> info)
        {
            try
            {
                info = new Tuple<string, string, string>(
                    ResourcePath(activityModeResourceTable[modeType.ToString()].Item1),
                    ResourcePath(activityModeResourceTable[modeType.ToString()].Item2),
                    ResourcePath(activityModeResourceTable[modeType.ToString()].Item3)
                );
                return;
            }
            catch (KeyNotFoundException e)
            {
                FSLogger.InfoC("KeyNotFoundException : %s1", e.Message);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
            info = null;
        }
        #endregion

        #region Data Class for Json
        /// <summary>
        /// Input from callers. Fields left unset keep these defaults, so an untouched object means
        /// power Off, not connected and no overrides. title, focused_icon and unfocused_icon
        /// override table values only when they are not null.
        /// </summary>
        public class SourceCommonData
        {
            public string source = null;
            public string title = null;
            public string subtitle = null;
            public string focused_icon = null;
            public string unfocused_icon = null;	/* Currently, only use for No HDMI Signal Status. */
            public string focused_bg_icon = null;
            public string unfocused_bg_icon = null;
            public bool current_source = false;
            public int power_state = (int)PowerState.Off;
            public bool from_hotplug = false;
            public bool icon_downscale = false;
            public bool icon_fit = false;
            public bool bottom_badge_icon = false;
            public bool connection_state = false;
        }

        /// <summary>
        /// Serialized as the "extension" object. The two badge paths are resolved through
        /// ResourcePath each time an instance is created, so every construction logs and queries
        /// resources. Fixed values, such as the 28 by 28 item size and the background preset, are
        /// always written.
        /// </summary>
        private class SourceCommonExtension
        {
            public bool icon_downscale = false;
            public bool current_source = false;
            public int power_state = (int)PowerState.Off;
            public string check_icon = ResourcePath(string.Concat(PRINCIPLE_PATH, "i_icon_info_check.svg"));
            public string power_off_icon = ResourcePath(string.Concat(SOURCE_PATH, "icon_power_off.svg"));
            public string bottom_badge_icon = null;
            public string text = null;
            public bool dim = false;
            public bool icon_fit = false;
            public string dummy_background_colorpreset = "CP_Plane200";
            public int item_height = 28;
            public int item_width = 28;
        }

        /// <summary>
        /// Serialized with JsonConvert default settings, so every public field appears in the
        /// output under its field name, including null ones and the nested extension. Renaming a
        /// field changes the JSON the UI receives.
        /// </summary>
        private class UIJsonData
        {
            /// <summary>
            /// Passing withExtension as false leaves extension null, so callers that need one must
            /// assign it before writing its fields.
            /// </summary>
            public UIJsonData(string uiJsonType, bool withExtension = false)
            {
                type = uiJsonType;

                if (withExtension)
                {
                    extension = new SourceCommonExtension();
                }
            }
            public string title = null;
            public string subtitle = null;
            public string focused_icon = null;
            public string unfocused_icon = null;    /* Currently, only use for No HDMI Signal Status. */
            public string focused_bg_icon = null;
            public string unfocused_bg_icon = null;
            public string type = null;
            public bool item_separator = false;
            public bool default_focus = false;
            public int priority = 0;
            public int select_loading_time = 0;
            public SourceCommonExtension extension = null;

            public string ToJson()
            {
                // Default settings produce compact JSON and keep null fields.
                return JsonConvert.SerializeObject(this);
            }
        }
        #endregion

        #region ResourceHelper
        /// <summary>
        /// Resolves a string ID to display text for the current menu language.
        /// </summary>
        public static class ResourceHelper
        {
            /// <summary>
            /// A null ID returns null. Otherwise each call reads the menu language, makes sure the
            /// resource assembly for that locale is loaded, then asks the ResourceManager for the
            /// string in that culture. A missing ID gives null, and an exception is logged and also
            /// gives null.
            /// </summary>
            public static string Text(string propertyName)
            {
                if (propertyName == null)
                {
                    FSLogger.InfoC("No Property Name ==> return...");
                    return null;
                }

                var menuLanguage = Singleton<MenuLanguageUtil>.GetInstance().MenuLanguage();
                var culture = LanguageUtil.ConvertTizenLocaleToCultureInfo(menuLanguage);

                LoadTextResourceByCultureInfo(menuLanguage);

                string ret = null;
                try
                {
                    ret = Resources.ResourceManager.GetString(propertyName, culture);
                    FSLogger.DebugC(" %s1 - %s2 : %s3", culture?.ToString(), propertyName, ret);
                }
                catch (Exception e)
                {
                    FSLogger.Exception(e);
                }
                return ret;
            }

            private static readonly string TEXT_RESOURCE_LOCAL_DLL = "TextResourceSource.resources.dll";
            /// <summary>
            /// Locales whose resource assembly has been loaded. A locale is added only after a
            /// successful load, so a failed load is tried again on every Text call for that
            /// language.
            /// </summary>
            private static List<string> dllCultures = new List<string>();
            /// <summary>
            /// Loads the text resource assembly from a folder named after the locale under
            /// BASE_PATH, into the default load context, once per locale. Failures are logged and
            /// swallowed, so Text still goes on to its lookup.
            /// </summary>
            private static void LoadTextResourceByCultureInfo(string menuLanguage)
            {
                try
                {
                    var dotnetLocale = LanguageUtil.ConvertTizenLocaleToDotnetLocale(menuLanguage);
                    if (dllCultures.Contains(dotnetLocale))
                    {
                        FSLogger.DebugC("[%s1] resource already loaded", dotnetLocale);
                        return;
                    }

                    var pathBase = BASE_PATH + "/" + dotnetLocale + "/";
                    FSLogger.InfoC("Load dll path : %s1", pathBase);

                    var assembly = AssemblyLoadContext.Default.LoadFromAssemblyPath(pathBase + TEXT_RESOURCE_LOCAL_DLL);
                    // default(Assembly) is null, so this checks for a missing result.
                    if (assembly == default(Assembly))
                    {
                        FSLogger.ErrorC("Failed LoadFromAssemblyPath");
                        return;
                    }
                    else
                    {
                        FSLogger.ErrorC("%s1", assembly.FullName);
                    }

                    dllCultures.Add(dotnetLocale);
                }
                catch (Exception e)
                {
                    FSLogger.Error(e);
                }
            }
        }
        #endregion

        #region Define by Service team's request
        /// <summary>
        /// Service tag and icon name that CheckServiceCommonResourcePath passes to
        /// CommonServiceResourcePath for TVPlus sources.
        /// </summary>
        public static class CommonResourceService
        {
            public const string SERVICETAG_TVPLUS = "TVPlus";

            public const string TVPLUS_SOURCE_ICON = "/icons/Source/source_icon_device_quavilortvplus.png";
        }

        #endregion

        #region Type
        /// <summary>
        /// Aliases share the value of their target member, so a lookup with ComponentType.Source
        /// reads the same table rows as SourceLauncher, and SOURCE reads the SourcePreview rows.
        /// </summary>
        public enum ComponentType { System, SourcePreviewLayer, SourcePreview, SourceLauncher, SourceLauncherMovable, SourceLauncherText, SourceLauncherIcon, SourceLauncherPreviewLayer, SourceLauncherPreview, BrandLogo, FeaturedPreviewLayer,
            // The names the Source component (010) uses: the source tables (keyed by source name) and the launcher views.
            SOURCE = SourcePreview, TV_SOURCE = SourcePreview, SubSource = SourcePreview, OPS = SourcePreview, Type2 = SourcePreview, layer = SourcePreview,
            Source = SourceLauncher, SourceSourceLauncher = SourceLauncher, UsbConnected = SourceLauncher, SourceSourceListHdmiNoTitle = SourceLauncherIcon };

        /// <summary>
        /// Every member has an entry in menuItemList.
        /// </summary>
        public enum MenuItem { AddToHome, AnynetPlus, Edit, UniversalRemote, ViewInformation, SetUpTV };

        public enum ReceiverType { SoundBar, Receiver, SOUNDBAR = SoundBar, RECEIVER = Receiver };

        public enum TextType { Information, Ok, UpdateingTryAgain, Cancel, COM_SID_INFORMATION_KR_AENNAE, TV_SID_MVIEW_MIX_CANOV_CURRENT_FUNCTION_UNAVAIL_APP_INSTEAD, TV_SID_CHI_HOME_MIX_CCJJUL_CURRENT_FUNCTION_UNAVAIL_INSTEAD, TV_SID_MULTIVIEW_CAOCT_LAUNCH, TV_SID_MULTI_VIEW_NAME_KR_REMOTE, TV_SID_ACC_MIX_CAOCT_FUNCTION_NOT_AVAIL_USING_KR_MULTIVIEW, TV_SID_SETTINGS_CCJUL_MAGNIFICATION,
            // The names the Source component (010) uses; GetText answers the ones without a case as written.
            OK = Ok, NOW_SEARCHING_RECEIVER, PLEASE_TRY_AGAIN, STR_MSG_CANNOT_SPLIT_SCREEN, STR_MSG_SWITCH_MULTIVIEW_MODE, STR_MSG_SWITCH_MULTIVIEW_MODE_SUB,
            STR_MSG_SWITCH_MULTIVIEW_MODE_SUB_AOT, STR_MULTIVIEW, TITLE_ALREADY_USED, TITLE_NO, TITLE_YES }

        public enum DetailInfoItem { Title, DeviceType, Name, PictureMode, Space, OK }

        /// <summary>
        /// None is -1 and has no table entries; SoundbarOrReceiver shares HOME_THEATER's value.
        /// </summary>
        public enum EditMenuItem
        {
            None = -1,
            CABLE_BOX,
            GAME_CONSOLE,
            PC,
            DISC_PLAYER,
            HOME_THEATER,
            // The name the Source component (010) uses for a soundbar or receiver on HDMI.
            SoundbarOrReceiver = HOME_THEATER
        }

        /// <summary>
        /// The member names, taken through ToString, are the keys of activityModeResourceTable, so
        /// a member's lookup works only while its name matches a key there.
        /// </summary>
        public enum MbrActivityMode {
            STB,
            BD,
            HTSOut,          // HTS use
            HTSIn,           // HTS Signal In
            STBHTS,          // Cable STB to HTS (Audio out)
            BDHTS,           // UHD  BD to HTS (Audio out)
            OTT,
            OTTHTS,
            }

        #endregion
    }
}
