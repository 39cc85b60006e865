/*
 * Declares the native entry points of the Android app-framework library as P/Invoke methods.
 * BinderInit opens a connection for one AndroidService and returns a handle, which BinderUtil
 * treats as a failure when it is zero. Every other call takes that handle as its first argument,
 * and BinderDestroy releases it.
 */
using System;
using System.Runtime.InteropServices;

internal static class Interop
{
    internal static class Android
    {
        internal enum AndroidService
        {
            ANDROID_SERVICE_TIZEN_PACKAGE = 0,
            ANDROID_SERVICE_TIZEN_ACTIVITY = 1,
            ANDROID_SERVICE_WAYDROID = 99,
        };

        /// <summary>
        /// Absolute library path used by every DllImport here. BinderUtil.CheckSupported also
        /// checks it and reports the feature as unsupported when no file exists at this path.
        /// </summary>
        internal const string LibName = "/usr/lib/libcapi-android-appfw.so";

        [DllImport(LibName, EntryPoint = "android_binder_init")]
        internal static extern IntPtr BinderInit(AndroidService service);

        [DllImport(LibName, EntryPoint = "android_binder_destroy")]
        internal static extern IntPtr BinderDestroy(IntPtr handle);

        [DllImport(LibName, EntryPoint = "android_install_app")]
        internal static extern int Install(IntPtr handle, string path);

        [DllImport(LibName, EntryPoint = "android_get_apk_package_name")]
        internal static extern string GetApkPackageName(IntPtr handle, string path);

        /// <summary>
        /// Version codes and permission checks return an int. PackageService treats any negative
        /// value as a failure, while the result of Install is passed back unchanged.
        /// </summary>
        [DllImport(LibName, EntryPoint = "android_get_apk_version_code")]
        internal static extern int GetApkVersionCode(IntPtr handle, string path);

        [DllImport(LibName, EntryPoint = "android_get_apk_version_name")]
        internal static extern string GetApkVersionName(IntPtr handle, string path);

        [DllImport(LibName, EntryPoint = "android_get_package_version_code")]
        internal static extern int GetPackageVersionCode(IntPtr handle, string packageName);

        [DllImport(LibName, EntryPoint = "android_get_package_version_name")]
        internal static extern string GetPackageVersionName(IntPtr handle, string packageName);

        [DllImport(LibName, EntryPoint = "android_check_permission")]
        internal static extern int CheckPermission(IntPtr handle, string packageName, string permissionName);

        [DllImport(LibName, EntryPoint = "android_check_apk_permission")]
        internal static extern int CheckApkPermission(IntPtr handle, string path, string permissionName);
    }
}
