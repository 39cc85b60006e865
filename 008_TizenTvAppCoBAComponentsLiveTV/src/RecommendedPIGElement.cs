using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    /// <summary>
    /// A recommended tile: the programme the preview DB recommends (its title and thumbnail, shown as
    /// the tile asks), or, without one, its channel or source.
    /// </summary>
    public class RecommendedPIGElement : PIGElementBase
    {
        public RecommendedPIGElement(Entity component, PIGData data)
        : base(component, data)
        {
        }

        protected override void SetTitle(ref UIDataPIGCh uiData)
        {
            RecommendedPIGData data = tileData as RecommendedPIGData;
            if (data != null && !string.IsNullOrEmpty(data.ProgramName))
            {
                uiData.title = data.ProgramName;
                uiData.focused_icon = string.IsNullOrEmpty(data.ThumbnailPath) ? null : data.ThumbnailPath;
                uiData.extension.title_display_mode = data.TitleDisplayMode;
                uiData.extension.subtitle_display_mode = data.SubtitleDisplayMode;
                uiData.content_detail = data.ContentDetail;
            }
            else if (tileData.HasChannelInfo())
            {
                SetTitleByChannelInfo(ref uiData);
            }
            else
            {
                SetTitleBySourceName(ref uiData);
            }
        }

        protected override void SetUIData(ref UIDataPIGCh uiData)
        {
            uiData.uiJsonType = UIDataPIGCh.HomeVideoPreview;
        }

        protected override string GetDefaultFocusedIconPath()
        {
            return ResourceHelper.GetResourcePath("home_i_icon_content_thumbnail_default_16-9.webp", "HOME/");
        }

        protected override string GetNoSignalImagePath()
        {
            return ResourceHelper.GetResourcePath("home_i_icon_content_thumbnail_default_16-9.webp", "HOME/");
        }
    }
}
