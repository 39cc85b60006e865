/*
 * Turns major and minor channel numbers into display strings such as "7-1", "05-1" or "0101" and
 * parses typed major numbers back into integers. The current TV mode from TvSourceMgr decides
 * whether a minor number is shown at all, and the country and a service mode of 3 decide the zero
 * padding. GetValidMajor adds 1000 to four-digit inputs that start with zero, and the four-digit
 * formatting subtracts it again, so both sides have to agree on the 1100 to 1999 range.
 */
using System;
using System.Globalization;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Broadcast.TVService.Types;
using Tizen.TV.Broadcast.TVService.API.Interface;
using ST = Tizen.TV.Broadcast.TVService.Types;
using MccCountryCode = Tizen.TV.System.Information.SystemSettingsCountry;

namespace Com.Quavilor.TV.VirtualRemote
{
    class ChannelNumber
    {
        /// <summary>
        /// Decides whether a minor number is shown. The value is first cut to Int16, so only 0 to
        /// 999 passes the range check; for example 70000 wraps to 4464 and is rejected.
        /// </summary>
        private static bool CheckValidMinor(int chminor)
        {
            Int16 theMinor = (Int16)chminor;

            if ((theMinor < 0) || (theMinor >= 1000))
            {
                CommLogger.Error("minor "+ theMinor +" is invalid number!!", CommLogger.GetFileName(), CommLogger.GetMethodName(),CommLogger.GetLineNumber());

                return false;
            }
            else if ((TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.TVPlus) ||
                     (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.STB))
            {
                // TV Plus and STB channels show a minor only when it is at least 1, so 0 means no
                // minor.
                return (theMinor > 0) ? true : false;
            }
            else
            {
                if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.RF) // DTV
                {
                    int dtvType = CheckApi.GetDtvType();

                    // In RF mode an ATSC system never shows a minor; a DVB system rejects minor 0;
                    // analog channel types never show one.
                    if (((theMinor >= 0)) && (dtvType != (int)Tizen.TV.System.Config.SystemInfoDtvTypeE.SystemInfoDtvTypeAtsc))
                    {
                        if ((theMinor == 0) && (dtvType == (int)Tizen.TV.System.Config.SystemInfoDtvTypeE.SystemInfoDtvTypeDvb))
                        {
                            return false;
                        }

                        if ((TvSourceMgr.channelType == ChannelType.ATV) || (TvSourceMgr.channelType == ChannelType.ANALOG))
                        {
                            return false;
                        }

                        return true;
                    }
                }

                // Any TV mode other than TV Plus, STB or RF shows no minor.
                return false;
            }
        }

        /// <summary>
        /// Parses a typed major number and returns -1 for inputs that are not allowed. "07" gives 7
        /// only in the listed Korean and Japanese countries; "0101" gives 1101 only when the
        /// service mode is 3; any other leading zero gives -1. A null argument throws, and
        /// non-numeric text makes Convert.ToInt32 throw FormatException.
        /// </summary>
        public static int GetValidMajor(string major)
        {
            var culture = new CultureInfo("en-US");

            if (major.StartsWith('0') && (major.Length == 2))
            {
                int countryId = CheckApi.GetCountryId();

                if (((int)MccCountryCode.KOR == countryId) || ((int)MccCountryCode.JPN == countryId) ||
                    ((int)MccCountryCode.JP1 == countryId) || ((int)MccCountryCode.KO1 == countryId))
                {
                    return Convert.ToInt32(major, culture);
                }
                return -1;
            }
            else if (major.StartsWith('0') && (major.Length == 4)) // FreeSAT
            {
                if (ChannelNumber.GetServiceMode() == 3)
                    return Convert.ToInt32(major, culture) + 1000;
                else
                    return -1;
            }
            else if (major.StartsWith('0'))
            {
                return -1;
            }
            else
            {
                return Convert.ToInt32(major, culture);
            }
        }

        /// <summary>
        /// Returns the DTV service mode as an int, or -1 when the current source is not DTV. The
        /// TestFreeSAT flag overrides the lookup.
        /// </summary>
        public static int GetServiceMode()
        {
            if (ResourceDef.TestFreeSAT)
                return (int)ServiceMode.Freesat;

            int service_mode = -1;

            if ((int)TvSourceMgr.CurrentSource == (int)ST.Source.DTV) // DTV
            {
                using (IServiceNavigation navi = TVServiceAPI.Instance().CreateServiceNavigation(Profile.Main, 0))
                {
                    var current_tvmode = new TvMode();
                    if (navi != null) navi.GetTvMode(current_tvmode);
                    service_mode = (int)current_tvmode.serviceMode;
                }
            }

            return service_mode;
        }

