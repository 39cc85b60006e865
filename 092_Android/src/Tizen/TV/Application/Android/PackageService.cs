using System;
using System.Threading.Tasks;
using Tizen;
using Tizen.Applications;

namespace Tizen.TV.Application.Android
{
    /// <summary>
    /// Provides functionalities related to Android APKs.
    /// </summary>
    public static class PackageService
    {
        private static readonly string LogTag = "CSAPI_ANDROID_APPFW";
        /// <summary>
        /// One shared binder for the package service; its handle is created on first use and reused
        /// by every method.
        /// </summary>
        private static BinderUtil Binder = new BinderUtil(Interop.Android.AndroidService.ANDROID_SERVICE_TIZEN_PACKAGE);

        static PackageService()
        {
            PrivilegeUtil.CheckPrivilege(PrivilegeUtil.PLATFORM_PRIVILEGE);
        }

        /// <summary>
        /// Processes an APK package (perform install, update or uninstall operation according to whether the package was installed or not and if not previous version already installed).
        /// </summary>
        /// <remarks>
        /// This method will start an APK installation process. While an installation is in progress an exclusive access to the underlying service is granted to it and cannot be available for other calls. This will result in an error when executing methods from this API.
        /// </remarks>
        /// <returns>A task that represents the asynchronous install operation.</returns>
        /// <param name="path">The path to the APK.</param>
        /// <exception cref="ArgumentException">The path is null.</exception>
        public static async Task<int> InstallAsync(string path)
        {
            // Empty paths are rejected the same as null, before the binder is touched.
            if (string.IsNullOrEmpty(path))
                throw new ArgumentException("path is null");

            // May throw NotImplementedException when the native library is absent, or
            // InvalidOperationException when binder setup fails.
            var handle = Binder.BinderInit();

            Log.Info(LogTag, $"Install: " + path);
            // The native result code is returned unchanged and is not checked here, so callers
            // must interpret nonzero codes themselves.
            int ret = await Task.Run(() => Interop.Android.Install(handle, path)).ConfigureAwait(false);
            Log.Info(LogTag, $"Result: " + ret);
            return ret;
        }

        /// <summary>
        /// Retrieves the package name from Android application.
        /// </summary>
        /// <returns>The package name from the Android application.</returns>
        /// <param name="path">The path to the APK.</param>
        /// <exception cref="ArgumentException">The path is null.</exception>
        /// <exception cref="InvalidOperationException"> Failed to get package name from the Android application.</exception>
        public static string GetApkPackageName(string path)
        {
            if (string.IsNullOrEmpty(path))
                throw new ArgumentException("path is null");

            var handle = Binder.BinderInit();
            string name = Interop.Android.GetApkPackageName(handle, path);
            // The native side gives no error code, so an empty or null name is the only failure
            // signal.
            if (string.IsNullOrEmpty(name))
            {
                // Error! Can not get package name! Please check log message
                Log.Error(LogTag, $"failed to get package name");
                throw new InvalidOperationException("failed to get package name");
            }
            Log.Info(LogTag, $"Package Name: " + name);
            return name;
        }

        /// <summary>
        /// Retrieves the version name from Android application.
        /// </summary>
        /// <returns>The version name from the Android application.</returns>
        /// <param name="path">The path to the APK.</param>
        /// <exception cref="ArgumentException">The path is null.</exception>
        /// <exception cref="InvalidOperationException"> Failed to get version name from the Android application.</exception>
        public static string GetApkVersionName(string path)
        {
            if (string.IsNullOrEmpty(path))
                throw new ArgumentException("path is null");

            var handle = Binder.BinderInit();
            string version = Interop.Android.GetApkVersionName(handle, path);
            if (string.IsNullOrEmpty(version))
            {
                // Error! Can not get version name! Please check log message
                Log.Error(LogTag, $"failed to get version name");
                throw new InvalidOperationException("failed to get version name");
            }
            Log.Info(LogTag, $"Version Name: " + version);
            return version;
        }

        /// <summary>
        /// Retrieves the version code from Android application.
        /// </summary>
        /// <returns>The version code from the Android application.</returns>
        /// <param name="path">The path to the APK.</param>
        /// <exception cref="ArgumentException">The path is null.</exception>
        /// <exception cref="InvalidOperationException"> Failed to get version code from the Android application.</exception>
        public static int GetApkVersionCode(string path)
        {
            if (string.IsNullOrEmpty(path))
                throw new ArgumentException("path is null");

            var handle = Binder.BinderInit();
            int versionCode = Interop.Android.GetApkVersionCode(handle, path);
            // Zero is a valid version code; only negative values mean failure.
            if (versionCode < 0)
            {
                // Error! Can not get version code! Please check log message
                Log.Error(LogTag, $"failed to get version code");
                throw new InvalidOperationException("failed to get version code");
            }
            Log.Info(LogTag, $"Version Code: " + versionCode);
            return versionCode;
        }

