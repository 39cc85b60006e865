/*
 * Works out why the network is unavailable, shows one of three error message boxes, and tracks a
 * Wi-Fi connection attempt when the user asks to turn Wi-Fi on. ShowPopup classifies the failure
 * through GetConnectionErrorType and picks the matching box. The first button of each box opens a
 * settings app, opens a connection test app, or starts an attempt. An attempt runs from
 * StartProcess to FinishProcess and uses the isConnecting flag and the timer. It ends on a
 * connection type change, on the timer firing (which shows the generic error), or through Cancel
 * when a watched config value changes or ShowPopup runs again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Tizen.Network.Connection;
using Tizen.Network.WiFi;
using Tizen.TV.Network.TVConnection;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.BPI.Library;
using Tizen.TV.Service.CoBA.Common;

namespace Tizen.TV.Service.CoBA.Core.Util
{
    internal sealed class NetworkErrorPopup : Singleton< NetworkErrorPopup> , ITimer, IConfigStrListener, IConfigIntListener
    {
        /// <summary>
        /// Classifies the failure by checking in order. A true gateway result or any exception
        /// gives ErrorCommon, and so does a setup net type other than exactly "Wireless". Zero
        /// saved Wi-Fi configurations give NoSettingInfo, a Wi-Fi state of 0 gives WifiOff, and
        /// anything else is ErrorCommon. For example, wireless with 2 saved configurations and
        /// state 0 yields WifiOff.
        /// </summary>
        private ErrorType GetConnectionErrorType()
        {
            string netType;
            int setupCount;
            {
                try{
                    bool gateway = false;

                    NetworkProfileAPIs.ConnProfileCheckDefaultGateway(ref gateway);
                    FSLogger.DebugC("Gateway : %s1", gateway ? "T" : "F");
                    if(gateway){
                        return ErrorType.ErrorCommon;
                    }
                }catch{
                    FSLogger.DebugC("Gateway Exception");
                    return ErrorType.ErrorCommon;
                }

                FSConfigAdapter.GetInstance().GetConfigStr(FSConfigAdapter.StrKey.EasySetupNetType, out netType);
                FSLogger.DebugC("Network type : %s1", netType);
                // string.Equals is an ordinal, case-sensitive compare, so a null net type or
                // "wireless" in lower case also counts as not wireless.
                if( ! string.Equals(netType, "Wireless")){
                    FSLogger.DebugC("Not wireless");
                    return ErrorType.ErrorCommon;
                }

                setupCount = 0;
                try{
                    // ToList enumerates the configurations inside the try, so a failure during
                    // enumeration is caught here too.
                    setupCount = WiFiManager.GetWiFiConfigurations().ToList().Count;
                    FSLogger.DebugC("Setup Info Count : %d1", setupCount);
                }catch{
                    FSLogger.DebugC("Get Setup info Exception");
                    return ErrorType.ErrorCommon;
                }

                if(setupCount == 0) {
                    return ErrorType.NoSettingInfo;
                }

                int wifiState = 0;
                try{
                    WifiAPIs.GetWifiState(ref wifiState);
                    FSLogger.DebugC("WIFI State : %d1", wifiState);
                    if(wifiState == 0) {
                        return ErrorType.WifiOff;
                    }
                }catch{
                    FSLogger.DebugC("Get WIFI State Exception");
                    return ErrorType.ErrorCommon;
                }
                // Reached when Wi-Fi state is nonzero and configurations exist; no specific cause
                // is left, so the generic error is used.
                return ErrorType.ErrorCommon;
            }
        }

        internal void ShowPopup()
        {
            {
                // Ends any pending attempt first, which turns Wi-Fi off and stops its timer, so
                // that attempt's timeout cannot open a second error box over this one.
                if(isConnecting){
                    Cancel();
                }

                ErrorType type = GetConnectionErrorType();
                FSLogger.ErrorC("type : %s1", FSLogger.GetEnumName(type));
                // Every ErrorType value has a case, so each call shows exactly one message box.
                switch(type){
                    case ErrorType.NoSettingInfo:
                        ShowNoSettingInfo();
                        break;
                    case ErrorType.WifiOff:
                        ShowWifiOff();
                        break;
                    case ErrorType.ErrorCommon:
                        ShowNetworkErrorCommon();
                        break;
                }
            }
        }

        void IConfigIntListener.OnChange(FSConfigAdapter.IntKey key, int changedValue)
        {
            FSLogger.DebugC("VConf Changed: [%s1] => [%d1]", FSLogger.GetEnumName(key), changedValue);
            // This listener is registered only while an attempt runs; HdmiContent dropping to 0
            // abandons the attempt through Cancel.
            if( key == FSConfigAdapter.IntKey.HdmiContent && changedValue == 0) {
                Cancel();
            }
        }

        void IConfigStrListener.OnChange(FSConfigAdapter.StrKey key, string changedValue)
        {
            FSLogger.DebugC("VConf Changed: [%s1] => [%s2]", FSLogger.GetEnumName(key), changedValue);
            // Also registered only during an attempt. It cancels when MyAppsNetwork stops being
            // "full" or ServiceNextCategory stops being "d/media.category", and it ignores other
            // keys.
            switch(key)
            {
                case FSConfigAdapter.StrKey.MyAppsNetwork:
                    if( changedValue != "full"){
                        Cancel();
                    }
                    break;
                case FSConfigAdapter.StrKey.ServiceNextCategory:
                    if( changedValue != "d/media.category"){
                        Cancel();
                    }
                    break;
            }
        }

        /// <summary>
        /// Shown when no Wi-Fi configuration is saved: Connect opens network settings, while the
        /// cancel button carries no handler.
        /// </summary>
        private void ShowNoSettingInfo()
        {
            string connect = ResourceCommon.Text(ResourceCommon.TextType.Connect);
            string cancel = ResourceCommon.Text(ResourceCommon.TextType.Cancel);
            List<MessageBox.Button> buttonList = new List<MessageBox.Button> {
                new MessageBox.Button(connect, OnSettingsConnectSelected),
                new MessageBox.Button(cancel, null)
            };
            string titleText = ResourceCommon.Text(ResourceCommon.TextType.NoNetworkConnection);
            string contentText = ResourceCommon.Text(ResourceCommon.TextType.NoNetworkSettings);
            MessageBox msgBox = new MessageBox(titleText, contentText, buttonList);
            msgBox.Show();
        }

        /// <summary>
        /// Shown when Wi-Fi is off: Connect switches Wi-Fi on and starts tracking the attempt.
        /// </summary>
        private void ShowWifiOff()
        {
            string connect = ResourceCommon.Text(ResourceCommon.TextType.Connect);
            string cancel = ResourceCommon.Text(ResourceCommon.TextType.Cancel);
            List<MessageBox.Button> buttonList = new List<MessageBox.Button>{
                new MessageBox.Button(connect, OnWifiConnectSelected),
                new MessageBox.Button(cancel, null)
            };
            string titleText = ResourceCommon.Text(ResourceCommon.TextType.NoWifiConnection);
            string contentText = ResourceCommon.Text(ResourceCommon.TextType.ConectWifi);
            MessageBox msgBox = new MessageBox(titleText, contentText, buttonList);
            msgBox.Show();
        }

        /// <summary>
        /// Generic error box, also reused by OnTimer when an attempt does not finish in time; its
        /// first button opens the connection test app.
        /// </summary>
        private void ShowNetworkErrorCommon()
        {
            string troubleShoot = ResourceCommon.Text(ResourceCommon.TextType.TroubleShoot);
            string cancel = ResourceCommon.Text(ResourceCommon.TextType.Cancel);
            List<MessageBox.Button> buttonList = new List<MessageBox.Button>{
                new MessageBox.Button(troubleShoot, OnTroubleShootSelected),
                new MessageBox.Button(cancel, null)
            };
            string titleText = ResourceCommon.Text(ResourceCommon.TextType.NetworkError);
            string contentText = ResourceCommon.Text(ResourceCommon.TextType.UnableConnectNW);
            MessageBox msgBox = new MessageBox(titleText, contentText, buttonList);
            msgBox.Show();
        }

        private void OnSettingsConnectSelected()
        {
            // Opens the network settings app on its wireless page, passing this package as
            // caller_id and in __K_RELOCATE_BELOW.
            Dictionary<string, string> bundle = new Dictionary<string, string>();
            bundle.Add("caller_id", DB.PACKAGE_NAME);
            bundle.Add("__K_RELOCATE_BELOW", DB.PACKAGE_NAME);
            bundle.Add("start_page", "NetworkWireless");
            AppLauncher.LaunchApp("org.tizen.NetworkSetting-Tizen", bundle, false);
        }

        private void OnWifiConnectSelected()
        {
            try{
                // StartProcess runs before Wi-Fi is enabled, so the ConnectionTypeChanged handler
                // and timer already exist when the connection comes up.
                StartProcess();
                WifiAPIs.SetWifiState(true);
            }catch(Exception e){
                FSLogger.Error(e);
            }
            // The connecting toast is shown even when enabling Wi-Fi threw; that exception is only
            // logged.
            ShowConnectPopup(false);
        }

        private void OnTroubleShootSelected()
        {
            // Same bundle as the settings launch but without a start page.
            Dictionary<string, string> bundle = new Dictionary<string, string>();
            bundle.Add("caller_id", DB.PACKAGE_NAME);
            bundle.Add("__K_RELOCATE_BELOW", DB.PACKAGE_NAME);
            AppLauncher.LaunchApp("org.tizen.smarthub-connection-test", bundle, false);
        }

        private void ShowConnectPopup(bool connected)
        {
            if(connected){
                BPIFactory.GetInstance().ShowToastPopup(new ToastPopup(ResourceCommon.Text(ResourceCommon.TextType.Connected)));
            }else{
                BPIFactory.GetInstance().ShowToastPopup(new ToastPopup(ResourceCommon.Text(ResourceCommon.TextType.WIFIConnecting)));
            }
        }

        private void Cancel()
        {
            // Does nothing when no attempt is pending; otherwise it turns Wi-Fi back off and tears
            // the attempt down.
            if(isConnecting){
                WifiAPIs.SetWifiState(false);
                FinishProcess();
            }
        }

        public void OnConnectionTypeChanged(object sender, ConnectionTypeEventArgs e)
        {
            FSLogger.DebugC("%s1", FSLogger.GetEnumName(e.ConnectionType));
            // A change to any type other than Disconnected counts as success. Either way the
            // attempt ends, so a Disconnected event stops tracking without an error box.
            if( e.ConnectionType != ConnectionType.Disconnected){
                ShowConnectPopup(true);
            }
            FinishProcess();
        }

        private void StartProcess()
        {
            isConnecting = true;
            ConnectionManager.ConnectionTypeChanged += OnConnectionTypeChanged;
            FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.MyAppsNetwork, this);
            FSConfigAdapter.GetInstance().RegisterConfigStrChanged(FSConfigAdapter.StrKey.ServiceNextCategory, this);
            FSConfigAdapter.GetInstance().RegisterConfigIntChanged(FSConfigAdapter.IntKey.HdmiContent, this);

            // Stops a leftover timer before replacing it, so an earlier one cannot reach OnTimer
            // later.
            if(timer != null){
                timer.Stop(true);
            }
            timer = BPIFactory.GetInstance().GetLibrary().GetTimer(TIMER_CONNECTING);
            timer.SetHandler(this);
            timer.Start();
        }

        private void FinishProcess()
        {
            isConnecting = false;
            // Tolerates a null timer; the removals below mirror every registration made in
            // StartProcess.
            if(timer != null){
                timer.Stop(true);
            }
            timer = null;
            ConnectionManager.ConnectionTypeChanged -= OnConnectionTypeChanged;
            FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.MyAppsNetwork, this);
            FSConfigAdapter.GetInstance().UnregisterConfigStrChanged(FSConfigAdapter.StrKey.ServiceNextCategory, this);
            FSConfigAdapter.GetInstance().UnregisterConfigIntChanged(FSConfigAdapter.IntKey.HdmiContent, this);
        }

        public bool OnTimer()
        {
            {
                // Timeout of an attempt: if still connecting, shows the generic error and ends the
                // attempt; false is returned in every case.
                if(isConnecting){
                    ShowNetworkErrorCommon();
                    FinishProcess();
                }
            }
            return false;
        }
        /// <summary>
        /// Outcomes of GetConnectionErrorType, each mapped to one message box in ShowPopup.
        /// </summary>
        public enum ErrorType
        {
            NoSettingInfo,
            WifiOff,
            ErrorCommon
        }

        /// <summary>
        /// Non-null only while an attempt runs: set in StartProcess, cleared in FinishProcess.
        /// </summary>
        private CSTimer timer = null;
        /// <summary>
        /// True from StartProcess until FinishProcess; Cancel and OnTimer act only while it is set.
        /// </summary>
        private bool isConnecting = false;
        private static readonly uint TIMER_CONNECTING = 10000;
    }
}
