/*
 * Starts the virtual remote app on the CoBA framework and handles its lifecycle callbacks. Main
 * turns on CPU boost for the process, sets the load flag where needed and registers the
 * first-screen component, blacklists a set of packages, then initializes and starts CoBA with
 * initData. The bpiMain instance in initData receives the callbacks. The first app-control event
 * turns the boost off. On devices that are neither Luxo nor smart monitors, the first resume
 * invokes the RootReload service that VirtualRemoteFirstScreen registers, which sets
 * VirtualRemoteLoadMgr.IsNeedLoad and reloads the component.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using Tizen.TV.System;
using Tizen.TV.System.Boost;
using Config = Tizen.TV.System.Config;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;

namespace Com.Quavilor.TV.VirtualRemote
{
    class Program : BPIMain, IConfigStrListener
    {
        /// <summary>
        /// Fixed at true, so CheckShowStatus always returns false.
        /// </summary>
        private static readonly bool preloading = true;
        /// <summary>
        /// Startup data passed to CoBA.Initialize; bpiMain is the Program instance the framework
        /// calls back, so the IsLoaded and IsCpuBoosting flags below belong to that instance.
        /// </summary>
        private static readonly CoBAInitData initData = new CoBAInitData
        {
            packageName = "com.quavilor.tv.virtual-remote",
            packageOwnerEmail = "package.owner@vendor.example",
            presentationDllName = "VRView.dll",
            presentationPackageName = "com.quavilor.tv.coba.vrview",
            resourcePackageName = "com.quavilor.tv.coba.vrview",
            logTag = "VIRTUAL_REMOTE",
            fileLogPath = @"/run/user/5001/virtualremote_log.txt",
            bpiMain = new Program()
        };

        private static readonly string[] Args = { };

        public string Title => "VIRTUAL_REMOTE";
        /// <summary>
        /// Set after the first RootReload request, so OnResume sends that request at most once per
        /// process.
        /// </summary>
        private bool IsLoaded = false;
        /// <summary>
        /// Becomes true once the boost-off request has been sent, so later app-control events skip
        /// it.
        /// </summary>
        private bool IsCpuBoosting = false;

        public void OnCreate()
        {
            FSLogger.ErrorC("OnCreate");
        }

        public void OnChange(FSConfigAdapter.StrKey key, string changedValue)
        {
            FSLogger.ErrorC("OnChange");
            // No string-config key is handled here: every call ends in an exception naming the
            // key.
            throw new Exception(string.Format("Unknown key:{0}", key));
        }
		
        /// <summary>
        /// Reads the Luxo feature flag from system info and logs it; the value is read again on
        /// every call, not cached.
        /// </summary>
        public static bool IsLuxo()
        {
            bool is_luxo = Config.system_info.GetCustomBoolean(
                                        "com.quavilor/featureconf/luxo.lighthome_support");
            FSLogger.Info(string.Format("is_luxo : {0}", is_luxo));
            return is_luxo;
        }

        public static bool IsSmartMonitor()
        {
            bool is_smartMonitor = Config.system_info.GetCustomBoolean(
                                        "com.quavilor/featureconf/product.smart_monitor_feature_support");
            FSLogger.Info(string.Format("is_smartMonitor : {0}", is_smartMonitor));
            return is_smartMonitor;
        }

        /// <summary>
        /// True if either feature flag is set; IsSmartMonitor is not queried when IsLuxo already
        /// returns true. Called at startup and on every resume.
        /// </summary>
        public static bool IsLuxoOrSmartMonitor()
        {
            if (IsLuxo() || IsSmartMonitor())
                return true;
            return false;
        }

        /// <summary>
        /// Main turned the boost on; the first app-control event turns it off, and the flag stops
        /// any repeat.
        /// </summary>
        public void OnAppControlReceived(AppControlEventArgs e)
        {
            if (!IsCpuBoosting) {
                BoostRequestByPid(false);
                IsCpuBoosting = true;
            }
        }

        /// <summary>
        /// Installed as the CoBA show-status check in Main; with preloading fixed at true it
        /// returns false.
        /// </summary>
        private static bool CheckShowStatus()
        {
            FSLogger.ErrorC("preloading: %s1", preloading ? "TRUE" : "FALSE");
            if (preloading)
            {
                return false;
            }
            return true;
        }

        public void OnLocaleChanged(string changedLocale)
        {
            FSLogger.ErrorC("changedLocale : %s1, / Current Culture %s2", changedLocale, CultureInfo.CurrentCulture.ToString());
        }

        public void OnPause()
        {
            FSLogger.ErrorC("OnPause");
        }

        public void OnResume()
        {
            // Luxo and smart-monitor devices already set IsNeedLoad in BuildConfiguration, so only
            // other devices need the reload, and IsLoaded limits it to the first resume.
            if (!IsLuxoOrSmartMonitor() && !IsLoaded)
            {
                FSLogger.ErrorC("Load all nodes!!");
                // Handled by VirtualRemoteFirstScreen.OnCommand, which sets IsNeedLoad and reloads
                // the component's children, so its cache then reports "s/setting".
                Singleton<ServiceManager>.GetInstance().InvokeService("RootReload", null, null);
                IsLoaded = true;
            }
        }

        public void OnShow()
        {
            FSLogger.ErrorC("OnShow");
        }

        public void OnHide()
        {
            FSLogger.ErrorC("OnHide");
        }

        public void OnLowMemory()
        {
            FSLogger.ErrorC("OnLowMemory");
        }

        public void OnTerminate()
        {
            FSLogger.ErrorC("OnTerminate");
            // Shuts down the CoBA framework that Main started.
            CoBA.Finish();
        }

        /// <summary>
        /// Sends a boost request for the current process. With isStart true (the default, used by
        /// Main) it asks for EVENT_BOOST_ON in the FOREGROUND group; with false it asks for
        /// EVENT_BOOST_OFF in the COVER group. The sched level and boosting time are the same in
        /// both cases.
        /// </summary>
        public static void BoostRequestByPid(bool isStart = true)
        {
            int pid = Process.GetCurrentProcess().Id;
            BoostGenericInfo boostInfo = new BoostGenericInfo();

            boostInfo.parent.frameworkType = BoostTypeFramework.CBHM;
            if (isStart)
            {
                FSLogger.ErrorC("BoostRequestByPid Start");
                boostInfo.genericEvent = BoostGenericEvent.EVENT_BOOST_ON;
                boostInfo.group = BoostCgorup.FOREGROUND;
            }
            else
            {
                FSLogger.ErrorC("BoostRequestByPid Stop");
                boostInfo.genericEvent = BoostGenericEvent.EVENT_BOOST_OFF;
                boostInfo.group = BoostCgorup.COVER;
            }
            boostInfo.sched = BoostSchedLevel.HIGH;
            boostInfo.boostingTimeMs = 0;

            Boost boost = new Boost();
            // A failed request is only logged, so a boost error does not stop startup or event
            // handling.
            try
            {
                boost.BoostRequestByPid(pid, out boostInfo);
            }
            catch (Exception e)
            {
                FSLogger.Error(@"[PERFORMANCE_TEST]: " + e.Message);
            }
        }

        static void Main(string[] args)
        {
            FSLogger.ErrorC("[PERFORMANCE_TEST]: Main");
            // Boost is turned on before any setup work and stays on until the first app-control
            // event.
            BoostRequestByPid();
            BuildConfiguration();
            SetCompList();
            CoBA.Initialize(initData, 0);
            BPIFactory.GetInstance().SetCheckShowStatusHandler(CheckShowStatus);
            CoBA.Start(args);
            FSLogger.ErrorC("[PERFORMANCE_TEST]: Main END");
        }
        private static void BuildConfiguration()
        {
            FSLogger.ErrorC("[PERFORMANCE_TEST]: BuildConfiguration !!!!");
            // On Luxo or smart-monitor devices the flag is set before the component exists, so the
            // first-screen cache reports "s/setting" from the start instead of waiting for
            // RootReload.
            if (IsLuxoOrSmartMonitor()) {
                VirtualRemoteLoadMgr.IsNeedLoad = true;
            }
            ComponentManager cm = Singleton<ComponentManager>.GetInstance();
            cm.AddComponent(VirtualRemoteFirstScreen.CLASS_ID,
                            new DelegateFork(VirtualRemoteFirstScreen.Alloc),
                            ComponentCategory.INVISIBLE);

            FSLogger.ErrorC("[PERFORMANCE_TEST]: BuildConfiguration END!!!!");
        }
        
        /// <summary>
        /// Builds the package blacklist and hands it to ComponentManager; the list varies only by
        /// the hotel feature flag.
        /// </summary>
        private static void SetCompList()
        {
            List<string> blackList = new List<string>
            {
                "com.quavilor.tv.coba.smartthings",
                "com.quavilor.tv.coba.mvicon",
                "com.quavilor.tv.coba.mviotcamera",
                "com.quavilor.tv.coba.privacychoice",
                "org.tizen.art-app",
                "com.quavilor.tv.coba.apps",
                "com.quavilor.tv.coba.adagent",
                "com.quavilor.tv.coba.decor",
                "com.quavilor.tv.coba.art",
                "com.quavilor.tv.coba.mvsound",
                "com.quavilor.tv.coba.setting.devicemanager",
                "com.quavilor.tv.coba.quaviloraccount",
                "com.quavilor.tv.coba.aodview",
                "com.quavilor.tv.coba.ambientcontentart",
                "com.quavilor.tv.coba.dhcategory",
                "com.quavilor.tv.coba.msview",
                "org.tizen.ambientapp",
                "com.quavilor.tv.coba.ambientcontentabout",
                "com.quavilor.tv.coba.soundmirroring",
                "com.quavilor.tv.coba.ambienttv",
                "com.quavilor.tv.coba.home",
                "com.quavilor.tv.coba.healthview",
                "com.quavilor.tv.coba.clock",
                "com.quavilor.tv.coba.mvscreensize",
                "com.quavilor.tv.coba.remoteguide",
                "com.quavilor.tv.coba.mvpictureinpicture",
                "com.quavilor.tv.coba.ambientcontentroutine",
                "com.quavilor.tv.coba.mvcontents",
                "com.quavilor.tv.coba.photo",
                "com.quavilor.tv.coba.edenview",
                "com.quavilor.tv.coba.remoteworkspace",
                "com.quavilor.tv.coba.mobilebff",
                "com.quavilor.tv.ContentsBrowser",
                "com.quavilor.tv.coba.ambientcontentapp",
                "com.quavilor.tv.coba.multiscreen",
                "com.quavilor.tv.coba.mvmobile",
                "com.quavilor.tv.coba.home-notification",
                "com.quavilor.tv.digitalbutler-app",
                "com.quavilor.tv.coba.ambient",
                "com.quavilor.tv.coba.livetv",
                "com.quavilor.tv.coba.search",
                "com.quavilor.tv.coba.specialedition",
                "com.quavilor.tv.coba.poster",
                "com.quavilor.tv.coba.source",
                "com.quavilor.tv.coba.usbcam",
                "com.quavilor.tv.coba.cinemagraph",
                "com.quavilor.tv.coba.vrview",
                "com.quavilor.tv.coba.ambientsetting",
                "com.quavilor.tv.coba.socialchat",
                "com.quavilor.tv.quavilordex",
                "com.quavilor.tv.gamehome",
                "com.quavilor.tv.coba.pconscreen",
                "com.quavilor.ep.hotelfs",
                "tv6pbVMQFF",
                "com.quavilor.tv.coba.privacy_app",
                "com.quavilor.tv.social-chat-app",
                "com.quavilor.tv.social-chat-service"
            };

            // Devices without this feature also blacklist the hotel component, so on them the list
            // has one more entry.
            bool is_hotel = Config.system_info.GetCustomBoolean("com.quavilor/featureconf/ep.eden_for_b2btv.support");

            if (!is_hotel)
            {
                blackList.Add("com.quavilor.ep.coba.hotel");
            }

            ComponentManager cm = Singleton<ComponentManager>.GetInstance();
            cm.SetBlackList(blackList);
        }
    }
}
