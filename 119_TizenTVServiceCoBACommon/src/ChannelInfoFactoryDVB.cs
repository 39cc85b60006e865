/*
 * Rejects every minor number, so channels print as the major number only.
 */
namespace Tizen.TV.Service.CoBA.Common
{
    internal class ChannelInfoFactoryDVB : ChannelInfoFactoryBase
    {
        public override bool CheckValidMinor(int minor)
        {
            return false;
        }
    }
}
