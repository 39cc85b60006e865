/*
 * Default channel formatting rules: a hyphen separator, no major padding, and a minor that is
 * valid only from 1 to 999; subclasses override single rules.
 */
using Tizen.TV.Broadcast.TVService.Types;

namespace Tizen.TV.Service.CoBA.Common
{
    internal class ChannelInfoFactoryBase
    {
        /// <summary>
        /// -1 marks that no channel is set yet. Reset overwrites all three fields on every
        /// ChannelNumberString call, and subclasses read the stored type.
        /// </summary>
        protected ChannelType currentChannelType = (ChannelType)(-1);
        protected int currentMajor = -1;
        protected int currentMinor = -1;

        public virtual string Separator()
        {
            return "-";
        }

        public virtual bool CheckValidMinor(int minor)
        {
            FSLogger.DebugC("minor: %d1", minor);
            if (minor > 0 && minor < 1000)
            {
                return true;
            }
            return false;
        }

        public virtual void Reset(ChannelType channelType, int major, int minor)
        {
            FSLogger.DebugC("channelType: %s1, major: %d1, minor: %d2", major, minor,
                                                FSLogger.GetEnumName(channelType));
            currentChannelType = channelType;
            currentMajor = major;
            currentMinor = minor;
        }
        /// <summary>
        /// 1 matches no padding case in ChannelInfo, so the major prints unpadded.
        /// </summary>
        public virtual int MajorDigit()
        {
            return 1;
        }

    }
}
