/*
 * Turns a channel's major and minor numbers into display text using region-specific formatting
 * rules. The singleton's private constructor reads the region and country settings once and picks
 * one ChannelInfoFactory subclass. Each ChannelNumberString call then resets that shared factory
 * with the current channel type and numbers. It asks the factory whether the minor number is valid
 * and how many digits to pad the major number to, and joins the parts with the factory's
 * separator. The factory is kept for the singleton's lifetime, so later config changes do not
 * reach it.
 */
using Tizen.TV.Broadcast.TVService.Types;

namespace Tizen.TV.Service.CoBA.Common
{
    public sealed class ChannelInfo : Singleton<ChannelInfo>
    {
        public string ChannelNumberString(ServiceMode serviceMode, ChannelType channelType, int major, int minor)
        {
            FSLogger.DebugC("serviceMode: %s1, channelType: %s2, major: %d1, minor: %d2", major, minor,
                                                    FSLogger.GetEnumName(serviceMode),
                                                    FSLogger.GetEnumName(channelType));

            // Reset must come first, because the ATSC factory's CheckValidMinor reads the channel
            // type stored here.
            channelInfoFactory.Reset(channelType, major, minor);

            int majorDigit = channelInfoFactory.MajorDigit();
            bool checkedVaildMinor = true;
            // An invalid minor is dropped from the text. The DVB factory always rejects it, so
            // DVBS major 1234 becomes major 234 padded to "0234", while a non-DVBS major 1234
            // prints as "1234".
            if (!channelInfoFactory.CheckValidMinor(minor))
            {
                checkedVaildMinor = false;
                if (serviceMode == ServiceMode.DVBS
                    && 1100 <= major && major <= 1999)
                {
                    majorDigit = 4;
                    major -= 1000;
                }
                else
                {
                    majorDigit = 0;
                }
            }

            string channelString;
            // Digit counts 2 and 4 zero-pad, so 5 becomes "05" or "0005"; any other count prints
            // the number unpadded.
            switch (majorDigit)
            {
                case 2: channelString = major.ToString("D2");
                    break;
                case 4: channelString = major.ToString("D4");
                    break;
                default: channelString = major.ToString();
                    break;
            }

            // With the BR factory, major 5 and minor 1 pass the base range check of 1 to 999,
            // giving "05" + "." + "1" = "05.1"; the base factory would give "5-1".
            if (checkedVaildMinor == true)
            {
                channelString += (channelInfoFactory.Separator() + minor.ToString());
            }
            FSLogger.DebugC("channelString: %s1", channelString);
            return channelString;
        }

        private ChannelInfoFactoryBase channelInfoFactory;
        private ChannelInfo()
        {
            int regionKind;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.RegionKind, out regionKind);
            Tizen.TV.System.Config.SystemInfoRegionE systemInfoRegion = (Tizen.TV.System.Config.SystemInfoRegionE)regionKind;
            FSLogger.DebugC("reginKind: %d1, systemInfoRegion: %s1", regionKind, FSLogger.GetEnumName(systemInfoRegion));

            int country;
            FSConfigAdapter.GetInstance().GetConfigInt(FSConfigAdapter.IntKey.CountrySetting, out country);
            Tizen.TV.System.Config.SystemInfoCountryE systemInfoCountry = (Tizen.TV.System.Config.SystemInfoCountryE)country;

            FSLogger.DebugC("country: %d1, systemInfoCountry: %s1", country, FSLogger.GetEnumName(systemInfoCountry));

            // The listed Latin American regions use BR. The European regions use BR for four
            // countries and DVB otherwise. NA1, NA2 and ME_AF_IN use ATSC, and AP1, LA1 and CDE
            // use the base factory. Any other region uses ATSC for the United Kingdom country
            // value and DVB otherwise.
            switch (systemInfoRegion)
            {
                case Tizen.TV.System.Config.SystemInfoRegionE.ARGENTINA:
                case Tizen.TV.System.Config.SystemInfoRegionE.COLOMBIA:
                case Tizen.TV.System.Config.SystemInfoRegionE.COSTARICA:
                case Tizen.TV.System.Config.SystemInfoRegionE.ECUADOR:
                case Tizen.TV.System.Config.SystemInfoRegionE.EL_SALVADOR:
                case Tizen.TV.System.Config.SystemInfoRegionE.GUATEMALA:
                case Tizen.TV.System.Config.SystemInfoRegionE.GUIANA:
                case Tizen.TV.System.Config.SystemInfoRegionE.HONDURAS:
                case Tizen.TV.System.Config.SystemInfoRegionE.NICARAGUA:
                    channelInfoFactory = new ChannelInfoFactoryBR();
                    break;
                case Tizen.TV.System.Config.SystemInfoRegionE.EU1:
                case Tizen.TV.System.Config.SystemInfoRegionE.EU2:
                case Tizen.TV.System.Config.SystemInfoRegionE.ME2:
                    if (systemInfoCountry == Tizen.TV.System.Config.SystemInfoCountryE.FRANCE
                        || systemInfoCountry == Tizen.TV.System.Config.SystemInfoCountryE.ITALY
                        || systemInfoCountry == Tizen.TV.System.Config.SystemInfoCountryE.SPAIN
                        || (systemInfoCountry == Tizen.TV.System.Config.SystemInfoCountryE.SWITZERLAND))
                    {
                        channelInfoFactory = new ChannelInfoFactoryBR();
                    }
                    else
                    {
                        channelInfoFactory = new ChannelInfoFactoryDVB();
                    }
                    break;
                case Tizen.TV.System.Config.SystemInfoRegionE.NA1:
                case Tizen.TV.System.Config.SystemInfoRegionE.NA2:
                case Tizen.TV.System.Config.SystemInfoRegionE.ME_AF_IN:
                    channelInfoFactory = new ChannelInfoFactoryATSC();
                    break;
                case Tizen.TV.System.Config.SystemInfoRegionE.AP1:
                case Tizen.TV.System.Config.SystemInfoRegionE.LA1:
                case Tizen.TV.System.Config.SystemInfoRegionE.CDE:
                    channelInfoFactory = new ChannelInfoFactoryBase();
                    break;
                default:
                    if(systemInfoCountry == Tizen.TV.System.Config.SystemInfoCountryE.UNITE_KINGDOM)
                        channelInfoFactory = new ChannelInfoFactoryATSC();
                    else
                        channelInfoFactory = new ChannelInfoFactoryDVB();
                    break;
            }
        }
    }
}
