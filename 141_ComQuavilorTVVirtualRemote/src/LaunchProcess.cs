/*
 * Starts other TV applications by filling one reused AppControl with a target application id and
 * extra data, then sending a launch request. The same AppControl lives as long as the
 * LaunchProcess object. Each launch method therefore removes the keys it is about to set whenever
 * the bundle holds any entries, and only then adds fresh values. Keys set by other methods are not
 * removed, so they travel along with later requests. Some launches are gated first: the CI menu on
 * two vconf integers, and signal info on a settings item. The operator CI menu goes through the CA
 * API instead of the AppControl.
 */
using Tizen.Applications;
using Tizen.TV.System;
using CA = Tizen.TV.Security.CA.API;
using Tizen.TV.Security.CA;

using Com.Quavilor.TV.VirtualRemote;

using System.Diagnostics.Contracts;

namespace Com.Quavilor.TV.VirtualRemote
{
    class LaunchProcess
    {
        public static readonly string DATA_CHANNEL_FILTER = "channel_filter";
        public static readonly string DATA_ANTENNA_TYPE = "antenna_type";
        public static readonly string SCHEDULE_MANGER = "schedule_manager";

        private AppControl appControl = null;
        public LaunchProcess()
        {
            if (appControl == null)
            {
                appControl = new AppControl();
            }
        }

        /// <summary>
        /// A null value is skipped, so an optional argument left null (e.g. launch_mode) sends no
        /// key at all rather than an empty entry.
        /// </summary>
        private void AddData(string key, string data)
        {
            if (data != null)
            {
                appControl.ExtraData.Add(key, data);
            }
        }

        /// <summary>
        /// Get serves as an existence test. If it throws for an absent key, the exception is caught
        /// and logged, so removing a missing key does not stop the launch.
        /// </summary>
        private void RmvData(string key)
        {
            try
            {
                if(appControl.ExtraData.Get(key) != null)
                {
                    appControl.ExtraData.Remove(key);
                }
            }
            catch (System.Exception e)
            {
                CommLogger.Error($"{key} {e.Message}");
            }
        }

        /// <summary>
        /// Relaunches this app itself with up to six string parameters, each one added only if it
        /// is not null.
        /// </summary>
        public void LaunchSelf(string type , string cmd , string tts , string skipdone , string pretype , string launch_mode = null)
        {
            CommLogger.Debug($"LaunchSelf- type:{type}, cmd:{cmd} tts:{tts}, skipdone:{skipdone}, pretype:{pretype}, launch_mode:{launch_mode}");

            CheckApi.SetPadShowVconf(0);
            appControl.ApplicationId = ResourceDef.SelfApp;
            // Each key is removed one by one rather than clearing the bundle, so keys left by
            // other methods stay in place.
            if (appControl.ExtraData.Count() > 0)
            {
                RmvData("type");
                RmvData("cmd");
                RmvData("tts");
                RmvData("skipdone");
                RmvData("pretype");
                RmvData("launch_mode");
            }
            AddData("type", type);
            AddData("cmd", cmd);
            AddData("tts", tts);
            AddData("skipdone", skipdone);
            AddData("pretype", pretype);
            AddData("launch_mode", launch_mode);
            AppControl.SendLaunchRequest(appControl);
        }

        public void LaunchCIMenu()
        {
            CommLogger.Debug($"LaunchCIMenu");
            int ci_enable = -1;
            int result = -1;
            // Both vconf reads must succeed (result 0) and both values must be 1. For example,
            // enable=1 with ci-1-enable=0 logs and returns without launching.
            result = Vconf.GetInt("db/menu/support/commoninterface/enable", out ci_enable);
            if (0 != result)
            {
                CommLogger.Error("error - cannot read vconf");
                return;
            }
            if (1 != ci_enable)
            {
                CommLogger.Error("Common Interface is not available");
                return;
            }
            int ci1_enable = -1;
            result = Vconf.GetInt("db/menu/support/commoninterface/ci-1-enable", out ci1_enable);
            if (0 != result)
            {
                CommLogger.Error("error - cannot read vconf");
                return;
            }
            if (1 != ci1_enable)
            {
                CommLogger.Error("CI menu is not available");
                return;
            }
            if (appControl.ExtraData.Count() > 0)
            {
                RmvData("signal_type_key");
                RmvData("menu_pos_key");
            }
            appControl.ApplicationId = ResourceDef.CIMenueApp;
            AddData("signal_type_key", "signal_menu_pos");
            AddData("menu_pos_key", "ci_menu");
            AppControl.SendLaunchRequest(appControl);
        }

