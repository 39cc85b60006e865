/*
 * Formats channels as a two-digit zero-padded major joined by a dot, such as "05.1".
 */
namespace Tizen.TV.Service.CoBA.Common
{
    internal class ChannelInfoFactoryBR : ChannelInfoFactoryBase
    {
        public override string Separator()
        {
            return ".";
        }
        public override int MajorDigit()
        {
            return 2;
        }
    }
}
