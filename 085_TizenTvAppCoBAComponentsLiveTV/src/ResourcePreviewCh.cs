/*
 * Turns preview-channel data into a JSON string for a LiveTV tile. GeneratePreviewCh picks the
 * layout: a TV Plus entry with no title and no subtitle goes to GenerateImagePreview, which builds
 * an extension-less "ImagePreview". Every other entry is copied into a
 * "LiveTVRecommendedChPreview" UIJson with an ExtPreviewCh extension.
 */
using System;

using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public class ExtPreviewCh
    {
        public string display_from = null; //time getter
        public string display_until = null; //time getter
        public string display_current = null; //time getter
        public string is_progress = null; //"true" / "false"
        public string is_playable = null;
    }

    public class UIDataPreviewCh
    {
        public string title = null;
        public string subtitle = null;
        public string focused_icon = null; //for cloud
        public string action_type = null;
        public string action_play_url = null;
        /// <summary>
        /// May be left null; GeneratePreviewCh reads it with null-conditional access, so all five
        /// extension values then go out as null.
        /// </summary>
        public Extension extension = null;
        public bool is_tvplus = false;
        public string channel_number = null;
        public string extra_data = null;

        public class Extension
        {
            public string is_playable = null;
            public string is_progress = null;
            public string display_from = null;
            public string display_until = null;
            public string display_current = null;
        }
    }

    public static class ResourcePreviewCh
    {
        public static string GeneratePreviewCh(UIDataPreviewCh previewChData)
        {
            if (previewChData == null)
            {
                FSLogger.Error("previewChData is null");
                return null;
            }
            else if(previewChData.is_tvplus == true && String.IsNullOrEmpty(previewChData.title) && String.IsNullOrEmpty(previewChData.subtitle))
            {
                return GenerateImagePreview(previewChData);
            }

            // action_type, action_play_url, channel_number and extra_data are not copied in this
            // layout.
            UIJson<ExtPreviewCh> uiJson = new UIJson<ExtPreviewCh>("LiveTVRecommendedChPreview");
            uiJson.title = previewChData.title;
            uiJson.subtitle = previewChData.subtitle;
            uiJson.focused_icon = previewChData.focused_icon;
            uiJson.extension.is_progress = previewChData.extension?.is_progress;
            uiJson.extension.is_playable = previewChData.extension?.is_playable;
            uiJson.extension.display_from = previewChData.extension?.display_from;
            uiJson.extension.display_until = previewChData.extension?.display_until;
            uiJson.extension.display_current = previewChData.extension?.display_current;
            return uiJson.ToJson();
        }

        /// <summary>
        /// Unlike GeneratePreviewCh, this method does not check for null input. The channel number
        /// stands in as the title.
        /// </summary>
        public static string GenerateImagePreview(UIDataPreviewCh previewChData)
        {
            UIJsonNoExtension uiJson = new UIJsonNoExtension("ImagePreview");
            uiJson.title = previewChData.channel_number;
            uiJson.focused_icon = previewChData.focused_icon;
            return uiJson.ToJson();
        }
    }
}
