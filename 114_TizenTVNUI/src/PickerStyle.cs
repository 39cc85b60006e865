/*
 * Supplies date-picker and time-picker attributes through a shared instance and a GetAttr override
 * of the Style base. Both styles use the same white background, spin size, gap and margins, plus
 * spin-control attributes looked up by style name. They differ only in the separator image, and
 * the time picker also gets an AM/PM string list. An unmatched style name returns an empty
 * attributes object rather than null.
 */
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// PickerStyle is class of Picker style
    /// Parent class is Style
    /// </summary>
    internal class PickerStyle : Style
    {
        /// <summary>
        /// Shared instance, created on the first read of Instance.
        /// </summary>
        private static PickerStyle instance;

        /// <summary>
        /// Instance
        /// </summary>
        public static PickerStyle Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PickerStyle();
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
            // A new attributes object per call. When neither name matches, it is returned with
            // nothing set, unlike the pagination, PIN and popup styles, which return null.
            Picker.Attributes attributes = new Picker.Attributes();

            if (style == "C_DatePicker_White")
            {
                // The figures fit together. Height: 22 + 84 + 22 = 128. Width: 44 of margins + 3 ×
                // 160 spins + 2 × 13 separators + 4 × 8 gaps = 582, the background width.
                attributes.PickerBgAttr = new ImageAttributes()
                {
                    ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_datepicker/c_picker_white_bg_9patch.png"),
                    Size = new Size(582, 128, 0),
                    Border = new Rectangle(8, 8, 10, 10)
                }; //h169
                attributes.SlashAttr = new ImageAttributes()
                {
                    ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_datepicker/c_datepicker_white_slash.png"),
                    Size = new Size(13, 84, 0)
                };

                attributes.SpinSize = new Size(160, 84, 0); //h170
                attributes.SpinGap = 8;

                attributes.MarginX = 22;
                attributes.MarginY = 22;

                // Spin-control attributes come from the shared lookup under a fixed name. The as
                // cast gives null if that lookup returns some other attributes type.
                attributes.SpinAttributes = StyleSet.GetAttribute("C_SpinControl_White") as SpinControl.Attributes;
            }
            else if(style == "C_TimePicker_White")
            {
                // The time picker reuses the date picker's background image and all of its
                // geometry. Only the separator image and the string list differ.
                attributes.PickerBgAttr = new ImageAttributes()
                {
                    ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_datepicker/c_picker_white_bg_9patch.png"), //h171c
                    Size = new Size(582, 128, 0),
                    Border = new Rectangle(8, 8, 10, 10)
                }; //h171b
                attributes.SlashAttr = new ImageAttributes()
                {
                    ResourceURL = ResourceUtility.GetCommonResourcePath("component/c_timepicker/c_timepicker_white_colon.png"),//h171c
                    Size = new Size(13, 84, 0)
                }; //h171b

                attributes.SpinSize = new Size(160, 84, 0);
                attributes.SpinGap = 8;

                attributes.MarginX = 22;
                attributes.MarginY = 22;

                // Only the time picker sets a string list, holding the two values AM and PM.
                attributes.StringArray = new string[] { "AM", "PM" };//h171

                attributes.SpinAttributes = StyleSet.GetAttribute("C_SpinControl_White") as SpinControl.Attributes;
            }
            return attributes;
        }
    }
}
