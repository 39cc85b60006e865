namespace Tizen.TV.FLUX.Component
{
    /// <summary>
    /// TextBox contant variables.
    /// </summary>
    internal static class TextBoxConstants
    {
        /// <summary>
        /// Constant.
        /// </summary>
        public static string HORIZONTALALIGNMENT = "HorizontalAlignment";

        /// <summary>
        /// Constant.
        /// </summary>
        public static string VERTICALALIGNMENT = "VerticalAlignment";

        /// <summary>
        /// Constant.
        /// </summary>
        public static string TEXTCOLOR = "TextColor";

        /// <summary>
        /// Constant.
        /// </summary>
        public static string SHADOWCOLOR = "ShadowColor";

        /// <summary>
        /// Constant.
        /// </summary>
        public static string SHADOWOFFSET = "ShadowOffset";

        /// <summary>
        /// Constant.
        /// </summary>
        public static string AUTOSCROLLLOOPDELAY = "AutoScrollLoopDelay";

        /// <summary>
        /// Constant.
        /// </summary>
        public static string AUTOSCROLLLOOPCOUNT = "AutoScrollLoopCount";

        /// <summary>
        /// Constant.
        /// </summary>
        public static string ENABLEAUTOSCROLL = "EnableAutoScroll";

        /// <summary>
        /// Constant.
        /// </summary>
        public static string ENABLEMARKUP = "EnableMarkup";

        /// <summary>
        /// Constant.
        /// </summary>
        public static string MULTILINE = "MultiLine";

        /// <summary>
        /// Constant.
        /// </summary>
        public static string TRANSLATABLETEXT = "TranslatableText";

        /// <summary>
        /// Constant.
        /// </summary>
        public static string TEXT = "Text";

        /// <summary>
        /// Constant.
        /// </summary>
        public static string POINTSIZE = "PointSize";

        /// <summary>
        /// Constant.
        /// </summary>
        public static string FONTFAMILY = "FontFamily";

        /// <summary>
        /// Constant.
        /// </summary>
        public static string LINESPACING = "LineSpacing";

        /// <summary>
        /// Constant.
        /// </summary>
        public static string AUTOSCROLLGAP = "AutoScrollGap";

        /// <summary>
        /// Constant.
        /// </summary>
        public static string AUTOSCROLLSPEED = "AutoScrollSpeed";

        /// <summary>
        /// Constant.
        /// </summary>
        public static string PADDING = "Padding";

        /// <summary>
        /// Constant.
        /// </summary>
        public static string MATCHSYSTEMLANGUAGEDIRECTION = "MatchSystemLanguageDirection";

        /// <summary>
        /// Constant.
        /// </summary>
        public static string TEXTFIT = "TextFit";

        /// <summary>
        /// Constant.
        /// </summary>
        public static string OUTLINE = "Outline";

        /// <summary>
        /// Constant.
        /// </summary>
        public static string ELLIPSIS = "Ellipsis";

        /// <summary>
        /// Constant.
        /// </summary>
        public static string AUTOSCROLLSTOPMODE = "AutoScrollStopMode";

        /// <summary>
        /// Constant.
        /// </summary>
        public static string UNDERLINE = "Underline";

        /// <summary>
        /// Constant.
        /// </summary>
        public static string MINLINESIZE = "MinLineSize";

        /// <summary>
        /// Constant.
        /// </summary>
        public static string VERTICALLINEALIGNMENT = "VerticalLineAlignment";
    }
}
