using System;

namespace Tizen.TV.System.RscMgr
{
    /// <summary>
    /// Event arguments of the Resource Manager's conflict event: the native conflict handle and the
    /// user data given at subscription.
    /// </summary>
    public class RscManConflictEventArgs : EventArgs
    {
        /// <summary>
        /// Native handle of the conflicting resource.
        /// </summary>
        public IntPtr rm_conflict_resource_h { get; internal set; }

        /// <summary>
        /// User data given at subscription.
        /// </summary>
        public IntPtr UserData { get; internal set; }
    }
}
