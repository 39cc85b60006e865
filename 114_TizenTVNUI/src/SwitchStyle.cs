/*
 * Supplies the switch component's frame-animation attributes. For the one known style it lists the
 * image paths of an on sequence and an off sequence; any other name returns null. One shared
 * instance is created on first use.
 */
using System.Resources;
using Tizen.Applications;
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;

namespace Tizen.TV.NUI
{
    internal class SwitchStyle : Style
    {
        private static SwitchStyle instance;

        public static SwitchStyle Instance
        {
            get
            {
                // Created on the first read and reused for every later call.
                if (instance == null)
                {
                    instance = new SwitchStyle();
                }
                return instance;
            }
        }

        internal override Control.Attributes GetAttr(string style, Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            Switch.Attributes attributes = new Switch.Attributes()
            {
                FPS = 60
            };
            switch (style)
            {
                case "C_Switch_Whiteh":

                    // Frames 0 to 25 map to two-digit file names, because an i below 10 gets a
                    // leading zero: 7 gives c_switch_check_07.png and 25 gives
                    // c_switch_check_25.png.
                    attributes.OnImageArray = new string[26];
                    for (int i = 0; i < 26; i++)
                    {
                        if (i < 10)
                        {
                            attributes.OnImageArray[i] = ResourceUtility.GetCommonResourcePath("component/c_switch/check/c_switch_check_0" + i + ".png");
                        }
                        else
                        {
                            attributes.OnImageArray[i] = ResourceUtility.GetCommonResourcePath("component/c_switch/check/c_switch_check_" + i + ".png");
                        }
                    }

                    // The off sequence uses the same 26-frame numbering from the uncheck folder,
                    // so both arrays have the same length.
                    attributes.OffImageArray = new string[26];
                    for (int i = 0; i < 26; i++)
                    {
                        if (i < 10)
                        {
                            attributes.OffImageArray[i] = ResourceUtility.GetCommonResourcePath("component/c_switch/uncheck/c_switch_uncheck_0" + i + ".png");
                        }
                        else
                        {
                            attributes.OffImageArray[i] = ResourceUtility.GetCommonResourcePath("component/c_switch/uncheck/c_switch_uncheck_" + i + ".png");
                        }
                    }

                    break;


                default:
                    return null;
            }

            return attributes;
        }

        private SwitchStyle()
        {
        }
    }
}
