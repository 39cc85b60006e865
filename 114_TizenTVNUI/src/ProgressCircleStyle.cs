/*
 * Resolves a progress circle style name into ProgressCircle.Attributes holding a font, a point
 * size, a text color and a 101-frame list of image paths. GetAttr is reached through the lazily
 * created Instance. It creates the attribute object with an empty image list, picks a size
 * multiplier from enlargeState and passes both to one of six helpers chosen by the name. Each
 * helper fills the text settings and appends one path per frame from 0 to 100, taking the normal
 * or high-contrast image set according to highContrastState. Unknown names return null.
 */
using System.Collections.Generic;
using Tizen.TV.UIFW.UIConfig;
using Tizen.NUI;

namespace Tizen.TV.NUI
{
    internal class ProgressCircleStyle : Style
    {
        /// <summary>
        /// Backing field for Instance; null until first access.
        /// </summary>
        private static ProgressCircleStyle instance;
        /// <summary>
        /// Creates the single object on first read; later reads return that same object.
        /// </summary>
        public static ProgressCircleStyle Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ProgressCircleStyle();
                }
                return instance;
            }
        }

        /// <summary>
        /// Fills text settings and frames for the white small style. TextAttrs is written directly,
        /// so it must already exist on attr. ImageList must start empty so that frame i sits at
        /// ImageList[i], which the log line reads back.
        /// </summary>
        private void GetAttrForWhiteSmall(float enlargeRatio, bool highContrastState, ref ProgressCircle.Attributes attr)
        {
            attr.TextAttrs.FontFamily = "QuavilorOne600 20px";
            // The base size is multiplied by the ratio from GetAttr: 20 when not enlarged, 20 *
            // 1.2 = 24 when enlarged.
            attr.TextAttrs.PointSize = 20 * enlargeRatio;

            if (!highContrastState)
            {
                attr.TextAttrs.TextColor = new Color(0.06666667f, 0.06666667f, 0.06666667f, 1f);
                // 101 frames, indices 0 through 100 inclusive.
                for (int i = 0; i < 101; i++)
                {
                    // Indices under 100 use the two-digit pattern, so 7 becomes "07" and 42 stays
                    // "42"; index 100 takes the three-digit pattern and becomes "100".
                    if (i < 100)
                    {
                        attr.ImageList.Add(ResourceUtility.GetCommonResourcePath("component/c_progresscircle/circle_progress_s/circle_progress_whites_" + string.Format("{0:00}", i) + ".png"));
                    }
                    else
                    {
                        attr.ImageList.Add(ResourceUtility.GetCommonResourcePath("component/c_progresscircle/circle_progress_s/circle_progress_whites_" + string.Format("{0:000}", i) + ".png"));
                    }
                    // Reads back the entry just added, which is at index i only because the list
                    // was empty on entry.
                    TNLog.D("image index = " + i + ", path:" + attr.ImageList[i] + ";");
                }
            }
            else
            {
                // High contrast switches to white text and to a separate image folder and file
                // prefix.
                attr.TextAttrs.TextColor = new Color(1f, 1f, 1f, 1f);
                for (int i = 0; i < 101; i++)
                {
                    if (i < 100)
                    {
                        // High-contrast small frames have their own folder and prefix;
                        // GetAttrForBlackSmall builds exactly the same paths.
                        attr.ImageList.Add(ResourceUtility.GetCommonResourcePath("component/c_progresscircle/highcontrast_circle_progress_s/circle_progress_highcontrasts_" + string.Format("{0:00}", i) + ".png"));
                    }
                    else
                    {
                        attr.ImageList.Add(ResourceUtility.GetCommonResourcePath("component/c_progresscircle/highcontrast_circle_progress_s/circle_progress_highcontrasts_" + string.Format("{0:000}", i) + ".png"));
                    }
                    TNLog.D("image index = " + i + ", path:" + attr.ImageList[i] + ";");
                }
            }
        }

        /// <summary>
        /// Same shape as the small helper with base font size 26, giving 26 * 1.2 = 31.2 when
        /// enlarged, and using the medium white image set.
        /// </summary>
        private void GetAttrForWhiteMedium(float enlargeRatio, bool highContrastState, ref ProgressCircle.Attributes attr)
        {
            attr.TextAttrs.FontFamily = "QuavilorOne600 26px";
            attr.TextAttrs.PointSize = 26 * enlargeRatio;

            if (!highContrastState)
            {
                attr.TextAttrs.TextColor = new Color(0.06666667f, 0.06666667f, 0.06666667f, 1f);
                for (int i = 0; i < 101; i++)
                {
                    if (i < 100)
                    {
                        attr.ImageList.Add(ResourceUtility.GetCommonResourcePath("component/c_progresscircle/circle_progress_m/circle_progress_whitem_" + string.Format("{0:00}", i) + ".png"));
                    }
                    else
                    {
                        attr.ImageList.Add(ResourceUtility.GetCommonResourcePath("component/c_progresscircle/circle_progress_m/circle_progress_whitem_" + string.Format("{0:000}", i) + ".png"));
                    }
                    TNLog.D("image index = " + i + ", path:" + attr.ImageList[i] + ";");
                }
            }
            else
            {
                // Every size uses white text in high contrast, whether the style is white or
                // black.
                attr.TextAttrs.TextColor = new Color(1f, 1f, 1f, 1f);
                for (int i = 0; i < 101; i++)
                {
                    if (i < 100)
                    {
                        // These high-contrast medium paths are also produced by
                        // GetAttrForBlackMedium.
                        attr.ImageList.Add(ResourceUtility.GetCommonResourcePath("component/c_progresscircle/highcontrast_circle_progress_m/circle_progress_highcontrastm_" + string.Format("{0:00}", i) + ".png"));
                    }
                    else
                    {
                        attr.ImageList.Add(ResourceUtility.GetCommonResourcePath("component/c_progresscircle/highcontrast_circle_progress_m/circle_progress_highcontrastm_" + string.Format("{0:000}", i) + ".png"));
                    }
                    TNLog.D("image index = " + i + ", path:" + attr.ImageList[i] + ";");
                }
            }
        }

        /// <summary>
        /// Large variant: base size 30, or 30 * 1.2 = 36 when enlarged, with the large white image
        /// set.
        /// </summary>
        private void GetAttrForWhiteLarge(float enlargeRatio, bool highContrastState, ref ProgressCircle.Attributes attr)
        {
            attr.TextAttrs.FontFamily = "QuavilorOne600 30px";
            attr.TextAttrs.PointSize = 30 * enlargeRatio;

            if (!highContrastState)
            {
                // Dark text color used on the normal path by all three white sizes.
                attr.TextAttrs.TextColor = new Color(0.06666667f, 0.06666667f, 0.06666667f, 1f);
                for (int i = 0; i < 101; i++)
                {
                    if (i < 100)
                    {
                        attr.ImageList.Add(ResourceUtility.GetCommonResourcePath("component/c_progresscircle/circle_progress_l/circle_progress_whitel_" + string.Format("{0:00}", i) + ".png"));
                    }
                    else
                    {
                        attr.ImageList.Add(ResourceUtility.GetCommonResourcePath("component/c_progresscircle/circle_progress_l/circle_progress_whitel_" + string.Format("{0:000}", i) + ".png"));
                    }
                    TNLog.D("image index = " + i + ", path:" + attr.ImageList[i] + ";");
                }
            }
            else
            {
                attr.TextAttrs.TextColor = new Color(1f, 1f, 1f, 1f);
                for (int i = 0; i < 101; i++)
                {
                    if (i < 100)
                    {
                        // These high-contrast large paths are also produced by
                        // GetAttrForBlackLarge.
                        attr.ImageList.Add(ResourceUtility.GetCommonResourcePath("component/c_progresscircle/highcontrast_circle_progress_l/circle_progress_highcontrastl_" + string.Format("{0:00}", i) + ".png"));
                    }
                    else
                    {
                        attr.ImageList.Add(ResourceUtility.GetCommonResourcePath("component/c_progresscircle/highcontrast_circle_progress_l/circle_progress_highcontrastl_" + string.Format("{0:000}", i) + ".png"));
                    }
                    TNLog.D("image index = " + i + ", path:" + attr.ImageList[i] + ";");
                }
            }
        }

        /// <summary>
        /// Black small style: light text and the black small image set on the normal path. In high
        /// contrast it uses white text and the same high-contrast small frames as the white small
        /// style.
        /// </summary>
        private void GetAttrForBlackSmall(float enlargeRatio, bool highContrastState, ref ProgressCircle.Attributes attr)
        {
            attr.TextAttrs.FontFamily = "QuavilorOne600 20px";
            attr.TextAttrs.PointSize = 20 * enlargeRatio;

            if (!highContrastState)
            {
                // Normal-mode text color for all three black sizes, where the white sizes use the
                // dark value.
                attr.TextAttrs.TextColor = new Color(0.92941177f, 0.92941177f, 0.92941177f, 1f);
                for (int i = 0; i < 101; i++)
                {
                    if (i < 100)
                    {
                        attr.ImageList.Add(ResourceUtility.GetCommonResourcePath("component/c_progresscircle/circle_progress_black_s/circle_progress_blacks_" + string.Format("{0:00}", i) + ".png"));
                    }
                    else
                    {
                        attr.ImageList.Add(ResourceUtility.GetCommonResourcePath("component/c_progresscircle/circle_progress_black_s/circle_progress_blacks_" + string.Format("{0:000}", i) + ".png"));
                    }
                    TNLog.D("image index = " + i + ", path:" + attr.ImageList[i] + ";");
                }
            }
            else
            {
                attr.TextAttrs.TextColor = new Color(1f, 1f, 1f, 1f);
                for (int i = 0; i < 101; i++)
                {
                    if (i < 100)
                    {
                        attr.ImageList.Add(ResourceUtility.GetCommonResourcePath("component/c_progresscircle/highcontrast_circle_progress_s/circle_progress_highcontrasts_" + string.Format("{0:00}", i) + ".png"));
                    }
                    else
                    {
                        attr.ImageList.Add(ResourceUtility.GetCommonResourcePath("component/c_progresscircle/highcontrast_circle_progress_s/circle_progress_highcontrasts_" + string.Format("{0:000}", i) + ".png"));
                    }
                    TNLog.D("image index = " + i + ", path:" + attr.ImageList[i] + ";");
                }
            }
        }

        /// <summary>
        /// Black medium: base size 26, normal frames from the black medium set, and high-contrast
        /// frames shared with the white medium style.
        /// </summary>
        private void GetAttrForBlackMedium(float enlargeRatio, bool highContrastState, ref ProgressCircle.Attributes attr)
        {
            attr.TextAttrs.FontFamily = "QuavilorOne600 26px";
            attr.TextAttrs.PointSize = 26 * enlargeRatio;

            if (!highContrastState)
            {
                attr.TextAttrs.TextColor = new Color(0.92941177f, 0.92941177f, 0.92941177f, 1f);
                for (int i = 0; i < 101; i++)
                {
                    if (i < 100)
                    {
                        attr.ImageList.Add(ResourceUtility.GetCommonResourcePath("component/c_progresscircle/circle_progress_black_m/circle_progress_blackm_" + string.Format("{0:00}", i) + ".png"));
                    }
                    else
                    {
                        attr.ImageList.Add(ResourceUtility.GetCommonResourcePath("component/c_progresscircle/circle_progress_black_m/circle_progress_blackm_" + string.Format("{0:000}", i) + ".png"));
                    }
                    TNLog.D("image index = " + i + ", path:" + attr.ImageList[i] + ";");
                }
            }
            else
            {
                attr.TextAttrs.TextColor = new Color(1f, 1f, 1f, 1f);
                for (int i = 0; i < 101; i++)
                {
                    if (i < 100)
                    {
                        attr.ImageList.Add(ResourceUtility.GetCommonResourcePath("component/c_progresscircle/highcontrast_circle_progress_m/circle_progress_highcontrastm_" + string.Format("{0:00}", i) + ".png"));
                    }
                    else
                    {
                        attr.ImageList.Add(ResourceUtility.GetCommonResourcePath("component/c_progresscircle/highcontrast_circle_progress_m/circle_progress_highcontrastm_" + string.Format("{0:000}", i) + ".png"));
                    }
                    TNLog.D("image index = " + i + ", path:" + attr.ImageList[i] + ";");
                }
            }
        }

        /// <summary>
        /// Black large: base size 30, normal frames from the black large set, and high-contrast
        /// frames shared with the white large style.
        /// </summary>
        private void GetAttrForBlackLarge(float enlargeRatio, bool highContrastState, ref ProgressCircle.Attributes attr)
        {
            attr.TextAttrs.FontFamily = "QuavilorOne600 30px";
            attr.TextAttrs.PointSize = 30 * enlargeRatio;

            if (!highContrastState)
            {
                attr.TextAttrs.TextColor = new Color(0.92941177f, 0.92941177f, 0.92941177f, 1f);
                for (int i = 0; i < 101; i++)
                {
                    if (i < 100)
                    {
                        attr.ImageList.Add(ResourceUtility.GetCommonResourcePath("component/c_progresscircle/circle_progress_black_l/circle_progress_blackl_" + string.Format("{0:00}", i) + ".png"));
                    }
                    else
                    {
                        attr.ImageList.Add(ResourceUtility.GetCommonResourcePath("component/c_progresscircle/circle_progress_black_l/circle_progress_blackl_" + string.Format("{0:000}", i) + ".png"));
                    }
                    TNLog.D("image index = " + i + ", path:" + attr.ImageList[i] + ";");
                }
            }
            else
            {
                attr.TextAttrs.TextColor = new Color(1f, 1f, 1f, 1f);
                for (int i = 0; i < 101; i++)
                {
                    if (i < 100)
                    {
                        attr.ImageList.Add(ResourceUtility.GetCommonResourcePath("component/c_progresscircle/highcontrast_circle_progress_l/circle_progress_highcontrastl_" + string.Format("{0:00}", i) + ".png"));
                    }
                    else
                    {
                        attr.ImageList.Add(ResourceUtility.GetCommonResourcePath("component/c_progresscircle/highcontrast_circle_progress_l/circle_progress_highcontrastl_" + string.Format("{0:000}", i) + ".png"));
                    }
                    TNLog.D("image index = " + i + ", path:" + attr.ImageList[i] + ";");
                }
            }
        }

        /// <summary>
        /// Builds new attributes on each call. Example: ("C_ProgressCircle_BlackLarge",
        /// enlargeState true, highContrastState false) sets the point size to 30 * 1.2 = 36 and
        /// fills 101 paths, the last ending in circle_progress_blackl_100.png.
        /// </summary>
        internal override Control.Attributes GetAttr(string style, Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            ProgressCircle.Attributes attr = new ProgressCircle.Attributes();

            TNLog.D("GetAttr(), style = " + style + ", enlargeEnabled = " + enlargeState.ToString() + ", highContrastState = " + highContrastState.ToString());
            // A new empty list on every call. The helpers append to it and depend on it starting
            // at count zero for their index logging.
            attr.ImageList = new List<string>();

            // Only two ratios exist: 1.0 normally and 1.2 when enlarge is on.
            float enlargeRatio = 1.0f;
            if (enlargeState)
            {
                enlargeRatio = 1.2f;
            }
            // Each recognized name maps to exactly one helper, which fills attr in place through
            // the ref parameter.
            switch (style)
            {
                case "C_ProgressCircle_WhiteSmall":

                    GetAttrForWhiteSmall(enlargeRatio, highContrastState, ref attr);
                    break;
                case "C_ProgressCircle_WhiteMedium":
                    GetAttrForWhiteMedium(enlargeRatio, highContrastState, ref attr);
                    break;
                case "C_ProgressCircle_WhiteLarge":
                    GetAttrForWhiteLarge(enlargeRatio, highContrastState, ref attr);
                    break;
                case "C_ProgressCircle_BlackSmall":
                    GetAttrForBlackSmall(enlargeRatio, highContrastState, ref attr);
                    break;
                case "C_ProgressCircle_BlackMedium":
                    GetAttrForBlackMedium(enlargeRatio, highContrastState, ref attr);
                    break;
                case "C_ProgressCircle_BlackLarge":
                    GetAttrForBlackLarge(enlargeRatio, highContrastState, ref attr);
                    break;
                // Unrecognized names return null and discard the prepared attributes, so callers
                // must check for null.
                default:
                    return null;
            }
            return attr;
        }

        /// <summary>
        /// Private so Instance is the only way to get an object.
        /// </summary>
        private ProgressCircleStyle() { }
    }
}
