/*
 * Maps a progress bar style name to a ProgressBar.Attributes set of colors, animation timings and
 * a loading image, using one shared instance of this class. A caller reaches GetAttr through
 * Instance. The switch on the style name then picks a White or Black family and, for the plain and
 * buffering variants, a normal or high-contrast palette. Track color and disabled opacity are the
 * same for every recognized name, and an unrecognized name yields null instead of attributes.
 */
using Tizen.TV.UIFW.UIConfig;
using Tizen.NUI;

namespace Tizen.TV.NUI
{
    internal class ProgressBarStyle : Style
    {
        /// <summary>
        /// Backing field for Instance; stays null until Instance is first read.
        /// </summary>
        private static ProgressBarStyle instance;
        /// <summary>
        /// The object is created on the first read and the same one is returned on every later
        /// read. Because the constructor is private, this getter is the only way to obtain an
        /// object.
        /// </summary>
        public static ProgressBarStyle Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ProgressBarStyle();
                }
                return instance;
            }
        }
        /// <summary>
        /// Builds a fresh attribute object on each call, so callers can change the result without
        /// affecting other callers. The direction is always horizontal. Example:
        /// ("C_ProgressBar_Black", highContrastState true) gives the high-contrast progress color
        /// at alpha 1 and the same RGB at alpha 0.3 for the buffer.
        /// </summary>
        internal override Control.Attributes GetAttr(string style, Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            ProgressBar.Attributes attr = new ProgressBar.Attributes() { Direction = ProgressBar.DirectionType.Horizontal };
            TNLog.I("style = " + style + ", highContrastState = " + highContrastState.ToString() + ", enlargeEnabled = " + enlargeState.ToString());
            // Shared by every recognized style and set before the switch, so each case only sets
            // what differs.
            attr.TrackColor = new Color(0.6431373f, 0.7019608f, 0.7490196f, 0.6f);
            attr.DisabledOpacity = 0.2f;
            switch (style)
            {
                case "C_ProgressBar_White":
                    attr.style = ProgressBar.Style.White;
                    {
                        // In normal mode the buffer color has different RGB from the progress
                        // color. In high contrast both use the same RGB, with the buffer dropped
                        // to alpha 0.3.
                        if (highContrastState == false)
                        {
                            attr.ProgressColor = new Color(0.18039216f, 0.6901961f, 0.78431374f, 1);
                            attr.BufferColor = new Color(0, 0.59607846f, 0.7058824f, 0.3f);
                        }
                        else
                        {
                            attr.ProgressColor = new Color(0.972549f, 0.9882353f, 0.007843138f, 1);
                            attr.BufferColor = new Color(0.972549f, 0.9882353f, 0.007843138f, 0.3f);
                        }
                    }
                    break;
                case "C_ProgressBar_WhiteBuffering":
                    attr.style = ProgressBar.Style.WhiteBuffering;
                    // Buffering variants add an animation with Part1Duration 167, Part2Duration
                    // 16400, OffsetX 1127.4 and opacity from 0 to 1. These values are identical
                    // for White and Black buffering and do not depend on high contrast.
                    attr.AnimationAttrs = new ProgressBar.AnimationAttributes()
                    {
                        Part1Duration = 167,
                        Part2Duration = 16400,
                        OffsetX = 1127.4f,
                        OpacityMin = 0.0f,
                        OpacityMax = 1.0f
                    };
                    {
                        if (highContrastState == false)
                        {
                            attr.ProgressColor = new Color(0.18039216f, 0.6901961f, 0.78431374f, 1);
                            attr.BufferColor = new Color(0, 0.59607846f, 0.7058824f, 0.3f);
                            // Besides the colors, high contrast also switches the loading image
                            // path. The normal image here is the same file the Black buffering
                            // style uses.
                            attr.LoadingImageURL = ResourceUtility.GetCommonResourcePath("component/c_progressbar/c_progressbar_white_buffering.png");
                        }
                        else
                        {
                            attr.ProgressColor = new Color(0.972549f, 0.9882353f, 0.007843138f, 1);
                            attr.BufferColor = new Color(0.972549f, 0.9882353f, 0.007843138f, 0.3f);
                            attr.LoadingImageURL = ResourceUtility.GetCommonResourcePath("component/c_progressbar/c_progressbar_highcontrast_buffering.png");
                        }
                    }
                    break;
                // Recording and time-shift styles set only a progress color, which does not depend
                // on high contrast, and this method leaves BufferColor unset for them.
                case "C_ProgressBar_WhiteRecording":
                    attr.style = ProgressBar.Style.WhiteRecording;
                    attr.ProgressColor = new Color(0.94509804f, 0.23921569f, 0.23921569f, 1);
                    break;
                case "C_ProgressBar_WhiteTimeShift":
                    attr.style = ProgressBar.Style.WhiteTimeShift;
                    attr.ProgressColor = new Color(0.30588236f, 0.77254903f, 0.25882354f, 1);
                    break;
                // Follows the same structure as the White family but uses full white for progress
                // and 0.3-alpha white for buffer in normal mode. Its high-contrast colors match
                // the White family's.
                case "C_ProgressBar_Black":
                    attr.style = ProgressBar.Style.Black;
                    {
                        if (highContrastState == false)
                        {
                            attr.ProgressColor = new Color(1, 1, 1, 1);
                            attr.BufferColor = new Color(1, 1, 1, 0.3f);
                        }
                        else
                        {
                            attr.ProgressColor = new Color(0.972549f, 0.9882353f, 0.007843138f, 1);
                            attr.BufferColor = new Color(0.972549f, 0.9882353f, 0.007843138f, 0.3f);
                        }
                    }
                    break;
                case "C_ProgressBar_BlackBuffering":
                    attr.style = ProgressBar.Style.BlackBuffering;
                    attr.AnimationAttrs = new ProgressBar.AnimationAttributes()
                    {
                        Part1Duration = 167,
                        Part2Duration = 16400,
                        OffsetX = 1127.4f,
                        OpacityMin = 0.0f,
                        OpacityMax = 1.0f
                    };
                    {
                        if (highContrastState == false)
                        {
                            attr.ProgressColor = new Color(1, 1, 1, 1);
                            attr.BufferColor = new Color(1, 1, 1, 0.3f);
                            attr.LoadingImageURL = ResourceUtility.GetCommonResourcePath("component/c_progressbar/c_progressbar_white_buffering.png");
                        }
                        else
                        {
                            attr.ProgressColor = new Color(0.972549f, 0.9882353f, 0.007843138f, 1);
                            attr.BufferColor = new Color(0.972549f, 0.9882353f, 0.007843138f, 0.3f);
                            attr.LoadingImageURL = ResourceUtility.GetCommonResourcePath("component/c_progressbar/c_progressbar_highcontrast_buffering.png");
                        }
                    }
                    break;
                case "C_ProgressBar_BlackRecording":
                    attr.style = ProgressBar.Style.BlackRecording;
                    attr.ProgressColor = new Color(0.94509804f, 0.23921569f, 0.23921569f, 1);
                    break;
                case "C_ProgressBar_BlackTimeShift":
                    attr.style = ProgressBar.Style.BlackTimeShift;
                    attr.ProgressColor = new Color(0.30588236f, 0.77254903f, 0.25882354f, 1);
                    break;
                // An unknown name returns null rather than a default style, so callers must check
                // the result before using it.
                default:
                    return null;
            }
            return attr;
        }
        /// <summary>
        /// Private so that Instance is the only source of objects.
        /// </summary>
        private ProgressBarStyle() { }
    }
}
