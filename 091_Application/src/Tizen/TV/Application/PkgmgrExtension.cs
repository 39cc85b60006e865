using System;

namespace Tizen.TV.Application
{
    using static Interop.PkgmgrExtension;

    /// <summary>
    /// This is class for PkgmgrExtension's APIs.
    /// </summary>
    public class PkgmgrExtension
    {
        /// <summary>
        /// Constructor.
        /// This performs privilege check.
        /// </summary>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <exception cref="MethodAccessException">Privilege is needed : http://tizen.org/privilege/internal/default/platform</exception>
        /// <since_tizen>6</since_tizen>
        static PkgmgrExtension()
        {
            // Platform privilege is checked once on first use of the type.
            PrivilegeUtil.CheckPrivilege(PrivilegeUtil.PLATFORM_PRIVILEGE);
        }

        /// <summary>
        /// Get the referenced DPC version of the installed app
        /// </summary>
        /// <param name="appid">Application ID</param>
        /// <param name="dpcid">DPC ID</param>
        /// <param name="version">To receive the DPC version</param>
        /// <privilege>http://tizen.org/privilege/internal/default/platform</privilege>
        /// <exception cref="MethodAccessException">Only allowed for platform level privileged app.</exception>
        /// <since_tizen>6</since_tizen>
        public static bool GetReferencedDpcVersion(string appid, string dpcid, out string version)
        {
            // Empty ids are rejected as ArgumentNullException as well as null ones.
            if (string.IsNullOrEmpty(appid))
            {
                throw new ArgumentNullException(nameof(appid));
            }

            if (string.IsNullOrEmpty(dpcid))
            {
                throw new ArgumentNullException(nameof(dpcid));
            }

            int ret = Interop.PkgmgrExtension.GetReferencedDpcVersion(appid, dpcid, out version);

            // Only a zero native result counts as success; version is then whatever the native
            // call set.
            return ret == 0;
        }
    }
}
