// Stand-in for NUI's XAML line info service (Tizen.NUI.Xaml.XmlLineInfoProvider).
namespace Tizen.NUI.Xaml
{
    public class XmlLineInfoProvider : IXmlLineInfoProvider
    {
        public XmlLineInfoProvider(XmlLineInfo xmlLineInfo)
        {
            XmlLineInfo = xmlLineInfo;
        }

        public XmlLineInfo XmlLineInfo { get; }
    }
}
