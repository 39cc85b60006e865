using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Tizen.TV.Broadcast.Pvr.Types;

namespace Tizen.TV.Broadcast.Pvr
{
    /// <summary>
    /// Registers callbacks for the PVR events the service reports to other applications (a
    /// recording started or stopped by another app or by the scheduler).
    /// </summary>
    public class RegisterAPI
    {
        private static RegisterAPI instance = null;
        private static object looker = new object();

        /// <summary>
        /// Each registered callback, kept referenced while the native side holds its pointer. A
        /// callback given again (the same method and target) is the same registration.
        /// </summary>
        private static List<PvrResultThirdPartCb> toOtherAppCallbacks = new List<PvrResultThirdPartCb>();

        private RegisterAPI()
        {
            if (!(PrivilegeChecker.IsAllowed("http://tizen.org/privilege/internal/default/platform")))
                throw new MethodAccessException("http://tizen.org/privilege/internal/default/platform");
        }

        internal static RegisterAPI GetInstance()
        {
            lock (looker)
            {
                if (instance == null)
                {
                    instance = new RegisterAPI();
                }
                return instance;
            }
        }

        /// <summary>
        /// Returns the native status; a callback already registered is not registered twice.
        /// </summary>
        public static int RegisterToOtherAppCb(PvrResultThirdPartCb callback, nint userData)
        {
            lock (looker)
            {
                if (callback == null || toOtherAppCallbacks.Contains(callback))
                {
                    return -1;
                }
                int ret = PvrServiceCTypeAPI.Internal.svc_pvr_register_to_other_apps_cb(Marshal.GetFunctionPointerForDelegate(callback), userData);
                if (ret == 0)
                {
                    toOtherAppCallbacks.Add(callback);
                }
                Interop.Logger.Info("RegisterToOtherAppCb ret: " + ret);
                return ret;
            }
        }

        public static int UnRegisterToOtherAppCb(PvrResultThirdPartCb callback)
        {
            lock (looker)
            {
                int index = toOtherAppCallbacks.IndexOf(callback);
                if (index < 0)
                {
                    return -1;
                }
                int ret = PvrServiceCTypeAPI.Internal.svc_pvr_unregister_to_other_apps_cb(Marshal.GetFunctionPointerForDelegate(toOtherAppCallbacks[index]));
                toOtherAppCallbacks.RemoveAt(index);
                Interop.Logger.Info("UnRegisterToOtherAppCb ret: " + ret);
                return ret;
            }
        }
    }
}
