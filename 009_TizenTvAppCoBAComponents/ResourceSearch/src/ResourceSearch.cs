using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Tizen.TV.Service.CoBA.Common;

namespace ResourceSearch
{
    /// <summary>
    /// What a recent-search tile shows (RecentElement fills it from its search data).
    /// </summary>
    public sealed class PreviewData
    {
        public string type = null;
        public string title = null;
        public string name = null;
        public bool adultFlag = false;
        public string poster = null;
    }

    public enum UIType
    {
        UISearchLauncher,
        UISearchLayer,
        UIRecent,
        GRIDCOLLECTION,
        COMPOSITIONLAUNCHER
    }

    /// <summary>
    /// The search and favorite tiles' texts and screen JSON.
    /// </summary>
    public static class ResourceSearch
    {
        public enum TextType
        {
            SearchText,
            OKText,
            SourceServiceNotReadyTitle,
            SourceServiceNotReadyBody,
            CLEAR_ALL,
            CANCEL_BUTTON,
            ARE_YOU_SURE_REMOVE_ALL,
            REMOVE,
            REMOVE_BUTTON,
            DELETE_MESSAGE
        }

        /// <summary>
        /// The text of the key named as the type, in the menu language.
        /// </summary>
        public static string Text(TextType type)
        {
            CultureInfo culture = LanguageUtil.ConvertTizenLocaleToCultureInfo(Singleton<MenuLanguageUtil>.GetInstance().MenuLanguage());
            return Tizen.Tv.App.CoBA.Text.Search.Resources.ResourceManager.GetString(type.ToString(), culture);
        }

        /// <summary>
        /// The launcher carries the search image id, the favorite launcher its index.
        /// </summary>
        public static string Data(UIType type, int value)
        {
            var data = new JObject { ["type"] = type.ToString(), ["extension"] = new JObject() };
            switch (type)
            {
                case UIType.UISearchLauncher:
                    data["title"] = Text(TextType.SearchText);
                    data["extension"]["image_id"] = value;
                    break;
                case UIType.COMPOSITIONLAUNCHER:
                    data["extension"]["index"] = value;
                    break;
            }
            return data.ToString(Formatting.None);
        }

        public static string Data(UIType type, PreviewData previewData)
        {
            var data = JObject.FromObject(previewData);
            data["ui_type"] = type.ToString();
            return data.ToString(Formatting.None);
        }

        public static string VoiceName()
        {
            return Text(TextType.SearchText);
        }

        public static void Prepare()
        {
            FSLogger.DebugC("ResourceSearch ready");
        }
    }
}
