/*
 * Reads device and account values from TV system settings, vconf and system info, checks network
 * state, and reports the ahead-of-time compilation (AOT) state of the system and of single
 * packages. Most getters log the value and return it unchanged, which may be null. AOT status
 * comes from marker files: GetAOTStatus picks a state, and GetAOTSTatusMessage turns that state
 * into display text, reading the status file when work is in progress. GetAToken throws
 * InvalidATokenException instead of returning an unusable token.
 */
using System;
using System.Globalization;
using System.IO;
using Tizen;
using Tizen.Applications;
using Tizen.System;
using Tizen.TV.System;
using Tizen.TV.System.Config;
using Tizen.TV.System.Information;
using Tizen.Network.Connection;
using SystemSettings = Tizen.TV.System.Information.SystemSettings; // the TV settings by key, not the platform's Tizen.System one

namespace AppInfoViewer
{
    class ComUtils
    {
        public enum AOTStatus
        {
            /// <summary>
            /// AOT_STATUS_MAX is a count marker, not a state; the three real values index
            /// AOTStatusString directly.
            /// </summary>
            AOT_STATUS_COMPLETED = 0,
            AOT_STATUS_IN_PROGRESS,
            AOT_STATUS_ERROR,
            AOT_STATUS_MAX
        };

        /// <summary>
        /// Ordered to match AOTStatus: index 0 is completed, 1 is in progress and 2 is error.
        /// </summary>
        public static readonly string[] AOTStatusString =
        {
            "Optimization(AOT) is completed!!!",
            "Optimization(AOT) is in progress",
            "Please reboot TV to restart optimization(AOT)"
        };

        private static readonly string METADATA_AOT = "http://tizen.org/metadata/prefer_dotnet_aot";
        private static readonly string FILE_AOT_CHECK = "/opt/usr/home/owner/share/need_to_reaot.txt";
        private static readonly string FILE_AOT_CHECK_BAK = "/opt/usr/home/owner/share/need_to_reaot.txt.bak";
        private static readonly string FILE_AOT_CHECK_CANDIDATE = "/opt/usr/home/owner/share/need_to_reaot.txt.candidate";
        public static readonly string FILE_AOT_STATUS = "/tmp/reaot_status.txt";

        public static string GetAToken()
        {
            string tokenExpiredTime;
            SystemSettings.GetValueString(Tizen.TV.System.Information.SystemSettingsKey.AccountATokenExpiredTime, out tokenExpiredTime);
            // The expiry is a Unix timestamp in seconds; a null or non-numeric setting fails the
            // parse and throws before the token itself is read.
            if(!long.TryParse(tokenExpiredTime, NumberStyles.Number, CultureInfo.InvariantCulture, out long tokenExpiredTimestamp))
            {
                throw new InvalidATokenException(String.Format("Failed to get aToken expired time"));
            }

            long cur = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            // Equality counts as expired: with an expiry of 1000 and a current time of 1000, the
            // call throws.
            if (cur >= tokenExpiredTimestamp)
            {
                throw new InvalidATokenException(String.Format("AToken is expired!!! expired time: {0}, current time: {1}", tokenExpiredTimestamp, cur));
            }

            string aToken;
            SystemSettings.GetValueString(SystemSettingsKey.AccountAccessToken, out aToken);
            // Only null is rejected; an empty token string is returned as is.
            if (aToken == null)
            {
                throw new InvalidATokenException(String.Format("AToken is null"));
            }

            return aToken;
        }

        public static string GetCountryCode()
        {
            string countryCode;
            SystemSettings.GetValueString(SystemSettingsKey.LocaleCountry, out countryCode);
            Log.Info(ComDef.LOGTAG, countryCode);
            return countryCode;
        }

        public static string GetLanguageCode()
        {
            string language;
            SystemSettings.GetValueString(SystemSettingsKey.LocaleLanguage, out language);
            Log.Info(ComDef.LOGTAG, language);

            if (language == null)
            {
                return "";
            }

            // Keeps the text before the first dot, so "en_US.UTF-8" becomes "en_US"; a value with
            // no dot is returned whole.
            return (string)(language.Split(".", StringSplitOptions.None).GetValue(0));
        }

        public static string GetInfoLink()
        {
            string infoLink;
            SystemSettings.GetValueString(SystemSettingsKey.SystemInformationInfoLink, out infoLink);
            Log.Info(ComDef.LOGTAG, infoLink);
            return infoLink;
        }

        public static string GetModelID()
        {
            string modelID;
            SystemSettings.GetValueString(SystemSettingsKey.SystemInformationModel, out modelID);
            Log.Info(ComDef.LOGTAG, modelID);
            return modelID;
        }

        public static string GetDUID()
        {
            string duid;
            SystemSettings.GetValueString(SystemSettingsKey.SystemInformationDuid, out duid);
            Log.Info(ComDef.LOGTAG, duid);
            return duid;
        }

