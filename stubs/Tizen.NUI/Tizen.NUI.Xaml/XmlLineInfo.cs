// Stand-in for NUI's XAML source position (Tizen.NUI.Xaml.XmlLineInfo).
namespace Tizen.NUI.Xaml
{
    public class XmlLineInfo
    {
        public XmlLineInfo(int linenumber, int lineposition)
        {
            LineNumber = linenumber;
            LinePosition = lineposition;
        }

        public int LineNumber { get; }

        public int LinePosition { get; }
    }
}
