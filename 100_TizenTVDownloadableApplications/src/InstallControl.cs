/*
 * Carries the parameters of one install request: the id, how that id is to be read, the package
 * and install paths, a force flag and a native user-data pointer. The public constructor fills all
 * of them with defaults. The internal parameterless constructor only runs the privilege check and
 * leaves them unset.
 */
using System;

namespace Tizen.TV.DownloadableApplications
{
    /// <summary>
    /// install control for DownloadableAppManage.InstallApp()
    /// </summary>
    public class InstallControl
    {
        /// <summary>
        /// install type for install
        /// </summary>
        public enum TypeEnum
        {
            TypeId = 0,
            TypeRuntitle = 1,
        }

        public string Id { get; internal set; }

        /// <summary>
        /// The setter is internal, so outside this assembly only the public constructor's TypeId
        /// value is reachable.
        /// </summary>
        public TypeEnum type { get; internal set; }

        public string PkgPath { get; set; }

        public string InstallPath { get; set; }

        /// <summary>
        /// force install
        /// </summary>
        public bool IsForced { get; set; }

        /// <summary>
        /// A public field rather than a property. new IntPtr() already equals IntPtr.Zero.
        /// </summary>
        public IntPtr  UserData = new IntPtr();

        internal InstallControl()
        {
            // Throws before any field is set, so an unprivileged caller never gets an instance
            // from this constructor.
            if (!Tizen.TV.Application.Utility.PrivilegeUtil.IsAllowedStatic("http://developer.quavilor.com/privilege/was.platform")) {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }
        }

        /// <summary>
        /// structure create InstallControl
        /// </summary>
        /// <param name="storeId">id</param>
        public InstallControl(string storeId)
        {
            this.Id = storeId;
            this.type = TypeEnum.TypeId;
            // Paths start as empty strings, not null, so callers can read them without a null
            // check.
            this.PkgPath = "";
            this.InstallPath = "";
            this.IsForced = false;
            this.UserData = IntPtr.Zero;
        }
    }
}
