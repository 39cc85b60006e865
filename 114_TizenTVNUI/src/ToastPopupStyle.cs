/*
 * Builds toast popup attributes: a size from the caller or a 326 by 130 default, a nine-patch
 * background chosen by the high-contrast flag, side margins and multi-line body text. Only
 * C_PopupToast_White is known; other names return null.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.NUI
{
    internal class ToastPopupStyle : Style
    {
        private static ToastPopupStyle instance;

        public static ToastPopupStyle Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ToastPopupStyle();
                }
                return instance;
            }
        }
        private readonly string BackgroundImageURL = ResourceUtility.GetCommonResourcePath("component/c_popupbasic/c_popup_bg_9patch.png");
        private readonly string HighcontrastBackgroundImageURL = ResourceUtility.GetCommonResourcePath("component/c_popupbasic/c_popup_highcontrast_bg_9patch.png");
        internal override Control.Attributes GetAttr(string style, Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            // A null size or a zero dimension falls back per axis, so (500, 0) becomes 500 by 130.
            // MinSize2D is set to the same 326 by 130.
            float width = (newSize != null && newSize.Width != 0) ? newSize.Width : 326;
            float height = (newSize != null && newSize.Height != 0) ? newSize.Height : 130;

            ToastPopup.Attributes attributes = new ToastPopup.Attributes()
            {
                Size = new Size(width, height, 0),
                MinSize2D = new Size2D(326, 130)
            };
            switch (style)
            {
                case "C_PopupToast_White":
                    // The same border Rectangle serves both the normal and the high-contrast
                    // background image.
                    attributes.BackgroundAttrs = new ImageAttributes()
                    {
                        Border = new Rectangle(162, 162, 64, 64)
                    };

                    if (highContrastState == true)
                    {
                        attributes.BackgroundAttrs.ResourceURL = HighcontrastBackgroundImageURL;
                    }
                    else
                    {
                        attributes.BackgroundAttrs.ResourceURL = BackgroundImageURL;
                    }

                    attributes.LeftMargin = 44;
                    attributes.RightMargin = 44;

                    // BODY1 is in FontStyle's table, so the result is not null and MultiLine can
                    // be set on it directly.
                    attributes.TextAttrs = FontStyle.GetAttribute("R_BLACKTEXT_BODY1", "Normal", enlargeState, enlargeType, highContrastState);
                    attributes.TextAttrs.MultiLine = true;
                    break;
                default:
                    return null;
            }

            return attributes;
        }

        private ToastPopupStyle()
        {
        }
    }
}
