/*
 * Builds JSON strings that describe the apps panel's UI items, and looks up localized text for
 * them. Callers choose an item through the Text or Data switches. Each Data branch creates one of
 * the ResourceCommon subclasses, fills in its title, icons and type, and serializes it with
 * Newtonsoft.Json, so the public field names become the JSON keys. Localized strings and the base
 * path come from the nested ResourceHelper, and icon paths come from ResourceUtility. An enum
 * value that no case handles is logged and yields an empty string instead of an exception.
 */
using System;
using System.IO;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.UIFW.UIConfig;
using Newtonsoft.Json;

namespace Tizen.Tv.App.CoBA.Components.Apps
{
    /// <summary>
    /// Shared payload fields. Newtonsoft writes public fields under their own names, so renaming a
    /// field changes the JSON key the consumer reads. Fields left null are still written as JSON
    /// null under the default serializer settings.
    /// </summary>
    public class ResourceCommon
    {
        public string title = null;
        public string focused_icon = null;
        public string unfocused_icon = null;
        public string type = null;
        public string subtitle = null;
        public bool item_separator = false;
        public int select_loading_time = 10;
    }

    /// <summary>
    /// Each subclass constructor sets a default type and creates an extension object with all flags
    /// false. The JSON therefore carries an extension block unless a caller sets it to null. The
    /// Data builders below may overwrite type.
    /// </summary>
    public sealed class ResourceIconPreview : ResourceCommon
    {
        public sealed class PreviewExtention
        {
            public bool dim = false;
            public bool is_lock = false;
        }

        public ResourceIconPreview()
        {
            extension = new PreviewExtention();
            type = "VPAppsIconView";
        }
        public PreviewExtention extension;
    }

    public sealed class ResourceLauncher : ResourceCommon
    {
        public sealed class LauncherExtention
        {
            public bool dim = false;
        }

        public ResourceLauncher()
        {
            extension = new LauncherExtention();
            // LauncherData overwrites this with "WebAppLauncher" and AllAppsLayerData with
            // "Layer". This default reaches the JSON only when a ResourceLauncher is serialized
            // without such an overwrite.
            type = "System";
        }
        public LauncherExtention extension;
    }

    public sealed class ResourcePreview : ResourceCommon
    {
        public sealed class PreviewExtention
        {
            public bool dim = false;
            public bool is_lock = false;
        }

        public ResourcePreview()
        {
            extension = new PreviewExtention();
            type = "ImagePreview";
        }
        public PreviewExtention extension;
    }

    public partial class ResourceApps : ResourceCommon
    {
        public enum TextType
        {
            AddToHome,
            Cancel,
            RemoveAllTitle,
            RemoveAllMessage,
            PopupRemove,
            Remove,
            RemoveMessage,
            Information,
            UpdateingTryAgain,
            OK,
            Delete,
            DeleteMessage
        }

        public enum UIType
        {
            LAUNCHER,
            RECENT_LAYER,
            RECOMMEND_LAYER,
            PREVIEW,
            ALLAPPS_LAYER,
            ALLAPPS
        }

        /// <summary>
        /// Holds the same value as ResourceHelper.PACKAGE_ID and is used here only to locate the
        /// launcher icon.
        /// </summary>
        private static readonly string PACKAGE_NAME = "com.quavilor.tv.coba.apps";

