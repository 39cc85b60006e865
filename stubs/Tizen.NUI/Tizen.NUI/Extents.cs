// Stand-in for NUI's extents (Tizen.NUI.Extents): start, end, top and bottom widths of a margin
// or padding.
namespace Tizen.NUI
{
    /// <summary>
    /// A plain value holder that is not disposable, unlike NUI's Extents, which wraps a native
    /// object.
    /// </summary>
    public class Extents
    {
        public Extents()
        {
        }

        public Extents(ushort start, ushort end, ushort top, ushort bottom)
        {
            Start = start;
            End = end;
            Top = top;
            Bottom = bottom;
        }

        public Extents(uint start, uint end, uint top, uint bottom) : this((ushort)start, (ushort)end, (ushort)top, (ushort)bottom)
        {
        }

        public ushort Start { get; set; }
        public ushort End { get; set; }
        public ushort Top { get; set; }
        public ushort Bottom { get; set; }

        public override bool Equals(object obj) => obj is Extents e && e.Start == Start && e.End == End && e.Top == Top && e.Bottom == Bottom;

        public override int GetHashCode() => (Start, End, Top, Bottom).GetHashCode();
    }
}
