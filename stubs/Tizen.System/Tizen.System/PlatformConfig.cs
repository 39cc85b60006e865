// Stand-in for the Tizen platform's path settings (Tizen.System.PlatformConfig, the tzplatform
// variables): an environment variable of the same name wins; else the user folders lie under the
// build output (platform/home/owner/..., apps), created on first use.
using System;
using System.Collections.Generic;
using System.IO;

namespace Tizen.System
{
    public static class PlatformConfig
    {
        private static readonly Dictionary<string, string> s_userFolders = new Dictionary<string, string>
        {
            { "TZ_USER_SHARE", "share" },
        };

        // Platform-wide folders, under the build output (TZ_SYS_RW_APP: where the packages' roots lie).
        private static readonly Dictionary<string, string> s_systemFolders = new Dictionary<string, string>
        {
            { "TZ_SYS_RW_APP", "apps" },
        };

        /// <summary>
        /// The value of a platform variable; null for a name the platform doesn't know.
        /// </summary>
        public static string GetEnv(string name)
        {
            string value = Environment.GetEnvironmentVariable(name ?? "");
            if (!string.IsNullOrEmpty(value))
            {
                return value;
            }
            if (name != null && s_systemFolders.TryGetValue(name, out string systemFolder))
            {
                string systemPath = Path.Combine(AppContext.BaseDirectory, systemFolder);
                Directory.CreateDirectory(systemPath);
                return systemPath;
            }
            if (name == null || !s_userFolders.TryGetValue(name, out string folder))
            {
                return null;
            }
            string path = Path.Combine(AppContext.BaseDirectory, "platform", "home", "owner", folder).TrimEnd('/');
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
