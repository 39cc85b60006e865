using Tizen.NUI;

namespace Tizen.TV.NUI
{
    /// <summary>
    /// @brief Text label styling attributes
    /// <para> The text label's attribute class can be cloned using Clone() method.
    /// Any existing text styling attributes are copied to the cloned instance. A null field (or
    /// nullable value) leaves the label's own value unchanged when the attributes are applied. </para>
    /// </summary>
    public class TextAttributes : ViewAttributes
    {
        public string Text;
        public string FontFamily;
        public float? PointSize;
        public Color TextColor;
        /// <summary>
        /// The colour chip (ColorChipTable name) that gives the text colour.
        /// </summary>
        public string ColorChip;
        public HorizontalAlignment? HorizontalAlignment;
        public VerticalAlignment? VerticalAlignment;
        public bool? EnableAutoScroll;
        public bool? MultiLine;
        public bool? Ellipsis;
        public int? AutoScrollSpeed;
        public float? AutoScrollLoopDelay;
        public AutoScrollStopMode? AutoScrollStopMode;
        public float? AutoScrollGap;
        public int? AutoScrollLoopCount;

        /// <summary>
        /// The constructor
        /// </summary>
        public TextAttributes() : base()
        {
        }

        /// <summary>
        /// The constructor with parameter
        /// </summary>
        public TextAttributes(TextAttributes attrs) : base(attrs)
        {
            if (attrs == null) return;
            Text = attrs.Text;
            FontFamily = attrs.FontFamily;
            PointSize = attrs.PointSize;
            if (attrs.TextColor != null)
                TextColor = new Color(attrs.TextColor.R, attrs.TextColor.G, attrs.TextColor.B, attrs.TextColor.A);
            ColorChip = attrs.ColorChip;
            HorizontalAlignment = attrs.HorizontalAlignment;
            VerticalAlignment = attrs.VerticalAlignment;
            EnableAutoScroll = attrs.EnableAutoScroll;
            MultiLine = attrs.MultiLine;
            Ellipsis = attrs.Ellipsis;
            AutoScrollSpeed = attrs.AutoScrollSpeed;
            AutoScrollLoopDelay = attrs.AutoScrollLoopDelay;
            AutoScrollStopMode = attrs.AutoScrollStopMode;
            AutoScrollGap = attrs.AutoScrollGap;
            AutoScrollLoopCount = attrs.AutoScrollLoopCount;
        }

        /// <summary>
        /// Create copy of attributes for text label styling
        /// </summary>
        public override ViewAttributes Clone()
        {
            return new TextAttributes(this);
        }
    }
}