        /// <summary>
        /// Retrieves the version name from installed Android application.
        /// </summary>
        /// <returns>The version name of the installed Android application.</returns>
        /// <param name="packageName">The Android package name.</param>
        /// <exception cref="ArgumentException">The package name is null.</exception>
        /// <exception cref="InvalidOperationException"> Failed to get version name from the installed Android application.</exception>
        public static string GetPackageVersionName(string packageName)
        {
            if (string.IsNullOrEmpty(packageName))
                throw new ArgumentException("packageName is null");

            var handle = Binder.BinderInit();
            string version = Interop.Android.GetPackageVersionName(handle, packageName);
            if (string.IsNullOrEmpty(version))
            {
                // Error! Can not get version name! Please check log message
                Log.Error(LogTag, $"failed to get version name");
                throw new InvalidOperationException("failed to get version name");
            }
            Log.Info(LogTag, $"Version Name: " + version);
            return version;
        }

        /// <summary>
        /// Retrieves the version code from installed Android application.
        /// </summary>
        /// <returns>The version code of the installed Android application.</returns>
        /// <param name="packageName">The Android package name.</param>
        /// <exception cref="ArgumentException">The package name is null.</exception>
        /// <exception cref="InvalidOperationException"> Failed to get version code from the installed Android application.</exception>
        public static int GetPackageVersionCode(string packageName)
        {
            if (string.IsNullOrEmpty(packageName))
                throw new ArgumentException("packageName is null");

            var handle = Binder.BinderInit();
            int versionCode = Interop.Android.GetPackageVersionCode(handle, packageName);
            if (versionCode < 0)
            {
                // Error! Can not get version code! Please check log message
                Log.Error(LogTag, $"failed to get version code");
                throw new InvalidOperationException("failed to get version code");
            }
            Log.Info(LogTag, $"Version Code: " + versionCode);
            return versionCode;
        }

        /// <summary>
        /// Checks whether the permission is allowed or not to the given package.
        /// </summary>
        /// <returns>The checking status (0 if no permission denied, or a combination of values from PKG_CHECK_PERMISSION_STATUS_E)</returns>
        /// <param name="packageName">The Android package name.</param>
        /// <param name="permissionName">The permission name.</param>
        /// <exception cref="ArgumentException">The package name or permission name is null.</exception>
        /// <exception cref="InvalidOperationException"> Failed to check permission from the installed Android application.</exception>
        public static int CheckPermission(string packageName, string permissionName)
        {
            if (string.IsNullOrEmpty(packageName))
                throw new ArgumentException("packageName is null");
            if (string.IsNullOrEmpty(permissionName))
                throw new ArgumentException("permissionName is null");

            var handle = Binder.BinderInit();

            int ret = Interop.Android.CheckPermission(handle, packageName, permissionName);
            // Nonnegative results are status flags, where 0 means no permission denied; negative
            // results are errors.
            if (ret < 0)
            {
                // Error! Can not check permission! Please check log message
                Log.Error(LogTag, $"failed to check permission");
                throw new InvalidOperationException("failed to check permission");
            }
            Log.Info(LogTag, $"check package ({packageName}), permission ({permissionName}): {ret}");
            return ret;
        }

        /// <summary>
        /// Checks whether the permission is allowed or not to the given Android application.
        /// </summary>
        /// <returns>The checking status (0 if no permission denied, or a combination of values from PKG_CHECK_PERMISSION_STATUS_E)</returns>
        /// <param name="path">The path to the APK.</param>
        /// <param name="permissionName">The permission name.</param>
        public static int CheckApkPermission(string path, string permissionName)
        {
            if (string.IsNullOrEmpty(path))
                throw new ArgumentException("path is null");
            if (string.IsNullOrEmpty(permissionName))
                throw new ArgumentException("permissionName is null");

            var handle = Binder.BinderInit();

            int ret = Interop.Android.CheckApkPermission(handle, path, permissionName);
            if (ret < 0)
            {
                // Error! Can not check permission! Please check log message
                Log.Error(LogTag, $"failed to check permission from apk");
                throw new InvalidOperationException("failed to check permission from apk");
            }
            Log.Info(LogTag, $"check apk ({path}), permission ({permissionName}): {ret}");
            return ret;
        }
    }
}
