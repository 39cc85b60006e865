/*
 * Provides a singleton for platform configuration queries. It classifies the platform as FULL or
 * ENTRY from a custom system-info boolean, computing this on first access and caching it. It also
 * forwards environment-variable reads and writes to native interop calls.
 */
using System;
using System.Runtime.InteropServices;
using Tizen.TV.System.Config;

namespace Tizen.TV.FLUX
{
    internal class SystemConfigUtil
    {
        public enum PlatformSmartTypes
        {
            FULL,
            ENTRY
        }

        private SystemConfigUtil()
        {
        }

        public static SystemConfigUtil Instance { get; } = new SystemConfigUtil();

        /// <summary>
        /// Null means not yet computed; once set, later reads return the cached value.
        /// </summary>
        private PlatformSmartTypes? platformSmartType = null;

        public PlatformSmartTypes PlatformSmartType
        {
            get
            {
                if (platformSmartType == null)
                {
                    // Defaulting to true means a failed lookup classifies the platform as FULL.
                    bool supportAnimation = true;
                    try
                    {
                        supportAnimation = system_info.GetCustomBoolean(
                            "com.quavilor/featureconf/uifw.support_animation"
                        );
                    }
                    catch (ArgumentException ex)
                    {
                        CLog.Error("Failed to get FMS support_animation key: %s1", ex.Message);
                    }
                    // For example, a key value of false yields ENTRY.
                    platformSmartType = supportAnimation ? PlatformSmartTypes.FULL : PlatformSmartTypes.ENTRY;

                    // This re-reads the property, which now returns the cached value instead of
                    // recomputing.
                    if (!Enum.IsDefined(typeof(PlatformSmartTypes), PlatformSmartType))
                        throw new ArgumentOutOfRangeException(PlatformSmartType.ToString() + "is not defined.!!!");
                }

                return (PlatformSmartTypes)platformSmartType;
            }
        }

        public int SetEnvironmentVariable(string name, string val, int overwrite)
        {
            return Interop.SystemConfigUtil.SetEnv(name, val, overwrite);
        }

        public string GetEnvronmentVariable(string name)
        {
            IntPtr ptr = Interop.SystemConfigUtil.GetEnv(name);
            // A zero pointer from the native call comes back as null.
            return Marshal.PtrToStringAnsi(ptr);
        }
    }
}
