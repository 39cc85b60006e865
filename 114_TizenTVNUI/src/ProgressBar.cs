/*
 * Draws a value between MinValue and MaxValue as three stacked image views: a track that fills the
 * control, a buffer bar and a progress bar whose lengths UpdateValue sets from the base class's
 * ratios. Initialize builds the views right after the base constructor. OnUpdate restyles them
 * when it receives ProgressBar.Attributes, and the bars are resized each time BufferValue or the
 * attributes change. An explicit Dispose releases the three views and nulls them, after which
 * UpdateValue does nothing.
 */
using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// ProgressBar shows how far a value stands between MinValue and MaxValue: a track with a
    /// progress bar over it whose length follows CurrentValue (and a buffer bar behind it).
    /// It is inherited from RangeBar.
    /// </summary>
    public class ProgressBar : RangeBar
    {
        /// <summary>
        /// Private copy of the last ProgressBar attributes given to OnUpdate; while it is null the
        /// bars are laid out horizontally, since UpdateValue reads Direction through ?.
        /// </summary>
        private ProgressBar.Attributes progressBarAttrs = null;
        private ImageView trackView = null;
        private ImageView bufferView = null;
        private ImageView progressView = null;

        private uint bufferValue = 0;

        /// <summary>
        /// Create an instance of ProgressBar.
        /// </summary>
        public ProgressBar() : this((Attributes)null)
        {
        }

        /// <summary>
        /// Create an instance of ProgressBar with style accord values in theme.
        /// </summary>
        /// <param name="style">element's style in theme.</param>
        public ProgressBar(string style) : base(style, "ProgressBar")
        {
            TNLog.I("style = " + style + ";");
            Initialize();
        }

        /// <summary>
        /// Create an instance of ProgressBar with Attributes.
        /// </summary>
        /// <param name="attrs">component attributes.</param>
        public ProgressBar(Attributes attrs) : base(attrs, "ProgressBar")
        {
            Initialize();
        }

        /// <summary>
        /// The look of the bar.
        /// </summary>
        public enum Style
        {
            White,
            WhiteBuffering,
            WhiteRecording,
            WhiteTimeShift,
            Black,
            BlackBuffering,
            BlackRecording,
            BlackTimeShift
        }

        /// <summary>
        /// The buffered value (drawn behind the progress), kept between MinValue and MaxValue.
        /// </summary>
        public uint BufferValue
        {
            get => bufferValue;
            set
            {
                // Stored as given; UpdateValue then writes back the base class's Clamp result, so
                // the getter reads that value once the views exist.
                bufferValue = value;
                UpdateValue();
            }
        }

        protected override void OnUpdate(Control.Attributes attributes)
        {
            base.OnUpdate(attributes);
            Attributes attrs = attributes as Attributes;
            // Attributes of the base Control type alone carry nothing for the bar, so only the
            // base update applies and the views keep their colors and sizes.
            if (attrs == null)
            {
                return;
            }
            // Cloned so that later changes to the caller's object do not reach this bar; the clone
            // gets its own AnimationAttrs.
            progressBarAttrs = attrs.Clone() as Attributes;
            ApplyAttributes(this, progressBarAttrs);
            // A null color leaves that view's current background as it is.
            if (progressBarAttrs.TrackColor != null) trackView.BackgroundColor = progressBarAttrs.TrackColor;
            if (progressBarAttrs.BufferColor != null) bufferView.BackgroundColor = progressBarAttrs.BufferColor;
            if (progressBarAttrs.ProgressColor != null) progressView.BackgroundColor = progressBarAttrs.ProgressColor;
            UpdateValue();
        }

        private void Initialize()
        {
            trackView = new ImageView() { WidthResizePolicy = ResizePolicyType.FillToParent, HeightResizePolicy = ResizePolicyType.FillToParent };
            bufferView = new ImageView();
            progressView = new ImageView();
            // Added in the layering the class summary describes: track at the back, then buffer,
            // then progress in front.
            Add(trackView);
            Add(bufferView);
            Add(progressView);
            UpdateValue();
        }

        protected override void UpdateValue()
        {
            // Null before Initialize creates the views and after an explicit Dispose; nothing is
            // sized then, and bufferValue is left as stored.
            if (progressView == null)
            {
                return;
            }
            float ratio = CurrentRatio();
            bufferValue = Clamp(bufferValue);
            // Horizontal unless Direction is Vertical. Example: width 400, CurrentRatio 0.25 and a
            // buffer ratio of 0.5 give a progress bar 100 wide and a buffer bar 200 wide, both at
            // full height; vertical bars use the height as length and keep the full width.
            bool vertical = progressBarAttrs?.Direction == DirectionType.Vertical;
            float length = vertical ? SizeHeight : SizeWidth;
            progressView.Size = BarSize(vertical, length * ratio);
            bufferView.Size = BarSize(vertical, length * Ratio(bufferValue));
        }

        private Size BarSize(bool vertical, float length)
        {
            // Only the length axis follows the value; the other axis copies the control's own
            // size, and depth is 0.
            return vertical ? new Size(SizeWidth, length, 0) : new Size(length, SizeHeight, 0);
        }

        protected override void Dispose(DisposeTypes type)
        {
            if (type == DisposeTypes.Explicit)
            {
                // Only an explicit dispose releases the child views; nulling them turns later
                // UpdateValue calls into no-ops.
                trackView?.Dispose();
                bufferView?.Dispose();
                progressView?.Dispose();
                trackView = bufferView = progressView = null;
            }
            base.Dispose(type);
        }

        /// <summary>
        /// The timing of the buffering animation.
        /// </summary>
        public class AnimationAttributes
        {
            public int Part1Duration;
            public int Part2Duration;
            public float OffsetX;
            public float OpacityMin;
            public float OpacityMax;

            public AnimationAttributes Clone()
            {
                return MemberwiseClone() as AnimationAttributes;
            }
        }

        /// <summary>
        /// The attributes of ProgressBar.
        /// </summary>
        public new class Attributes : Control.Attributes
        {
            public DirectionType? Direction = null;
            public ProgressBar.Style? style = null;
            public Color TrackColor = null;
            public Color ProgressColor = null;
            public Color BufferColor = null;
            public float? DisabledOpacity = null;
            public string LoadingImageURL = null;
            public AnimationAttributes AnimationAttrs = null;

            public Attributes() : base()
            {
            }

            public Attributes(Attributes attrs) : base(attrs)
            {
                // A null source leaves every field of this class null, so OnUpdate applies no
                // color from it.
                if (attrs == null)
                {
                    return;
                }
                Direction = attrs.Direction;
                style = attrs.style;
                TrackColor = attrs.TrackColor;
                ProgressColor = attrs.ProgressColor;
                BufferColor = attrs.BufferColor;
                DisabledOpacity = attrs.DisabledOpacity;
                LoadingImageURL = attrs.LoadingImageURL;
                // Cloned so the two Attributes objects never share one AnimationAttributes.
                AnimationAttrs = attrs.AnimationAttrs?.Clone();
            }

            public override Control.Attributes Clone()
            {
                return new Attributes(this);
            }
        }
    }
}
