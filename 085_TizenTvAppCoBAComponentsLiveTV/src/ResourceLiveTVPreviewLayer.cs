/*
 * Supplies the two localized headings used for preview layers and builds the layer JSON from a
 * title and a separator flag. Text resolves keys through ResourceHelper.Text and returns null for
 * None, for LiveTV, or when the key is missing.
 */
using Tizen.TV.Application.Utility;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public class UIDataPreviewLayer
    {
        public string titleText = null; //pleLayerTitle
        public bool useSeperator = true; //item : SeparatorLine
    }

    public static class ResourcePIGLayer
    {
        public enum TextType
        {
            None,
            OnNow,
            Recent,
            // Named by the Live TV component (008); no text of its own here (Text gives null).
            LiveTV
        }

        public static string Text(TextType type)
        {
            switch (type)
            {
                case TextType.OnNow:
                    return ResourceHelper.Text("COM_TV_SID_ON_NOW");
                case TextType.Recent:
                    return ResourceHelper.Text("TV_SID_UNIVERSAL_RECENT_KR_USE");
            }
            return null;
        }

        /// <summary>
        /// Null input gives null. Otherwise the result is a "Layer" JSON whose separator shows by
        /// default, because useSeperator starts true.
        /// </summary>
        public static string GeneratePreviewLayer(UIDataPreviewLayer layerData)
        {
            if (layerData == null) return null;
            var layerJson = new UIJsonNoExtension("Layer");
            layerJson.title = layerData.titleText;
            layerJson.item_separator = layerData.useSeperator;
            return layerJson.ToJson();
        }
    }
}
