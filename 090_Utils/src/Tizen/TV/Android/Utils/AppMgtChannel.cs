/*
 * Forwards app-management operations to a native channel: starting and stopping services, status
 * and readiness queries, binder publishing, and event callback registration. Every public method
 * first reads ANDROID_TV_FLAG, a lazily cached device setting, and throws NotImplementedException
 * when it is false, before looking at any argument. ChannelInit produces the handle that every
 * other method requires, and ChannelDestroy hands it back to native code, so callers init once,
 * use the handle, then destroy it. A non-negative native result is returned as-is, while a
 * negative one is logged and turned into InvalidOperationException.
 */
using System;
using Tizen.TV.System.Config;

namespace Tizen.TV.Android.Utils
{
    public static class AppMgtChannel
    {
        static private readonly string LogTag = "AppMgtChannelCSAPI";

        /// <summary>
        /// Null means the setting has not been read yet. After the first read through
        /// ANDROID_TV_FLAG it holds the cached answer for the rest of the process, so later changes
        /// to the setting are not seen.
        /// </summary>
        static private bool? android_TV = null;

        /// <summary>
        /// Queries the custom boolean system setting only on first access and reuses it afterward.
        /// Because every public method checks it before its arguments, a device where it is false
        /// throws NotImplementedException even for a zero handle, not ArgumentException.
        /// </summary>
        static private bool ANDROID_TV_FLAG
        {
            get
            {
                if (android_TV == null)
                {
                    android_TV = system_info.GetCustomBoolean("com.quavilor/featureconf/android_on_tizen.support");
                }
                return (bool)android_TV;
            }
        }

        /// <summary>
        /// A zero handle from native code counts as failure: it is logged and thrown as
        /// InvalidOperationException, so a successful return is never IntPtr.Zero.
        /// </summary>
        public static IntPtr ChannelInit()
        {
            if (!ANDROID_TV_FLAG)
            {
                throw new NotImplementedException("Non-AOT boards, Not supported");
            }
            IntPtr handle = Interop.AppMgtChannel.ChannelInit();
            if (handle == IntPtr.Zero)
            {
                Log.Error(LogTag, "Failed to init app mgt channel");
                throw new InvalidOperationException("Failed to init app mgt channel");
            }

            return handle;
        }

        /// <summary>
        /// A zero handle is rejected before native code sees it. Any native outcome of the destroy
        /// call is not checked here.
        /// </summary>
        public static void ChannelDestroy(IntPtr handle)
        {
            if (!ANDROID_TV_FLAG)
            {
                throw new NotImplementedException("Non-AOT boards, Not supported");
            }
            if (handle == IntPtr.Zero)
            {
                throw new ArgumentException("handle is null");
            }

            Interop.AppMgtChannel.ChannelDestroy(handle);
        }

        /// <summary>
        /// fg is passed through with no range check, and both names must be non-null and non-empty.
        /// A native result of -1 throws, while 0 or any positive value is returned unchanged.
        /// </summary>
        public static int StartService(IntPtr handle, string packageName, string serviceName, int fg)
        {
            if (!ANDROID_TV_FLAG)
            {
                throw new NotImplementedException("Non-AOT boards, Not supported");
            }

            if ((handle == IntPtr.Zero) || string.IsNullOrEmpty(packageName) || string.IsNullOrEmpty(serviceName))
            {
                throw new ArgumentException("Invalid parameter");
            }

            int ret = Interop.AppMgtChannel.StartService(handle, packageName, serviceName, fg);
            if (ret < 0)
            {
                Log.Error(LogTag, "failed to start service");
                throw new InvalidOperationException("failed to start service");
            }

            return ret;
        }

        public static int StopService(IntPtr handle, string packageName, string serviceName)
        {
            if (!ANDROID_TV_FLAG)
            {
                throw new NotImplementedException("Non-AOT boards, Not supported");
            }

            if ((handle == IntPtr.Zero) || string.IsNullOrEmpty(packageName) || string.IsNullOrEmpty(serviceName))
            {
                throw new ArgumentException("Invalid parameter");
            }

            int ret = Interop.AppMgtChannel.StopService(handle, packageName, serviceName);
            if (ret < 0)
            {
                Log.Error(LogTag, "failed to stop service");
                throw new InvalidOperationException("failed to stop service");
            }

            return ret;
        }

