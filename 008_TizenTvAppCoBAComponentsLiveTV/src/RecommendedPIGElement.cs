using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    /// <summary>
    /// A recommended tile: the programme the preview DB recommends (its title and thumbnail, shown as
    /// the tile asks), or, without one, its channel or source as a default tile.
    /// </summary>
    public class RecommendedPIGElement : DefaultPIGElement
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
            else
            {
                base.SetTitle(ref uiData);
            }
        }
    }
}