        /// <summary>
        /// Maps each TextType member to a fixed resource key and returns ResourceHelper's lookup
        /// for the current menu language. The result is null when the key has no entry. Every
        /// member has its own case, so the default branch is reached only when an out-of-range
        /// integer is cast to TextType.
        /// </summary>
        public static string Text(TextType type)
        {
            switch (type)
            {
                case TextType.AddToHome:
                    return ResourceHelper.Text("TV_SID_ADD_TO_HOME");
                case TextType.Remove:
                    return ResourceHelper.Text("IDWS_MOIP_SKYPE_REMOVE_KR_LIST");
                case TextType.RemoveAllTitle:
                    return ResourceHelper.Text("COM_IDS_3D_DELETE_ALL_FILE_V2");
                case TextType.Cancel:
                    return ResourceHelper.Text("COM_SID_CANCEL");
                case TextType.RemoveAllMessage:
                    return ResourceHelper.Text("COM_TV_SID_DO_YOU_WANT_TO_REMOVE_ALL_ITEMS_FROM_THIS_LIST");
                case TextType.PopupRemove:
                    return ResourceHelper.Text("UID_REMOVE");
                case TextType.RemoveMessage:
                    return ResourceHelper.Text("TV_SID_MIX_REMOVE_FROM_THIS_LIST_KR_16");
                case TextType.Information:
                    return ResourceHelper.Text("TV_SID_EDEN_INFORMATION");
                case TextType.UpdateingTryAgain:
                    return ResourceHelper.Text("COM_TV_SID_SMART_HUB_UPDATED_TRY_AGAIN_LATER_KR_SMARTHUB");
                case TextType.OK:
                    return ResourceHelper.Text("COM_SID_OK");
                case TextType.Delete:
                    return ResourceHelper.Text("COM_SID_DELETE");
                case TextType.DeleteMessage:
                    return ResourceHelper.Text("COM_TV_SID_MIX_WANT_TO_DLELTE_KR_ITEM");
                default:
                    FSLogger.DebugC("Wrong type !!! : %s1", s1: FSLogger.GetEnumName(type));
                    return "";
            }
        }

        /// <summary>
        /// Overload for items that need no caller data. PREVIEW has no case here, so it falls to
        /// the default and returns an empty string; previews go through the two overloads below.
        /// </summary>
        public static string Data(UIType type, int highContrast = 0)
        {
            switch (type)
            {
                case UIType.LAUNCHER:
                    return LauncherData();
                case UIType.ALLAPPS:
                    return AllAppsData();
                case UIType.ALLAPPS_LAYER:
                    return AllAppsLayerData();
                case UIType.RECENT_LAYER:
                    return RecentLayerData();
                case UIType.RECOMMEND_LAYER:
                    return RecommendLayerData();
                default:
                    FSLogger.DebugC("Wrong type !!! : %s1", s1: FSLogger.GetEnumName(type));
                    return "";
            }
        }

        /// <summary>
        /// uiData is the caller's own object, and PreviewData may rewrite its type in place before
        /// serializing it.
        /// </summary>
        public static string Data(UIType type, ResourcePreview uiData)
        {
            switch (type)
            {
                case UIType.PREVIEW:
                    return PreviewData(uiData);
                default:
                    FSLogger.DebugC("Wrong type !!! : %s1", s1: FSLogger.GetEnumName(type));
                    return "";
            }
        }

        public static string Data(UIType type, string previewId)
        {
            switch (type)
            {
                case UIType.PREVIEW:
                    return PreviewData(previewId);
                default:
                    FSLogger.DebugC("Wrong type !!! : %s1", s1: FSLogger.GetEnumName(type));
                    return "";
            }
        }

        public static string GetAppsTitle()
        {
            return ResourceHelper.Text("TV_SID_NON_APPS_PANEL");
        }

        /// <summary>
        /// Both focus states share one icon path. If the image lookup threw, that path is an empty
        /// string rather than null, so both icon keys hold empty strings.
        /// </summary>
        private static string LauncherData()
        {
            ResourceLauncher resurceData = new ResourceLauncher();

            resurceData.type = "WebAppLauncher";
            resurceData.title = ResourceHelper.Text("TV_SID_NON_APPS_PANEL");
            var imagePath = GetLauncherImagePath();
            resurceData.focused_icon = imagePath;
            resurceData.unfocused_icon = imagePath;

            return JsonConvert.SerializeObject(resurceData);
        }

