/*
 * Builds the indicator attributes for a pagination control from a style name and the high-contrast
 * flag. A shared instance is created on first use through Instance. GetAttr overrides the Style
 * base and returns a new Pagination.Attributes on every call. Two style names are recognised, a
 * small and a medium white variant. Each sets an indicator size and gap, a normal-dot image, and
 * two 20-frame image sequences for focus-in and focus-out with an FPS value of 60. High contrast
 * swaps every image path to separate folders, and any other style name yields null.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// PaginationStyle is class of pagination style
    /// Parent class is Style
    /// </summary>
    internal class PaginationStyle : Style
    {
        /// <summary>
        /// Shared instance. It is created on the first read of Instance and returned again on every
        /// later read.
        /// </summary>
        private static PaginationStyle instance;

        /// <summary>
        /// Instance
        /// </summary>
        public static PaginationStyle Instance
        {
            get
            {
                // The object is built only while the field is still null, so every caller after
                // the first gets the same object.
                if (instance == null)
                {
                    instance = new PaginationStyle();
                }

                return instance;
            }
        }

        /// <summary>
        /// GetAttr
        /// </summary>
        /// <param name="style"></param>
        /// <param name="enlargeState"></param>
        /// <param name="newSize"></param>
        /// <param name="enlargeType"></param>
        /// <param name="highContrastState"></param>
        /// <returns></returns>
        internal override Control.Attributes GetAttr(string style, Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            // A fresh attributes object is made per call, so callers never share a result. Only
            // the two white style names fill it; anything else returns null and the object is
            // dropped.
            Pagination.Attributes attributes = new Pagination.Attributes();
            if (style == "C_Pagination_WhiteSmall")
            {
                // Small variant: 9 by 9 dots with a gap of 8, and a depth of zero. Size and gap
                // are the same in normal and high-contrast mode.
                attributes.IndicatorSize = new Size(9.0f, 9.0f, 0.0f); //h24
                attributes.IndicatorGap = 8;

                // Only the image paths depend on the contrast flag. The normal dot and both
                // sequences come from different files in high contrast.
                if (!highContrastState)
                {
                    attributes.IndicatorNormalBG = ResourceUtility.GetCommonResourcePath("component/c_pagination/c_pagination_small_dot_normal.png");
                    // Twenty slots for the focus-in sequence. The array length and the loop bound
                    // below must stay equal: a longer array leaves null slots, and a shorter one
                    // makes the loop index out of range.
                    attributes.IndicatorFocusInImages = new string[20];

                    for (int i = 0; i < 20; i++)
                    {
                        // Frame numbers are zero-padded to two digits. For example, i = 3 produces
                        // ..._start_dot_03.png, while i = 12 takes the else branch and produces
                        // ..._start_dot_12.png.
                        if (i < 10)
                        {
                            attributes.IndicatorFocusInImages[i] = ResourceUtility.GetCommonResourcePath("component/c_pagination/start/small/c_paganation_whitesmall_start_dot_0" + i + ".png");
                        }
                        else
                        {
                            attributes.IndicatorFocusInImages[i] = ResourceUtility.GetCommonResourcePath("component/c_pagination/start/small/c_paganation_whitesmall_start_dot_" + i + ".png");
                        }
                    }
                    // At 60 per second, 20 frames run for about a third of a second (20 / 60 ≈
                    // 0.33 s), assuming the control plays them at this rate.
                    attributes.IndicatorFocusInFPS = 60;

                    // Focus-out uses its own 20-frame set from the end folder, named with the same
                    // two-digit rule.
                    attributes.IndicatorFocusOutImages = new string[20];
                    for (int i = 0; i < 20; i++)
                    {
                        if (i < 10)
                        {
                            attributes.IndicatorFocusOutImages[i] = ResourceUtility.GetCommonResourcePath("component/c_pagination/end/small/c_paganation_whitesmall_end_dot_0" + i + ".png");
                        }
                        else
                        {
                            attributes.IndicatorFocusOutImages[i] = ResourceUtility.GetCommonResourcePath("component/c_pagination/end/small/c_paganation_whitesmall_end_dot_" + i + ".png");
                        }
                    }
                    attributes.IndicatorFocusOutFPS = 60;
                }
                else
                {
                    // In high contrast the small dot images come from the highcontrast_start and
                    // highcontrast_end folders. The file prefix here is c_pagination_, while the
                    // white sequences use c_paganation_ as written, so asset names must match each
                    // spelling exactly.
                    attributes.IndicatorNormalBG = ResourceUtility.GetCommonResourcePath("component/c_pagination/c_pagination_highcontast_small_dot_normal.png");
                    attributes.IndicatorFocusInImages = new string[20];
                    for (int i = 0; i < 20; i++)
                    {
                        if (i < 10)
                        {
                            // Same padding rule: indices 0 to 9 become _00 to _09, and 10 to 19
                            // are appended as they are.
                            attributes.IndicatorFocusInImages[i] = ResourceUtility.GetCommonResourcePath("component/c_pagination/highcontrast_start/small/c_pagination_highcontrastsmall_start_dot_0" + i + ".png");
                        }
                        else
                        {
                            attributes.IndicatorFocusInImages[i] = ResourceUtility.GetCommonResourcePath("component/c_pagination/highcontrast_start/small/c_pagination_highcontrastsmall_start_dot_" + i + ".png");
                        }
                    }
                    attributes.IndicatorFocusInFPS = 60;

                    attributes.IndicatorFocusOutImages = new string[20];
                    for (int i = 0; i < 20; i++)
                    {
                        if (i < 10)
                        {
                            // High-contrast focus-out frames for the small style, again 20 files
                            // numbered 00 to 19.
                            attributes.IndicatorFocusOutImages[i] = ResourceUtility.GetCommonResourcePath("component/c_pagination/highcontrast_end/small/c_pagination_highcontrastsmall_end_dot_0" + i + ".png");
                        }
                        else
                        {
                            attributes.IndicatorFocusOutImages[i] = ResourceUtility.GetCommonResourcePath("component/c_pagination/highcontrast_end/small/c_pagination_highcontrastsmall_end_dot_" + i + ".png");
                        }
                    }
                    attributes.IndicatorFocusOutFPS = 60;
                }
            }
            else if (style == "C_Pagination_WhiteMedium")
            {
                // Medium variant: 15 by 15 dots with a gap of 14. Its image sets mirror the small
                // ones but are read from the medium subfolders.
                attributes.IndicatorSize = new Size(15.0f, 15.0f, 0.0f);
                attributes.IndicatorGap = 14;
                if (!highContrastState)
                {
                    attributes.IndicatorNormalBG = ResourceUtility.GetCommonResourcePath("component/c_pagination/c_pagination_medium_dot_normal.png");

                    // Medium focus-in sequence, 20 frames named by the same zero-padding rule as
                    // the small style.
                    attributes.IndicatorFocusInImages = new string[20];
                    for (int i = 0; i < 20; i++)
                    {
                        if (i < 10)
                        {
                            attributes.IndicatorFocusInImages[i] = ResourceUtility.GetCommonResourcePath("component/c_pagination/start/medium/c_paganation_whitemedium_start_dot_0" + i + ".png");
                        }
                        else
                        {
                            attributes.IndicatorFocusInImages[i] = ResourceUtility.GetCommonResourcePath("component/c_pagination/start/medium/c_paganation_whitemedium_start_dot_" + i + ".png");
                        }
                    }
                    attributes.IndicatorFocusInFPS = 60;

                    // Medium focus-out sequence from the end/medium folder. It keeps the 20-frame
                    // count so it matches the focus-in set.
                    attributes.IndicatorFocusOutImages = new string[20];
                    for (int i = 0; i < 20; i++)
                    {
                        if(i < 10)
                        {
                            attributes.IndicatorFocusOutImages[i] = ResourceUtility.GetCommonResourcePath("component/c_pagination/end/medium/c_paganation_whitemedium_end_dot_0" + i + ".png");
                        }
                        else
                        {
                            attributes.IndicatorFocusOutImages[i] = ResourceUtility.GetCommonResourcePath("component/c_pagination/end/medium/c_paganation_whitemedium_end_dot_" + i + ".png");
                        }
                    }
                    attributes.IndicatorFocusOutFPS = 60;
                }
                else
                {
                    // High-contrast medium images use the c_pagination_highcontrastmedium_ prefix
                    // for both sequences.
                    attributes.IndicatorNormalBG = ResourceUtility.GetCommonResourcePath("component/c_pagination/c_pagination_highcontast_medium_dot_normal.png");

                    attributes.IndicatorFocusInImages = new string[20];
                    for (int i = 0; i < 20; i++)
                    {
                        if (i < 10)
                        {
                            attributes.IndicatorFocusInImages[i] = ResourceUtility.GetCommonResourcePath("component/c_pagination/highcontrast_start/medium/c_pagination_highcontrastmedium_start_dot_0" + i + ".png");
                        }
                        else
                        {
                            attributes.IndicatorFocusInImages[i] = ResourceUtility.GetCommonResourcePath("component/c_pagination/highcontrast_start/medium/c_pagination_highcontrastmedium_start_dot_" + i + ".png");
                        }
                    }
                    attributes.IndicatorFocusInFPS = 60;

                    attributes.IndicatorFocusOutImages = new string[20];
                    for (int i = 0; i < 20; i++)
                    {
                        if (i < 10)
                        {
                            attributes.IndicatorFocusOutImages[i] = ResourceUtility.GetCommonResourcePath("component/c_pagination/highcontrast_end/medium/c_pagination_highcontrastmedium_end_dot_0" + i + ".png");
                        }
                        else
                        {
                            attributes.IndicatorFocusOutImages[i] = ResourceUtility.GetCommonResourcePath("component/c_pagination/highcontrast_end/medium/c_pagination_highcontrastmedium_end_dot_" + i + ".png");
                        }
                    }
                    attributes.IndicatorFocusOutFPS = 60;
                }
            }
            else
            {
                // Any other name, including a null style (the equality tests are simply false),
                // returns null without touching any resource, so callers must check the result.
                return null;
            }
            // Reached only by the two named styles, with every frame slot filled and both FPS
            // values set.
            return attributes;
        }
    }
}
