/*
 * Supplies text attributes for date and time display through one shared instance, created on the
 * first read of Instance because the constructor is private. GetAttr recognises only the
 * C_DateTimeInfo style name and returns null for any other name. The size passed in is only
 * logged, not used for layout.
 */
using Tizen.TV.UIFW;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.NUI
{
    internal class DateTimeInfoStyle : Style
    {
        private static DateTimeInfoStyle instance;
        public static DateTimeInfoStyle Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new DateTimeInfoStyle();
                }
                return instance;
            }
        }

        internal override Control.Attributes GetAttr(string style, Tizen.NUI.Size newSize, bool enlargeState, EnlargeType enlargeType,
                                                                bool highContrastState)
        {
            DateTimeInfo.Attributes attr = new DateTimeInfo.Attributes();
            // The log is written on every call, before the switch, so it also covers unrecognised
            // style names.
            TNLog.I("style = " + style + ", width = " + newSize.Width
                + ", height = " + newSize.Height, "GetAttr");

            switch (style)
            {
                case "C_DateTimeInfo":
                    attr.TextAttrs = new TextAttributes()
                    {
                        FontFamily = "QuavilorOneUI_200",
                        PointSize = 30.0f,
                        TextColor = new Tizen.NUI.Color(0.14901961f, 0.14901961f, 0.14901961f, 1.0f),
                    };

                    break;
                default:
                    // Unknown names return null, so callers must handle a null result.
                    return null;
            }
            return attr;
        }

        private DateTimeInfoStyle()
        {
        }
    }

}