        public void LaunchTVViewerChannel(string Major , string Minor)
        {
            CommLogger.Debug($"LaunchTVViewerChannel");
            appControl.ApplicationId = "org.tizen.tv-viewer";
            if (appControl.ExtraData.Count() > 0)
            {
                RmvData("major");
                RmvData("minor");
                RmvData("called_app");
            }
            // Major and Minor go through AddData, so a null number is left out of the request.
            AddData("major", Major);
            AddData("minor", Minor);
            AddData("called_app", "org.tizen.function-osd");
            AppControl.SendLaunchRequest(appControl);
        }

        public void LaunchTimeShift()
        {
            CommLogger.Debug($"LaunchTimeShift");
            appControl.ApplicationId = ResourceDef.PvrRecordApp;
            if (appControl.ExtraData.Count() > 0)
            {
                RmvData("key_name");
                RmvData("called_app");
            }
            AddData("key_name", "Play");
            AddData("called_app", "context manager");
            AppControl.SendLaunchRequest(appControl);
        }

        public void LaunchTVAntennaTypeKey()
        {
            CommLogger.Debug($"LaunchTVAntennaTypeKey");

            // Adds no extra data of its own, but keys left by earlier launches on this object
            // still go with this request.
            appControl.ApplicationId = ResourceDef.AntennaSelectionApp;
            AppControl.SendLaunchRequest(appControl);
        }

        public void LaunchTVKeyApp()
        {
            CommLogger.Info($"LaunchTVKeyApp");

            try
            {
                // The operator application comes from the CA API, so this object's bundle plays no
                // part. A null result or an exception is only logged.
                OperatorApplications operatorApplications = CA.GetOperatorApplications();
                if (operatorApplications == null)
                {
                    CommLogger.Error("GetOperatorApplications FAILED.");
                }
                else
                {
                    CommLogger.Error("Launching TVKey home application");
                    operatorApplications.TryLaunchOperatorApplication(OperatorApplications.OperatorAppType.CIMenu);
                }
            }
            catch (System.Exception e)
            {
                CommLogger.Error($"{e.Message}");
            }
        }

        public void LaunchSchm()
        {
            CommLogger.Info($"LaunchSchm");

            appControl.ApplicationId = ResourceDef.ScheduleManger;
            if (appControl.ExtraData.Count() > 0)
            {
                RmvData("category");
                RmvData("launcher");
                RmvData("epgData");
            }
            AddData("category", "scheduled");
            AddData("launcher", "virtual-keyboard");
            // epgData is added only when CheckApi reports the EPG app as focused. Otherwise the
            // key stays absent, because any earlier value was removed above.
            if (CheckApi.CheckFocusedApp(ResourceDef.EPGApp))
            {
                CommLogger.Info(nameof(ResourceDef.EPGApp));
                AddData("epgData", "org.tizen.epg");
            }
            AppControl.SendLaunchRequest(appControl);
        }

        public void LaunchRecordings()
        {
            CommLogger.Debug($"LaunchRecordings");

            // Same target as LaunchSchm, but only category is removed, so launcher and epgData
            // left by an earlier LaunchSchm call also go with this request.
            appControl.ApplicationId = ResourceDef.ScheduleManger;
            if (appControl.ExtraData.Count() > 0)
            {
                RmvData("category");
            }
            AddData("category", "recorded");
            AppControl.SendLaunchRequest(appControl);
        }

        public void LaunchSignalInfo()
        {
            CommLogger.Debug($"LaunchSignalInfo");

            // When the settings item is disabled, the method returns silently, with no log entry
            // and no launch.
            if (Tizen.TV.Service.Settings.Settings.IsItemEnabled("signal-information"))
            {
                appControl.ApplicationId = ResourceDef.SignalInfoApp;
                if (appControl.ExtraData.Count() > 0)
                {
                    RmvData("ID");
                }
                AddData("ID", "information-window");
                AppControl.SendLaunchRequest(appControl);
            }
        }

        public void LaunchEPGFunction(string data)
        {
            CommLogger.Debug($"LaunchEPGFunction: {data}");

            appControl.ApplicationId = ResourceDef.EPGApp;
            if (appControl.ExtraData.Count() > 0)
            {
                RmvData("called_app");
                RmvData("operation");
            }
            AddData("called_app", "org.tizen.function-osd");
            // data names the operation; a null value sends the request without an operation key.
            AddData("operation", data);
            AppControl.SendLaunchRequest(appControl);
        }

        public void LaunchUnavailablePopup()
        {
            CommLogger.Debug($"LaunchUnavailablePopup");

            // The type key is shared with LaunchSelf, so removing it first keeps the two from
            // clashing on the same object.
            appControl.ApplicationId = ResourceDef.SysPopup;
            if (appControl.ExtraData.Count() > 0)
            {
                RmvData("type");
            }
            AddData("type", "unavailable");
            AppControl.SendLaunchRequest(appControl);
        }
    }
}