        /// <summary>
        /// Unlike StartService, this needs no package name. The raw non-negative result is returned
        /// rather than converted to bool, so callers interpret it, and only negative values are
        /// errors.
        /// </summary>
        public static int IsServiceRunning(IntPtr handle, string serviceName)
        {
            if (!ANDROID_TV_FLAG)
            {
                throw new NotImplementedException("Non-AOT boards, Not supported");
            }

            if ((handle == IntPtr.Zero) || string.IsNullOrEmpty(serviceName))
            {
                throw new ArgumentException("Invalid parameter");
            }

            int ret = Interop.AppMgtChannel.IsServiceRunning(handle, serviceName);
            if (ret < 0)
            {
                Log.Error(LogTag, "failed to check service is running");
                throw new InvalidOperationException("failed to check service is running");
            }
            return ret;
        }

        public static int IsBinderServiceReady(IntPtr handle, string serviceName)
        {
            if (!ANDROID_TV_FLAG)
            {
                throw new NotImplementedException("Non-AOT boards, Not supported");
            }

            if ((handle == IntPtr.Zero) || string.IsNullOrEmpty(serviceName))
            {
                throw new ArgumentException("Invalid parameter");
            }

            int ret = Interop.AppMgtChannel.IsBinderServiceReady(handle, serviceName);
            if (ret < 0)
            {
                Log.Error(LogTag, "failed to check whether service is running");
                throw new InvalidOperationException("failed to check whether service is running");
            }
            return ret;
        }

        /// <summary>
        /// All three names must be non-empty. For example, an empty publishName throws
        /// ArgumentException before any native call is made.
        /// </summary>
        public static int PublishBinderService(IntPtr handle, string packageName, string serviceName, string publishName)
        {
            if (!ANDROID_TV_FLAG)
            {
                throw new NotImplementedException("Non-AOT boards, Not supported");
            }

            if ((handle == IntPtr.Zero) || string.IsNullOrEmpty(packageName) || string.IsNullOrEmpty(serviceName) || string.IsNullOrEmpty(publishName))
            {
                throw new ArgumentException("Invalid parameter");
            }

            int ret = Interop.AppMgtChannel.PublishBinderService(handle, packageName, serviceName, publishName);
            if (ret < 0)
            {
                Log.Error(LogTag, "failed to publish binder service");
                throw new InvalidOperationException("failed to publish binder service");
            }
            return ret;
        }

        /// <summary>
        /// Needs only the handle: a negative native result throws, and any other value is returned
        /// unchanged.
        /// </summary>
        public static int IsAndroidReady(IntPtr handle)
        {
            if (!ANDROID_TV_FLAG)
            {
                throw new NotImplementedException("Non-AOT boards, Not supported");
            }

            if (handle == IntPtr.Zero)
            {
                throw new ArgumentException("Invalid parameter");
            }

            int ret = Interop.AppMgtChannel.IsAndroidReady(handle);
            if (ret < 0)
            {
                Log.Error(LogTag, "failed to check android is ready");
                throw new InvalidOperationException("failed to check android is ready");
            }
            return ret;
        }

        /// <summary>
        /// callback and data are not checked, so a null callback reaches native code. If native
        /// code calls the callback later, the caller must keep the delegate instance referenced
        /// until then, because the marshaled function pointer alone does not keep it from being
        /// collected.
        /// </summary>
        public static int RegisterEventCallBack(IntPtr handle, GBinderUtils.GBinderLocalTransactFunc callback, IntPtr data)
        {
            if (!ANDROID_TV_FLAG)
            {
                throw new NotImplementedException("Non-AOT boards, Not supported");
            }

            if (handle == IntPtr.Zero)
            {
                throw new ArgumentException("Invalid parameter");
            }

            int ret = Interop.AppMgtChannel.RegisterEventCallBack(handle, callback, data);
            if (ret < 0)
            {
                Log.Error(LogTag, "failed to register event call back");
                throw new InvalidOperationException("failed to register event call back");
            }
            return ret;
        }

        /// <summary>
        /// Counterpart of RegisterEventCallBack and takes only the handle. A negative native result
        /// is logged and thrown like the other calls.
        /// </summary>
        public static int UnregisterEventCallBack(IntPtr handle)
        {
            if (!ANDROID_TV_FLAG)
            {
                throw new NotImplementedException("Non-AOT boards, Not supported");
            }

            if (handle == IntPtr.Zero)
            {
                throw new ArgumentException("Invalid parameter");
            }

            int ret = Interop.AppMgtChannel.UnregisterEventCallBack(handle);
            if (ret < 0)
            {
                Log.Error(LogTag, "failed to unregister event call back");
                throw new InvalidOperationException("failed to unregister event call back");
            }
            return ret;
        }
    }
}
