// Stand-in for NUI's text label (Tizen.NUI.BaseComponents.TextLabel): keeps its text and text
// settings (read back); draws nothing. A translatable text shows its id as the text.
namespace Tizen.NUI.BaseComponents
{
    public class TextLabel : View
    {
        private string _translatableText;

        /// <summary>
        /// The native property indexes of a text label.
        /// </summary>
        public class Property
        {
            public static readonly int TEXT = Tizen.NUI.Interop.TextLabel.TextGet();
            public static readonly int UNDERLINE = Tizen.NUI.Interop.TextLabel.UnderlineGet();
            public static readonly int SHADOW = Tizen.NUI.Interop.TextLabel.ShadowGet();
            public static readonly int TextDirection = Tizen.NUI.Interop.TextLabel.TextDirectionGet();
        }

        public TextLabel()
        {
        }

        public TextLabel(string text)
        {
            Text = text ?? "";
        }

        public string Text { get; set; } = "";

        public string TranslatableText
        {
            get => _translatableText;
            set
            {
                _translatableText = value;
                Text = value ?? "";
            }
        }

        public string FontFamily { get; set; } = "";

        public float PointSize { get; set; }

        public float PixelSize { get; set; }

        public Color TextColor { get; set; } = new Color(0, 0, 0, 1);

        public HorizontalAlignment HorizontalAlignment { get; set; } = HorizontalAlignment.Begin;

        public VerticalAlignment VerticalAlignment { get; set; } = VerticalAlignment.Top;

        public bool MultiLine { get; set; }

        public bool UnderlineEnabled { get; set; }

        public bool Ellipsis { get; set; } = true;

        public bool EnableMarkup { get; set; }

        public bool EnableAutoScroll { get; set; }

        public bool MatchSystemLanguageDirection { get; set; }

        public float LineSpacing { get; set; }

        public float MinLineSize { get; set; }

        public int AutoScrollSpeed { get; set; }

        public int AutoScrollLoopCount { get; set; }

        public float AutoScrollLoopDelay { get; set; }

        public float AutoScrollGap { get; set; }

        public AutoScrollStopMode AutoScrollStopMode { get; set; } = AutoScrollStopMode.FinishLoop;

        /// <summary>
        /// The lines of the text: one per line break, plus one.
        /// </summary>
        public int LineCount => Text.Split('\n').Length;

        public Vector3 NaturalSize => GetNaturalSize();

        public Size2D NaturalSize2D => new Size2D((int)GetNaturalSize().Width, (int)GetNaturalSize().Height);

        /// <summary>
        /// The height the text takes in a width: one line per width's worth of natural width.
        /// </summary>
        public float GetHeightForWidth(float width)
        {
            Vector3 natural = GetNaturalSize();
            if (width <= 0 || !MultiLine)
            {
                return natural.Height;
            }
            return natural.Height * (float)global::System.Math.Max(1, global::System.Math.Ceiling(natural.Width / width));
        }

        /// <summary>
        /// The size the text takes: its length in half point sizes by one line (no font is measured).
        /// </summary>
        public Vector3 GetNaturalSize() => new Vector3(Text.Length * PointSize / 2, PointSize, 0);
    }
}
