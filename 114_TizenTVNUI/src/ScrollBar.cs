using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// ScrollBar shows where a scrolled view stands: a track with a thumb of ThumbSize on it whose
    /// position follows CurrentValue between MinValue and MaxValue.
    /// It is inherited from RangeBar.
    /// </summary>
    public class ScrollBar : RangeBar
    {
        private ScrollBar.Attributes scrollBarAttrs = null;
        private View trackView = null;
        private View thumbView = null;

        /// <summary>
        /// Create an instance of ScrollBar.
        /// </summary>
        public ScrollBar() : this((Attributes)null)
        {
        }

        /// <summary>
        /// Create an instance of ScrollBar with style accord values in theme.
        /// </summary>
        /// <param name="style">element's style in theme.</param>
        public ScrollBar(string style) : base(style, "ScrollBar")
        {
            TNLog.I("style = " + style + ";");
            Initialize();
        }

        /// <summary>
        /// Create an instance of ScrollBar with Attributes.
        /// </summary>
        /// <param name="attrs">component attributes.</param>
        public ScrollBar(Attributes attrs) : base(attrs, "ScrollBar")
        {
            Initialize();
        }

        /// <summary>
        /// The size of the thumb.
        /// </summary>
        public Size ThumbSize
        {
            get => thumbView.Size;
            set
            {
                thumbView.Size = value;
                UpdateValue();
            }
        }

        protected override void OnUpdate(Control.Attributes attributes)
        {
            base.OnUpdate(attributes);
            Attributes attrs = attributes as Attributes;
            if (attrs == null)
            {
                return;
            }
            scrollBarAttrs = attrs.Clone() as Attributes;
            ApplyAttributes(this, scrollBarAttrs);
            if (scrollBarAttrs.TrackColor != null) trackView.BackgroundColor = scrollBarAttrs.TrackColor;
            if (scrollBarAttrs.ThumbColor != null) thumbView.BackgroundColor = scrollBarAttrs.ThumbColor;
            UpdateValue();
        }

        private void Initialize()
        {
            trackView = new View() { WidthResizePolicy = ResizePolicyType.FillToParent, HeightResizePolicy = ResizePolicyType.FillToParent };
            thumbView = new View();
            Add(trackView);
            Add(thumbView);
        }

        protected override void UpdateValue()
        {
            if (thumbView == null)
            {
                return;
            }
            float ratio = CurrentRatio();
            if (scrollBarAttrs?.Direction == DirectionType.Vertical)
            {
                thumbView.Position = new Position(0, (SizeHeight - thumbView.SizeHeight) * ratio, 0);
            }
            else
            {
                thumbView.Position = new Position((SizeWidth - thumbView.SizeWidth) * ratio, 0, 0);
            }
        }

        protected override void Dispose(DisposeTypes type)
        {
            if (type == DisposeTypes.Explicit)
            {
                trackView?.Dispose();
                thumbView?.Dispose();
                trackView = thumbView = null;
            }
            base.Dispose(type);
        }

        /// <summary>
        /// The attributes of ScrollBar.
        /// </summary>
        public new class Attributes : Control.Attributes
        {
            public DirectionType? Direction = null;
            public Color ThumbColor = null;
            public Color TrackColor = null;

            public Attributes() : base()
            {
            }

            public Attributes(Attributes attrs) : base(attrs)
            {
                if (attrs == null)
                {
                    return;
                }
                Direction = attrs.Direction;
                ThumbColor = attrs.ThumbColor;
                TrackColor = attrs.TrackColor;
            }

            public override Control.Attributes Clone()
            {
                return new Attributes(this);
            }
        }
    }
}
