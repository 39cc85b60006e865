/*
 * Reads and watches the TV access status vconf key, but only on products where
 * TVProductCheck.IsFreestyle or IsSmartMonitor holds. Register attaches TvAccessChangeCB, and
 * DeRegister removes it behind the same product guard so the two stay matched. On each change the
 * callback first exits play unless the pad state is (1,1). It then sets the display.pad preference
 * when access mode is on, and raises the TV access change event with the new mode.
 */
using System;
using Tizen.TV.System;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    internal class TVAccess
    {
        public static bool IsTVAccessMode
        {
            get
            {
                if (!TVProductCheck.IsFreestyle() && !TVProductCheck.IsSmartMonitor())
                {
                    CommLogger.Error("Only FreeStyle or SmartMonitor Can support TV Access Mode!");
                    return false;
                }
                else
                {
                    int ret, tvAccessMode;

                    // A nonzero return means the read failed, so the mode counts as off.
                    ret = Vconf.GetInt("memory/menu/network/screenmirroring/tv_access_status", out tvAccessMode);
                    if (ret == 0)
                    {
                        CommLogger.Error($"TV Access Mode: {tvAccessMode}!!");
                        // Only the value 1 means access mode; any other value, such as 0 or 2,
                        // gives false.
                        return (tvAccessMode == 1) ? true : false;
                    }
                    else
                    {
                        CommLogger.Error("Not TV Access Mode!!");
                        return false;
                    }
                }
            }
        }
        private static void TvAccessChangeCB(IntPtr node, IntPtr userData)
        {
            CommLogger.Error($"Tv accessMode: {IsTVAccessMode}");
            int state = 0;
            int inputMode = 0;

            CheckApi.GetPadState(out state, out inputMode);
            
            // Exit fires when either value is not 1, e.g. state 1 with inputMode 0, and it is
            // raised before the mode event.
            if (state != 1 || inputMode != 1)
            {
                CommLogger.Error("Before enter or exit Tv accessmode, should hide the Virtualremote first!");
                EventMgr.Instance.OnPlayExitEvent(ResourceDef.EXIT_REASON_ETC);
            }

            if (IsTVAccessMode)
            {
                // Set raises the preference change event before the TV access event below.
                PreferenceLoc.Set("display.pad", "setting");
                EventMgr.Instance.OnTvAccessChangeCbEvent(true);
            }
            else
            {
                EventMgr.Instance.OnTvAccessChangeCbEvent(false);
            }
        }

        public static void Register()
        {
            // On other products no callback is registered, which is why DeRegister repeats this
            // guard.
            if (!TVProductCheck.IsFreestyle() && !TVProductCheck.IsSmartMonitor())
            {
                CommLogger.Error("TV Access Mode only support in FreeStyle or SmartMonitor!");
                return;
            }

            Vconf.NotifyKeyChanged("memory/menu/network/screenmirroring/tv_access_status", TvAccessChangeCB, IntPtr.Zero);
        }

        public static void DeRegister()
        {
            if (!TVProductCheck.IsFreestyle() && !TVProductCheck.IsSmartMonitor())
            {
                CommLogger.Error("TV Access Mode only support in FreeStyle or SmartMonitor!");
                return;
            }

            Vconf.IgnoreKeyChanged("memory/menu/network/screenmirroring/tv_access_status", TvAccessChangeCB);
        }
    }
}
