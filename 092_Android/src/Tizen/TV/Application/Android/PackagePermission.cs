namespace Tizen.TV.Application.Android
{
    /// <summary>
    /// Permissions of android applications.
    /// </summary>
    /// https://developer.android.com/guide/topics/permissions/overview#normal-dangerous
    public static class PackagePermission
    {
        /// <summary>
        /// Dangerous permission to access on-board cameras.
        /// </summary>
        public const string CAMERA = "android.permission.CAMERA";
        /// <summary>
        /// Deprecated normal permission to install an application from APK.
        /// </summary>
        public const string INSTALL_PACKAGES = "android.permission.INSTALL_PACKAGES";
        /// <summary>
        /// Deprecated normal permission to delete an application.
        /// </summary>
        public const string DELETE_PACKAGES = "android.permission.DELETE_PACKAGES";
        /// <summary>
        /// Normal permission to install an application from APK.
        /// </summary>
        public const string REQUEST_INSTALL_PACKAGES = "android.permission.REQUEST_INSTALL_PACKAGES";
        /// <summary>
        /// Normal permission to delete an application.
        /// </summary>
        public const string REQUEST_DELETE_PACKAGES = "android.permission.REQUEST_DELETE_PACKAGES";
    }
}