        public static string GetSwVersion()
        {
            string swVersion = system_info.GetString(Tizen.TV.System.Config.SystemInfoKeye.Version);
            Log.Info(ComDef.LOGTAG, swVersion);
            return swVersion;
        }

        public static string GetFwVersion()
        {
            string fwVersion = Tizen.TV.System.Vconf.GetString(ComDef.VCONF_TIZEN_API_VERSION);
            Log.Info(ComDef.LOGTAG, fwVersion);
            return fwVersion;
        }

        public static string GetTargetGroupTag()
        {
            string tag = Tizen.TV.System.Vconf.GetString("rtc/db/comss/targetgrouptag/store");
            Log.Info(ComDef.LOGTAG, "Target Group Tag: " + tag);
            return tag;
        }

        public static string GetManufacturer()
        {
            string manufacturer = system_info.GetCustomString("com.quavilor/featureconf/product.manufacturer");
            Log.Info(ComDef.LOGTAG, "Vendor Code: " + manufacturer);
            return manufacturer;
        }

        public static bool GetNetworkConnection()
        {
            // Returns true when the connection type is anything but Disconnected, or when the
            // state is Connected; a false result needs both a Disconnected type and a state other
            // than Connected.
            if (ConnectionManager.CurrentConnection.Type != ConnectionType.Disconnected ||
                ConnectionManager.CurrentConnection.State == ConnectionState.Connected)
            {
                return true;
            }

            return false;
        }

        public static AOTStatus GetAOTStatus()
        {
            // When any marker file exists, the status file decides between in progress and error.
            bool is_file_exist = File.Exists(FILE_AOT_STATUS);
            // Marker files are checked in the order main, .bak, .candidate, and every branch gives
            // the same result, so any one of them means AOT work is pending. A marker without the
            // status file means error, a marker with it means in progress, and no marker means
            // completed.
            if (File.Exists(FILE_AOT_CHECK))
            {
                if (!is_file_exist)
                    return AOTStatus.AOT_STATUS_ERROR;
                else
                    return AOTStatus.AOT_STATUS_IN_PROGRESS;
            }
            else if (File.Exists(FILE_AOT_CHECK_BAK))
            {
                if (!is_file_exist)
                    return AOTStatus.AOT_STATUS_ERROR;
                else
                    return AOTStatus.AOT_STATUS_IN_PROGRESS;
            }
            else if (File.Exists(FILE_AOT_CHECK_CANDIDATE))
            {
                if (!is_file_exist)
                    return AOTStatus.AOT_STATUS_ERROR;
                else
                    return AOTStatus.AOT_STATUS_IN_PROGRESS;
            }
            else
            {
                return AOTStatus.AOT_STATUS_COMPLETED;
            }
        }

        public static string GetAOTSTatusMessage(AOTStatus status)
        {
            // Rejects values outside 0..2, including AOT_STATUS_MAX, which would otherwise index
            // past the end of AOTStatusString.
            if(status < AOTStatus.AOT_STATUS_COMPLETED || status >= AOTStatus.AOT_STATUS_MAX)
            {
                Log.Info(ComDef.LOGTAG, "status parameter is invalid");
                return null;
            }

            string path = null;
            if (status == AOTStatus.AOT_STATUS_IN_PROGRESS)
            {
                Log.Info(ComDef.LOGTAG, "get current progress from file");
                StreamReader strReader = new StreamReader(FILE_AOT_STATUS);
                string line = null;

                // Reading to the end leaves only the last line, which is taken as the latest
                // progress.
                while (!strReader.EndOfStream)
                {
                    line = strReader.ReadLine();
                }
                strReader.Close();

                // A status file with no lines leaves line null, so path stays null and the message
                // gets no suffix, since concatenating null adds nothing. A last line of "3/10"
                // gives "Optimization(AOT) is in progress : 3/10".
                path = line?.Insert(0, " : ");
            }

            return AOTStatusString[(int)status] + path;
        }

        public static AOTTypes GetAOTType(string packageId)
        {
            var package = PackageManager.GetPackage(packageId);
            if (package == null)
            {
                return AOTTypes.None;
            }

            // The first application that is null, lacks metadata or carries the AOT key decides
            // the result; applications with metadata but no key are skipped.
            foreach(var app in package.GetApplications())
            {
                if (app == null || app.Metadata == null)
                {
                    return AOTTypes.None;
                }

                if (app.Metadata.ContainsKey(METADATA_AOT))
                {
                    if (app.Metadata.TryGetValue(METADATA_AOT, out string value))
                    {
                        // Values match exactly and case-sensitively: "true" gives Full, "dynamic"
                        // gives Dynamic, and anything else gives None.
                        if (value.Equals("true"))
                        {
                            return AOTTypes.Full;
                        }
                        else if (value.Equals("dynamic"))
                        {
                            return AOTTypes.Dynamic;
                        }
                    }

                    return AOTTypes.None;
                }
            }

            // Reached when the package has no applications or none of them carries the key.
            return AOTTypes.None;
        }
    }
}
