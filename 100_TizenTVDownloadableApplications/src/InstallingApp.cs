using System;
using System.ComponentModel;

namespace Tizen.TV.DownloadableApplications
{
    /// <summary>
    /// install, update in Installing experience are list by InstallingApp structure( element of installing app list)
    /// </summary>
    public class InstallingApp
    {
        /// <summary>
        /// app_id
        /// </summary>
        public string Id { get; internal set; }

        /// <summary>
        /// app_runtitle
        /// </summary>
        [Obsolete("Runtitle is deprecated, please use Title instead.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string Runtitle { get; internal set; }

        /// <summary>
        /// app_title
        /// </summary>
        public string Title { get; internal set; }

        /// <summary>
        /// app hidden installed flag
        /// </summary>
        public bool IsHiddenInstall { get; internal set; }

        internal InstallingApp()
        {
            // This is the only constructor, so every InstallingApp is made through this privilege
            // check, which throws when the privilege is absent.
            if (!Tizen.TV.Application.Utility.PrivilegeUtil.IsAllowedStatic("http://developer.quavilor.com/privilege/was.platform")) {
                throw new DownLoadableAppException("Only allowed for platform level privileged app");
            }
        }
    }
}
