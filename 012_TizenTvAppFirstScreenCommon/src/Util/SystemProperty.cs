/*
 * Answers platform questions from configuration values and the file system. IsTizenLite and
 * IsSdkEmulator query ConfigAdapter on every read. IsDevelopMode caches the emulator flag in a
 * static field and then checks for a release marker file.
 */
using System;
using System.IO;
using System.Linq;
using Tizen.Tv.App.FirstScreen.Common.Wrapper.Config;

namespace Tizen.Tv.App.FirstScreen.Common.Util
{
    public static class SystemProperty
    {
        /// <summary>
        /// -1 means the emulator flag has not been read yet; IsDevelopMode fills it on first use.
        /// </summary>
        static int sdkEmulator = -1;

        public static bool IsTizenLite
        {
            get
            {
                int operationType = 0;
                ConfigAdapter.GetInstance().GetConfigInt(ConfigAdapter.EIntKey.PlatformSmartType, out operationType);
                TV.System.Config.SystemInfoPlatformTypeE platformSmartType = (TV.System.Config.SystemInfoPlatformTypeE)operationType;
                Logger.Debug(string.Format("PlatformSmartType: ({0}) {1}", operationType, platformSmartType.ToString()));

                // The smart type is read as an int and cast to the platform enum, so any other
                // value compares unequal to LITE and gives false.
                return (platformSmartType == TV.System.Config.SystemInfoPlatformTypeE.LITE);
            }
        }

        public static bool IsSdkEmulator
        {
            get
            {
                int type = 0;
                ConfigAdapter.GetInstance().GetConfigInt(ConfigAdapter.EIntKey.SdkEmulator, out type);
                Logger.Debug(string.Format("sdkEmulator: {0}", type));

                return (type == 1);
            }
        }

        public static bool IsDevelopMode
        {
            get
            {
                // First checking: Reading from product
                if (SystemProperty.sdkEmulator == -1)
                {
                    ConfigAdapter.GetInstance().GetConfigInt(ConfigAdapter.EIntKey.SdkEmulator, out SystemProperty.sdkEmulator);
                    // An emulator (flag 1) is never in develop mode, whether the flag was just
                    // read or came from the cache.
                    if( SystemProperty.sdkEmulator == 1 )
                    {
                        return false;
                    }
                }
                else
                {
                    if (SystemProperty.sdkEmulator == 1)
                    {
                        return false;
                    }
                }

                // Second checking: Is there /etc/release file?
                try
                {
                    FileInfo releaseFile = new FileInfo("/etc/release");
                    Logger.Debug(string.Format("Release Mode?: {0}", releaseFile.Exists));
                    // Outside an emulator, develop mode means /etc/release is absent; if probing
                    // the file throws, the property falls through to true.
                    return !releaseFile.Exists; // if release file exist? returns false : true
                }
                catch (Exception e)
                {
                    Logger.Info("Exception: " + e.Message);
                }

                return true;
            }
        }
    }
}
