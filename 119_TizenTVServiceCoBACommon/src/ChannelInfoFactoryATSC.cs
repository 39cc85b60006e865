/*
 * Validates minor numbers for ATSC-style numbering, where analog and CADTB channels also accept
 * zero.
 */
using Tizen.TV.Broadcast.TVService.Types;

namespace Tizen.TV.Service.CoBA.Common
{
    internal class ChannelInfoFactoryATSC : ChannelInfoFactoryBase
    {
        public override bool CheckValidMinor(int minor)
        {
            FSLogger.DebugC("currentChannelType: %s1, minor: %d1", minor, FSLogger.GetEnumName(currentChannelType));

            // For analog and CADTB, any minor below 1000 is valid, zero and negatives included;
            // other types need 1 to 999.
            if (currentChannelType == ChannelType.ANALOG || currentChannelType == ChannelType.CADTB) {
                if (minor < 1000) {
                    return true;
                }
            } else if (minor > 0 && minor < 1000) {
                return true;
            }
            return false;
        }
    }
}
