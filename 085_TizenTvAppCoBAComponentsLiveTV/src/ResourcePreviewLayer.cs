/*
 * Supplies localized headings for LiveTV preview layers and builds the JSON for a layer header.
 * Text maps each TextType to a resource key, and GeneratePreviewLayer copies a title and a
 * separator flag into an extension-less "Layer" UIJson.
 */
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public static class ResourcePreviewLayer
    {
        public enum TextType
        {
            None,
            Recommended,
            MostWatchedChannel,
            RecentChannel,
            OnNow,
            DataService,
            AddContent,
            Recent
        }

        /// <summary>
        /// None and any unlisted value return null. This differs from ResourceDefaultCh.Text, which
        /// returns an empty string, so callers must handle null.
        /// </summary>
        public static string Text(TextType type)
        {
            switch (type)
            {
                case TextType.Recommended:
                    return ResourceHelper.Text("COM_TV_SID_RECOMMENDED");
                case TextType.MostWatchedChannel:
                    return ResourceHelper.Text("TV_SID_FIRSTSCREEN_MOST_WATCHED");
                case TextType.RecentChannel:
                    return ResourceHelper.Text("TV_SID_EDEN_RECENT_CHANNELS");
                case TextType.OnNow:
                    return ResourceHelper.Text("COM_TV_SID_ON_NOW");
                case TextType.DataService:
                    return ResourceHelper.Text("TV_SID_GINGA_CADEC_DATA_SERVICE");
                case TextType.AddContent:
                    return ResourceHelper.Text("TV_SID_MVIEW_MIX_CBJAN_ADD_PROVIDER_CONTENT");
                case TextType.Recent:
                    return ResourceHelper.Text("TV_SID_UNIVERSAL_RECENT");
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns null for null input. A title taken from Text(TextType.None) arrives here as null
        /// and is passed on unchanged.
        /// </summary>
        public static string GeneratePreviewLayer(UIDataPreviewLayer layerData)
        {
            if (layerData == null)
            {
                return null;
            }

            UIJsonNoExtension uiJson = new UIJsonNoExtension("Layer");
            uiJson.title = layerData.titleText;
            // The separator flag is copied as is, with no default applied.
            uiJson.item_separator = layerData.useSeperator;

            return uiJson.ToJson();
        }
    }
}