        /// <summary>
        /// Short form for callers that need no padding: "major-minor" when the minor passes
        /// CheckValidMinor, otherwise the major alone, for example (7, 0) in STB mode gives "7".
        /// </summary>
        public static string GetChannelNumber(int major, int minor)
        {
            string channel_number = "";

            if (ChannelNumber.CheckValidMinor((Int16)minor))
            {
                channel_number = major.ToString() + "-" + minor.ToString();
            }
            else
            {
                channel_number = (major).ToString();
            }

            return channel_number;
        }

        /// <summary>
        /// Returns the full display string and puts the major part alone, after padding, in
        /// outMajorStr, for example "05" for "05-1". In modes other than TV Plus, STB and RF, the
        /// plain major is returned.
        /// </summary>
        public static string GetChannelNumber(int major, int minor, out string outMajorStr, int serviceMode = 0)
        {
            int digitCount = 0;
            bool minorExist = false;
            string majorString = major.ToString();

            if ((TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.TVPlus) ||
                (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.STB))
            {
                if (ChannelNumber.CheckValidMinor((Int16)minor))
                {
                    outMajorStr = major.ToString();
                    majorString = outMajorStr + "-" + minor.ToString();
                    CommLogger.Error("----------->>> " + majorString, CommLogger.GetFileName(), CommLogger.GetMethodName(), CommLogger.GetLineNumber());

                    return majorString;
                }
                else
                {
                    majorString = major.ToString();
                    outMajorStr = majorString;
                    CommLogger.Error("----------->>> " + majorString, CommLogger.GetFileName(), CommLogger.GetMethodName(), CommLogger.GetLineNumber());

                    return majorString;
                }
            }
            else
            {
                if (TvSourceMgr.CurrentTVMode == TvSourceMgr.TvMode.RF) // DTV
                {
                    if (ChannelNumber.CheckValidMinor((Int16)minor))
                    {
                        minorExist = true;
                        digitCount = CheckApi.GetChannelDigitCount();

                        // A digit count of 0 from the system means none is configured: one digit
                        // by default, two in the listed countries, so major 5 with minor 1 becomes
                        // "05-1".
                        if (digitCount == 0)
                        {
                            digitCount = 1;

                            int countryId = CheckApi.GetCountryId();

                            if (((int)MccCountryCode.KOR == countryId) || ((int)MccCountryCode.JPN == countryId) ||
                                ((int)MccCountryCode.JP1 == countryId) || ((int)MccCountryCode.KO1 == countryId))
                            {
                                digitCount = 2;
                            }
                        }
                    }
                    else
                    {
                        minorExist = false;
                        CommLogger.Error($"->>>>> {serviceMode}, {major}", CommLogger.GetFileName(),
                        CommLogger.GetMethodName(),CommLogger.GetLineNumber());
                        // Majors 1100 to 1999 in service mode 3 are the +1000 values made by
                        // GetValidMajor; subtracting gives back the four-digit form, for example
                        // 1101 becomes "0101".
                        if ((serviceMode != -1) && (serviceMode == 3) &&
                                    (major >= 1100) && (major <= 1999))
                        {
                            // Free Sat UHD (Channel with 4 digits)
                            digitCount = 4;
                            major -= 1000;
                        }
                        else
                        {
                            digitCount = 0;
                        }
                    }

                    // Digit counts other than 4 and 2, such as 1, give the unpadded number.
                    if (digitCount == 4)
                    {
                        majorString = String.Format("{0:0000}", major);
                    }
                    else if (digitCount == 2)
                    {
                        majorString = String.Format("{0:00}", major);
                    }
                    else
                    {
                        majorString = major.ToString();
                    }
                }

                if (minorExist == true)
                {
                    outMajorStr = majorString;
                    majorString = majorString + "-" + minor.ToString();
                    CommLogger.Error("----------->>> " + majorString, CommLogger.GetFileName(), CommLogger.GetMethodName(), CommLogger.GetLineNumber());

                    return majorString;
                }
                else
                {
                    CommLogger.Error("----------->>> " + majorString, CommLogger.GetFileName(), CommLogger.GetMethodName(), CommLogger.GetLineNumber());
                    outMajorStr = majorString;
                    return majorString;
                }
            }
        }
    }
}
