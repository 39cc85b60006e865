/*
 * Builds a TV slider out of NUI views: a track area with background, loading and slided tracks, a
 * thumb and a tooltip, a low and a high indicator (images or text) at the two ends, and up to four
 * corner sub-texts. Settings arrive two ways: attribute sets given to OnUpdate are merged into the
 * shared sliderAttrs object and pushed to the views by ApplyComponents, while public properties
 * store per-instance overrides that the Current* helpers prefer over sliderAttrs. UpdateValue
 * turns the current and loading values into pixel lengths along the track and places the thumb and
 * tooltip. It draws nothing until CurrentValue, MinValue and MaxValue are all set with min below
 * max. Pan gestures on the thumb and touches on the background track work the other way, turning
 * pixel offsets back into a value through the shared currentSlidedOffset. Focus changes show or
 * hide the tooltip and swap the thumb's frame sequences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// Every layout length is derived from the control's own Size2D at the moment the layout or
    /// value is recomputed. No lengths are cached between updates.
    /// </summary>
    public class Slider : Control
    {
        /// <summary>
        /// The direction of slider. (Could set by attributes.)
        /// </summary>
        public enum DirectionType
        {
            /// <summary>
            /// Default when no direction is given (see CurrentDirection); the value grows left to
            /// right along X.
            /// </summary>
            Horizontal,
            /// <summary>
            /// The value grows upward. Views anchor at BottomCenter and use negative Y offsets to
            /// move up from the bottom edge.
            /// </summary>
            Vertical,
        }

        /// <summary>
        /// The type of indicator. (Could set by attributes.)
        /// </summary>
        public enum IndicatorTypes
        {
            /// <summary>
            /// Default type. It selects the IndicatorLowArrowImageURL and
            /// IndicatorHighArrowImageURL attributes when no explicit indicator URL is set on the
            /// slider.
            /// </summary>
            Arrow,
            /// <summary>
            /// Selects the IndicatorLowSignImageURL and IndicatorHighSignImageURL attributes
            /// instead of the arrow ones.
            /// </summary>
            Sign,
        }

        /// <summary>
        /// The position of tooltip. (Could set by attributes.)
        /// </summary>
        public enum TooltipPosition
        {
            /// <summary>
            /// Default position. In horizontal mode it puts the tooltip above the thumb with its
            /// arrow at the bottom centre. Left and Right behave like Top in horizontal mode, and
            /// in vertical mode Top and Bottom behave like Right.
            /// </summary>
            Top,
            /// <summary>
            /// In horizontal mode this places the tooltip below the thumb, with its arrow at the
            /// tooltip's top centre.
            /// </summary>
            Bottom,
            /// <summary>
            /// In vertical mode this places the tooltip left of the thumb, with its arrow on the
            /// right centre. With a right-to-left parent direction, the tooltip offset is mirrored.
            /// </summary>
            Left,
            Right,
        }

        /// <summary>
        /// The style type of indicator.
        /// </summary>
        internal enum IndicatorStyle
        {
            /// <summary>
            /// Default returned by CurrentIndicatorStyle. It is treated like Image when choosing
            /// which indicator views to create, but UpdateIndicatorImageURL sets no image for it.
            /// </summary>
            Null,
            /// <summary>
            /// Indicators are ImageViews. Their images come from explicit URLs or from the arrow or
            /// sign attribute URLs.
            /// </summary>
            Image,
            /// <summary>
            /// Indicators are TextLabels that show LowIndicatorText and HighIndicatorText.
            /// </summary>
            Text,
        }

        /// <summary>
        /// The style of type.
        /// </summary>
        internal enum StyleType
        {
            /// <summary>
            /// Among these values, only Slider_WhiteH_Expand changes behaviour in this class. It
            /// enables ThumbImageURL, FocusInImageArray, FocusOutImageArray and the three track
            /// image URL properties.
            /// </summary>
            None,
            Slider_WhiteH,
            SliderPlayback_White,
            Slider_WhiteFull,
            Slider_WhiteV,
            /// <summary>
            /// With this style, a thumb URL set on the slider replaces the focus frame sequences
            /// and is shown as a still image in both focus states.
            /// </summary>
            Slider_WhiteH_Expand,
        }

        /// <summary>
        /// Slider's attributes, the avaliable attributes are listed.
        /// </summary>
        public new class Attributes : Control.Attributes
        {
            /// <summary>
            /// The attribute to set the slider direction.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            public DirectionType? Direction = null;

            /// <summary>
            /// The attribute to set the indicator size.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            public Size IndicatorSize = null;

            /// <summary>
            /// The attribute to set indicator type.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            public IndicatorTypes? IndicatorType = null;

            /// <summary>
            /// The attribute to set thumb size.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            public Size ThumbSize = null;

            /// <summary>
            /// The attribute to set tooltip position.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            public TooltipPosition? TooltipPos = null;

            /// <summary>
            /// The attribute to set track thick.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            public float? TrackThick = null;

            /// <summary>
            /// The attribute to set space between track and indicator.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            public float? SpaceBetweenTrackAndIndicator = null;

            /// <summary>
            /// The attribute to set low indicator arrow image URL.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            public string IndicatorLowArrowImageURL = null;

            /// <summary>
            /// The attribute to set high indicator arrow image URL.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            public string IndicatorHighArrowImageURL = null;

            /// <summary>
            /// The attribute to set low indicator sign image URL.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            public string IndicatorLowSignImageURL = null;

            /// <summary>
            /// The attribute to set high indicator sign image URL.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            public string IndicatorHighSignImageURL = null;

            /// <summary>
            /// The attribute to set indicator's text attributes.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            public TextAttributes IndicatorTextAttrs = null;

            /// <summary>
            /// The attribute to set background track color.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            public Color BgTrackColor = null;

            /// <summary>
            /// The attribute to set slided track color.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            public Color SlidedTrackColor = null;

            /// <summary>
            /// The attribute to set loading track color.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            public Color LoadingTrackColor = null;

            /// <summary>
            /// The attribute to set the image array when UI is in focus.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            public string[] FocusInImagePathList = null;

            /// <summary>
            /// The attribute to set the image array when UI is out of focus.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            public string[] FocusOutImagePathList = null;

            /// <summary>
            /// Internal settings that can be set only from this assembly. As with the public
            /// fields, null means "not given", and every merge below leaves the target unchanged
            /// for it.
            /// </summary>
            internal string textStyle = null;
            /// <summary>
            /// Both flags default to false where they are read. They are passed to the StyleSet and
            /// FontStyle lookups for the tooltip and the texts.
            /// </summary>
            internal bool? enlargeState = null;
            internal bool? highContrastState = null;
            /// <summary>
            /// Style name handed to StyleSet.GetAttribute in ApplyTooltip; string.Empty is passed
            /// when this is null.
            /// </summary>
            internal string tooltipStyle = null;
            /// <summary>
            /// Frame rate and looping flag are copied to thumbAni by UpdateAnimationAttrs. When
            /// null, the animation keeps its previous setting.
            /// </summary>
            internal int? animationFPS = null;
            internal bool? animationLooping = null;
            /// <summary>
            /// Gap between the thumb edge and the tooltip edge. It is added to half the thumb size
            /// and half the tooltip size when the tooltip is placed.
            /// </summary>
            internal float? spaceBetweenThumbAndTooltip = null;
            /// <summary>
            /// Vertical gap between the track's centre line and the corner sub-texts.
            /// </summary>
            internal float? spaceBetweenTrackAndSubText = null;
            /// <summary>
            /// Chooses image or text indicators. It is read only through CurrentIndicatorStyle,
            /// which falls back to IndicatorStyle.Null.
            /// </summary>
            internal IndicatorStyle? indicatorStyle = null;
            /// <summary>
            /// Checked against Slider_WhiteH_Expand before the slider's own thumb and track image
            /// settings are used.
            /// </summary>
            internal StyleType? style = null;

            /// <summary>
            ///  Attribute's constructor.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            public Attributes()
                : base()
            {
            }

            /// <summary>
            ///  Attribute's copy constructor.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            public Attributes(Attributes attrs) : base(attrs)
            {
                // With a null source, every field keeps its null default; the base constructor has
                // already received the same null.
                if (attrs == null)
                {
                    return;
                }

                // Each helper copies only the non-null fields, so a partially filled source yields
                // an equally partial copy.
                SetAttributesForPositionRelated(attrs);
                SetAttributesForURLAndColor(attrs);
                SetAttributesForStyleAndState(attrs);
            }

            /// <summary>
            /// Clone Attributes.
            /// </summary>
            /// <since_tizen> 3 </since_tizen>
            public override Control.Attributes Clone()
            {
                // Returns the Slider copy through the base return type, so callers that clone a
                // Control.Attributes keep the slider-specific fields.
                return new Attributes(this);
            }

            /// <summary>
            /// Copies position-related fields. Nullable enums and floats copy by value; the Size
            /// objects are assigned as the same references.
            /// </summary>
            private void SetAttributesForPositionRelated(Attributes attrs)
            {
                if (attrs.Direction != null)
                {
                    this.Direction = attrs.Direction;
                }

                if (attrs.IndicatorSize != null)
                {
                    IndicatorSize = attrs.IndicatorSize;
                }

                if (attrs.IndicatorType != null)
                {
                    IndicatorType = attrs.IndicatorType;
                }

                if (attrs.ThumbSize != null)
                {
                    ThumbSize = attrs.ThumbSize;
                }

                if (attrs.TooltipPos != null)
                {
                    TooltipPos = attrs.TooltipPos;
                }

                if (attrs.TrackThick != null)
                {
                    TrackThick = attrs.TrackThick;
                }

                if (attrs.SpaceBetweenTrackAndIndicator != null)
                {
                    SpaceBetweenTrackAndIndicator = attrs.SpaceBetweenTrackAndIndicator;
                }
            }

            /// <summary>
            /// URLs and Color objects are assigned directly. IndicatorTextAttrs is replaced by its
            /// own Clone() result, and the two image path arrays by Array.Clone, which is a shallow
            /// copy of the string references.
            /// </summary>
            private void SetAttributesForURLAndColor(Attributes attrs)
            {
                if (attrs.IndicatorLowArrowImageURL != null)
                {
                    IndicatorLowArrowImageURL = attrs.IndicatorLowArrowImageURL;
                }

                if (attrs.IndicatorHighArrowImageURL != null)
                {
                    IndicatorHighArrowImageURL = attrs.IndicatorHighArrowImageURL;
                }

                if (attrs.IndicatorLowSignImageURL != null)
                {
                    IndicatorLowSignImageURL = attrs.IndicatorLowSignImageURL;
                }

                if (attrs.IndicatorHighSignImageURL != null)
                {
                    IndicatorHighSignImageURL = attrs.IndicatorHighSignImageURL;
                }

                if (attrs.IndicatorTextAttrs != null)
                {
                    // The "as" cast yields null if Clone returns some other attributes type.
                    IndicatorTextAttrs = attrs.IndicatorTextAttrs.Clone() as TextAttributes;
                }

                if (attrs.BgTrackColor != null)
                {
                    BgTrackColor = attrs.BgTrackColor;
                }

                if (attrs.SlidedTrackColor != null)
                {
                    SlidedTrackColor = attrs.SlidedTrackColor;
                }

                if (attrs.LoadingTrackColor != null)
                {
                    LoadingTrackColor = attrs.LoadingTrackColor;
                }

                if (attrs.FocusInImagePathList != null)
                {
                    // Array.Clone makes a new array, so later changes to slots in the source array
                    // do not reach this copy.
                    FocusInImagePathList = (string[])attrs.FocusInImagePathList.Clone();
                }

                if (attrs.FocusOutImagePathList != null)
                {
                    FocusOutImagePathList = (string[])attrs.FocusOutImagePathList.Clone();
                }
            }

            /// <summary>
            /// Copies the internal style and state fields. All are strings or nullable value types,
            /// so plain assignment shares no mutable state.
            /// </summary>
            private void SetAttributesForStyleAndState(Attributes attrs)
            {
                if (attrs.textStyle != null)
                {
                    textStyle = attrs.textStyle;
                }

                if (attrs.enlargeState != null)
                {
                    enlargeState = attrs.enlargeState;
                }

                if (attrs.highContrastState != null)
                {
                    highContrastState = attrs.highContrastState;
                }

                if (attrs.tooltipStyle != null)
                {
                    tooltipStyle = attrs.tooltipStyle;
                }

                if (attrs.animationFPS != null)
                {
                    animationFPS = attrs.animationFPS;
                }

                if (attrs.animationLooping != null)
                {
                    animationLooping = attrs.animationLooping;
                }

                if (attrs.spaceBetweenThumbAndTooltip != null)
                {
                    spaceBetweenThumbAndTooltip = attrs.spaceBetweenThumbAndTooltip;
                }

                if (attrs.spaceBetweenTrackAndSubText != null)
                {
                    spaceBetweenTrackAndSubText = attrs.spaceBetweenTrackAndSubText;
                }

                if (attrs.indicatorStyle != null)
                {
                    indicatorStyle = attrs.indicatorStyle;
                }

                if (attrs.style != null)
                {
                    style = attrs.style;
                }
            }
        }

        /// <summary>
        ///  The class for the pan gesture event.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public class PanGestureEventArgs : EventArgs
        {
            public PanGestureEventArgs()
            {
            }

            /// <summary>
            /// Current value of slider.
            /// </summary>
            public int currentValue;
        }

        /// <summary>
        ///  Single actor.
        /// </summary>
        private View trackRootView = null;
        /// <summary>
        /// bgTrack spans the whole track length and is also the touch target that
        /// ChangeValueByTouch reacts to.
        /// </summary>
        private ImageView bgTrack = null;
        /// <summary>
        /// Grows from the track start to the current value. Its length is set by UpdateValue,
        /// CalculateCurrentValue and ChangeValueByTouch.
        /// </summary>
        private ImageView slidedTrack = null;
        /// <summary>
        /// Grows from the track start to the loading value. UpdateValue resizes it only when the
        /// loading value lies within [min, max].
        /// </summary>
        private ImageView loadingTrack = null;
        /// <summary>
        /// Fixed-size holders at the two track ends. Each holds either an ImageView or a TextLabel,
        /// which UpdateIndicatorComponents creates on demand.
        /// </summary>
        private View lowIndicatorRootView = null;
        private ImageView lowIndicatorImageView = null;
        private TextLabel lowIndicatorTextView = null;
        private View highIndicatorRootView = null;
        private ImageView highIndicatorImageView = null;
        private TextLabel highIndicatorTextView = null;
        /// <summary>
        /// Shows the current value, or TooltipText, beside the thumb. Focus handling shows it only
        /// while StateTooltipEnabled is true.
        /// </summary>
        private Tooltip tooltip = null;
        /// <summary>
        /// Plays the focus-in or focus-out frame sequence on thumbImage. It is created in
        /// Initialize but attached only when a sequence is played.
        /// </summary>
        private FrameAnimation thumbAni = null;
        /// <summary>
        /// Thumb drawn at the value point; the pan gesture detector is attached to it.
        /// </summary>
        private ImageView thumbImage = null;
        /// <summary>
        /// Corner sub-text labels. Each is created only when its text is first set to a non-null
        /// value.
        /// </summary>
        private TextLabel textTopLeft = null;
        private TextLabel textTopRight = null;
        private TextLabel textBottomLeft = null;
        private TextLabel textBottomRight = null;
        /// <summary>
        /// Per-instance overrides set by public properties. When non-null, they take precedence
        /// over the matching sliderAttrs field in the getters and the Current* helpers.
        /// </summary>
        private IndicatorTypes? indicatorType = null;
        private TooltipPosition? tooltipPos = null;
        /// <summary>
        /// Custom tooltip text. It is shown instead of the number only while
        /// stateTooltipTextCustomizedEnabled is true; in that mode, a null text shows an empty
        /// tooltip.
        /// </summary>
        private string tooltipText = null;
        private float? spaceBetweenTrackAndIndicator = null;
        /// <summary>
        /// Read by the focus handlers and ApplyTooltip. It defaults to true, so a focused slider
        /// shows its tooltip.
        /// </summary>
        private bool stateTooltipEnabled = true;
        private bool stateTooltipTextCustomizedEnabled = false;
        /// <summary>
        /// Value range. All four start null, and UpdateValue returns without drawing until
        /// curValue, minValue and maxValue are all set; a null loadingValue counts as 0.
        /// </summary>
        private int? curValue = null;
        private int? loadingValue = null;
        private int? minValue = null;
        private int? maxValue = null;
        /// <summary>
        /// Integer overrides of the attribute sizes. The setters truncate the float Size values, so
        /// 40.9 becomes 40.
        /// </summary>
        private Size2D indicatorSize = null;
        /// <summary>
        /// Size for the corner sub-texts; when null, they fall back to sliderAttrs.IndicatorSize.
        /// </summary>
        private Size2D subTextSize = null;
        private Size2D thumbSize = null;
        /// <summary>
        /// Override colors. Each is a fresh Color that the setter builds from the caller's
        /// components.
        /// </summary>
        private Color bgTrackColor = null;
        private Color slidedTrackColor = null;
        private Color loadingTrackColor = null;
        /// <summary>
        /// Indicator texts. They reach the labels only while the indicator style is Text.
        /// </summary>
        private string lowIndicatorText = null;
        private string highIndicatorText = null;
        /// <summary>
        /// Texts for the corner labels; while a text is null, its label is not created.
        /// </summary>
        private string strTopLeft = null;
        private string strTopRight = null;
        private string strBottomLeft = null;
        private string strBottomRight = null;
        /// <summary>
        /// Merged attribute state. It is created empty in the constructors and filled field by
        /// field by UpdateAttributes on each OnUpdate; most layout helpers use it as the fallback
        /// source.
        /// </summary>
        private Attributes sliderAttrs = null;
        /// <summary>
        /// Private copies of the frame sequences set through FocusInImageArray and
        /// FocusOutImageArray. They are used only with style Slider_WhiteH_Expand, where they take
        /// precedence over the attribute lists.
        /// </summary>
        private string[] focusInImageArray = null;
        private string[] focusOutImageArray = null;
        /// <summary>
        /// Parent layout direction, kept current by OnUIDirectionChangedEvent. Only vertical
        /// tooltip placement reads it.
        /// </summary>
        private UIDirection uiDirection = UIDirection.Ltr;

        /// <summary>
        /// PanGesture member.
        /// </summary>
        private PanGestureDetector panGestureDetector;

        /// <summary>
        /// The event for the pan gesture event.
        /// </summary>
        public event EventHandler<PanGestureEventArgs> PanGestureEvent
        {
            // Custom accessors forward subscriptions to the private delegate that
            // OnPanGestureEvent invokes.
            add
            {
                panGestureEventHandler += value;
            }
            remove
            {
                panGestureEventHandler -= value;
            }
        }

        /// <summary>
        /// Subscriber list for PanGestureEvent. It is null until the first handler is added, which
        /// is why OnPanGestureEvent uses "?.".
        /// </summary>
        private EventHandler<PanGestureEventArgs> panGestureEventHandler;
        /// <summary>
        /// Length in pixels of the slided part, measured from the track start along the slide axis.
        /// UpdateValue sets it from the value, a pan start reloads it from slidedTrack's size, pan
        /// moves add to it and touches overwrite it.
        /// </summary>
        private float currentSlidedOffset;

        /// <summary>
        /// Track image URLs, applied only when sliderAttrs.style is Slider_WhiteH_Expand.
        /// </summary>
        private string backgroundTrackImageURL = null;
        private string slidedTrackImageURL = null;
        private string loadingTrackImageURL = null;
        /// <summary>
        /// Still thumb image. Under style Slider_WhiteH_Expand, it replaces the focus frame
        /// sequences and keeps them from playing.
        /// </summary>
        private string thumbImageURL = null;
        /// <summary>
        /// Explicit indicator images. For image-style indicators, they take precedence over the
        /// arrow or sign URLs in sliderAttrs.
        /// </summary>
        private string lowIndicatorImageURL = null;
        private string highIndicatorImageURL = null;

        static Slider()
        {
        }

        /// <summary>
        /// The cast to Attributes makes the compiler bind the Attributes constructor rather than
        /// the string one, since both accept null.
        /// </summary>
        private static Slider CreateInstance()
        {
            return new Slider((Attributes)null);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="attrs"> attributes for initialize slider.</param>
        /// <since_tizen> 3 </since_tizen>
        public Slider(Attributes attrs = null) : base(attrs, "Slider")
        {
            TNLog.D("Create with attributes");

            // The attrs argument reaches only the base constructor. Here sliderAttrs receives an
            // empty instance if none exists, and OnUpdate later merges attribute sets into it.
            if (sliderAttrs == null)
            {
                sliderAttrs = new Attributes();
            }

            // Initialize only creates and parents the views. Sizes and positions come later from
            // ApplyComponents and UpdateValue.
            Initialize();
        }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="style"> tyle id for initialize slider.</param>
        /// <since_tizen> 3 </since_tizen>
        public Slider(string style) : base(style, "Slider")
        {
            TNLog.D("Create with sytle, style = " + style);

            // As in the attributes constructor, the style name goes only to the base, and
            // sliderAttrs starts as an empty instance.
            if (sliderAttrs == null)
            {
                sliderAttrs = new Attributes();
            }

            Initialize();
        }

        /// <summary>
        /// Get direction of slider.
        /// </summary>
        /// <returns>DirectionType</returns>
        public DirectionType Direction
        {
            // Reads sliderAttrs.Direction only. There is no setter, so the direction changes only
            // through an attribute set passed to OnUpdate.
            get
            {
                return (DirectionType)sliderAttrs.Direction;
            }
        }

        /// <summary>
        /// Indicator type of slider.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public IndicatorTypes IndicatorType
        {
            get
            {
                // Returns the override set through this property if there is one; otherwise it
                // returns the attribute value.
                if (indicatorType != null)
                {
                    return (IndicatorTypes)indicatorType;
                }

                return (IndicatorTypes)sliderAttrs.IndicatorType;
            }
            set
            {
                TNLog.D("value = " + value.ToString());

                // The override must be stored before the refresh, because UpdateIndicatorImageURL
                // reads it through CurrentIndicatorType to choose arrow or sign images.
                indicatorType = value;
                UpdateIndicatorImageURL();
            }
        }

        /// <summary>
        /// Whether enable indicator or not. True for enable, the indicator will show when UI receives focus-in event. Disable for defalut.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public bool StateTooltipEnabled
        {
            get
            {
                return stateTooltipEnabled;
            }
            set
            {
                TNLog.D("value = " + value.ToString());

                stateTooltipEnabled = value;

                // When a tooltip exists, the new state applies at once: RaiseToTop before Show
                // keeps the tooltip above the other track children. Enabling it shows the tooltip
                // even when the slider is not focused.
                if (tooltip != null)
                {
                    if (stateTooltipEnabled == true)
                    {
                        tooltip.RaiseToTop();
                        tooltip.Show();
                    }
                    else
                    {
                        tooltip.Hide();
                    }
                }
            }
        }

        /// <summary>
        /// Tooltip position of slider.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public TooltipPosition TooltipPos
        {
            get
            {
                // Returns the override if set; otherwise it returns the attribute value.
                if (tooltipPos != null)
                {
                    return (TooltipPosition)tooltipPos;
                }

                return (TooltipPosition)sliderAttrs.TooltipPos;
            }
            set
            {
                TNLog.D("value = " + value.ToString());

                // The arrow side is set first; UpdateValue then moves the tooltip to the chosen
                // side of the thumb.
                tooltipPos = value;
                UpdateTooltipPosition();
                UpdateValue();
            }
        }

        /// <summary>
        /// Whether enable indicator customization or not.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public bool StateTooltipTextCustomizedEnabled
        {
            get
            {
                return stateTooltipTextCustomizedEnabled;
            }
            set
            {
                TNLog.D("value = " + value.ToString());

                stateTooltipTextCustomizedEnabled = value;

                // IsNaturalWidth is switched on together with custom text and off again with
                // numeric text. UpdateValue then rewrites the tooltip content.
                if (stateTooltipTextCustomizedEnabled == true)
                {
                    tooltip.IsNaturalWidth = true;
                }
                else
                {
                    tooltip.IsNaturalWidth = false;
                }

                UpdateValue();
            }
        }

        /// <summary>
        /// Set customized text for tooltip.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public string TooltipText
        {
            get
            {
                return tooltipText;
            }
            set
            {
                TNLog.D("value = " + value);

                tooltipText = value;

                // The text is written to the tooltip at once. When the values are valid,
                // UpdateValue then replaces it with the number unless
                // StateTooltipTextCustomizedEnabled is true.
                if ((tooltip != null) && (tooltipText != null))
                {
                    tooltip.Text = tooltipText;
                }

                UpdateValue();
            }
        }

        /// <summary>
        /// Space between the track and indicator.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public float Space
        {
            get
            {
                // Returns the override if set, otherwise the attribute value. Spacing reads and
                // writes the same field as an int.
                if (spaceBetweenTrackAndIndicator != null)
                {
                    return (float)spaceBetweenTrackAndIndicator;
                }

                return (float)sliderAttrs.SpaceBetweenTrackAndIndicator;
            }
            set
            {

                TNLog.D("value = " + value.ToString());

                // Track geometry depends on this gap, so the track is rebuilt before UpdateValue
                // moves the thumb and tooltip. Example: a width of 1000, indicators 50 wide and a
                // gap of 10 give a track of 1000 - 100 - 20 = 880 pixels.
                spaceBetweenTrackAndIndicator = value;
                UpdateTrackComponentObject();
                UpdateValue();
            }
        }

        /// <summary>
        /// Current value of slider.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public int CurrentValue
        {
            get
            {
                // Pan and touch handling also write curValue, so this returns whatever value they
                // computed last.
                return (int)curValue;
            }
            set
            {
                TNLog.D("value = " + value.ToString());

                // Any value is stored, but UpdateValue redraws only when it lies within [MinValue,
                // MaxValue]. An out-of-range value leaves the thumb and tracks where they were.
                curValue = value;
                UpdateValue();
            }
        }

        /// <summary>
        /// Loading value of slider.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public int LoadingValue
        {
            get
            {
                return (int)loadingValue;
            }
            set
            {
                TNLog.D("value = " + value.ToString());

                // Stored even when out of range. UpdateValue still draws the thumb in that case
                // but leaves the loading track at its previous length.
                loadingValue = value;
                UpdateValue();
            }
        }

        /// <summary>
        /// Minimum value of slider.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public int MinValue
        {
            get
            {
                return (int)minValue;
            }
            set
            {
                TNLog.D("value = " + value.ToString());

                // Setting min and max one at a time can pass through a state with min >= max,
                // which UpdateValue ignores. The slider redraws once the pair is consistent again.
                minValue = value;
                UpdateValue();
            }
        }

        /// <summary>
        /// Maximum of slider.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public int MaxValue
        {
            get
            {
                return (int)maxValue;
            }
            set
            {
                TNLog.D("value = " + value.ToString());

                // As with MinValue, nothing is redrawn while min >= max or while the current value
                // lies outside the new range.
                maxValue = value;
                UpdateValue();
            }
        }

        /// <summary>
        /// The uniform size of indicator.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public Size IndicatorSize
        {
            get
            {
                // Returns a new Size with depth 0 built from the integer override, so edits to it
                // do not reach the slider. The fallback returns the attribute object itself.
                if (indicatorSize != null)
                {
                    return new Size(indicatorSize.Width, indicatorSize.Height, 0);
                }

                return sliderAttrs.IndicatorSize;
            }
            set
            {
                TNLog.D("width = " + value.Width.ToString() + ", height = " + value.Height.ToString());

                // Truncates to whole pixels, then refreshes the track layout, the indicator
                // holders and the value placement, all of which depend on the indicator size.
                // Example: Size(48.7, 30.2) is stored as 48 x 30.
                indicatorSize = new Size2D((int)value.Width, (int)value.Height);
                UpdateTrackComponentObject();
                UpdateIndicatorRootViewSize();
                UpdateValue();
            }
        }

        /// <summary>
        /// The size of the text displayed in each corners.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public Size SubTextSize
        {
            get
            {
                return new Size(subTextSize.Width, subTextSize.Height, 0);
            }
            set
            {
                TNLog.D("width = " + value.Width.ToString() + ", height = " + value.Height.ToString());

                // Each size update returns early for a corner whose label does not exist yet. Such
                // a label receives the size when it is created later, because each Apply*SubText
                // ends with its own size update.
                subTextSize = new Size2D((int)value.Width, (int)value.Height);
                UpdateTopLeftTextSizePosition();
                UpdateTopRightTextSizePos();
                UpdateBottomLeftTextSizePos();
                UpdateBottomRightTextSizePos();
            }
        }

        /// <summary>
        /// The size of the thumb.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public Size ThumbSize
        {
            get
            {
                // Returns a fresh Size built from the override if set; otherwise it returns the
                // attribute object.
                if (thumbSize != null)
                {
                    return new Size(thumbSize.Width, thumbSize.Height, 0);
                }

                return sliderAttrs.ThumbSize;
            }
            set
            {
                TNLog.D("width = " + value.Width.ToString() + ", height = " + value.Height.ToString());

                // UpdateThumbSize resizes the view. UpdateValue then re-centres the thumb and
                // moves the tooltip, and both placements subtract half the thumb size.
                thumbSize = new Size2D((int)value.Width, (int)value.Height);
                UpdateThumbSize();
                UpdateValue();
            }
        }

        /// <summary>
        /// The color of the backgroud track.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public Color BackgroundTrackColor
        {
            get
            {
                // Returns the override if set, otherwise the attribute color.
                if (bgTrackColor != null)
                {
                    return bgTrackColor;
                }

                return sliderAttrs.BgTrackColor;
            }
            set
            {
                // Copies the components into a fresh Color, so the stored override does not change
                // if the caller modifies its own Color object later.
                float r = value.R;
                float g = value.G;
                float b = value.B;
                float a = value.A;

                TNLog.D("r = " + r.ToString() + ", g = " + g.ToString() + ", b = " + b.ToString() + ", a = " + a.ToString());

                bgTrackColor = new Color(r, g, b, a);
                // Applies the override to bgTrack.BackgroundColor at once.
                UpdateBgTrackColor();
            }
        }

        /// <summary>
        /// The color of the slided track.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public Color SlidedTrackColor
        {
            get
            {
                if (slidedTrackColor != null)
                {
                    return slidedTrackColor;
                }

                return sliderAttrs.SlidedTrackColor;
            }
            set
            {
                // Same copy-then-apply pattern as BackgroundColor, applied to the slided track.
                float r = value.R;
                float g = value.G;
                float b = value.B;
                float a = value.A;

                TNLog.D("r = " + r.ToString() + ", g = " + g.ToString() + ", b = " + b.ToString() + ", a = " + a.ToString());

                slidedTrackColor = new Color(r, g, b, a);
                UpdateSlidedTrackColor();
            }
        }

        /// <summary>
        /// The color of the loading track.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public Color LoadingTrackColor
        {
            get
            {
                if (loadingTrackColor != null)
                {
                    return loadingTrackColor;
                }

                return sliderAttrs.LoadingTrackColor;
            }
            set
            {
                // Same copy-then-apply pattern, applied to the loading track.
                float r = value.R;
                float g = value.G;
                float b = value.B;
                float a = value.A;

                TNLog.D("r = " + r.ToString() + ", g = " + g.ToString() + ", b = " + b.ToString() + ", a = " + a.ToString());

                loadingTrackColor = new Color(r, g, b, a);
                UpdateLoadingTrackColor();
            }
        }

        /// <summary>
        /// The text of the low indicator.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public string LowIndicatorText
        {
            get
            {
                return lowIndicatorText;
            }
            set
            {
                TNLog.D("value = " + value);

                // UpdateIndicatorTextContent writes the text only while the indicators use the
                // Text style. Otherwise the text stays stored until an update switches the style
                // to Text.
                lowIndicatorText = value;
                UpdateIndicatorTextContent();
            }
        }

        /// <summary>
        /// Indicator text for high value.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public string HighIndicatorText
        {
            get
            {
                return highIndicatorText;
            }
            set
            {
                TNLog.D("value = " + value);
                // Same path as LowIndicatorText. BottomIndicatorText and UpperIndicatorText share
                // these two fields.
                highIndicatorText = value;
                UpdateIndicatorTextContent();
            }
        }

        /// <summary>
        /// New sub-text in top-left.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public string TopLeftSubText
        {
            get
            {
                return strTopLeft;
            }
            set
            {
                TNLog.D("value = " + value);
                // ApplyTopLeftSubText creates the label on the first non-null text. Setting null
                // later returns early and leaves the label showing its last text.
                strTopLeft = value;
                ApplyTopLeftSubText();
            }
        }

        /// <summary>
        /// New sub-text in top-right.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public string TopRightSubText
        {
            get
            {
                return strTopRight;
            }
            set
            {
                TNLog.D("value = " + value);
                // Same lazy creation and refresh as the top-left text, for the top-right corner.
                strTopRight = value;
                ApplyTopRightSubText();
            }
        }

        /// <summary>
        /// New sub-text in bottom-left.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public string BottomLeftSubText
        {
            get
            {
                return strBottomLeft;
            }
            set
            {
                TNLog.D("value = " + value);
                // Same lazy creation and refresh, for the bottom-left corner.
                strBottomLeft = value;
                ApplyBottomLeftSubText();
            }
        }

        /// <summary>
        /// New sub-text in bottom-right.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public string BottomRightSubText
        {
            get
            {
                return strBottomRight;
            }
            set
            {
                TNLog.D("value = " + value);
                // Same lazy creation and refresh, for the bottom-right corner.
                strBottomRight = value;
                ApplyBottomRightSubText();
            }
        }

        /// <summary>
        /// Indicator text for low value.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public string BottomIndicatorText
        {
            get
            {
                // Alias of LowIndicatorText: same field and same refresh.
                return lowIndicatorText;
            }
            set
            {
                TNLog.D("value = " + value);
                lowIndicatorText = value;
                UpdateIndicatorTextContent();
            }
        }

        /// <summary>
        /// Indicator text for high value.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public string UpperIndicatorText
        {
            get
            {
                // Alias of HighIndicatorText: same field and same refresh.
                return highIndicatorText;
            }
            set
            {
                TNLog.D("value = " + value);
                highIndicatorText = value;
                UpdateIndicatorTextContent();
            }
        }

        /// <summary>
        /// Whether to display the loading part of the track or not.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public bool StateLoadingTrackEnable
        {
            get;
            set;
        }

        /// <summary>
        /// Space between indicator and track.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public int Spacing
        {
            get
            {
                // The int cast truncates toward zero, so a gap of 10.7 reads as 10.
                if (spaceBetweenTrackAndIndicator != null)
                {
                    return (int)spaceBetweenTrackAndIndicator;
                }

                return (int)sliderAttrs.SpaceBetweenTrackAndIndicator;
            }
            set
            {
                TNLog.D("value = " + value.ToString());

                // Stored in the same float field as Space, so the two properties always agree.
                spaceBetweenTrackAndIndicator = (float)value;
                UpdateTrackComponentObject();
                UpdateValue();
            }
        }

        /// <summary>
        /// Whether enable indicator or not. True for enable, the indicator will show when UI receives focus-in event. Disable for defalut.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public bool StateTooltipEnable
        {
            // Alias of StateTooltipEnabled, backed by the same field and with the same show or
            // hide effect.
            get
            {
                return stateTooltipEnabled;
            }
            set
            {
                TNLog.D("value = " + value.ToString());

                stateTooltipEnabled = value;

                if (tooltip != null)
                {
                    if (stateTooltipEnabled == true)
                    {
                        tooltip.RaiseToTop();
                        tooltip.Show();
                    }
                    else
                    {
                        tooltip.Hide();
                    }
                }
            }
        }

        /// <summary>
        /// Get or set the focus in image, and update the thumb to this focus in image.
        /// There is an animation, if focus in serial images were seted.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public string[] FocusInImageArray
        {
            get
            {
                // Returns a copy, or null when no array is set; changing the returned array does
                // not affect the slider.
                return (string[])focusInImageArray?.Clone();
            }
            set
            {
                // Copies the slots one by one into a new array, so later edits to the caller's
                // array have no effect. A null value clears the override, which lets the attribute
                // list apply again.
                if (value != null)
                {
                    int length = value.Length;
                    TNLog.I("length = " + length.ToString());

                    focusInImageArray = new string[length];

                    for (int i = 0; i < length; i++)
                    {
                        focusInImageArray[i] = value[i];
                    }
                }
                else
                {
                    focusInImageArray = null;
                }

                // Refreshes only the still thumb image for the current focus state. The sequence
                // itself plays at the next focus change.
                UpdateThumbImage();
            }
        }

        /// <summary>
        /// Set the focus out image, and update the thumb to this focus out image.
        /// There is an animation, if focus out serial images were seted.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public string[] FocusOutImageArray
        {
            get
            {
                // Returns the stored array itself, not a copy as FocusInImageArray does.
                return focusOutImageArray;
            }
            set
            {
                // Copies the value slot by slot, as FocusInImageArray does; null clears the
                // override.
                if (value != null)
                {
                    int length = value.Length;
                    TNLog.I("length = " + length.ToString());

                    focusOutImageArray = new string[length];

                    for (int i = 0; i < length; i++)
                    {
                        focusOutImageArray[i] = value[i];
                    }
                }
                else
                {
                    focusOutImageArray = null;
                }

                UpdateThumbImage();
            }
        }

        /// <summary>
        /// Image URL for thumb.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public string ThumbImageURL
        {
            get
            {
                return thumbImageURL;
            }
            set
            {
                // Takes effect only under style Slider_WhiteH_Expand, where it becomes the thumb
                // image in both focus states.
                thumbImageURL = value;
                UpdateThumbImage();
            }
        }

        /// <summary>
        /// Image URL for background track.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public string BackgroundTrackImageURL
        {
            get
            {
                return backgroundTrackImageURL;
            }
            set
            {
                // Applied to bgTrack only under style Slider_WhiteH_Expand; a null value leaves
                // the current image in place.
                backgroundTrackImageURL = value;
                UpdateBgTrackImageURL();
            }
        }

        /// <summary>
        /// Image URL for slided track.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public string SlidedTrackImageURL
        {
            get
            {
                return slidedTrackImageURL;
            }
            set
            {
                // Applied to slidedTrack only under style Slider_WhiteH_Expand.
                slidedTrackImageURL = value;
                UpdateSlidedTrackImageURL();
            }
        }

        /// <summary>
        /// Image URL for loading track.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public string LoadingTrackImageURL
        {
            get
            {
                return loadingTrackImageURL;
            }
            set
            {
                // Applied to loadingTrack only under style Slider_WhiteH_Expand.
                loadingTrackImageURL = value;
                UpdateLoadingTrackImageURL();
            }
        }

        /// <summary>
        /// Image URL for low value indicator.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public string LowIndicatorImageURL
        {
            get
            {
                return lowIndicatorImageURL;
            }
            set
            {
                // Refreshes only the low side, so the high indicator keeps its image. Nothing
                // changes unless the indicator style is Image.
                lowIndicatorImageURL = value;
                UpdateIndicatorImageURL(true, false);
            }
        }

        /// <summary>
        /// Image URL for high value indicator.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public string HighIndicatorImageURL
        {
            get
            {
                return highIndicatorImageURL;
            }
            set
            {
                // Refreshes only the high side; the low indicator keeps its image.
                highIndicatorImageURL = value;
                UpdateIndicatorImageURL(false, true);
            }
        }

        /// <summary>
        /// When receive update signals, slider use attributes to update its components, which are defined by GenericComponentBuilder class.
        /// </summary>
        /// <param name="attrs">Slider's attributes</param>
        /// <since_tizen> 3 </since_tizen>
        protected override void OnUpdate(Control.Attributes attrs)
        {
            // Attribute sets of other types are ignored. A Slider.Attributes set is merged into
            // sliderAttrs, applied to every view, and then used to place the value.
            Attributes sliderUpdateAttrs = attrs as Attributes;
            if (sliderUpdateAttrs != null)
            {
                TNLog.D("update with attributes");

                // The merge must come first, because ApplyComponents and UpdateValue read
                // sliderAttrs rather than the incoming set.
                UpdateAttributes(sliderUpdateAttrs);
                ApplyComponents();
                // Runs last, so the thumb, track and tooltip positions use the layout and tooltip
                // style just applied.
                UpdateValue();
            }
        }

        /// <summary>
        /// Dispose Slider and all child object created.
        /// </summary>
        /// <param name="type">Dispose type</param>
        protected override void Dispose(DisposeTypes type)
        {
            // A second Dispose call returns here and does nothing.
            if (disposed)
            {
                return;
            }

            // Views and handlers are released only on explicit disposal; other dispose types go
            // straight to the base.
            if (type == DisposeTypes.Explicit)
            {
                // Case for pan gesture
                if (thumbImage != null)
                {
                    // The detector is detached from the thumb before the thumb is disposed below;
                    // then it is unhooked and disposed.
                    panGestureDetector.Detach(thumbImage);
                }

                panGestureDetector.Detected -= OnPanGestureDetected;
                panGestureDetector.Dispose();

                // Case for thumb animation
                if (thumbAni != null)
                {
                    // The animation is stopped and detached before the thumb it animates is
                    // disposed.
                    thumbAni.Stop();
                    thumbAni.Detach();
                    thumbAni = null;
                }

                if (bgTrack != null)
                {
                    // The touch handler is removed before the view is disposed.
                    bgTrack.TouchEvent -= OnTouchEvent;
                    // Each track child is removed from trackRootView before it is disposed, and
                    // its field is cleared to null afterwards.
                    trackRootView.Remove(bgTrack);
                    bgTrack.Dispose();
                    bgTrack = null;
                }

                if (loadingTrack != null)
                {
                    trackRootView.Remove(loadingTrack);
                    loadingTrack.Dispose();
                    loadingTrack = null;
                }

                if (slidedTrack != null)
                {
                    trackRootView.Remove(slidedTrack);
                    slidedTrack.Dispose();
                    slidedTrack = null;
                }

                if (thumbImage != null)
                {
                    trackRootView.Remove(thumbImage);
                    thumbImage.Dispose();
                    thumbImage = null;
                }

                if (tooltip != null)
                {
                    trackRootView.Remove(tooltip);
                    tooltip.Dispose();
                    tooltip = null;
                }

                if (textTopLeft != null)
                {
                    trackRootView.Remove(textTopLeft);
                    textTopLeft.Dispose();
                    textTopLeft = null;
                }

                if (textTopRight != null)
                {
                    trackRootView.Remove(textTopRight);
                    textTopRight.Dispose();
                    textTopRight = null;
                }

                if (textBottomLeft != null)
                {
                    trackRootView.Remove(textBottomLeft);
                    textBottomLeft.Dispose();
                    textBottomLeft = null;
                }

                if (textBottomRight != null)
                {
                    trackRootView.Remove(textBottomRight);
                    textBottomRight.Dispose();
                    textBottomRight = null;
                }

                // Runs after the track children are gone. It removes and disposes trackRootView
                // itself and the two indicator holders along with their contents.
                DisposeView();

                // The handlers added in Initialize are removed last.
                this.FocusGained -= OnFocusGained;
                this.FocusLost -= OnFocusLost;

                UIDirectionChangedEvent -= OnUIDirectionChangedEvent;
            }

            // Reached for every dispose type, including non-explicit disposal.
            base.Dispose(type);
        }

        /// <summary>
        /// Dispose actors.
        /// </summary>
        private void DisposeView()
        {
            // trackRootView is removed first; Dispose has already taken out its children.
            if (trackRootView != null)
            {
                this.Remove(trackRootView);
                trackRootView.Dispose();
                trackRootView = null;
            }

            // The indicator image and text views are removed from their holder before the holder
            // itself is removed and disposed.
            if (lowIndicatorImageView != null)
            {
                lowIndicatorRootView.Remove(lowIndicatorImageView);
                lowIndicatorImageView.Dispose();
                lowIndicatorImageView = null;
            }

            if (lowIndicatorTextView != null)
            {
                lowIndicatorRootView.Remove(lowIndicatorTextView);
                lowIndicatorTextView.Dispose();
                lowIndicatorTextView = null;
            }

            if (lowIndicatorRootView != null)
            {
                this.Remove(lowIndicatorRootView);
                lowIndicatorRootView.Dispose();
                lowIndicatorRootView = null;
            }

            if (highIndicatorImageView != null)
            {
                highIndicatorRootView.Remove(highIndicatorImageView);
                highIndicatorImageView.Dispose();
                highIndicatorImageView = null;
            }

            if (highIndicatorTextView != null)
            {
                highIndicatorRootView.Remove(highIndicatorTextView);
                highIndicatorTextView.Dispose();
                highIndicatorTextView = null;
            }

            if (highIndicatorRootView != null)
            {
                this.Remove(highIndicatorRootView);
                highIndicatorRootView.Dispose();
                highIndicatorRootView = null;
            }
        }

        /// <summary>
        /// Callback of direction changed event.
        /// </summary>
        private void OnUIDirectionChangedEvent(object sender, DirectionChangedEventArgs e)
        {
            // A repeated event with an unchanged direction is ignored.
            if(uiDirection == e.ParentUIDirection)
            {
                return;
            }

            // Only the stored value changes. For vertical sliders, the tooltip moves to its
            // mirrored side at the next UpdateValue.
            uiDirection = e.ParentUIDirection;

            TNLog.D("UIDirection callback, uiDirection = " + uiDirection.ToString());
        }

        /// <summary>
        /// Play focus in animation of thumb image.
        /// </summary>
        private void PlayFocusGainedAnimation()
        {
            // Needs the attributes, the animation and the thumb. Without any one of them, a focus
            // gain leaves the thumb image alone.
            if ((sliderAttrs == null) || (thumbAni == null) || (thumbImage == null))
            {
                return;
            }

            // Under style Slider_WhiteH_Expand the slider's own settings take part: a thumb URL
            // disables the animation; otherwise the FocusInImageArray override takes precedence
            // over the attribute list.
            if ((sliderAttrs.style != null) && (sliderAttrs.style == StyleType.Slider_WhiteH_Expand))
            {
                if (thumbImageURL != null)
                {
                    // A still thumb image set through ThumbImageURL is kept, and no sequence
                    // plays.
                    return;
                }

                if (focusInImageArray != null)
                {
                    // An empty override plays nothing and also blocks the attribute list, because
                    // the else branch runs only when the override is null.
                    if (focusInImageArray.Count() > 0)
                    {
                        // Detach before swapping ImageArray, re-attach afterwards, then play the
                        // new sequence from the thumb.
                        thumbAni.Detach();
                        thumbAni.ImageArray = focusInImageArray;
                        thumbAni.Attach(thumbImage);
                        thumbAni.Play();
                    }
                }
                else
                {
                    if (sliderAttrs.FocusInImagePathList != null)
                    {
                        if (sliderAttrs.FocusInImagePathList.Count() > 0)
                        {
                            thumbAni.Detach();
                            thumbAni.ImageArray = sliderAttrs.FocusInImagePathList;
                            thumbAni.Attach(thumbImage);
                            thumbAni.Play();
                        }
                    }
                }

                // The attribute-list branch below serves only the other styles.
                return;
            }

            // For any other style only the attribute list counts; the override array and the thumb
            // URL are ignored.
            if (sliderAttrs.FocusInImagePathList != null)
            {
                if (sliderAttrs.FocusInImagePathList.Count() > 0)
                {
                    thumbAni.Detach();
                    thumbAni.ImageArray = sliderAttrs.FocusInImagePathList;
                    thumbAni.Attach(thumbImage);
                    thumbAni.Play();
                }
            }
        }

        /// <summary>
        /// Play focus out animation of thumb image.
        /// </summary>
        private void PlayFocusLostAnimation()
        {
            // Mirror of PlayFocusGainedAnimation, using the focus-out sequences.
            if ((sliderAttrs == null) || (thumbAni == null) || (thumbImage == null))
            {
                return;
            }

            if ((sliderAttrs.style != null) && (sliderAttrs.style == StyleType.Slider_WhiteH_Expand))
            {
                // A still thumb URL suppresses the focus-out sequence as well.
                if (thumbImageURL != null)
                {
                    return;
                }

                // The focus-out override takes precedence over the attribute list; an empty
                // override blocks both.
                if (focusOutImageArray != null)
                {
                    if (focusOutImageArray.Count() > 0)
                    {
                        thumbAni.Detach();
                        thumbAni.ImageArray = focusOutImageArray;
                        thumbAni.Attach(thumbImage);
                        thumbAni.Play();
                    }
                }
                else
                {
                    if (sliderAttrs.FocusOutImagePathList != null)
                    {
                        if (sliderAttrs.FocusOutImagePathList.Count() > 0)
                        {
                            thumbAni.Detach();
                            thumbAni.ImageArray = sliderAttrs.FocusOutImagePathList;
                            thumbAni.Attach(thumbImage);
                            thumbAni.Play();
                        }
                    }
                }

                return;
            }

            if (sliderAttrs.FocusOutImagePathList != null)
            {
                if (sliderAttrs.FocusOutImagePathList.Count() > 0)
                {
                    thumbAni.Detach();
                    thumbAni.ImageArray = sliderAttrs.FocusOutImagePathList;
                    thumbAni.Attach(thumbImage);
                    thumbAni.Play();
                }
            }
        }

        /// <summary>
        /// Update the UI's default image to the focus in image.
        /// </summary>
        private void UpdateFocusGainedImage()
        {
            // Sets a still thumb image for the focused state, using the same source priority as
            // PlayFocusGainedAnimation.
            if ((sliderAttrs == null) || (thumbImage == null))
            {
                return;
            }

            if ((sliderAttrs.style != null) && (sliderAttrs.style == StyleType.Slider_WhiteH_Expand))
            {
                // A URL set through ThumbImageURL is used as is.
                if (thumbImageURL != null)
                {
                    thumbImage.ResourceUrl = thumbImageURL;
                }
                else
                {
                    if (focusInImageArray != null)
                    {
                        int length = focusInImageArray.Length;
                        TNLog.D("focusInImageArray, length = " + length.ToString());

                        // The last frame is used, so the still image matches the frame where the
                        // focus-in sequence ends. Example: a 12-frame array shows index 11.
                        if (length > 0)
                        {
                            thumbImage.ResourceUrl = focusInImageArray[(length - 1)];
                        }
                    }
                    else
                    {
                        if (sliderAttrs.FocusInImagePathList != null)
                        {
                            int length = sliderAttrs.FocusInImagePathList.Length;
                            TNLog.D("sliderAttrs.FocusInImagePathList, length = " + length.ToString());

                            if (length > 0)
                            {
                                thumbImage.ResourceUrl = sliderAttrs.FocusInImagePathList[(length - 1)];
                            }
                        }
                    }
                }

                return;
            }

            // Other styles use the last entry of the attribute list; with no list, the current
            // image is kept.
            if (sliderAttrs.FocusInImagePathList != null)
            {
                int length = sliderAttrs.FocusInImagePathList.Length;
                TNLog.D("sliderAttrs.FocusInImagePathList, length = " + length.ToString());

                if (length > 0)
                {
                    thumbImage.ResourceUrl = sliderAttrs.FocusInImagePathList[(length - 1)];
                }
            }
        }

        /// <summary>
        /// Update the UI's default image to the focus out image.
        /// </summary>
        private void UpdateFocusLostImage()
        {
            // Mirror of UpdateFocusGainedImage for the unfocused state, using the focus-out
            // sources.
            if ((sliderAttrs == null) || (thumbImage == null))
            {
                return;
            }

            if ((sliderAttrs.style != null) && (sliderAttrs.style == StyleType.Slider_WhiteH_Expand))
            {
                if (thumbImageURL != null)
                {
                    thumbImage.ResourceUrl = thumbImageURL;
                }
                else
                {
                    if (focusOutImageArray != null)
                    {
                        int length = focusOutImageArray.Length;
                        TNLog.D("focusOutImageArray, length = " + length.ToString());

                        if (length > 0)
                        {
                            // Last frame of the focus-out override, matching the end of the
                            // focus-out sequence.
                            thumbImage.ResourceUrl = focusOutImageArray[(length - 1)];
                        }
                    }
                    else
                    {
                        if (sliderAttrs.FocusOutImagePathList != null)
                        {
                            int length = sliderAttrs.FocusOutImagePathList.Length;
                            TNLog.D("sliderAttrs.FocusOutImagePathList, length = " + length.ToString());

                            if (length > 0)
                            {
                                thumbImage.ResourceUrl = sliderAttrs.FocusOutImagePathList[(length - 1)];
                            }
                        }
                    }
                }

                return;
            }

            if (sliderAttrs.FocusOutImagePathList != null)
            {
                int length = sliderAttrs.FocusOutImagePathList.Length;
                TNLog.D("sliderAttrs.FocusOutImagePathList, length = " + length.ToString());

                if (length > 0)
                {
                    thumbImage.ResourceUrl = sliderAttrs.FocusOutImagePathList[(length - 1)];
                }
            }
        }

        /// <summary>
        /// Must run after thumbImage exists, since the detector is attached to it. No pan direction
        /// is added here; ApplyPanGestureDetectorDirection adds one on each update.
        /// </summary>
        private void InitializePanGestureDetector()
        {
            panGestureDetector = new PanGestureDetector();
            panGestureDetector.Attach(thumbImage);
            panGestureDetector.Detected += OnPanGestureDetected;
            // Starts at zero until UpdateValue or a pan start sets the real offset.
            currentSlidedOffset = 0;
        }

        private void ApplyPanGestureDetectorDirection()
        {
            // Returns early if the detector was never created.
            if (panGestureDetector == null)
            {
                return;
            }

            // Adds the direction matching the layout: horizontal pans for a horizontal slider,
            // vertical pans otherwise. It runs on every OnUpdate through ApplyComponents.
            DirectionType direction = CurrentDirection();
            TNLog.I("panGestureDetector.AddDirection = " + direction.ToString());

            if (direction == DirectionType.Horizontal)
            {
                panGestureDetector.AddDirection(PanGestureDetector.DirectionHorizontal);
            }
            else
            {
                panGestureDetector.AddDirection(PanGestureDetector.DirectionVertical);
            }
        }

        /// <summary>
        /// Only the Started and Continuing states produce an event; other gesture states, such as
        /// the end of the pan, are not handled here.
        /// </summary>
        private void OnPanGestureDetected(object source, PanGestureDetector.DetectedEventArgs e)
        {
            DirectionType direction = CurrentDirection();

            // During a move, CalculateCurrentValue adds the pan displacement to
            // currentSlidedOffset, redraws, and the resulting value is sent to PanGestureEvent
            // subscribers.
            if (e.PanGesture.State == Gesture.StateType.Continuing)
            {
                PanGestureEventArgs args = null;
                args = new PanGestureEventArgs();

                if (direction == DirectionType.Horizontal)
                {
                    // A horizontal slider reads only the X component of the displacement.
                    args.currentValue = CalculateCurrentValue(e.PanGesture.Displacement.X);
                }
                else
                {
                    // A vertical slider passes Y. CalculateCurrentValue subtracts it, because
                    // screen Y grows downward while the value grows upward.
                    args.currentValue = CalculateCurrentValue(e.PanGesture.Displacement.Y);
                }

                OnPanGestureEvent(this, args);
            }

            // On start, the offset is reloaded from the slided track's current length, so the drag
            // continues from where the thumb is now, even after touches or value changes.
            if (e.PanGesture.State == Gesture.StateType.Started)
            {
                PanGestureEventArgs args = null;
                args = new PanGestureEventArgs();

                if (direction == DirectionType.Horizontal)
                {
                    currentSlidedOffset = slidedTrack.SizeWidth;
                    args.currentValue = CalculateCurrentValue(e.PanGesture.Displacement.X);
                }
                else
                {
                    currentSlidedOffset = slidedTrack.SizeHeight;
                    args.currentValue = CalculateCurrentValue(e.PanGesture.Displacement.Y);
                }

                // Started and Continuing are different states, so at most one of the two blocks
                // runs per report.
                OnPanGestureEvent(this, args);
            }
        }
        /// <summary>
        /// Update attributes for position relative.
        /// </summary>
        /// <param name="attrs">Slider's attributes.</param>
        private void UpdateAttributesForPositionRelated(Attributes attrs)
        {
            // The merge rule for every field: a non-null incoming value overwrites sliderAttrs,
            // and a null one leaves the stored value. Sizes are rebuilt as new Size objects with
            // depth 0.
            if (attrs.Direction != null)
            {
                sliderAttrs.Direction = attrs.Direction;
            }

            if (attrs.IndicatorSize != null)
            {
                // Copying the components keeps sliderAttrs independent of the caller's Size
                // object.
                float width = attrs.IndicatorSize.Width;
                float height = attrs.IndicatorSize.Height;
                sliderAttrs.IndicatorSize = new Size(width, height, 0);
            }

            if (attrs.IndicatorType != null)
            {
                sliderAttrs.IndicatorType = attrs.IndicatorType;
            }

            if (attrs.ThumbSize != null)
            {
                float width = attrs.ThumbSize.Width;
                float height = attrs.ThumbSize.Height;
                sliderAttrs.ThumbSize = new Size(width, height, 0);
            }

            if (attrs.TooltipPos != null)
            {
                sliderAttrs.TooltipPos = attrs.TooltipPos;
            }

            if (attrs.TrackThick != null)
            {
                sliderAttrs.TrackThick = attrs.TrackThick;
            }

            if (attrs.SpaceBetweenTrackAndIndicator != null)
            {
                sliderAttrs.SpaceBetweenTrackAndIndicator = attrs.SpaceBetweenTrackAndIndicator;
            }
        }

        /// <summary>
        /// Update attributes for URL and color.
        /// </summary>
        /// <param name="attrs">Slider's attributes.</param>
        private void UpdateAttributesForURLAndColor(Attributes attrs)
        {
            // URLs overwrite stored ones when non-null. The text attributes, colors and path lists
            // below each have their own copy rule.
            if (attrs.IndicatorLowArrowImageURL != null)
            {
                sliderAttrs.IndicatorLowArrowImageURL = attrs.IndicatorLowArrowImageURL;
            }

            if (attrs.IndicatorHighArrowImageURL != null)
            {
                sliderAttrs.IndicatorHighArrowImageURL = attrs.IndicatorHighArrowImageURL;
            }

            if (attrs.IndicatorLowSignImageURL != null)
            {
                sliderAttrs.IndicatorLowSignImageURL = attrs.IndicatorLowSignImageURL;
            }

            if (attrs.IndicatorHighSignImageURL != null)
            {
                sliderAttrs.IndicatorHighSignImageURL = attrs.IndicatorHighSignImageURL;
            }

            // Text attributes are merged field by field into the stored TextAttributes, which is
            // created on first use. A later set that gives only PointSize therefore keeps an
            // earlier FontFamily.
            if (attrs.IndicatorTextAttrs != null)
            {
                TNLog.D("update IndicatorTextAttrs");

                if (sliderAttrs.IndicatorTextAttrs == null)
                {
                    sliderAttrs.IndicatorTextAttrs = new TextAttributes();
                }

                if (attrs.IndicatorTextAttrs.FontFamily != null)
                {
                    sliderAttrs.IndicatorTextAttrs.FontFamily = attrs.IndicatorTextAttrs.FontFamily;
                }

                if (attrs.IndicatorTextAttrs.PointSize != null)
                {
                    sliderAttrs.IndicatorTextAttrs.PointSize = attrs.IndicatorTextAttrs.PointSize;
                }

                if (attrs.IndicatorTextAttrs.TextColor != null)
                {
                    sliderAttrs.IndicatorTextAttrs.TextColor = attrs.IndicatorTextAttrs.TextColor;
                }

                if (attrs.IndicatorTextAttrs.HorizontalAlignment != null)
                {
                    sliderAttrs.IndicatorTextAttrs.HorizontalAlignment = attrs.IndicatorTextAttrs.HorizontalAlignment;
                }

                if (attrs.IndicatorTextAttrs.VerticalAlignment != null)
                {
                    sliderAttrs.IndicatorTextAttrs.VerticalAlignment = attrs.IndicatorTextAttrs.VerticalAlignment;
                }
            }

            if (attrs.BgTrackColor != null)
            {
                // Colors are rebuilt from their components, as the public color setters do.
                float r = attrs.BgTrackColor.R;
                float g = attrs.BgTrackColor.G;
                float b = attrs.BgTrackColor.B;
                float a = attrs.BgTrackColor.A;
                sliderAttrs.BgTrackColor = new Color(r, g, b, a);
            }

            if (attrs.SlidedTrackColor != null)
            {
                float r = attrs.SlidedTrackColor.R;
                float g = attrs.SlidedTrackColor.G;
                float b = attrs.SlidedTrackColor.B;
                float a = attrs.SlidedTrackColor.A;
                sliderAttrs.SlidedTrackColor = new Color(r, g, b, a);
            }

            if (attrs.LoadingTrackColor != null)
            {
                float r = attrs.LoadingTrackColor.R;
                float g = attrs.LoadingTrackColor.G;
                float b = attrs.LoadingTrackColor.B;
                float a = attrs.LoadingTrackColor.A;
                sliderAttrs.LoadingTrackColor = new Color(r, g, b, a);
            }

            if (attrs.FocusInImagePathList != null)
            {
                // Path lists are replaced as whole arrays, not merged. The shallow copy detaches
                // sliderAttrs from the caller's array.
                sliderAttrs.FocusInImagePathList = (string[])attrs.FocusInImagePathList.Clone();
            }

            if (attrs.FocusOutImagePathList != null)
            {
                sliderAttrs.FocusOutImagePathList = (string[])attrs.FocusOutImagePathList.Clone();
            }
        }

        /// <summary>
        /// Update attributes for style and state.
        /// </summary>
        /// <param name="attrs">Slider's attributes.</param>
        private void UpdateAttributesForStyleAndState(Attributes attrs)
        {
            // Same non-null merge, applied to the internal style and state fields.
            if (attrs.textStyle != null)
            {
                sliderAttrs.textStyle = attrs.textStyle;
            }

            if (attrs.enlargeState != null)
            {
                sliderAttrs.enlargeState = attrs.enlargeState;
            }

            if (attrs.highContrastState != null)
            {
                sliderAttrs.highContrastState = attrs.highContrastState;
            }

            if (attrs.tooltipStyle != null)
            {
                sliderAttrs.tooltipStyle = attrs.tooltipStyle;
            }

            if (attrs.animationFPS != null)
            {
                sliderAttrs.animationFPS = attrs.animationFPS;
            }

            if (attrs.animationLooping != null)
            {
                sliderAttrs.animationLooping = attrs.animationLooping;
            }

            if (attrs.spaceBetweenThumbAndTooltip != null)
            {
                sliderAttrs.spaceBetweenThumbAndTooltip = attrs.spaceBetweenThumbAndTooltip;
            }
            if (attrs.spaceBetweenTrackAndSubText != null)
            {
                sliderAttrs.spaceBetweenTrackAndSubText = attrs.spaceBetweenTrackAndSubText;
            }

            if (attrs.indicatorStyle != null)
            {
                sliderAttrs.indicatorStyle = attrs.indicatorStyle;
            }

            if (attrs.style != null)
            {
                sliderAttrs.style = attrs.style;
            }
        }

        /// <summary>
        /// Update Attributes.
        /// </summary>
        /// <param name="attrs">Slider's attributes.</param>
        private void UpdateAttributes(Attributes attrs)
        {
            TNLog.D("update Attributes");

            // A null set is a no-op; OnUpdate calls this only with a non-null set.
            if (attrs == null)
            {
                return;
            }

            // The three merges touch disjoint fields, so their order does not change the result.
            UpdateAttributesForPositionRelated(attrs);
            UpdateAttributesForURLAndColor(attrs);
            UpdateAttributesForStyleAndState(attrs);
        }

        /// <summary>
        /// Initialize all components. Some of their properties may be overrided by the method ApplyComponents().
        /// </summary>
        private void Initialize()
        {
            TNLog.D("initial components");

            // trackRootView holds everything that moves with the value. The indicator holders are
            // direct children of the slider, placed beside it.
            trackRootView = new View();
            this.Add(trackRootView);

            // Children are added back to front: background, loading and slided track, thumb, then
            // tooltip. Later siblings draw above earlier ones, so the slided part covers the
            // loading part.
            bgTrack = new ImageView();
            trackRootView.Add(bgTrack);
            // A touch on the background track jumps the value to the touched point.
            bgTrack.TouchEvent += OnTouchEvent;

            loadingTrack = new ImageView();
            trackRootView.Add(loadingTrack);

            slidedTrack = new ImageView();
            trackRootView.Add(slidedTrack);

            thumbImage = new ImageView();
            trackRootView.Add(thumbImage);

            lowIndicatorRootView = new View();
            this.Add(lowIndicatorRootView);

            highIndicatorRootView = new View();
            this.Add(highIndicatorRootView);

            tooltip = new Tooltip();
            trackRootView.Add(tooltip);
            // Not attached to any view yet; the PlayFocus*Animation methods attach it to the thumb
            // when a sequence plays.
            thumbAni = new FrameAnimation();

            // Case for focus events
            Focusable = true;
            // Focusable is set just above so the slider can receive focus. These two handlers then
            // drive tooltip visibility and the thumb sequences.
            this.FocusGained += OnFocusGained;
            this.FocusLost += OnFocusLost;

            // Starts from the system direction and then follows the parent's direction changes.
            UIDirectionChangedEvent += OnUIDirectionChangedEvent;
            uiDirection = SystemProperty.Instance.UIDirection;

            // This must be the last step, because the detector attaches to the thumbImage created
            // above.
            InitializePanGestureDetector();
        }

        /// <summary>
        /// Callback of focus in event.
        /// </summary>
        private void OnFocusGained(object sender, EventArgs e)
        {
            TNLog.D("focus in");

            // RaiseToTop makes the tooltip draw above the thumb and tracks. Nothing is shown when
            // the tooltip is disabled.
            if ((tooltip != null) && (stateTooltipEnabled == true))
            {
                tooltip.RaiseToTop();
                tooltip.Show();
            }

            // The focus-in sequence plays even when the tooltip is disabled.
            PlayFocusGainedAnimation();
        }

        /// <summary>
        /// Callback of focus out event.
        /// </summary>
        private void OnFocusLost(object sender, EventArgs e)
        {
            TNLog.D("focus out");

            // The tooltip is hidden only if it was enabled; otherwise its visibility is left as it
            // is.
            if ((tooltip != null) && (stateTooltipEnabled == true))
            {
                tooltip.Hide();
            }

            // The focus-out sequence plays regardless of the tooltip state.
            PlayFocusLostAnimation();
        }

        /// <summary>
        /// Update components with the new attributes, which should be apply to components.
        /// </summary>
        private void ApplyComponents()
        {
            TNLog.D("apply components");

            // The track goes first because it sizes trackRootView and positions the tracks. The
            // remaining steps each read sliderAttrs, and the pan direction comes last.
            ApplyTrackComponents();
            ApplyIndicatorComponents();
            // Stops any running thumb sequence before the new frame rate and looping values are
            // applied.
            ApplyAnimation();
            ApplyThumbImage();
            ApplyTooltip();
            ApplySubText();
            ApplyPanGestureDetectorDirection();
        }

        /// <summary>
        /// Update track components, including background track, slided track, and loading track.
        /// </summary>
        private void ApplyTrackComponents()
        {
            TNLog.D("apply track components");

            // Geometry first, then colors. Track images follow and apply only under style
            // Slider_WhiteH_Expand.
            UpdateTrackComponentObject();
            UpdateBgTrackColor();
            UpdateLoadingTrackColor();
            UpdateSlidedTrackColor();
            UpdateBgTrackImageURL();
            UpdateSlidedTrackImageURL();
            UpdateLoadingTrackImageURL();
        }

        /// <summary>
        /// Update the components's object property, such as position and size.
        /// </summary>
        private void UpdateTrackComponentObject()
        {
            // Sets geometry only. The lengths of the slided and loading tracks come from
            // UpdateValue.
            Size2D indicatorRootViewSize = CurrentIndicatorSize();
            float curSpaceBetweenTrackAndIndicator = CurrentSpaceBetweenTrackAndIndicator();
            float curTrackThick = CurrentTrackThick();
            DirectionType curDirection = CurrentDirection();

            TNLog.D("direction = " + curDirection.ToString() + ", indicatorWidth = " + indicatorRootViewSize.Width.ToString() + ", indicatorHeight = " + indicatorRootViewSize.Height.ToString() + ", spaceBetweenTrackAndIndicator = " + curSpaceBetweenTrackAndIndicator.ToString() + ", curTrackThick = " + curTrackThick.ToString());

            if (curDirection == DirectionType.Horizontal)
            {
                trackRootView.PositionUsesPivotPoint = true;
                trackRootView.PivotPoint = PivotPoint.CenterLeft;
                trackRootView.ParentOrigin = ParentOrigin.CenterLeft;
                // The track area is the slider width minus one indicator at each end. Example: a
                // width of 1000 with 50-wide indicators gives 900, placed at x = 50.
                int trackViewWidth = this.Size2D.Width - (indicatorRootViewSize.Width) * 2;
                trackRootView.Size2D = new Size2D(trackViewWidth, this.Size2D.Height);
                // Pivot and parent origin are both CenterLeft, so Position is measured from the
                // slider's left edge along its vertical centre.
                trackRootView.Position = new Position(indicatorRootViewSize.Width, 0, 0);

                // The track length leaves the gap at both ends: 900 - 2 * 10 = 880 for a gap of
                // 10. UpdateValue and the pan and touch code use the same formula.
                int trackSize = trackViewWidth - (int)(curSpaceBetweenTrackAndIndicator * 2);

                bgTrack.PositionUsesPivotPoint = true;
                bgTrack.PivotPoint = PivotPoint.CenterLeft;
                bgTrack.ParentOrigin = ParentOrigin.CenterLeft;
                // The thickness becomes the height; a missing TrackThick gives 0.
                bgTrack.Size2D = new Size2D(trackSize, (int)curTrackThick);
                bgTrack.Position = new Position(curSpaceBetweenTrackAndIndicator, 0, 0);

                // The loading and slided tracks start at the same point as the background track;
                // only their position is set here.
                loadingTrack.PositionUsesPivotPoint = true;
                loadingTrack.PivotPoint = PivotPoint.CenterLeft;
                loadingTrack.ParentOrigin = ParentOrigin.CenterLeft;
                loadingTrack.Position = new Position(curSpaceBetweenTrackAndIndicator, 0, 0);
                slidedTrack.PositionUsesPivotPoint = true;
                slidedTrack.PivotPoint = PivotPoint.CenterLeft;
                slidedTrack.ParentOrigin = ParentOrigin.CenterLeft;
                slidedTrack.Position = new Position(curSpaceBetweenTrackAndIndicator, 0, 0);
            }
            else if (curDirection == DirectionType.Vertical)
            {
                trackRootView.PositionUsesPivotPoint = true;
                trackRootView.PivotPoint = PivotPoint.BottomCenter;
                trackRootView.ParentOrigin = ParentOrigin.BottomCenter;
                // Vertical mirror: the slider height minus two indicator heights, anchored at the
                // bottom centre and raised by one indicator height with a negative Y.
                int trackViewHeight = this.Size2D.Height - (indicatorRootViewSize.Height) * 2;
                trackRootView.Size2D = new Size2D(this.Size2D.Width, trackViewHeight);
                trackRootView.Position = new Position(0, -(indicatorRootViewSize.Height), 0);

                // Example: a height of 400 with 40-high indicators and a gap of 10 gives 320 - 20
                // = 300.
                int trackSize = trackViewHeight - (int)(curSpaceBetweenTrackAndIndicator * 2);

                bgTrack.PositionUsesPivotPoint = true;
                bgTrack.PivotPoint = PivotPoint.BottomCenter;
                bgTrack.ParentOrigin = ParentOrigin.BottomCenter;
                bgTrack.Size2D = new Size2D((int)curTrackThick, trackSize);
                // A negative Y moves the track up from the bottom of trackRootView by the gap.
                bgTrack.Position = new Position(0, -curSpaceBetweenTrackAndIndicator, 0);

                loadingTrack.PositionUsesPivotPoint = true;
                loadingTrack.PivotPoint = PivotPoint.BottomCenter;
                loadingTrack.ParentOrigin = ParentOrigin.BottomCenter;
                loadingTrack.Position = new Position(0, -curSpaceBetweenTrackAndIndicator, 0);
                slidedTrack.PositionUsesPivotPoint = true;
                slidedTrack.PivotPoint = PivotPoint.BottomCenter;
                slidedTrack.ParentOrigin = ParentOrigin.BottomCenter;
                slidedTrack.Position = new Position(0, -curSpaceBetweenTrackAndIndicator, 0);
            }
        }

        /// <summary>
        /// Update camponent's color property.
        /// </summary>
        private void UpdateBgTrackColor()
        {
            // The override color takes precedence; otherwise the attribute color is used. With
            // neither, the current background color stays.
            if (bgTrack == null)
            {
                return;
            }

            if (bgTrackColor != null)
            {
                float r = bgTrackColor.R;
                float g = bgTrackColor.G;
                float b = bgTrackColor.B;
                float a = bgTrackColor.A;
                // A fresh Color copy is applied each time.
                bgTrack.BackgroundColor = new Color(r, g, b, a);
            }
            else
            {
                if (sliderAttrs != null)
                {
                    if (sliderAttrs.BgTrackColor != null)
                    {
                        float r = sliderAttrs.BgTrackColor.R;
                        float g = sliderAttrs.BgTrackColor.G;
                        float b = sliderAttrs.BgTrackColor.B;
                        float a = sliderAttrs.BgTrackColor.A;
                        bgTrack.BackgroundColor = new Color(r, g, b, a);
                    }
                }
            }
        }

        /// <summary>
        /// Update loading track color.
        /// </summary>
        private void UpdateLoadingTrackColor()
        {
            // Same precedence as the background track: override, then attribute, then no change.
            if (loadingTrack == null)
            {
                return;
            }

            if (loadingTrackColor != null)
            {
                float r = loadingTrackColor.R;
                float g = loadingTrackColor.G;
                float b = loadingTrackColor.B;
                float a = loadingTrackColor.A;
                loadingTrack.BackgroundColor = new Color(r, g, b, a);
            }
            else
            {
                if (sliderAttrs != null)
                {
                    if (sliderAttrs.LoadingTrackColor != null)
                    {
                        float r = sliderAttrs.LoadingTrackColor.R;
                        float g = sliderAttrs.LoadingTrackColor.G;
                        float b = sliderAttrs.LoadingTrackColor.B;
                        float a = sliderAttrs.LoadingTrackColor.A;
                        loadingTrack.BackgroundColor = new Color(r, g, b, a);
                    }
                }
            }
        }

        /// <summary>
        /// Update slided track color.
        /// </summary>
        private void UpdateSlidedTrackColor()
        {
            // Same precedence: override, then attribute, then no change.
            if (slidedTrack == null)
            {
                return;
            }

            if (slidedTrackColor != null)
            {
                float r = slidedTrackColor.R;
                float g = slidedTrackColor.G;
                float b = slidedTrackColor.B;
                float a = slidedTrackColor.A;
                slidedTrack.BackgroundColor = new Color(r, g, b, a);
            }
            else
            {
                if (sliderAttrs != null)
                {
                    if (sliderAttrs.SlidedTrackColor != null)
                    {
                        float r = sliderAttrs.SlidedTrackColor.R;
                        float g = sliderAttrs.SlidedTrackColor.G;
                        float b = sliderAttrs.SlidedTrackColor.B;
                        float a = sliderAttrs.SlidedTrackColor.A;
                        slidedTrack.BackgroundColor = new Color(r, g, b, a);
                    }
                }
            }
        }

        /// <summary>
        /// Update background track's image URL.
        /// </summary>
        private void UpdateBgTrackImageURL()
        {
            // Does nothing unless the style is Slider_WhiteH_Expand and a URL was set through
            // BackgroundTrackImageURL.
            if ((bgTrack == null) || (sliderAttrs == null))
            {
                return;
            }

            if ((sliderAttrs.style != null) && (sliderAttrs.style == StyleType.Slider_WhiteH_Expand))
            {
                if (backgroundTrackImageURL != null)
                {
                    bgTrack.ResourceUrl = backgroundTrackImageURL;
                }
            }
        }

        /// <summary>
        /// Update slided track's image URL.
        /// </summary>
        private void UpdateSlidedTrackImageURL()
        {
            // Same style gate as the background track image.
            if ((slidedTrack == null) || (sliderAttrs == null))
            {
                return;
            }

            if ((sliderAttrs.style != null) && (sliderAttrs.style == StyleType.Slider_WhiteH_Expand))
            {
                if (slidedTrackImageURL != null)
                {
                    slidedTrack.ResourceUrl = slidedTrackImageURL;
                }
            }
        }

        /// <summary>
        /// Update loading track's image URL
        /// </summary>
        private void UpdateLoadingTrackImageURL()
        {
            // Same style gate as the background track image.
            if ((loadingTrack == null) || (sliderAttrs == null))
            {
                return;
            }

            if ((sliderAttrs.style != null) && (sliderAttrs.style == StyleType.Slider_WhiteH_Expand))
            {
                if (loadingTrackImageURL != null)
                {
                    loadingTrack.ResourceUrl = loadingTrackImageURL;
                }
            }
        }

        /// <summary>
        /// Slider's indicator.
        /// </summary>
        private void UpdateIndicatorRootViewSize()
        {
            // Places the two holders at the ends of the slider. Horizontally they sit at x = 0 and
            // x = width - indicator width, for example 0 and 950 for a width of 1000 and
            // indicators 50 wide.
            Size2D indicatorRootViewSize = CurrentIndicatorSize();
            DirectionType curDirection = CurrentDirection();

            TNLog.D("direction = " + curDirection.ToString() + ", indicatorWidth = " + indicatorRootViewSize.Width.ToString() + ", indicatorHeight = " + indicatorRootViewSize.Height.ToString());

            if (curDirection == DirectionType.Horizontal)
            {
                lowIndicatorRootView.PositionUsesPivotPoint = true;
                lowIndicatorRootView.PivotPoint = PivotPoint.CenterLeft;
                lowIndicatorRootView.ParentOrigin = ParentOrigin.CenterLeft;
                lowIndicatorRootView.Size2D = new Size2D(indicatorRootViewSize.Width, indicatorRootViewSize.Height);
                lowIndicatorRootView.Position = new Position(0, 0, 0);

                highIndicatorRootView.PositionUsesPivotPoint = true;
                highIndicatorRootView.PivotPoint = PivotPoint.CenterLeft;
                highIndicatorRootView.ParentOrigin = ParentOrigin.CenterLeft;
                highIndicatorRootView.Size2D = new Size2D(indicatorRootViewSize.Width, indicatorRootViewSize.Height);
                highIndicatorRootView.Position = new Position(this.Size2D.Width - indicatorRootViewSize.Width, 0, 0);
            }
            else
            {
                lowIndicatorRootView.PositionUsesPivotPoint = true;
                lowIndicatorRootView.PivotPoint = PivotPoint.BottomCenter;
                lowIndicatorRootView.ParentOrigin = ParentOrigin.BottomCenter;
                lowIndicatorRootView.Size2D = new Size2D(indicatorRootViewSize.Width, indicatorRootViewSize.Height);
                lowIndicatorRootView.Position = new Position(0, 0, 0);

                highIndicatorRootView.PositionUsesPivotPoint = true;
                highIndicatorRootView.PivotPoint = PivotPoint.BottomCenter;
                highIndicatorRootView.ParentOrigin = ParentOrigin.BottomCenter;
                highIndicatorRootView.Size2D = new Size2D(indicatorRootViewSize.Width, indicatorRootViewSize.Height);
                // Vertically the low holder sits at the bottom and the high one is raised by the
                // slider height minus one indicator height, for example -(400 - 40) = -360.
                highIndicatorRootView.Position = new Position(0, -(this.Size2D.Height - indicatorRootViewSize.Height), 0);
            }
        }

        /// <summary>
        /// Update animation of the slider.
        /// </summary>
        private void ApplyAnimation()
        {
            TNLog.D("apply animation");

            thumbAni.Stop();
            UpdateAnimationAttrs();
        }

        /// <summary>
        /// Update the playback speed attribute of the thumb animation.
        /// </summary>
        private void UpdateAnimationAttrs()
        {
            if (sliderAttrs == null)
            {
                return;
            }

            // Each value is copied only when given; otherwise thumbAni keeps its previous setting.
            if (sliderAttrs.animationFPS != null)
            {
                thumbAni.FPS = (int)sliderAttrs.animationFPS;
            }

            if (sliderAttrs.animationLooping != null)
            {
                thumbAni.Looping = (bool)sliderAttrs.animationLooping;
            }
        }

        /// <summary>
        /// Update thumb actor.
        /// </summary>
        private void ApplyThumbImage()
        {
            TNLog.D("apply thumb");

            // Sets the anchors, the size, then the image. The thumb's position itself is set later
            // by UpdateValue.
            UpdateThumbAnchorAttrs();
            UpdateThumbSize();
            UpdateThumbImage();
        }

        /// <summary>
        /// Update the anchor property of the thumb actor.
        /// </summary>
        private void UpdateThumbAnchorAttrs()
        {
            DirectionType curDirection = CurrentDirection();

            // CenterLeft anchoring makes Position.X the thumb's left edge, which UpdateValue
            // offsets by half the thumb width to centre it on the value point. BottomCenter does
            // the same along Y for vertical sliders.
            if (curDirection == DirectionType.Horizontal)
            {
                thumbImage.PositionUsesPivotPoint = true;
                thumbImage.PivotPoint = PivotPoint.CenterLeft;
                thumbImage.ParentOrigin = ParentOrigin.CenterLeft;
            }
            else
            {
                thumbImage.PositionUsesPivotPoint = true;
                thumbImage.PivotPoint = PivotPoint.BottomCenter;
                thumbImage.ParentOrigin = ParentOrigin.BottomCenter;
            }
        }

        /// <summary>
        /// Update thumb actor's size.
        /// </summary>
        private void UpdateThumbSize()
        {
            if (thumbImage == null)
            {
                return;
            }

            // Sets the view size from the override or the attribute size, or to 0 x 0 when neither
            // is set.
            Size2D curThumbSize = CurrentThumbSize();
            thumbImage.Size2D = new Size2D(curThumbSize.Width, curThumbSize.Height);
        }

        /// <summary>
        /// Get current thumb actor's size.
        /// </summary>
        /// <returns>Thumb actor's size.</returns>
        private Size2D CurrentThumbSize()
        {
            // Starts at 0 x 0. With an override, the override object itself is returned; otherwise
            // the attribute size is truncated into the new Size2D.
            Size2D size = new Size2D(0, 0);

            if (thumbSize != null)
            {
                size = thumbSize;
            }
            else
            {
                if (sliderAttrs != null)
                {
                    if (sliderAttrs.ThumbSize != null)
                    {
                        size.Width = (int)sliderAttrs.ThumbSize.Width;
                        size.Height = (int)sliderAttrs.ThumbSize.Height;
                    }
                }
            }

            return size;
        }

        /// <summary>
        /// Update thumb image.
        /// </summary>
        private void UpdateThumbImage()
        {
            // Chooses the focused or unfocused still image from the control's current focus state.
            if (IsFocused)
            {
                UpdateFocusGainedImage();
            }
            else
            {
                UpdateFocusLostImage();
            }
        }

        /// <summary>
        /// Update tooltip.
        /// </summary>
        private void ApplyTooltip()
        {
            TNLog.D("apply tooltip");

            // Requires both the tooltip and the merged attributes.
            if ((tooltip == null) || (sliderAttrs == null))
            {
                return;
            }

            string tooltipStyle = string.Empty;

            if (sliderAttrs.tooltipStyle != null)
            {
                tooltipStyle = sliderAttrs.tooltipStyle;
            }

            bool curEnlargeState = false;

            if (sliderAttrs.enlargeState != null)
            {
                curEnlargeState = (bool)sliderAttrs.enlargeState;
            }

            bool curHighContrastState = false;

            if (sliderAttrs.highContrastState != null)
            {
                curHighContrastState = (bool)sliderAttrs.highContrastState;
            }

            // Looks up the tooltip style with the enlarge and high-contrast flags (both false when
            // unset) and applies the result to the tooltip.
            Tooltip.Attributes tooltipAttrs = StyleSet.GetAttribute(tooltipStyle, null, curEnlargeState, EnlargeType.All, curHighContrastState) as Tooltip.Attributes;
            tooltip.Update(tooltipAttrs);

            DirectionType curDirection = CurrentDirection();

            // Pivot Center with origin CenterLeft or BottomCenter makes the tooltip's Position its
            // centre, measured from the track start. UpdateValue and the pan code place it on that
            // basis.
            if (curDirection == DirectionType.Horizontal)
            {
                tooltip.PositionUsesPivotPoint = true;
                tooltip.PivotPoint = PivotPoint.Center;
                tooltip.ParentOrigin = ParentOrigin.CenterLeft;
            }
            else
            {
                tooltip.PositionUsesPivotPoint = true;
                tooltip.PivotPoint = PivotPoint.Center;
                tooltip.ParentOrigin = ParentOrigin.BottomCenter;
            }

            // The tooltip is visible only when it is enabled and the slider is focused; otherwise
            // it is hidden through Hide(false, false).
            if (stateTooltipEnabled == true)
            {
                if (IsFocused)
                {
                    tooltip.RaiseToTop();
                    tooltip.Show();
                }
                else
                {
                    tooltip.Hide(false, false);
                }
            }
            else
            {
                tooltip.Hide(false, false);
            }

            // The arrow side is set last, after the style update.
            UpdateTooltipPosition();
        }

        /// <summary>
        /// Update tooltip's position.
        /// </summary>
        private void UpdateTooltipPosition()
        {
            DirectionType curDirection = CurrentDirection();
            TooltipPosition curTooltipPosition = CurrentTooltipPosition();

            if (curDirection == DirectionType.Horizontal)
            {
                // Horizontal: Bottom puts the arrow at the tooltip's top. Top, and also Left or
                // Right, put it at the bottom.
                if (curTooltipPosition == TooltipPosition.Top)
                {
                    tooltip.ArrowPosition = Tooltip.ArrowImagePosition.BottomCenter;
                }
                else if (curTooltipPosition == TooltipPosition.Bottom)
                {
                    tooltip.ArrowPosition = Tooltip.ArrowImagePosition.TopCenter;
                }
                else
                {
                    tooltip.ArrowPosition = Tooltip.ArrowImagePosition.BottomCenter;
                }
            }
            else
            {
                // Vertical: Left puts the arrow on the tooltip's right side. Right, and also Top
                // or Bottom, put it on the left.
                if (curTooltipPosition == TooltipPosition.Left)
                {
                    tooltip.ArrowPosition = Tooltip.ArrowImagePosition.RightCenter;
                }
                else if (curTooltipPosition == TooltipPosition.Right)
                {
                    tooltip.ArrowPosition = Tooltip.ArrowImagePosition.LeftCenter;
                }
                else
                {
                    tooltip.ArrowPosition = Tooltip.ArrowImagePosition.LeftCenter;
                }
            }
        }

        /// <summary>
        /// Get the current position which tooltip should be set.
        /// </summary>
        /// <returns>The current tooltip position.</returns>
        private TooltipPosition CurrentTooltipPosition()
        {
            // Top is the default when neither an override nor an attribute is set.
            TooltipPosition curTooltipPositio = TooltipPosition.Top;

            if (tooltipPos != null)
            {
                curTooltipPositio = (TooltipPosition)tooltipPos;
            }
            else
            {
                if (sliderAttrs.TooltipPos != null)
                {
                    curTooltipPositio = (TooltipPosition)sliderAttrs.TooltipPos;
                }
            }

            return curTooltipPositio;
        }

        /// <summary>
        /// Get the current indicator size should be used.
        /// </summary>
        /// <returns>The current indicator size that should be used.</returns>
        private Size2D CurrentIndicatorSize()
        {
            // Builds a new Size2D: the override size if set, else the attribute size truncated to
            // ints, else 0 x 0.
            Size2D size = new Size2D(0, 0);

            if (indicatorSize != null)
            {
                size.Width = indicatorSize.Width;
                size.Height = indicatorSize.Height;
            }
            else
            {
                if (sliderAttrs != null)
                {
                    if (sliderAttrs.IndicatorSize != null)
                    {
                        size.Width = (int)sliderAttrs.IndicatorSize.Width;
                        size.Height = (int)sliderAttrs.IndicatorSize.Height;
                    }
                }
            }

            return size;
        }

        /// <summary>
        /// Get current spaces between the track and indicator, so we can know how long the track's length should be used.
        /// </summary>
        /// <returns>Current space.</returns>
        private float CurrentSpaceBetweenTrackAndIndicator()
        {
            // Uses the override, then the attribute, then 0.
            float spaceBetweenTrackAndIndicator = 0;

            if (this.spaceBetweenTrackAndIndicator != null)
            {
                spaceBetweenTrackAndIndicator = (float)this.spaceBetweenTrackAndIndicator;
            }
            else
            {
                if (sliderAttrs != null)
                {
                    if (sliderAttrs.SpaceBetweenTrackAndIndicator != null)
                    {
                        spaceBetweenTrackAndIndicator = (float)sliderAttrs.SpaceBetweenTrackAndIndicator;
                    }
                }
            }

            return spaceBetweenTrackAndIndicator;
        }

        /// <summary>
        /// Get current space between thumb image and tooltip text.
        /// </summary>
        /// <returns>Current space.</returns>
        private float CurrentSpaceBetweenThumbAndTooltip()
        {
            // Read from the attributes only; 0 when unset.
            float spaceBetweenThumbAndTooltip = 0;

            if (sliderAttrs != null)
            {
                if (sliderAttrs.spaceBetweenThumbAndTooltip != null)
                {
                    spaceBetweenThumbAndTooltip = (float)sliderAttrs.spaceBetweenThumbAndTooltip;
                }
            }

            return spaceBetweenThumbAndTooltip;
        }

        /// <summary>
        /// Get current track thick, the track height or width depends on directionType.
        /// </summary>
        /// <returns>Current track thick.</returns>
        private float CurrentTrackThick()
        {
            // Read from the attributes only. A missing value gives 0, which leaves all tracks with
            // zero thickness.
            float trackThick = 0;

            if (sliderAttrs != null)
            {
                if (sliderAttrs.TrackThick != null)
                {
                    trackThick = (float)sliderAttrs.TrackThick;
                }
            }

            return trackThick;
        }

        /// <summary>
        /// Get current direction type of the slider.
        /// </summary>
        /// <returns>Current direction type.</returns>
        private DirectionType CurrentDirection()
        {
            // Horizontal unless the attributes name a direction.
            DirectionType directionType = DirectionType.Horizontal;

            if (sliderAttrs != null)
            {
                if (sliderAttrs.Direction != null)
                {
                    directionType = (DirectionType)sliderAttrs.Direction;
                }
            }

            return directionType;
        }

        /// <summary>
        /// Set indicators in low and high values.
        /// </summary>
        private void ApplyIndicatorComponents()
        {
            TNLog.D("apply indicator components");

            // The holders are sized before their image or text children, which fill their parent.
            UpdateIndicatorRootViewSize();
            UpdateIndicatorComponents();
        }

        /// <summary>
        /// Get current indicator type.
        /// </summary>
        /// <returns>Current indicator type.</returns>
        private IndicatorTypes CurrentIndicatorType()
        {
            // Uses the override, then the attribute, then Arrow.
            IndicatorTypes indicatorType = IndicatorTypes.Arrow;

            if (this.indicatorType != null)
            {
                indicatorType = (IndicatorTypes)this.indicatorType;
            }
            else
            {
                if (sliderAttrs != null)
                {
                    if (sliderAttrs.IndicatorType != null)
                    {
                        indicatorType = (IndicatorTypes)sliderAttrs.IndicatorType;
                    }
                }
            }

            return indicatorType;
        }

        /// <summary>
        /// Get current indicator type.
        /// </summary>
        /// <returns>Current indicator type.</returns>
        private IndicatorStyle CurrentIndicatorStyle()
        {
            // Read from the attributes only; Null when unset.
            IndicatorStyle curIndicatorStyle = IndicatorStyle.Null;

            if (sliderAttrs != null)
            {
                if (sliderAttrs.indicatorStyle != null)
                {
                    curIndicatorStyle = (IndicatorStyle)sliderAttrs.indicatorStyle;
                }
            }

            return curIndicatorStyle;
        }

        /// <summary>
        /// Update indecator image or text.
        /// </summary>
        private void UpdateIndicatorComponents()
        {
            IndicatorStyle curIndicatorStyle = CurrentIndicatorStyle();

            // The Text style creates labels and fills their attributes and content. Any other
            // style, including Null, creates image views and tries to set their images. Creation
            // skips views that already exist, so repeated updates reuse them.
            if (curIndicatorStyle == IndicatorStyle.Text)
            {
                CreateIndicatorTextView();
                UpdateIndicatorTextAttrs();
                UpdateIndicatorTextContent();
            }
            else
            {
                CreateIndicatorImageView();
                UpdateIndicatorImageURL();
            }
        }

        /// <summary>
        /// Update indicator image URL.
        /// </summary>
        /// <param name="needUpdateLowIndicatorImageURL">Need update low indicator image URL or not. Use current thumb image URL by default.</param>
        private void UpdateIndicatorImageURL(bool needUpdateLowIndicatorImageURL = true, bool needUpdateHighIndicatorImageURL = true)
        {
            // Needs both image views; UpdateIndicatorComponents creates them for any non-Text
            // style.
            if ((lowIndicatorImageView == null) || (highIndicatorImageView == null) || (sliderAttrs == null))
            {
                return;
            }

            IndicatorStyle curIndicatorStyle = CurrentIndicatorStyle();

            // Only the Image style takes images; under Null the views stay empty.
            if (curIndicatorStyle != IndicatorStyle.Image)
            {
                return;
            }

            bool isLowIndicatorImageURLUpdated = false;

            // Priority per side: the URL set through the Low or HighIndicatorImageURL property,
            // then the arrow or sign URL from the attributes for the current type. The two flags
            // limit the refresh to one side.
            if ((lowIndicatorImageURL != null) && (needUpdateLowIndicatorImageURL))
            {
                TNLog.I("lowIndicatorImageURL = " + lowIndicatorImageURL);

                lowIndicatorImageView.ResourceUrl = lowIndicatorImageURL;
                isLowIndicatorImageURLUpdated = true;
            }

            bool isHighIndicatorImageURLUpdated = false;

            if ((highIndicatorImageURL != null) && (needUpdateHighIndicatorImageURL))
            {
                TNLog.I("highIndicatorImageURL = " + highIndicatorImageURL);

                highIndicatorImageView.ResourceUrl = highIndicatorImageURL;
                isHighIndicatorImageURLUpdated = true;
            }

            // Example: type Sign with only HighIndicatorImageURL set on the slider gives the high
            // side that URL and the low side IndicatorLowSignImageURL, if one is present.
            IndicatorTypes curIndicatorType = CurrentIndicatorType();

            if (curIndicatorType == IndicatorTypes.Arrow)
            {
                if ((sliderAttrs.IndicatorLowArrowImageURL != null) && (!isLowIndicatorImageURLUpdated) && (needUpdateLowIndicatorImageURL))
                {
                    lowIndicatorImageView.ResourceUrl = sliderAttrs.IndicatorLowArrowImageURL;
                }

                if ((sliderAttrs.IndicatorHighArrowImageURL != null) && (!isHighIndicatorImageURLUpdated) && (needUpdateHighIndicatorImageURL))
                {
                    highIndicatorImageView.ResourceUrl = sliderAttrs.IndicatorHighArrowImageURL;
                }
            }
            else if (curIndicatorType == IndicatorTypes.Sign)
            {
                if ((sliderAttrs.IndicatorLowSignImageURL != null) && (!isLowIndicatorImageURLUpdated) && (needUpdateLowIndicatorImageURL))
                {
                    lowIndicatorImageView.ResourceUrl = sliderAttrs.IndicatorLowSignImageURL;
                }

                if ((sliderAttrs.IndicatorHighSignImageURL != null) && (!isHighIndicatorImageURLUpdated) && (needUpdateHighIndicatorImageURL))
                {
                    highIndicatorImageView.ResourceUrl = sliderAttrs.IndicatorHighSignImageURL;
                }
            }
        }

        /// <summary>
        /// Update indicator text content.
        /// </summary>
        private void UpdateIndicatorTextContent()
        {
            IndicatorStyle curIndicatorStyle = CurrentIndicatorStyle();

            // Does nothing unless the indicators use the Text style.
            if (curIndicatorStyle != IndicatorStyle.Text)
            {
                return;
            }

            // A null text leaves the label's current text in place.
            if ((lowIndicatorTextView != null) && (lowIndicatorText != null))
            {
                lowIndicatorTextView.Text = lowIndicatorText;
            }

            if ((highIndicatorTextView != null) && (highIndicatorText != null))
            {
                highIndicatorTextView.Text = highIndicatorText;
            }
        }

        /// <summary>
        /// Update indicator text's attributes.
        /// </summary>
        private void UpdateIndicatorTextAttrs()
        {
            if ((sliderAttrs == null) || (lowIndicatorTextView == null) || (highIndicatorTextView == null))
            {
                return;
            }

            TNLog.D("update indicator text attributes");

            // Without IndicatorTextAttrs nothing is applied, including the textStyle path below.
            if (sliderAttrs.IndicatorTextAttrs == null)
            {
                return;
            }

            if (sliderAttrs.IndicatorTextAttrs.HorizontalAlignment != null)
            {
                lowIndicatorTextView.HorizontalAlignment = sliderAttrs.IndicatorTextAttrs.HorizontalAlignment.Value;
                highIndicatorTextView.HorizontalAlignment = sliderAttrs.IndicatorTextAttrs.HorizontalAlignment.Value;
            }
            else
            {
                // The default alignment pulls both texts toward the track: the low label aligns to
                // its end, the high label to its beginning.
                lowIndicatorTextView.HorizontalAlignment = HorizontalAlignment.End;
                highIndicatorTextView.HorizontalAlignment = HorizontalAlignment.Begin;
            }

            if (sliderAttrs.IndicatorTextAttrs.VerticalAlignment != null)
            {
                lowIndicatorTextView.VerticalAlignment = sliderAttrs.IndicatorTextAttrs.VerticalAlignment.Value;
                highIndicatorTextView.VerticalAlignment = sliderAttrs.IndicatorTextAttrs.VerticalAlignment.Value;
            }

            // A style name supplies font family, size and color; the IndicatorTextAttrs values are
            // used only when no style name is set. The alignment above applies in both cases.
            if (sliderAttrs.textStyle != null)
            {
                UpdateIndicatorTextAttrsWithStyle();
            }
            else
            {
                if (sliderAttrs.IndicatorTextAttrs.FontFamily != null)
                {
                    lowIndicatorTextView.FontFamily = sliderAttrs.IndicatorTextAttrs.FontFamily;
                    highIndicatorTextView.FontFamily = sliderAttrs.IndicatorTextAttrs.FontFamily;
                }

                if (sliderAttrs.IndicatorTextAttrs.PointSize != null)
                {
                    lowIndicatorTextView.PointSize = (float)sliderAttrs.IndicatorTextAttrs.PointSize;
                    highIndicatorTextView.PointSize = (float)sliderAttrs.IndicatorTextAttrs.PointSize;
                }

                if (sliderAttrs.IndicatorTextAttrs.TextColor != null)
                {
                    lowIndicatorTextView.TextColor = sliderAttrs.IndicatorTextAttrs.TextColor;
                    highIndicatorTextView.TextColor = sliderAttrs.IndicatorTextAttrs.TextColor;
                }
            }
        }

        /// <summary>
        /// Update indicator text's attributes with style name.
        /// </summary>
        private void UpdateIndicatorTextAttrsWithStyle()
        {
            if ((sliderAttrs == null) || (lowIndicatorTextView == null) || (highIndicatorTextView == null))
            {
                return;
            }

            if (sliderAttrs.textStyle == null)
            {
                return;
            }

            bool curEnlargeState = false;

            if (sliderAttrs.enlargeState != null)
            {
                curEnlargeState = (bool)sliderAttrs.enlargeState;
            }

            bool curHighContrastState = false;

            if (sliderAttrs.highContrastState != null)
            {
                curHighContrastState = (bool)sliderAttrs.highContrastState;
            }

            string curTextStyle = sliderAttrs.textStyle;

            TNLog.D("update indicator text attributes with style, style = " + curTextStyle + ", enlargeState = " + curEnlargeState.ToString() + ", highContrastState = " + curHighContrastState.ToString());

            TextAttributes textAttributes = new TextAttributes();
            // Looks up the "Normal" variant of the named style with EnlargeType.TextOnly and the
            // two state flags.
            textAttributes = FontStyle.GetAttribute(curTextStyle, "Normal", curEnlargeState, EnlargeType.TextOnly, curHighContrastState);

            if (textAttributes.FontFamily != null)
            {
                lowIndicatorTextView.FontFamily = textAttributes.FontFamily;
                highIndicatorTextView.FontFamily = textAttributes.FontFamily;
            }

            if (textAttributes.PointSize != null)
            {
                lowIndicatorTextView.PointSize = (float)textAttributes.PointSize;
                highIndicatorTextView.PointSize = (float)textAttributes.PointSize;
            }

            if (textAttributes.TextColor != null)
            {
                // The low label receives a fresh Color built from the components; the high label
                // receives the returned Color object.
                float r = textAttributes.TextColor.R;
                float g = textAttributes.TextColor.G;
                float b = textAttributes.TextColor.B;
                float a = textAttributes.TextColor.A;

                lowIndicatorTextView.TextColor = new Color(r, g, b, a);
                highIndicatorTextView.TextColor = textAttributes.TextColor;
            }
        }

        /// <summary>
        /// Create image component of the indicator.
        /// </summary>
        private void CreateIndicatorImageView()
        {
            // Each view fills its holder, so its size follows UpdateIndicatorRootViewSize.
            if (lowIndicatorImageView == null)
            {
                lowIndicatorImageView = new ImageView()
                {
                    WidthResizePolicy = ResizePolicyType.FillToParent,
                    HeightResizePolicy = ResizePolicyType.FillToParent,
                };

                lowIndicatorRootView.Add(lowIndicatorImageView);
            }

            if (highIndicatorImageView == null)
            {
                highIndicatorImageView = new ImageView()
                {
                    WidthResizePolicy = ResizePolicyType.FillToParent,
                    HeightResizePolicy = ResizePolicyType.FillToParent,
                };

                highIndicatorRootView.Add(highIndicatorImageView);
            }
        }

        /// <summary>
        /// Create text component of the indicator.
        /// </summary>
        private void CreateIndicatorTextView()
        {
            // Same fill-the-holder setup as the image views, created only if missing.
            if (lowIndicatorTextView == null)
            {
                lowIndicatorTextView = new TextLabel()
                {
                    WidthResizePolicy = ResizePolicyType.FillToParent,
                    HeightResizePolicy = ResizePolicyType.FillToParent,
                };

                lowIndicatorRootView.Add(lowIndicatorTextView);
            }

            if (highIndicatorTextView == null)
            {
                highIndicatorTextView = new TextLabel()
                {
                    WidthResizePolicy = ResizePolicyType.FillToParent,
                    HeightResizePolicy = ResizePolicyType.FillToParent,
                };

                highIndicatorRootView.Add(highIndicatorTextView);
            }
        }

        /// <summary>
        /// Update subtext for four corners.
        /// </summary>
        private void ApplySubText()
        {
            TNLog.D("apply subText");

            // Each corner is handled on its own, and a corner with null text is skipped.
            ApplyTopLeftSubText();
            ApplyTopRightSubText();
            ApplyBottomLeftSubText();
            ApplyBottomRightSubText();
        }
        /// <summary>
        /// Update subtext in TopLeft corner.
        /// </summary>
        private void ApplyTopLeftSubText()
        {
            TNLog.D("apply subText in TopLeft");

            // A null text means no label: nothing is created, and an existing label is left
            // unchanged.
            if (strTopLeft == null)
            {
                return;
            }

            // Created on first use inside trackRootView. Pivot BottomLeft at origin CenterLeft
            // puts the label's bottom-left corner on the track's centre line at the left end, so
            // the label sits above the track.
            if (textTopLeft == null)
            {
                textTopLeft = new TextLabel();
                trackRootView.Add(textTopLeft);
                textTopLeft.PositionUsesPivotPoint = true;
                textTopLeft.PivotPoint = PivotPoint.BottomLeft;
                textTopLeft.ParentOrigin = ParentOrigin.CenterLeft;
            }

            textTopLeft.Text = strTopLeft;

            // Attributes are applied before size and position.
            UpdateTopLeftTextAttrs();
            UpdateTopLeftTextSizePosition();
        }

        /// <summary>
        /// Update attributes of the TopLeft sub text.
        /// </summary>
        private void UpdateTopLeftTextAttrs()
        {
            if ((sliderAttrs == null) || (textTopLeft == null))
            {
                return;
            }

            // Without IndicatorTextAttrs the label keeps its default styling, even if textStyle is
            // set.
            if (sliderAttrs.IndicatorTextAttrs == null)
            {
                return;
            }

            if (sliderAttrs.IndicatorTextAttrs.HorizontalAlignment != null)
            {
                textTopLeft.HorizontalAlignment = sliderAttrs.IndicatorTextAttrs.HorizontalAlignment.Value;
            }
            else
            {
                // The default Begin alignment lines the left-corner text up with the track start.
                textTopLeft.HorizontalAlignment = HorizontalAlignment.Begin;
            }

            if (sliderAttrs.IndicatorTextAttrs.VerticalAlignment != null)
            {
                textTopLeft.VerticalAlignment = sliderAttrs.IndicatorTextAttrs.VerticalAlignment.Value;
            }

            // A style name takes over font, size and color, as it does for the indicators.
            if (sliderAttrs.textStyle != null)
            {
                UpdateTopLeftTextAttrsWithStyle();
            }
            else
            {
                if (sliderAttrs.IndicatorTextAttrs.FontFamily != null)
                {
                    textTopLeft.FontFamily = sliderAttrs.IndicatorTextAttrs.FontFamily;
                }

                if (sliderAttrs.IndicatorTextAttrs.PointSize != null)
                {
                    textTopLeft.PointSize = (float)sliderAttrs.IndicatorTextAttrs.PointSize;
                }

                if (sliderAttrs.IndicatorTextAttrs.TextColor != null)
                {
                    textTopLeft.TextColor = sliderAttrs.IndicatorTextAttrs.TextColor;
                }
            }
        }

        /// <summary>
        /// Update the TopLeft sub text's attributes with style name
        /// </summary>
        private void UpdateTopLeftTextAttrsWithStyle()
        {
            // Same lookup as UpdateIndicatorTextAttrsWithStyle, applied to this one label.
            if ((sliderAttrs == null) || (textTopLeft == null))
            {
                return;
            }

            if (sliderAttrs.textStyle == null)
            {
                return;
            }

            bool curEnlargeState = false;

            if (sliderAttrs.enlargeState != null)
            {
                curEnlargeState = (bool)sliderAttrs.enlargeState;
            }

            bool curHighContrastState = false;

            if ((sliderAttrs.highContrastState != null))
            {
                curHighContrastState = (bool)sliderAttrs.highContrastState;
            }

            string curTextStyle = sliderAttrs.textStyle;

            TextAttributes textAttributes = new TextAttributes();
            textAttributes = FontStyle.GetAttribute(curTextStyle, "Normal", curEnlargeState, EnlargeType.TextOnly, curHighContrastState);

            if (textAttributes.FontFamily != null)
            {
                textTopLeft.FontFamily = textAttributes.FontFamily;
            }

            if (textAttributes.PointSize != null)
            {
                textTopLeft.PointSize = (float)textAttributes.PointSize;
            }

            if (textAttributes.TextColor != null)
            {
                textTopLeft.TextColor = textAttributes.TextColor;
            }
        }

        /// <summary>
        /// Update size and position for the TopLeft subtext object.
        /// </summary>
        private void UpdateTopLeftTextSizePosition()
        {
            if ((textTopLeft == null) || (sliderAttrs == null))
            {
                return;
            }

            // The size is SubTextSize if set, otherwise the attribute IndicatorSize; the
            // per-instance IndicatorSize override is not read here.
            if (subTextSize != null)
            {
                float width = subTextSize.Width;
                float height = subTextSize.Height;
                textTopLeft.Size2D = new Size2D((int)width, (int)height);
            }
            else
            {
                if (sliderAttrs.IndicatorSize != null)
                {
                    float width = sliderAttrs.IndicatorSize.Width;
                    float height = sliderAttrs.IndicatorSize.Height;
                    textTopLeft.Size2D = new Size2D((int)width, (int)height);
                };
            }

            // The offsets come from the attribute fields only, so the Space and Spacing overrides
            // do not move the sub-texts.
            float curSpaceBetweenTrackAndSubText = 0;

            if (sliderAttrs.spaceBetweenTrackAndSubText != null)
            {
                curSpaceBetweenTrackAndSubText = (float)sliderAttrs.spaceBetweenTrackAndSubText;
            }

            float curSpaceBetweenTrackAndIndicator = 0;

            if (sliderAttrs.SpaceBetweenTrackAndIndicator != null)
            {
                curSpaceBetweenTrackAndIndicator = (float)sliderAttrs.SpaceBetweenTrackAndIndicator;
            }

            // X indents the label by the track gap so it starts with the background track; a
            // negative Y lifts it above the centre line. Example: a gap of 10 and a sub-text gap
            // of 6 give (10, -6).
            textTopLeft.Position = new Position(curSpaceBetweenTrackAndIndicator, -curSpaceBetweenTrackAndSubText, 0);

        }

        /// <summary>
        /// Update subtext in TopRight corner.
        /// </summary>
        private void ApplyTopRightSubText()
        {
            TNLog.D("apply subText in TopRight");

            if (strTopRight == null)
            {
                return;
            }

            // Pivot BottomRight at origin CenterRight: above the track, aligned to its far end.
            if (textTopRight == null)
            {
                textTopRight = new TextLabel();
                trackRootView.Add(textTopRight);
                textTopRight.PositionUsesPivotPoint = true;
                textTopRight.PivotPoint = PivotPoint.BottomRight;
                textTopRight.ParentOrigin = ParentOrigin.CenterRight;
            }

            textTopRight.Text = strTopRight;

            UpdateTopRightTextAttrs();
            UpdateTopRightTextSizePos();
        }

        /// <summary>
        /// Update attributes of the TopRight sub text.
        /// </summary>
        private void UpdateTopRightTextAttrs()
        {
            if ((sliderAttrs == null) || (textTopRight == null))
            {
                return;
            }

            if (sliderAttrs.IndicatorTextAttrs == null)
            {
                return;
            }

            if (sliderAttrs.IndicatorTextAttrs.HorizontalAlignment != null)
            {
                textTopRight.HorizontalAlignment = sliderAttrs.IndicatorTextAttrs.HorizontalAlignment.Value;
            }
            else
            {
                // The default End alignment lines the right-corner text up with the track end.
                textTopRight.HorizontalAlignment = HorizontalAlignment.End;
            }

            if (sliderAttrs.IndicatorTextAttrs.VerticalAlignment != null)
            {
                textTopRight.VerticalAlignment = sliderAttrs.IndicatorTextAttrs.VerticalAlignment.Value;
            }

            if (sliderAttrs.textStyle != null)
            {
                UpdateTopRightTextAttrsWithStyle();
            }
            else
            {
                if (sliderAttrs.IndicatorTextAttrs.FontFamily != null)
                {
                    textTopRight.FontFamily = sliderAttrs.IndicatorTextAttrs.FontFamily;
                }

                if (sliderAttrs.IndicatorTextAttrs.PointSize != null)
                {
                    textTopRight.PointSize = (float)sliderAttrs.IndicatorTextAttrs.PointSize;
                }

                if (sliderAttrs.IndicatorTextAttrs.TextColor != null)
                {
                    textTopRight.TextColor = sliderAttrs.IndicatorTextAttrs.TextColor;
                }
            }
        }

        /// <summary>
        /// Update the TopRight sub text's attributes with style name.
        /// </summary>
        private void UpdateTopRightTextAttrsWithStyle()
        {
            if ((sliderAttrs == null) || (textTopRight == null))
            {
                return;
            }

            if (sliderAttrs.textStyle == null)
            {
                return;
            }

            bool curEnlargeState = false;

            if (sliderAttrs.enlargeState != null)
            {
                curEnlargeState = (bool)sliderAttrs.enlargeState;
            }

            bool curHighContrastState = false;

            if ((sliderAttrs.highContrastState != null))
            {
                curHighContrastState = (bool)sliderAttrs.highContrastState;
            }

            string curTextStyle = sliderAttrs.textStyle;

            TextAttributes textAttributes = new TextAttributes();
            textAttributes = FontStyle.GetAttribute(curTextStyle, "Normal", curEnlargeState, EnlargeType.TextOnly, curHighContrastState);

            if (textAttributes.FontFamily != null)
            {
                textTopRight.FontFamily = textAttributes.FontFamily;
            }

            if (textAttributes.PointSize != null)
            {
                textTopRight.PointSize = (float)textAttributes.PointSize;
            }

            if (textAttributes.TextColor != null)
            {
                textTopRight.TextColor = textAttributes.TextColor;
            }
        }

        /// <summary>
        /// Update size and position for the TopRight subtext object.
        /// </summary>
        private void UpdateTopRightTextSizePos()
        {
            if ((textTopRight == null) || (sliderAttrs == null))
            {
                return;
            }

            // Same size fallback as the top-left label.
            if (subTextSize != null)
            {
                float width = subTextSize.Width;
                float height = subTextSize.Height;
                textTopRight.Size2D = new Size2D((int)width, (int)height);
            }
            else
            {
                if (sliderAttrs.IndicatorSize != null)
                {
                    float width = sliderAttrs.IndicatorSize.Width;
                    float height = sliderAttrs.IndicatorSize.Height;
                    textTopRight.Size2D = new Size2D((int)width, (int)height);
                };
            }

            float curSpaceBetweenTrackAndSubText = 0;

            if (sliderAttrs.spaceBetweenTrackAndSubText != null)
            {
                curSpaceBetweenTrackAndSubText = (float)sliderAttrs.spaceBetweenTrackAndSubText;
            }

            float curSpaceBetweenTrackAndIndicator = 0;

            if (sliderAttrs.SpaceBetweenTrackAndIndicator != null)
            {
                curSpaceBetweenTrackAndIndicator = (float)sliderAttrs.SpaceBetweenTrackAndIndicator;
            }

            // A negative X pulls the label in from the right end by the track gap, and a negative
            // Y lifts it.
            textTopRight.Position = new Position(-curSpaceBetweenTrackAndIndicator, -curSpaceBetweenTrackAndSubText, 0);
        }

        /// <summary>
        /// Update subtext in BottomLeft corner.
        /// </summary>
        private void ApplyBottomLeftSubText()
        {
            TNLog.D("apply subText in BottomLeft");

            if (strBottomLeft == null)
            {
                return;
            }

            if (textBottomLeft == null)
            {
                // Pivot TopLeft at origin CenterLeft: the label hangs below the centre line at the
                // left end.
                textBottomLeft = new TextLabel();
                trackRootView.Add(textBottomLeft);
                textBottomLeft.PositionUsesPivotPoint = true;
                textBottomLeft.PivotPoint = PivotPoint.TopLeft;
                textBottomLeft.ParentOrigin = ParentOrigin.CenterLeft;
            }

            textBottomLeft.Text = strBottomLeft;

            UpdateBottomLeftTextAttrs();
            UpdateBottomLeftTextSizePos();
        }

        /// <summary>
        /// Update attributes of the BottomLeft sub text.
        /// </summary>
        private void UpdateBottomLeftTextAttrs()
        {
            if ((sliderAttrs == null) || (textBottomLeft == null))
            {
                return;
            }

            if (sliderAttrs.IndicatorTextAttrs == null)
            {
                return;
            }

            if (sliderAttrs.IndicatorTextAttrs.HorizontalAlignment != null)
            {
                textBottomLeft.HorizontalAlignment = sliderAttrs.IndicatorTextAttrs.HorizontalAlignment.Value;
            }
            else
            {
                // Left-corner text defaults to Begin alignment, as at the top.
                textBottomLeft.HorizontalAlignment = HorizontalAlignment.Begin;
            }

            if (sliderAttrs.IndicatorTextAttrs.VerticalAlignment != null)
            {
                textBottomLeft.VerticalAlignment = sliderAttrs.IndicatorTextAttrs.VerticalAlignment.Value;
            }

            if (sliderAttrs.textStyle != null)
            {
                UpdateBottomLeftTextAttrsWithStyle();
            }
            else
            {
                if (sliderAttrs.IndicatorTextAttrs.FontFamily != null)
                {
                    textBottomLeft.FontFamily = sliderAttrs.IndicatorTextAttrs.FontFamily;
                }

                if (sliderAttrs.IndicatorTextAttrs.PointSize != null)
                {
                    textBottomLeft.PointSize = (float)sliderAttrs.IndicatorTextAttrs.PointSize;
                }

                if (sliderAttrs.IndicatorTextAttrs.TextColor != null)
                {
                    textBottomLeft.TextColor = sliderAttrs.IndicatorTextAttrs.TextColor;
                }
            }
        }

        /// <summary>
        /// Update the BottomLeft sub text's attributes with style name.
        /// </summary>
        private void UpdateBottomLeftTextAttrsWithStyle()
        {
            if ((sliderAttrs == null) || (textBottomLeft == null))
            {
                return;
            }

            if (sliderAttrs.textStyle == null)
            {
                return;
            }

            bool curEnlargeState = false;

            if (sliderAttrs.enlargeState != null)
            {
                curEnlargeState = (bool)sliderAttrs.enlargeState;
            }

            bool curHighContrastState = false;

            if (sliderAttrs.highContrastState != null)
            {
                curHighContrastState = (bool)sliderAttrs.highContrastState;
            }

            string curTextStyle = sliderAttrs.textStyle;

            TextAttributes textAttributes = new TextAttributes();
            textAttributes = FontStyle.GetAttribute(curTextStyle, "Normal", curEnlargeState, EnlargeType.TextOnly, curHighContrastState);

            if (textAttributes.FontFamily != null)
            {
                textBottomLeft.FontFamily = textAttributes.FontFamily;
            }

            if (textAttributes.PointSize != null)
            {
                textBottomLeft.PointSize = (float)textAttributes.PointSize;
            }

            if (textAttributes.TextColor != null)
            {
                textBottomLeft.TextColor = textAttributes.TextColor;
            }
        }

        /// <summary>
        /// Update size and position for the BottomLeft subtext object.
        /// </summary>
        private void UpdateBottomLeftTextSizePos()
        {
            if ((textBottomLeft == null) || (sliderAttrs == null))
            {
                return;
            }

            if (subTextSize != null)
            {
                float width = subTextSize.Width;
                float height = subTextSize.Height;
                textBottomLeft.Size2D = new Size2D((int)width, (int)height);
            }
            else
            {
                if (sliderAttrs.IndicatorSize != null)
                {
                    float width = sliderAttrs.IndicatorSize.Width;
                    float height = sliderAttrs.IndicatorSize.Height;
                    textBottomLeft.Size2D = new Size2D((int)width, (int)height);
                };
            }

            float curSpaceBetweenTrackAndSubText = 0;

            if (sliderAttrs.spaceBetweenTrackAndSubText != null)
            {
                curSpaceBetweenTrackAndSubText = (float)sliderAttrs.spaceBetweenTrackAndSubText;
            }

            float curSpaceBetweenTrackAndIndicator = 0;

            if (sliderAttrs.SpaceBetweenTrackAndIndicator != null)
            {
                curSpaceBetweenTrackAndIndicator = (float)sliderAttrs.SpaceBetweenTrackAndIndicator;
            }

            // A positive Y moves the label down below the line, for example (10, 6).
            textBottomLeft.Position = new Position(curSpaceBetweenTrackAndIndicator, curSpaceBetweenTrackAndSubText, 0);
        }

        /// <summary>
        /// Update subtext in BottomRight corner.
        /// </summary>
        private void ApplyBottomRightSubText()
        {
            TNLog.D("apply subText in BottomRight");

            if (strBottomRight == null)
            {
                return;
            }

            if (textBottomRight == null)
            {
                // Pivot TopRight at origin CenterRight: below the line at the right end.
                textBottomRight = new TextLabel();
                trackRootView.Add(textBottomRight);
                textBottomRight.PositionUsesPivotPoint = true;
                textBottomRight.PivotPoint = PivotPoint.TopRight;
                textBottomRight.ParentOrigin = ParentOrigin.CenterRight;
            }

            textBottomRight.Text = strBottomRight;

            UpdateBottomRightTextAttrs();
            UpdateBottomRightTextSizePos();
        }

        /// <summary>
        /// Update attributes of the BottomRight sub text.
        /// </summary>
        private void UpdateBottomRightTextAttrs()
        {
            if ((sliderAttrs == null) || (textBottomRight == null))
            {
                return;
            }

            if (sliderAttrs.IndicatorTextAttrs == null)
            {
                return;
            }

            if (sliderAttrs.IndicatorTextAttrs.HorizontalAlignment != null)
            {
                textBottomRight.HorizontalAlignment = sliderAttrs.IndicatorTextAttrs.HorizontalAlignment.Value;
            }
            else
            {
                // Right-corner text defaults to End alignment, as at the top.
                textBottomRight.HorizontalAlignment = HorizontalAlignment.End;
            }

            if (sliderAttrs.IndicatorTextAttrs.VerticalAlignment != null)
            {
                textBottomRight.VerticalAlignment = sliderAttrs.IndicatorTextAttrs.VerticalAlignment.Value;
            }

            if (sliderAttrs.textStyle != null)
            {
                UpdateBottomRightTextAttrsWithStyle();
            }
            else
            {
                if (sliderAttrs.IndicatorTextAttrs.FontFamily != null)
                {
                    textBottomRight.FontFamily = sliderAttrs.IndicatorTextAttrs.FontFamily;
                }

                if (sliderAttrs.IndicatorTextAttrs.PointSize != null)
                {
                    textBottomRight.PointSize = (float)sliderAttrs.IndicatorTextAttrs.PointSize;
                }

                if (sliderAttrs.IndicatorTextAttrs.TextColor != null)
                {
                    textBottomRight.TextColor = sliderAttrs.IndicatorTextAttrs.TextColor;
                }
            }
        }

        /// <summary>
        /// Update the BottomRight sub text's attributes with style name.
        /// </summary>
        private void UpdateBottomRightTextAttrsWithStyle()
        {
            if ((sliderAttrs == null) || (textBottomRight == null))
            {
                return;
            }

            if (sliderAttrs.textStyle == null)
            {
                return;
            }

            bool curEnlargeState = false;

            if (sliderAttrs.enlargeState != null)
            {
                curEnlargeState = (bool)sliderAttrs.enlargeState;
            }

            bool curHighContrastState = false;

            if (sliderAttrs.highContrastState != null)
            {
                curHighContrastState = (bool)sliderAttrs.highContrastState;
            }

            string curTextStyle = sliderAttrs.textStyle;

            TextAttributes textAttributes = new TextAttributes();
            textAttributes = FontStyle.GetAttribute(curTextStyle, "Normal", curEnlargeState, EnlargeType.TextOnly, curHighContrastState);

            if (textAttributes.FontFamily != null)
            {
                textBottomRight.FontFamily = textAttributes.FontFamily;
            }

            if (textAttributes.PointSize != null)
            {
                textBottomRight.PointSize = (float)textAttributes.PointSize;
            }

            if (textAttributes.TextColor != null)
            {
                textBottomRight.TextColor = textAttributes.TextColor;
            }
        }

        /// <summary>
        /// Update size and position for the BottomRight subtext object.
        /// </summary>
        private void UpdateBottomRightTextSizePos()
        {
            if ((textBottomRight == null) || (sliderAttrs == null))
            {
                return;
            }

            if (subTextSize != null)
            {
                float width = subTextSize.Width;
                float height = subTextSize.Height;
                textBottomRight.Size2D = new Size2D((int)width, (int)height);
            }
            else
            {
                if (sliderAttrs.IndicatorSize != null)
                {
                    float width = sliderAttrs.IndicatorSize.Width;
                    float height = sliderAttrs.IndicatorSize.Height;
                    textBottomRight.Size2D = new Size2D((int)width, (int)height);
                };
            }

            float curSpaceBetweenTrackAndSubText = 0;

            if (sliderAttrs.spaceBetweenTrackAndSubText != null)
            {
                curSpaceBetweenTrackAndSubText = (float)sliderAttrs.spaceBetweenTrackAndSubText;
            }

            float curSpaceBetweenTrackAndIndicator = 0;

            if (sliderAttrs.SpaceBetweenTrackAndIndicator != null)
            {
                curSpaceBetweenTrackAndIndicator = (float)sliderAttrs.SpaceBetweenTrackAndIndicator;
            }

            // (-gap, +sub-text gap), the top-right placement mirrored downward.
            textBottomRight.Position = new Position(-curSpaceBetweenTrackAndIndicator, curSpaceBetweenTrackAndSubText, 0);
        }

        /// <summary>
        /// To update the current value when direction is horizontal.
        /// </summary>
        /// <param name="indicatorRootViewSize">Indicator size.</param>
        /// <param name="curSpaceBetweenTrackAndIndicator">Space between track and indicator.</param>
        /// <param name="curSpaceBetweenThumbAndTooltip">Space between thumb and tooltip.</param>
        /// <param name="curThumbSize">Size of thumb.</param>
        /// <param name="curVal">Current value.</param>
        /// <param name="minVal">Min value.</param>
        /// <param name="maxVal">Max value.</param>
        /// <param name="loadingVal">Loading value.</param>
        /// <param name="isLoadingValueValid">Whether loading value is valid or not.</param>
        /// <param name="thick">Track thick.</param>
        private void UpdateValueForOnHorizontal(Size2D indicatorRootViewSize, float curSpaceBetweenTrackAndIndicator, float curSpaceBetweenThumbAndTooltip, Size2D curThumbSize, int curVal, int minVal, int maxVal, int loadingVal, bool isLoadingValueValid, float thick)
        {
            // The track length matches UpdateTrackComponentObject: 1000 - 2 * 50 - 2 * 10 = 880.
            float width = this.Size2D.Width - indicatorRootViewSize.Width * 2 - curSpaceBetweenTrackAndIndicator * 2;
            float pos;

            // The ends are set exactly. In between, the value maps linearly with rounding: value
            // 30 in [0, 100] gives 0.3 * 880 + 0.5 = 264.5, truncated to 264.
            if (curVal == minVal)
            {
                pos = 0;
            }
            else if (curVal == maxVal)
            {
                pos = width;
            }
            else
            {
                float percent = Math.Abs((float)(curVal - minVal) / (float)(maxVal - minVal));
                pos = (int)(percent * width + 0.5f);
            }

            // Stored so that a later pan or touch starts from this length.
            currentSlidedOffset = pos;

            if (slidedTrack != null)
            {
                TNLog.D("slidedTrack, width = " + pos.ToString() + ", height = " + thick.ToString());

                // The slided track's length is the pixel offset, and its thickness is the track
                // thickness.
                slidedTrack.Size2D = new Size2D((int)pos, (int)thick);
            }

            if (thumbImage != null)
            {
                // Centres the thumb on the value point: 264 - 40 / 2 + 10 = 254 for a 40-wide
                // thumb and a gap of 10.
                thumbImage.Position = new Position(pos - curThumbSize.Width / 2f + curSpaceBetweenTrackAndIndicator, 0, 0);
            }

            if (tooltip != null)
            {
                // Shows the number unless custom text is enabled; in that mode, a null custom text
                // shows as empty.
                if (stateTooltipTextCustomizedEnabled == false)
                {
                    tooltip.Text = curVal.ToString();
                }
                else
                {
                    if (tooltipText != null)
                    {
                        tooltip.Text = tooltipText;
                    }
                    else
                    {
                        tooltip.Text = string.Empty;
                    }
                }

                TooltipPosition curTooltipPos = CurrentTooltipPosition();

                float tooltipWidth = tooltip.SizeWidth;
                float tooltipHeight = tooltip.SizeHeight;
                TNLog.D("tooltipWidth = " + tooltipWidth.ToString() + ", tooltipHeight = " + tooltipHeight.ToString());

                // The tooltip's centre sits over the value point, here 264 + 10 = 274.
                float posX = pos + curSpaceBetweenTrackAndIndicator;
                float posY = 0;

                if (curTooltipPos == TooltipPosition.Bottom)
                {
                    // Below the thumb by half the tooltip, the gap and half the thumb: a 40-high
                    // tooltip, a gap of 8 and a 40-high thumb give 20 + 8 + 20 = 48. Any other
                    // position uses -48.
                    posY = tooltipHeight / 2 + curSpaceBetweenThumbAndTooltip + curThumbSize.Height / 2f;
                }
                else
                {
                    posY = -tooltipHeight / 2 - curSpaceBetweenThumbAndTooltip - curThumbSize.Height / 2f;
                }

                // The coordinates are truncated to whole pixels.
                tooltip.Position = new Position((int)posX, (int)posY, 0);
            }

            // The loading track uses the same mapping as the thumb and is resized only for an
            // in-range loading value.
            if (isLoadingValueValid)
            {
                float loadingPos;

                if (loadingVal == minVal)
                {
                    loadingPos = 0;
                }
                else if (loadingVal == maxVal)
                {
                    loadingPos = width;
                }
                else
                {
                    float percent = Math.Abs((float)(loadingVal - minVal) / (float)(maxVal - minVal));
                    loadingPos = (int)(percent * width + 0.5f);
                }

                if (loadingTrack != null)
                {
                    loadingTrack.Size2D = new Size2D((int)loadingPos, (int)thick);
                }
            }
        }

        /// <summary>
        /// To update the current value when direction is not horizontal.
        /// </summary>
        /// <param name="indicatorRootViewSize">Indicator size.</param>
        /// <param name="curSpaceBetweenTrackAndIndicator">Space between track and indicator.</param>
        /// <param name="curSpaceBetweenThumbAndTooltip">Space between thumb and tooltip.</param>
        /// <param name="curThumbSize">Size of thumb.</param>
        /// <param name="curVal">Current value.</param>
        /// <param name="minVal">Min value.</param>
        /// <param name="maxVal">Max value.</param>
        /// <param name="loadingVal">Loading value.</param>
        /// <param name="isLoadingValueValid">Whether loading value is valid or not.</param>
        /// <param name="thick">Track thick.</param>
        private void UpdateValueForOtherDirection(Size2D indicatorRootViewSize, float curSpaceBetweenTrackAndIndicator, float curSpaceBetweenThumbAndTooltip, Size2D curThumbSize, int curVal, int minVal, int maxVal, int loadingVal, bool isLoadingValueValid, float thick)
        {
            // Same mapping along the height. Positions become negative Y because the views hang
            // from the bottom centre.
            float height = this.Size2D.Height - indicatorRootViewSize.Height * 2 - curSpaceBetweenTrackAndIndicator * 2;
            float pos;

            if (curVal == minVal)
            {
                pos = 0;
            }
            else if (curVal == maxVal)
            {
                pos = height;
            }
            else
            {
                float percent = Math.Abs((float)(curVal - minVal) / (float)(maxVal - minVal));
                pos = (int)(percent * height + 0.5f);
            }

            currentSlidedOffset = pos;

            if (slidedTrack != null)
            {
                TNLog.D("slidedTrack, width = " + thick.ToString() + ", height = " + pos.ToString());

                slidedTrack.Size2D = new Size2D((int)thick, (int)pos);
            }

            if (thumbImage != null)
            {
                // Centres the thumb on the value point and moves it up: for pos 100, a 40-high
                // thumb and a gap of 10, Y = -(100 - 20 + 10) = -90.
                thumbImage.Position = new Position(0, -(pos - curThumbSize.Height / 2f + curSpaceBetweenTrackAndIndicator), 0);
            }

            if (tooltip != null)
            {
                if (stateTooltipTextCustomizedEnabled == false)
                {
                    tooltip.Text = curVal.ToString();
                }
                else
                {
                    if (tooltipText != null)
                    {
                        tooltip.Text = tooltipText;
                    }
                    else
                    {
                        tooltip.Text = string.Empty;
                    }
                }

                TooltipPosition curTooltipPos = CurrentTooltipPosition();

                float tooltipWidth = tooltip.SizeWidth;
                float tooltipHeight = tooltip.SizeHeight;
                TNLog.D("tooltipWidth = " + tooltipWidth.ToString() + ", tooltipHeight = " + tooltipHeight.ToString());

                float posX = 0;
                // The tooltip's centre is at the value point's height.
                float posY = -(pos + curSpaceBetweenTrackAndIndicator);


                if (curTooltipPos == TooltipPosition.Left)
                {
                    // Left of the thumb by half the tooltip width, the gap and half the thumb
                    // width; any other position puts the tooltip on the right.
                    posX = -tooltipWidth / 2 - curSpaceBetweenThumbAndTooltip - curThumbSize.Width / 2f;
                }
                else
                {
                    posX = tooltipWidth / 2 + curSpaceBetweenThumbAndTooltip + curThumbSize.Width / 2f;
                }

                // With a right-to-left parent direction, the horizontal offset is mirrored, so
                // Left and Right swap sides.
                if(uiDirection == UIDirection.Rtl)
                {
                    TNLog.D("uiDirection == UIDirection.RTL, tooltip posX should reverse");

                    posX = -posX;
                }

                tooltip.Position = new Position((int)posX, (int)posY, 0);
            }

            if (isLoadingValueValid)
            {
                float loadingPos;

                if (loadingVal == minVal)
                {
                    loadingPos = 0;
                }
                else if (loadingVal == maxVal)
                {
                    loadingPos = height;
                }
                else
                {
                    float percent = Math.Abs((float)(loadingVal - minVal) / (float)(maxVal - minVal));
                    loadingPos = (int)(percent * height + 0.5f);
                }

                if (loadingTrack != null)
                {
                    loadingTrack.Size2D = new Size2D((int)thick, (int)loadingPos);
                }
            }
        }

        /// <summary>
        /// Update value to change position of current value thumb and loading value track.
        /// </summary>
        private void UpdateValue()
        {
            TNLog.D("update value");

            // Draws nothing until all three values exist; a partly configured slider is only
            // logged.
            if (!curValue.HasValue || !minValue.HasValue || !maxValue.HasValue)
            {
                TNLog.E("Error! value is null.");

                return;
            }

            int curVal = (int)curValue;
            int minVal = (int)minValue;
            int maxVal = (int)maxValue;

            int loadingVal = 0;

            // A missing loading value counts as 0. That is out of range whenever min is above 0,
            // for example min 10, and then only the loading track is skipped.
            if (loadingValue != null)
            {
                loadingVal = (int)loadingValue;
            }

            TNLog.D("maxVal = " + maxVal.ToString() + ", minVal = " + minVal.ToString());
            TNLog.D("curVal = " + curVal.ToString() + ", loadingVal = " + loadingVal.ToString());

            // A range with min >= max has no length to map onto, so nothing is drawn.
            if (minVal >= maxVal)
            {
                TNLog.E("Error! min/max value is wrong.");

                return;
            }

            // An out-of-range current value leaves the previous drawing in place.
            if ((curVal < minVal) || (curVal > maxVal))
            {
                TNLog.E("Error! current value is wrong.");

                return;
            }

            // Without merged attributes there is nothing to lay out against.
            if (sliderAttrs == null)
            {
                TNLog.D("slider attributes is null.");

                return;
            }

            // An invalid loading value does not stop the rest of the drawing; it only skips the
            // loading track.
            bool isLoadingValueValid = false;

            if ((loadingVal < minVal) || (loadingVal > maxVal))
            {
                TNLog.E("Error! loading value is wrong.");
            }
            else
            {
                isLoadingValueValid = true;
            }

            // All layout inputs are resolved once here and passed down, so both direction helpers
            // work from the same snapshot.
            Size2D curIndicatorSize = CurrentIndicatorSize();
            Size2D curThumbSize = CurrentThumbSize();
            float curSpaceBetweenTrackAndIndicator = CurrentSpaceBetweenTrackAndIndicator();
            float curSpaceBetweenThumbAndTooltip = CurrentSpaceBetweenThumbAndTooltip();
            float curTrackThick = CurrentTrackThick();
            DirectionType curDirection = CurrentDirection();

            if (curDirection == DirectionType.Horizontal)
            {
                UpdateValueForOnHorizontal(curIndicatorSize, curSpaceBetweenTrackAndIndicator, curSpaceBetweenThumbAndTooltip, curThumbSize, curVal, minVal, maxVal, loadingVal, isLoadingValueValid, curTrackThick);
            }
            else
            {
                UpdateValueForOtherDirection(curIndicatorSize, curSpaceBetweenTrackAndIndicator, curSpaceBetweenThumbAndTooltip, curThumbSize, curVal, minVal, maxVal, loadingVal, isLoadingValueValid, curTrackThick);
            }
        }

        /// <summary>
        /// Calculate the current internal current value based on thumb's position.
        /// </summary>
        /// <param name="offsetX">The X offset of thumb move.</param>
        /// <returns>Current value.</returns>
        private int CalculateCurrentValue(float offsetX)
        {
            // Applies a pan displacement. The offset moves by the displacement, and drawing and
            // value are clamped to [0, track length]. The value is stored in curValue directly,
            // without going through UpdateValue.
            float curSpaceBetweenTrackAndIndicator = CurrentSpaceBetweenTrackAndIndicator();
            Size2D curIndicatorSize = CurrentIndicatorSize();
            DirectionType curDirection = CurrentDirection();

            if (curDirection == DirectionType.Horizontal)
            {
                // The sum is kept unclamped while the drag lasts; the branches below clamp only
                // what is drawn and the value.
                currentSlidedOffset += offsetX;
                float width = this.Size2D.Width - curIndicatorSize.Width * 2 - curSpaceBetweenTrackAndIndicator * 2;
                // Half the thumb width, used to centre the thumb on the offset.
                float thumbWidth = thumbImage.Size2D.Width / 2f;

                if (currentSlidedOffset < 0)
                {
                    thumbImage.PositionX = curSpaceBetweenTrackAndIndicator - thumbWidth;
                    slidedTrack.SizeWidth = 0;
                    // Past the start: the thumb is centred on the track start and the value
                    // becomes MinValue.
                    curValue = minValue;
                }
                else if (currentSlidedOffset > width)
                {
                    // Past the end: everything is pinned to the track end and the value becomes
                    // MaxValue.
                    thumbImage.PositionX = width + curSpaceBetweenTrackAndIndicator - thumbWidth;
                    slidedTrack.SizeWidth = width;
                    curValue = maxValue;
                }
                else
                {
                    thumbImage.PositionX = currentSlidedOffset + curSpaceBetweenTrackAndIndicator - thumbWidth;
                    slidedTrack.SizeWidth = (int)currentSlidedOffset;
                    // Linear inverse of UpdateValue's mapping, with rounding. Example: offset 440
                    // on an 880 track with range [0, 100] gives 440 / 880 * 100 + 0.5 + 0 = 50.5,
                    // truncated to 50.
                    curValue = (int)(currentSlidedOffset / width * (maxValue - minValue) + 0.5f + minValue);
                }

                if (tooltip != null)
                {
                    if (stateTooltipTextCustomizedEnabled == false)
                    {
                        tooltip.Text = ((int)curValue).ToString();
                    }
                    else
                    {
                        if (tooltipText != null)
                        {
                            tooltip.Text = tooltipText;
                        }
                        else
                        {
                            tooltip.Text = string.Empty;
                        }
                    }

                    // The tooltip follows the clamped offset and moves only along X.
                    if (currentSlidedOffset < 0)
                    {
                        tooltip.PositionX = curSpaceBetweenTrackAndIndicator;
                    }
                    else if (currentSlidedOffset > width)
                    {
                        tooltip.PositionX = width + curSpaceBetweenTrackAndIndicator;
                    }
                    else
                    {
                        tooltip.PositionX = currentSlidedOffset + curSpaceBetweenTrackAndIndicator;
                    }
                }
            }
            else
            {
                // Vertical: screen Y grows downward, so a downward drag lowers the offset.
                currentSlidedOffset -= offsetX;
                float height = this.Size2D.Height - curIndicatorSize.Height * 2 - curSpaceBetweenTrackAndIndicator * 2;
                float thumbHeightOffset = thumbImage.Size2D.Height / 2f;

                if (currentSlidedOffset < 0)
                {
                    // Before the start, the thumb is centred on the bottom end of the track.
                    thumbImage.PositionY = -(curSpaceBetweenTrackAndIndicator - thumbHeightOffset);
                    slidedTrack.SizeHeight = 0;
                    curValue = minValue;
                }
                else if (currentSlidedOffset > height)
                {
                    thumbImage.PositionY = -(height + curSpaceBetweenTrackAndIndicator - thumbHeightOffset);
                    slidedTrack.SizeHeight = height;
                    curValue = maxValue;
                }
                else
                {
                    thumbImage.PositionY = -(currentSlidedOffset - thumbHeightOffset + curSpaceBetweenTrackAndIndicator);
                    slidedTrack.SizeHeight = (int)currentSlidedOffset;
                    // Example: offset 100 on a 400 track with range [0, 10] gives 100 / 400 * 10 +
                    // 0.5 = 3.0, stored as 3.
                    curValue = (int)(currentSlidedOffset / height * (maxValue - minValue) + 0.5f + minValue);
                }

                if (tooltip != null)
                {
                    if (stateTooltipTextCustomizedEnabled == false)
                    {
                        tooltip.Text = ((int)curValue).ToString();
                    }
                    else
                    {
                        if (tooltipText != null)
                        {
                            tooltip.Text = tooltipText;
                        }
                        else
                        {
                            tooltip.Text = string.Empty;
                        }
                    }

                    // The tooltip follows the clamped offset and moves only along Y.
                    if (currentSlidedOffset < 0)
                    {
                        tooltip.PositionY = -curSpaceBetweenTrackAndIndicator;
                    }
                    else if (currentSlidedOffset > height)
                    {
                        tooltip.PositionY = -height - curSpaceBetweenTrackAndIndicator;
                    }
                    else
                    {
                        tooltip.PositionY = -currentSlidedOffset - curSpaceBetweenTrackAndIndicator;
                    }
                }
            }

            // Returns the stored value, which the pan handler forwards to PanGestureEvent
            // subscribers.
            return (int)curValue;
        }

        /// <summary>
        /// Callback method for PanGestureEvent.
        /// </summary>
        /// <param name="sender">The Attributes of the Slider.</param>
        /// <param name="e">The PanGestureEventArgs.</param>
        private void OnPanGestureEvent(object sender, PanGestureEventArgs e)
        {
            TNLog.I("on pan gesture move event");

            // Raised only from pan handling, not from CurrentValue changes or touches.
            panGestureEventHandler?.Invoke(sender, e);
        }

        private bool OnTouchEvent(object source, TouchEventArgs e)
        {
            // Only the Down state of the first touch point counts; moves and releases on the track
            // are ignored.
            PointStateType state = e.Touch.GetState(0);

            if (state == PointStateType.Down)
            {
                Vector2 tempPosition = e.Touch.GetLocalPosition(0);
                ChangeValueByTouch(tempPosition);
            }

            // Returning false leaves the touch unconsumed, so it can also reach other handlers.
            return false;
        }

        private void ChangeValueByTouch(Vector2 pos)
        {
            // Jumps straight to the touched point on the background track. The value is stored in
            // curValue, and PanGestureEvent is not raised.
            DirectionType curDirection = CurrentDirection();
            float curSpaceBetweenTrackAndIndicator = CurrentSpaceBetweenTrackAndIndicator();
            Size2D curIndicatorSize = CurrentIndicatorSize();
            TNLog.I("pos.X = " + pos.X.ToString() + ", pos.Y = " + pos.Y.ToString() + ", direction = " + curDirection.ToString());

            if (curDirection == DirectionType.Horizontal)
            {
                float thumbWidth = thumbImage.Size2D.Width / 2f;
                // The local X on bgTrack is already measured from the track start, because bgTrack
                // begins at the track gap. Example: a touch at x 220 on an 880 track with range
                // [0, 100] gives 220 / 880 * 100 + 0.5 = 25.5, stored as 25.
                currentSlidedOffset = pos.X;
                thumbImage.PositionX = currentSlidedOffset + curSpaceBetweenTrackAndIndicator - thumbWidth;
                slidedTrack.SizeWidth = (int)currentSlidedOffset;
                float width = this.Size2D.Width - curIndicatorSize.Width * 2 - curSpaceBetweenTrackAndIndicator * 2;
                curValue = (int)(currentSlidedOffset / width * (maxValue - minValue) + 0.5f + minValue);

                if (tooltip != null)
                {
                    if (stateTooltipTextCustomizedEnabled == false)
                    {
                        tooltip.Text = curValue.ToString();
                    }
                    else
                    {
                        if (tooltipText != null)
                        {
                            tooltip.Text = tooltipText;
                        }
                        else
                        {
                            tooltip.Text = string.Empty;
                        }
                    }

                    tooltip.PositionX = currentSlidedOffset + curSpaceBetweenTrackAndIndicator;
                }
            }
            else
            {
                float thumbHeight = thumbImage.Size2D.Height / 2f;
                float height = this.Size2D.Height - curIndicatorSize.Height * 2 - curSpaceBetweenTrackAndIndicator * 2;
                // Local Y grows downward from the top of bgTrack, whose height equals the track
                // length, so the offset from the bottom is the height minus Y. Example: a height
                // of 400 and a touch at y 100 give an offset of 300.
                currentSlidedOffset = height - pos.Y;
                thumbImage.PositionY = -(currentSlidedOffset - thumbHeight + curSpaceBetweenTrackAndIndicator);
                slidedTrack.SizeHeight = (int)currentSlidedOffset;
                curValue = (int)(currentSlidedOffset / height * (maxValue - minValue) + 0.5f + minValue);

                if (tooltip != null)
                {
                    if (stateTooltipTextCustomizedEnabled == false)
                    {
                        tooltip.Text = curValue.ToString();
                    }
                    else
                    {
                        if (tooltipText != null)
                        {
                            tooltip.Text = tooltipText;
                        }
                        else
                        {
                            tooltip.Text = string.Empty;
                        }
                    }

                    // The tooltip's centre is raised to the touched height.
                    tooltip.PositionY = -(currentSlidedOffset + curSpaceBetweenTrackAndIndicator);
                }
            }
        }

    }

}
