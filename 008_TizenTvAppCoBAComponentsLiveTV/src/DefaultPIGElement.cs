/*
 * Implements the hooks PIGElementBase calls while building a tile's UIDataPIGCh: choosing the
 * title, setting the home video preview JSON type, and supplying image paths.
 */
using Tizen.TV.Service.CoBA.BPI;

namespace Tizen.Tv.App.CoBA.Components.LiveTV
{
    public class DefaultPIGElement : PIGElementBase
    {
        public DefaultPIGElement(Entity component, PIGData data)
        : base(component, data)
        {
        }

        protected override void SetTitle(ref UIDataPIGCh uiData)
        {
            // Channel info takes priority; without it the title comes from the source name.
            if (tileData.HasChannelInfo())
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
            // Same 16:9 default thumbnail from the HOME/ folder as the focused icon, so both
            // states show one image.
            return ResourceHelper.GetResourcePath("home_i_icon_content_thumbnail_default_16-9.webp", "HOME/");
        }
    }
}
