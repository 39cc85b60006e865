/*
 * Supplies the attributes shared by the white slider styles. Each call creates a new
 * Slider.Attributes with focus-in and focus-out frame paths, track colours chosen by high-contrast
 * state, thumb size, tooltip and animation settings, and the validated track thickness. Subclasses
 * call GetStyleAttribute first and then overwrite or add fields on the returned object. The nested
 * ImageURL holder lets subclasses keep a normal and a high-contrast path under one name.
 */
using System;
using Tizen.NUI;
using Tizen.TV.UIFW.UIConfig;
using static Tizen.NUI.BaseComponents.ControlWrapper;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// The SliderStyle class is defined as sub-class of Style.
    /// </summary>
    public class SliderStyle : Style
    {
        static private readonly int focusInFrameCount = 66;
        static private readonly int focusOutFrameCount = 50;
        private float trackthick;

        /// <summary>
        /// Zero and negative values are logged and rejected with ArgumentOutOfRangeException,
        /// leaving the previous thickness in place.
        /// </summary>
        public float TrackThick
        {
            set
            {
                if (value <= 0)
                {
                    TNLog.E("Set TrackThick value more than 0", "TrackThick");
                    throw new ArgumentOutOfRangeException("Wrong value of TrackThick. It shoud be a positive value!");
                }
                trackthick = value;
            }
            get
            {
                return trackthick;
            }
        }

        public SliderStyle() : base()
        {
            // This goes through the setter, so the default 3.0 is checked like any value a caller
            // sets.
            TrackThick = 3.0f;
        }

        internal override Control.Attributes GetStyleAttribute(Size newSize, bool enlargeState, EnlargeType enlargeType, bool highContrastState)
        {
            Slider.Attributes sliderAttribute = new Slider.Attributes();

            // The arrays are allocated per call, so each returned attributes object owns its own
            // path lists.
            sliderAttribute.FocusInImagePathList = new string[focusInFrameCount];
            sliderAttribute.FocusOutImagePathList = new string[focusOutFrameCount];


            for (int i = 0; i < focusInFrameCount; i++)
            {
                // D2 pads the index to two digits: frame 5 gives c_slider_white_focused_05.png and
                // the last frame, 65, gives c_slider_white_focused_65.png. At animationFPS 60, the
                // 66 focus-in frames span 1.1 s and the 50 focus-out frames span about 0.83 s.
                sliderAttribute.FocusInImagePathList[i] =
                    ResourceUtility.GetCommonResourcePath("component/c_slider/focused/c_slider_white_focused_" + string.Format("{0:D2}", i) + ".png");
            }

            for (int i = 0; i < focusOutFrameCount; i++)
            {
                sliderAttribute.FocusOutImagePathList[i] =
                   ResourceUtility.GetCommonResourcePath("component/c_slider/normal/c_slider_white_normal_" + string.Format("{0:D2}", i) + ".png");
            }

            sliderAttribute.BgTrackColor = new Color(0.6431373f, 0.7019608f, 0.7490196f, 0.6f);

            // Only the slided and loading colours change with high contrast; the background track
            // colour is the same in both modes, and the loading colour keeps alpha 0.3 in both.
            if (!highContrastState)
            {
                sliderAttribute.SlidedTrackColor = new Color(0.18039216f, 0.6901961f, 0.78431374f, 1.0f);
                sliderAttribute.LoadingTrackColor = new Color(0.0f, 0.59607846f, 0.7058824f, 0.3f);
            }
            else
            {
                sliderAttribute.SlidedTrackColor = new Color(0.972549f, 0.9882353f, 0.007843138f, 1.0f);
                sliderAttribute.LoadingTrackColor = new Color(0.972549f, 0.9882353f, 0.007843138f, 0.3f);
            }
            sliderAttribute.ThumbSize = new Size(75.0f, 75.0f);

            sliderAttribute.enlargeState = enlargeState;
            sliderAttribute.highContrastState = highContrastState;

            sliderAttribute.tooltipStyle = "C_Tooltip_White";
            sliderAttribute.animationFPS = 60;
            sliderAttribute.animationLooping = false;
            sliderAttribute.spaceBetweenThumbAndTooltip = 15.0f;
            // The value is copied at call time, so a TrackThick change affects only later
            // GetStyleAttribute results.
            sliderAttribute.TrackThick = TrackThick;
            return sliderAttribute;
        }
        public class ImageURL
        {
            private string DefaultImageURL = null;
            private string HighContrastImageURL = null;
            /// <summary>
            /// Both slots start as null, so reading a key that was never assigned returns null.
            /// </summary>
            public string this[bool highcontrast]
            {
                get
                {
                    return highcontrast ? HighContrastImageURL : DefaultImageURL;
                }
                set
                {
                    if (highcontrast)
                    {
                        HighContrastImageURL = value;
                    }
                    else
                    {
                        DefaultImageURL = value;
                    }
                }
            }
        }
    }
}