        /// <summary>
        /// Uses the shared size-150 function icon and sets a subtitle instead of a title, so title
        /// and unfocused_icon stay null in the JSON. This is the only builder here that sets
        /// item_separator to true.
        /// </summary>
        private static string AllAppsData()
        {
            FSLogger.DebugC("AllAppsData in.");
            string path = ResourceUtility.GetCommonResourcePath("i_icon_function_apps", ResourceUtility.ResourceSizes.Size_150);
            FSLogger.DebugC("AllApps path = %s1", s1: path);
            ResourceIconPreview resurceData = new ResourceIconPreview();
            resurceData.type = "AppsRoundPreview";

            resurceData.item_separator = true;
            resurceData.subtitle = ResourceHelper.Text("COM_SID_ALL_APPS_HUB");
            resurceData.focused_icon = path;
            return JsonConvert.SerializeObject(resurceData);
        }

        /// <summary>
        /// Apart from type, every value stays at its default: null title and icons, dim false and
        /// select_loading_time 10.
        /// </summary>
        private static string AllAppsLayerData()
        {
            FSLogger.DebugC("AllAppsLayerData in.");
            ResourceLauncher resurceData = new ResourceLauncher();
            resurceData.type = "Layer";

            return JsonConvert.SerializeObject(resurceData);
        }

        /// <summary>
        /// Picks the webp icon on Tizen Lite and the svg icon otherwise. A missing file is only
        /// logged, and the path is still returned. The path is reset to an empty string only when
        /// the lookup or the file check throws.
        /// </summary>
        public static string GetLauncherImagePath()
        {
            var path = "";
            try
            {
                if (FSSystemProperty.IsTizenLite)
                {
                    path = ResourceUtility.GetResourcePath(PACKAGE_NAME, "home_i_icon_apps.webp");
                }
                else
                {
                    path = ResourceUtility.GetResourcePath(PACKAGE_NAME, "home_i_icon_apps.svg");
                }

                if (!File.Exists(path))
                {
                    FSLogger.ErrorC("No image in %s1", s1: path);
                }
            }
            catch (Exception e)
            {
                FSLogger.ErrorC("Exception: %s1", s1: e.Message);
                path = "";
            }
            FSLogger.DebugC("IMAGE PATH: %s1", s1: path);
            return path;
        }

        /// <summary>
        /// The two layer builders differ only in their title key, and both leave focused and
        /// unfocused icons null.
        /// </summary>
        private static string RecentLayerData()
        {
            ResourcePreview resurceData = new ResourcePreview();
            resurceData.type = "Layer";
            resurceData.title = ResourceHelper.Text("COM_SID_RECENT");

            return JsonConvert.SerializeObject(resurceData);
        }

        private static string RecommendLayerData()
        {
            ResourcePreview resurceData = new ResourcePreview();
            resurceData.type = "Layer";
            resurceData.title = ResourceHelper.Text("TV_SID_EDEN_RECOMMENDED_APPS");

            return JsonConvert.SerializeObject(resurceData);
        }

        /// <summary>
        /// An empty type is replaced with ImagePreview. A null type stays null, because null does
        /// not equal the empty string. uiData must not be null, or the first member access throws.
        /// </summary>
        private static string PreviewData(ResourcePreview uiData)
        {
            uiData.type = uiData.type == "" ? "ImagePreview" : uiData.type;
            FSLogger.DebugC("uiData.focused_icon:%s1", s1: uiData.focused_icon);

            return JsonConvert.SerializeObject(uiData);
        }
        /// <summary>
        /// For example, previewId "abc" gives focused_icon ".../FirstScreen/abc/250x250.png". The
        /// id is concatenated without checks, and a null id becomes empty, which yields
        /// ".../FirstScreen//250x250.png".
        /// </summary>
        private static string PreviewData(string previewId)
        {
           ResourcePreview previewData = new ResourcePreview();
            previewData.type = "ImagePreview";
            previewData.focused_icon = "/opt/share/webappservice/apps_icon/FirstScreen/" + previewId + "/250x250.png";

            return JsonConvert.SerializeObject(previewData);
        }

        /// <summary>
        /// Reading BASE_PATH forces ResourceHelper to resolve and cache the package path now
        /// instead of on the first text lookup.
        /// </summary>
        public static void Prepare()
        {
            FSLogger.DebugC("ResourceApps BasePath: %s1", s1: ResourceHelper.BASE_PATH);
        }
    }
}
