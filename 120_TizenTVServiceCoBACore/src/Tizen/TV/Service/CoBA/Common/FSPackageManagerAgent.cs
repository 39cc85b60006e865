using System;
using System.Collections.Generic;
using System.ComponentModel;
using Tizen.Applications;

namespace Tizen.TV.Service.CoBA.Common
{
    /// <summary>
    /// This class provides several APIs of the Tizen package manager.
    /// </summary>
    /// <since_tizen> 3 </since_tizen>
    [Obsolete("FSPackageManagerAgent is deprecated, please use PackageManagerAgent(Tizen.TV.Service.CoBA.Common) instead.")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class FSPackageManagerAgent
    {
        /// <summary>
        /// Created eagerly when the type is initialized and shared by all callers. It holds no
        /// state of its own, so sharing it is harmless.
        /// </summary>
        private static FSPackageManagerAgent instance = new FSPackageManagerAgent();
        private FSPackageManagerAgent()
        {
        }

        ~FSPackageManagerAgent()
        {
        }

        /// <summary>
        /// Gets the FSPackageManagerAgent using singleton instance object.
        /// </summary>
        /// <returns> the FSPackageManagerAgent already made </returns>
        /// <since_tizen> 3 </since_tizen>
        [Obsolete("GetInstance of FSPackageManagerAgent is deprecated, please use GetInstance of PackageManagerAgent(Tizen.TV.Service.CoBA.Common) instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]

        public static FSPackageManagerAgent GetInstance()
        {
            // The privilege check runs here rather than in each method. The constructor is
            // private, so this is the only public way to get an instance, and every later call has
            // already passed through the check.
            FSPrivilegeUtil.PrivilegeChecker();
            return instance;
        }

        /// <summary>
        /// Finishes a package.
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        [Obsolete("Finish of FSPackageManagerAgent is deprecated, please use Finish of PackageManagerAgent(Tizen.TV.Service.CoBA.Common) instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void Finish()
        {
            // Each call looks up the newer agent again instead of caching it, so all behaviour and
            // error handling come from that agent.
            PackageManagerAgent.GetInstance().Finish();
        }

        /// <summary>
        /// Removes a package.
        /// </summary>
        /// <param name="packageId">It is the ID of the package to be removed. You need to input the id of the package to be removed.</param>
        /// <since_tizen> 3 </since_tizen>
        [Obsolete("Remove of FSPackageManagerAgent is deprecated, please use Remove of PackageManagerAgent(Tizen.TV.Service.CoBA.Common) instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void Remove(string packageId)
        {
            PackageManagerAgent.GetInstance().Remove(packageId);
        }

        /// <summary>
        /// Gets the path of the given packageId.
        /// </summary>
        /// <param name="packageId">It is the ID to read. You need to input the packageId to verify.</param>
        /// <returns>A path of packageId</returns>
        /// <since_tizen> 3 </since_tizen>
        [Obsolete("Path of FSPackageManagerAgent is deprecated, please use Path of PackageManagerAgent(Tizen.TV.Service.CoBA.Common) instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string Path(string packageId)
        {
            return PackageManagerAgent.GetInstance().Path(packageId);
        }

        /// <summary>
        /// Gets the path of the given packageId.
        /// </summary>
        /// <param name="packageId">It is the ID to read. You need to input the packageId to verify.</param>
        /// <param name="privilege">It is the privilege to read. You need to input the privilege to verify.</param>
        /// <returns>A path of packageId if privilege is accessible</returns>
        /// <since_tizen> 3 </since_tizen>
        [Obsolete("Path of FSPackageManagerAgent is deprecated, please use Path of PackageManagerAgent(Tizen.TV.Service.CoBA.Common) instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string Path(string packageId, ref bool privilege)
        {
            // The flag is passed on by ref, so the value the newer agent leaves in it reaches the
            // caller alongside the returned path.
            return PackageManagerAgent.GetInstance().Path(packageId, ref privilege);
        }
    }
}
