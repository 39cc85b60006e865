/*
 * Provides frame-by-frame loading animation attributes. Every style plays at 60 frames per second
 * and gets an array of 36 image paths, one per frame. The paths come from a folder chosen by
 * colour (white or black) and size (extra small to large). Unknown names return null.
 */
using System;
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// LoadingStyle class
    /// </summary>
    internal class LoadingStyle : Style
    {
        /// <summary>
        /// Created by Instance on first use and shared afterwards.
        /// </summary>
        private static LoadingStyle instance = null;

        /// <summary>
        /// Private so Instance is the only entry point.
        /// </summary>
        private LoadingStyle()
        {
        }

        /// <summary>
        /// Static instance of LoadingStyle
        /// </summary>
        public static LoadingStyle Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LoadingStyle();
                }
                return instance;
            }
        }

        /// <summary>
        /// Get LoadingStyle attributes
        /// </summary>
        /// <param name="style">resource style</param>
        /// <param name="newSize">Parent size</param>
        /// <param name="enlargeState">If screen is zoomed</param>
        /// <param name="enlargeType">Type of how screen is zoomed</param>
        /// <param name="highContrastState">If screen is in high contrast mode</param>
        /// <returns>Attributes for matched style</returns>
        internal override Control.Attributes GetAttr(string style, Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            // Logs every request at debug level before building.
            TNLog.D("loading GetAttr()");
            // create default Loading attr
            Loading.Attributes selfAttrs = new Loading.Attributes();

            // 60 FPS 용 attribute 세팅
            selfAttrs.FPS = 60;

            // get given style attr
            switch (style)
            {
                // Each case allocates 36 paths. The frame number is padded to two digits, so frame
                // 5 becomes "_05.png" and frame 35 becomes "_35.png", covering files 00 through
                // 35.
                case "C_Loading_WhiteXsmall":
                    selfAttrs.ImageArray = new string[36];
                    for (int i = 0; i < 36; i++)
                        selfAttrs.ImageArray[i] = ResourceUtility.GetCommonResourcePath("component/c_loading/loading_whitexs/loading_whitexs_" + string.Format("{0:00}", i) + ".png");
                    break;
                case "C_Loading_WhiteSmall":
                    selfAttrs.ImageArray = new string[36];
                    for (int i = 0; i < 36; i++)
                        selfAttrs.ImageArray[i] = ResourceUtility.GetCommonResourcePath("component/c_loading/loading_whites/loading_whites_" + string.Format("{0:00}", i) + ".png");
                    break;
                case "C_Loading_WhiteMedium":
                    selfAttrs.ImageArray = new string[36];
                    for (int i = 0; i < 36; i++)
                        selfAttrs.ImageArray[i] = ResourceUtility.GetCommonResourcePath("component/c_loading/loading_whitem/loading_whitem_" + string.Format("{0:00}", i) + ".png");
                    break;
                case "C_Loading_WhiteLarge":
                    selfAttrs.ImageArray = new string[36];
                    for (int i = 0; i < 36; i++)
                        selfAttrs.ImageArray[i] = ResourceUtility.GetCommonResourcePath("component/c_loading/loading_whitel/loading_whitel_" + string.Format("{0:00}", i) + ".png");
                    break;
                // The black variants follow the same pattern, each with its own folder and file
                // prefix.
                case "C_Loading_BlackXsmall":
                    selfAttrs.ImageArray = new string[36];
                    for (int i = 0; i < 36; i++)
                        selfAttrs.ImageArray[i] = ResourceUtility.GetCommonResourcePath("component/c_loading/loading_blackxs/loading_blackxs_" + string.Format("{0:00}", i) + ".png");
                    break;
                case "C_Loading_BlackSmall":
                    selfAttrs.ImageArray = new string[36];
                    for (int i = 0; i < 36; i++)
                        selfAttrs.ImageArray[i] = ResourceUtility.GetCommonResourcePath("component/c_loading/loading_blacks/loading_blacks_" + string.Format("{0:00}", i) + ".png");
                    break;
                case "C_Loading_BlackMedium":
                    selfAttrs.ImageArray = new string[36];
                    for (int i = 0; i < 36; i++)
                        selfAttrs.ImageArray[i] = ResourceUtility.GetCommonResourcePath("component/c_loading/loading_blackm/loading_blackm_" + string.Format("{0:00}", i) + ".png");
                    break;
                case "C_Loading_BlackLarge":
                    selfAttrs.ImageArray = new string[36];
                    for (int i = 0; i < 36; i++)
                        selfAttrs.ImageArray[i] = ResourceUtility.GetCommonResourcePath("component/c_loading/loading_blackl/loading_blackl_" + string.Format("{0:00}", i) + ".png");
                    break;
                // FPS has already been set, but the whole object is dropped for unknown names.
                default:
                    return null;
            }
            return selfAttrs;
        }
    }
}
