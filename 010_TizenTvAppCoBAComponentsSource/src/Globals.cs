/*
 * Shared constants and lookup tables for the source components: class IDs, component IDs built
 * with Component.ComponentID, the order in which sources rank, and which sources belong to which
 * group. BASE_PATH asks the package manager for the install path on first read and caches it.
 * SHARED_LIB_PATH is built from it during static initialization, so the first touch of any Globals
 * member triggers that lookup. Static fields initialize in textual order, so a field used by
 * another initializer must stay declared above it. SizeToString formats byte counts, and the two
 * Show methods display the same localized "try again" notice, one in-app and one through a system
 * popup.
 */
using System.Collections.Generic;
using Tizen.Applications;
using Tizen.Applications.Exceptions;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using static Tizen.TV.Service.CoBA.BPI.MessageBox;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using System;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    public static class Globals
    {
        /// <summary>
        /// Only Unknown has an explicit value; the rest count up from 1 in declaration order, so
        /// inserting a member renumbers every later one.
        /// </summary>
        public enum SourceLocation
        {
            Unknown = 0,
            SourceLayer,
            AppLayer,
            AppLayerForBDPlayer,
            AppLayerForLiveTV,
            AppLayerForSetupTV,
            AppLayerForUHDBD,
            AppLayerForBD,
            AppLayerForHTS,
            AppLayerForSTB,
            AppLayerForGameConsole,
        }

        /// <summary>
        /// Flag values combine bitwise, so TV | TVPlus is 3 and None is 0; test membership with
        /// HasFlag or a bitwise AND rather than equality.
        /// </summary>
        [Flags]
        public enum TVType
        {
            None = 0,
            TV = 1,
            TVPlus = 2,
        }

        public readonly static string SETUP_LAYER_CLASS_ID = "s/setup.layer";
        public readonly static string EXCEPTION_NON_EXIST_SOURCE_ID = "NON_EXIST_SOURCE_ID";

        public readonly static string PACKAGE_ID = "com.quavilor.tv.coba.source";
        /// <summary>
        /// Cache for BASE_PATH; null means the package path has not been fetched yet. It must stay
        /// declared above SHARED_LIB_PATH, or its null initializer would run after the getter
        /// filled it and wipe the cached value.
        /// </summary>
        private static string basePath = null;
        public static string BASE_PATH
        {
            get
            {
                // The package manager is asked only while the cache is null, so a null result is
                // not cached and the next read asks again.
                if (null == basePath)
                {
                    basePath = PackageManagerAgent.GetInstance().Path(PACKAGE_ID);
                    FSLogger.DebugC("[%s1] Base Path : [%s2]", PACKAGE_ID, basePath);
                }
                return basePath;
            }
        }

        /// <summary>
        /// Evaluated once during type initialization, so it keeps whatever BASE_PATH returned then;
        /// for example a base path of "/opt/app" gives "/opt/app/shared/res/".
        /// </summary>
        public readonly static string SHARED_LIB_PATH = BASE_PATH + "/shared/res/";
        public readonly static string RESOURCE_LOGIC_DLL = "ResourceSource.dll";
        public readonly static string TEXT_RESOURCE_DLL = "TextResourceSource.dll";
        public readonly static string TEXT_RESOURCE_LOCAL_DLL = "TextResourceSource.resources.dll";

        public readonly static string CLASS_ID_SOURCE = "s/source";
        public readonly static string CLASS_ID_SOURCE_LAYER = "s/source.layer";
        public readonly static string CLASS_ID_TV = "s/source.layer.tv";

        public readonly static string LIVETV_CLASSID = "s/livetv";
        /// <summary>
        /// Both IDs combine the live TV class ID with an instance name through
        /// Component.ComponentID, so they follow whatever format that method produces.
        /// </summary>
        public readonly static string LIVETV_TV_ID = Component.ComponentID(LIVETV_CLASSID, "RF");
        public readonly static string LIVETV_TVPLUS_ID = Component.ComponentID(LIVETV_CLASSID, "TVPLUS");

        /// <summary>
        /// These instance names feed the component IDs built below; TV_TVPLUS is used at the head
        /// of orderingRefTable.
        /// </summary>
        public readonly static string TV_TV = "TV";
        public readonly static string TV_TVPLUS = "TVPLUS";

        public readonly static string CLASS_ID_EXTERNAL_MLED_MULTIVIEW = "s/source.layer.mled.multiview";
        public readonly static string CLASS_ID_EXTERNAL_REMOTE_KEY_GUIDE = "s/source.layer.remotekeyguide";
        public readonly static string CLASS_ID_EXTERNAL_MULTISCREEN = "d/multiscreen";
        public readonly static string APP_ID_MULTISCREEN = "com.quavilor.tv.multiscreen";
        public readonly static string CLASS_ID_EXTERNAL_TV_TO_LUXO = "s/source.layer.tvtoluxo";
        public readonly static string CLASS_ID_EXTERNAL_TV_TO_LUXO_DEVICE_LIST = "s/source.layer.tvtoluxodevicelist";
        public readonly static string VCONF_KEY_TV_TO_LUXO_INSTANCEID_LIST = "db/tvtoluxo/tvinstanceidlist";

        public readonly static string SUPPORT_FEATURE_NOAPP = "noapp";
        public readonly static string SUPPORT_FEATURE_TVPLUS = "tvplus";
        public readonly static string SUPPORT_FEATURE_MULTISCREEN_LAYER = "msLayer";

        /// <summary>
        /// Exactly the three classes that orderingRefTable lists per instance (HDMI ports, SDI
        /// inputs, DVI variants); every other source appears there by bare class ID.
        /// </summary>
        public readonly static List<string> checkOrderByIDRefTable = new List<string>()
        {
            CompSourceHdmi.CLASS_ID, CompSourceSDI.CLASS_ID, CompSourceDVI.CLASS_ID
        };

        /// <summary>
        /// Position in this list is the rank: earlier entries come first. TV Plus precedes plain
        /// TV, then each HDMI port 1 to 8 is followed by its sub-entries /0 to /4. DVI and SDI
        /// entries use the SourceType member name as instance, so SourceType.DVI_PC yields the
        /// instance "DVI_PC". CLASS_ID_EXTERNAL_MLED_MULTIVIEW and TV_TVPLUS are declared above
        /// this list so they are already set when it is built. The remote workspace ID is a literal
        /// repeated in four lists, so a change to it must be made in each.
        /// </summary>
        public readonly static List<string> orderingRefTable = new List<string>()
        {
                Component.ComponentID(CompSourceTV.CLASS_ID, TV_TVPLUS),
                CompSourceTV.CLASS_ID,
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI1"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI1/0"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI1/1"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI1/2"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI1/3"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI1/4"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI2"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI2/0"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI2/1"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI2/2"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI2/3"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI2/4"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI3"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI3/0"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI3/1"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI3/2"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI3/3"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI3/4"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI4"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI4/0"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI4/1"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI4/2"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI4/3"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI4/4"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI5"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI5/0"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI5/1"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI5/2"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI5/3"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI5/4"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI6"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI6/0"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI6/1"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI6/2"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI6/3"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI6/4"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI7"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI7/0"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI7/1"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI7/2"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI7/3"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI7/4"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI8"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI8/0"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI8/1"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI8/2"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI8/3"),
                Component.ComponentID(CompSourceHdmi.CLASS_ID, "HDMI8/4"),
                CLASS_ID_EXTERNAL_MLED_MULTIVIEW,
                CompSourceUsbC.CLASS_ID,
                CompSourceAV.CLASS_ID,
                CompSourceComponent.CLASS_ID,
                Component.ComponentID(CompSourceDVI.CLASS_ID, ((SourceType)SourceType.DVI).ToString()),
                Component.ComponentID(CompSourceDVI.CLASS_ID, ((SourceType)SourceType.DVI_PC).ToString()),
                Component.ComponentID(CompSourceDVI.CLASS_ID, ((SourceType)SourceType.DVI_DTV_PC).ToString()),
                CompSourceDisplayPort.CLASS_ID,
                CompSourceRvu.CLASS_ID,
                Component.ComponentID(CompSourceSDI.CLASS_ID, ((SourceType)SourceType.SDI1).ToString()),
                Component.ComponentID(CompSourceSDI.CLASS_ID, ((SourceType)SourceType.SDI2).ToString()),
                Component.ComponentID(CompSourceSDI.CLASS_ID, ((SourceType)SourceType.SDI3).ToString()),
                Component.ComponentID(CompSourceSDI.CLASS_ID, ((SourceType)SourceType.SDI4).ToString()),
                CompSourceOPS.CLASS_ID,
                CompSourceUsbCam.CLASS_ID,
                CompSourceUsb.CLASS_ID,
                CompSourceWIDI.CLASS_ID,
                CompSourceDlna.CLASS_ID,
                CompSourcePtp.CLASS_ID,
                "s/source.layer.remoteworkspace",
        };

        /// <summary>
        /// Maps each input SourceType to the component class that handles it; several types share
        /// one class. A type with no entry finds nothing, so TryGetValue or
        /// ContainsKey must be used instead of the indexer.
        /// </summary>
        public readonly static Dictionary<SourceType, string> classIDRefTable = new Dictionary<SourceType, string>()
        {
            { SourceType.TV,           CompSourceTV.CLASS_ID},
            { SourceType.AV1,          CompSourceAV.CLASS_ID},
            { SourceType.AV2,          CompSourceAV.CLASS_ID},
            { SourceType.AV3,          CompSourceAV.CLASS_ID},
            { SourceType.COMP1,   CompSourceComponent.CLASS_ID},
            { SourceType.COMP2,   CompSourceComponent.CLASS_ID},
            { SourceType.COMP3,   CompSourceComponent.CLASS_ID},
            { SourceType.HDMI1,        CompSourceHdmi.CLASS_ID},
            { SourceType.HDMI2,        CompSourceHdmi.CLASS_ID},
            { SourceType.HDMI3,        CompSourceHdmi.CLASS_ID},
            { SourceType.HDMI4,        CompSourceHdmi.CLASS_ID},
            { SourceType.HDMI5,        CompSourceHdmi.CLASS_ID},
            { SourceType.HDMI6,        CompSourceHdmi.CLASS_ID},
            { SourceType.HDMI7,        CompSourceHdmi.CLASS_ID},
            { SourceType.HDMI1_DVI,    CompSourceHdmi.CLASS_ID},
            { SourceType.HDMI2_DVI,    CompSourceHdmi.CLASS_ID},
            { SourceType.USBCAM,    CompSourceUsbCam.CLASS_ID },
            { SourceType.USB,          CompSourceUsb.CLASS_ID },
            { SourceType.USB_C,        CompSourceUsbC.CLASS_ID },
            { SourceType.PTP,          CompSourcePtp.CLASS_ID },
            { SourceType.DLNA,         CompSourceDlna.CLASS_ID},
            { SourceType.RVU,          CompSourceRvu.CLASS_ID},
            { SourceType.WIDI,        CompSourceWIDI.CLASS_ID},
            { SourceType.DISPLAYPORT,  CompSourceDisplayPort.CLASS_ID},
            { SourceType.SDI1,         CompSourceSDI.CLASS_ID},
            { SourceType.SDI2,         CompSourceSDI.CLASS_ID},
            { SourceType.SDI3,         CompSourceSDI.CLASS_ID},
            { SourceType.SDI4,         CompSourceSDI.CLASS_ID},
            { SourceType.DVI,          CompSourceDVI.CLASS_ID},
            { SourceType.DVI_PC,       CompSourceDVI.CLASS_ID},
            { SourceType.DVI_DTV_PC,   CompSourceDVI.CLASS_ID},
            { SourceType.OPS,          CompSourceOPS.CLASS_ID},
        };

        /// <summary>
        /// Unit names indexed by how many times SizeToString divided by 1024; TB is the largest.
        /// </summary>
        private readonly static List<string> fileSizeUnit = new List<string>() { "B", "KB", "MB", "GB", "TB" };
        //Convert bytes to KB/MB/GB
        public static string SizeToString(long size)
        {
            // Divides by 1024 while the value is strictly above 1024, stopping at TB. Example:
            // 1536 passes once to give 1.5 and unit 1, so the result is "1.50KB". Exactly 1024
            // stays "1024.00B", negative input is never divided, and 2048 TB prints as
            // "2048.00TB".
            int unit = 0;
            double convertedSize = size;
            while (convertedSize > 1024.0)
            {
                if (unit == fileSizeUnit.Count - 1) break;
                convertedSize /= 1024.0;
                unit++;
            }
            // "f2" gives two decimals in the current culture's number format, and the unit follows
            // with no space.
            return convertedSize.ToString("f2") + fileSizeUnit[unit];
        }

        /// <summary>
        /// Source types accepted as live TV inputs; a type absent from this list is not matched by
        /// a Contains check.
        /// </summary>
        public readonly static List<SourceType> liveTVSupportSourceTypes = new List<SourceType>()
        {
            SourceType.TV, SourceType.AV1, SourceType.AV2, SourceType.AV3,
            SourceType.COMP1, SourceType.COMP2, SourceType.COMP3,
            SourceType.HDMI1, SourceType.HDMI2, SourceType.HDMI3, SourceType.HDMI4, SourceType.HDMI6, SourceType.HDMI7,
            SourceType.HDMI1_DVI, SourceType.HDMI2_DVI,
            SourceType.RVU,
            SourceType.USB_C,
        };

        /// <summary>
        /// Class IDs of sources handled as apps rather than as hardware inputs; the external IDs
        /// used here are declared earlier in the class so they are set before this list is built.
        /// </summary>
        public readonly static List<string> appClassIDRefTable = new List<string>()
        {
                CompSourceDlna.CLASS_ID,
                CompSourcePtp.CLASS_ID,
                CompSourceUsb.CLASS_ID,
                CompSourceWIDI.CLASS_ID,
                CompSourceConnectionGuide.CLASS_ID,
                CompSourceUniversalRemote.CLASS_ID,
                "s/source.layer.remoteworkspace",
                CLASS_ID_EXTERNAL_MLED_MULTIVIEW,
                CLASS_ID_EXTERNAL_REMOTE_KEY_GUIDE,
        };

        /// <summary>
        /// Sources that belong to the default set; the remote workspace entry is the same literal
        /// used in the other lists.
        /// </summary>
        public readonly static List<string> defaultSourceList = new List<string>()
        {
            "s/source.layer.remoteworkspace",
            CompSourceConnectionGuide.CLASS_ID,
            CompSourceUniversalRemote.CLASS_ID,
            CLASS_ID_EXTERNAL_REMOTE_KEY_GUIDE,
        };

        /// <summary>
        /// Sources that belong to the featured set; USB camera also appears in the disclaimer list
        /// below.
        /// </summary>
        public readonly static List<string> featuredSourceList = new List<string>()
        {
            "s/source.layer.remoteworkspace",
            CompSourceUsbCam.CLASS_ID,
        };

        public readonly static List<string> needToCheckDisclaimerSourceList = new List<string>()  // Source that of markets should be checked with disclaimer
        {
            CompSourceUsbCam.CLASS_ID,
        };
        
        /// <summary>
        /// Shows the notice inside the app as a MessageBox with a single OK button; the title and
        /// message are looked up from ResourceSource text at call time, so they follow the current
        /// language.
        /// </summary>
        public static void ShowUpdatingTryAgainMessage()
        {
            FSLogger.Error();
            List<Button> buttons = new List<Button>
            {
                new Button(ResourceSource.GetText(ResourceSource.TextType.OK)),
            };

            string title = ResourceSource.GetText(ResourceSource.TextType.NOW_SEARCHING_RECEIVER);
            string message = ResourceSource.GetText(ResourceSource.TextType.PLEASE_TRY_AGAIN);
            MessageBox mbdialog = new MessageBox(title, message, buttons);
            mbdialog.Show();
        }

        /// <summary>
        /// Shows the same notice through a separate system popup application, so it can appear
        /// without this app's own message box.
        /// </summary>
        public static void ShowUpdatingTryAgainMessageBySysPopup()
        {
            try
            {
                FSLogger.DebugC("ShowUpdatingTryAgainMessageBySysPopup");

                // The popup app is addressed by its ID with the default operation; everything it
                // displays travels in ExtraData.
                AppControl appControl = new AppControl()
                {
                    ApplicationId = "org.tizen.alert-syspopup",
                    Operation = "http://tizen.org/appcontrol/operation/default"
                };

                appControl.ExtraData.Add("btn1_txt", ResourceSource.GetText(ResourceSource.TextType.OK));
                // "title_message_1button" selects a layout with a title, a body text and one
                // button, whose label is passed as btn1_txt.
                appControl.ExtraData.Add("type", "title_message_1button");
                appControl.ExtraData.Add("title", ResourceSource.GetText(ResourceSource.TextType.NOW_SEARCHING_RECEIVER));
                appControl.ExtraData.Add("text", ResourceSource.GetText(ResourceSource.TextType.PLEASE_TRY_AGAIN));
                appControl.ExtraData.Add("app_name", DB.PACKAGE_NAME);

                // Sent without a reply callback. A rejected launch or a timeout is logged and
                // swallowed, so the caller cannot tell whether the popup appeared; any other
                // exception propagates.
                AppControl.SendLaunchRequest(appControl);
            }
            catch (LaunchRejectedException e)
            {
                FSLogger.InfoC("AppControl LaunchRejectedException!: %s1", e.Message);
            }
            catch (global::System.TimeoutException e)
            {
                FSLogger.InfoC("AppControl TimeoutException: %s1", e.Message);
            }
        }
    }
}
