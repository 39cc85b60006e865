using Tizen.NUI;
using Tizen.NUI.BaseComponents;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// A tooltip bubble: a background image, an arrow pointing at its owner, an optional icon and
    /// a text. It starts hidden; Show shows it (for a duration in milliseconds, 0 for no limit),
    /// Hide hides it.
    /// </summary>
    public class Tooltip : Control
    {
        /// <summary>
        /// Where the arrow stands on the bubble.
        /// </summary>
        public enum ArrowImagePosition
        {
            BottomCenter = 0,
            TopCenter,
            LeftCenter,
            RightCenter,
        }

        /// <summary>
        /// The attributes of the tooltip.
        /// </summary>
        public new class Attributes : Control.Attributes
        {
            /// <summary>
            /// The arrow images (bottom, top, left, right), its offsets and size.
            /// </summary>
            public class ArrowAttributes
            {
                public string[] ResourceUrl;
                public float XOffset;
                public float YOffset;
                public Size Size;

                public ArrowAttributes()
                {
                }

                public ArrowAttributes(ArrowAttributes attrs)
                {
                    if (attrs == null) return;
                    ResourceUrl = attrs.ResourceUrl?.Clone() as string[];
                    XOffset = attrs.XOffset;
                    YOffset = attrs.YOffset;
                    if (attrs.Size != null) Size = new Size(attrs.Size.Width, attrs.Size.Height, attrs.Size.Depth);
                }
            }

            public ImageAttributes BackgroundAttrs;
            public TextAttributes TextAttrs;
            public ImageAttributes IconAttrs;
            public ArrowAttributes ArrowAttrs;
            public int? TextMaxLength;

            public Attributes() : base()
            {
            }

            public Attributes(Attributes attrs) : base(attrs)
            {
                if (attrs == null) return;
                BackgroundAttrs = attrs.BackgroundAttrs?.Clone() as ImageAttributes;
                TextAttrs = attrs.TextAttrs?.Clone() as TextAttributes;
                IconAttrs = attrs.IconAttrs?.Clone() as ImageAttributes;
                ArrowAttrs = attrs.ArrowAttrs == null ? null : new ArrowAttributes(attrs.ArrowAttrs);
                TextMaxLength = attrs.TextMaxLength;
            }

            public override Control.Attributes Clone()
            {
                return new Attributes(this);
            }
        }

        private readonly ImageView background;
        private readonly ImageView arrow;
        private readonly ImageView icon;
        private readonly TextLabel text;
        private ArrowImagePosition arrowPosition = ArrowImagePosition.TopCenter;
        private Timer hideTimer;

        public Tooltip() : base()
        {
            Focusable = false;
            background = new ImageView() { Name = "tooltip background" };
            arrow = new ImageView() { Name = "tooltip arrow" };
            icon = new ImageView() { Name = "tooltip icon" };
            text = new TextLabel() { Name = "tooltip text" };
            Add(background);
            Add(arrow);
            Add(icon);
            Add(text);
            Hide();
        }

        public Tooltip(Attributes attrs) : this()
        {
            Update(attrs);
        }

        /// <summary>
        /// The text of the tooltip.
        /// </summary>
        public string Text
        {
            get => text.Text;
            set => text.Text = value;
        }

        /// <summary>
        /// Whether the bubble takes the width of its text.
        /// </summary>
        public bool IsNaturalWidth { get; set; }

        /// <summary>
        /// Where the arrow stands; it takes the matching arrow image of the attributes.
        /// </summary>
        public ArrowImagePosition ArrowPosition
        {
            get => arrowPosition;
            set
            {
                arrowPosition = value;
                Attributes a = attrs as Attributes;
                string[] urls = a?.ArrowAttrs?.ResourceUrl;
                if (urls != null && (int)value < urls.Length)
                {
                    arrow.ResourceUrl = urls[(int)value];
                }
            }
        }

        protected override void OnUpdate(Control.Attributes attributes)
        {
            base.OnUpdate(attributes);
            Attributes a = attributes as Attributes;
            if (a == null)
            {
                return;
            }
            ApplyAttributes(background, a.BackgroundAttrs);
            ApplyAttributes(icon, a.IconAttrs);
            ApplyAttributes(text, a.TextAttrs);
            if (a.BackgroundAttrs?.Size != null)
            {
                Size = a.BackgroundAttrs.Size;
            }
            if (a.ArrowAttrs?.Size != null)
            {
                arrow.Size = a.ArrowAttrs.Size;
            }
            ArrowPosition = arrowPosition;
        }

        /// <summary>
        /// Shows the tooltip with no time limit.
        /// </summary>
        public new void Show()
        {
            Show(0, false, 0);
        }

        /// <summary>
        /// Shows the tooltip for a duration in milliseconds (0 for no limit).
        /// </summary>
        public void Show(uint duration)
        {
            Show(duration, false, 0);
        }

        /// <summary>
        /// Shows the tooltip; a duration above 0 hides it again after that many milliseconds.
        /// </summary>
        public void Show(uint duration, bool animation, int offset)
        {
            StopTimer();
            base.Show();
            if (duration > 0)
            {
                hideTimer = new Timer(duration);
                hideTimer.Tick += (s, e) => { base.Hide(); hideTimer = null; return false; };
                hideTimer.Start();
            }
        }

        /// <summary>
        /// Hides the tooltip.
        /// </summary>
        public new void Hide()
        {
            Hide(false);
        }

        /// <summary>
        /// Hides the tooltip (with or without the fade; the fade is not drawn).
        /// </summary>
        public void Hide(bool animation)
        {
            StopTimer();
            base.Hide();
        }

        /// <summary>
        /// Hides the tooltip (the fade and the arrow motion are not drawn).
        /// </summary>
        public void Hide(bool animation, bool arrowAnimation)
        {
            Hide(animation);
        }

        private void StopTimer()
        {
            hideTimer?.Stop();
            hideTimer = null;
        }

        protected override void Dispose(DisposeTypes type)
        {
            StopTimer();
            base.Dispose(type);
        }
    }
}
