/*
 * Switches the TV input through one of three strategies, each overriding ChangeSource from
 * SourceChangeStrategy. The wizard strategy launches the setup app in hotplug mode and then hands
 * the same arguments to the TV service strategy. The TV service strategy sets the source on a main
 * broadcasting control, under a 5000 ms timeout. The app-control strategy handles only USB
 * sources: it checks the device and launches a content app with the device details. Errors inside
 * the try blocks are logged, not rethrown; only a null resourceInfo throws, and only in the first
 * two strategies.
 */
using Newtonsoft.Json.Linq;
using static Tizen.Tv.App.CoBA.Components.Source.ResourceSource;
using System;
using System.Collections.Generic;
using Tizen.TV.Broadcast.TVService.API.Interface;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.SourceList;
using SourceType = Tizen.TV.Service.CoBA.Core.Manager.SourceType;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    class SourceChangeViaWizard : SourceChangeStrategy
    {
        public override void ChangeSource(SourceInfo sourceInfo, Tuple<string, string> resourceInfo, string prefixtitle)
        {
            FSLogger.InfoC("ChangeSource - SourceChangeViaWizard");
            // resourceInfo is never read here beyond this check. The throw sits outside any try,
            // so it reaches the caller before any work starts.
            if (resourceInfo == null)
            {
                throw new Exception("resourceInfo is null!!!");
            }
            try
            {
                // If the service is not ready, this returns before the delegation below, so no
                // source change is attempted at all.
                if (false == SourceManager.GetInstance().IsSourceServiceReady())
                {
                    FSLogger.ErrorC($"source service is not ready or {sourceInfo.UsbDevicePath} is invalid mount path");
                    Globals.ShowUpdatingTryAgainMessageBySysPopup();
                    return;
                }
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                parameters.Add("type", "HOTPLUG_SETUP");
                CompSourceCommon.LaunchApp("org.tizen.wizard", parameters);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }

            // This runs even when the wizard launch above threw, because that catch only logs. The
            // source is still set in that case.
            try
            {
                SourceChangeStrategy strategy = new SourceChangeViaTVService();
                strategy.ChangeSource(sourceInfo, resourceInfo, prefixtitle);
                return;
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }
    }

    class SourceChangeViaTVService : SourceChangeStrategy
    {
        public override void ChangeSource(SourceInfo sourceInfo, Tuple<string, string> resourceInfo, string prefixtitle)
        {

            FSLogger.InfoC("ChangeSource - SourceChangeViaTVService");
            {
                // As in the wizard strategy, this throw is outside the try and propagates to the
                // caller.
                if (resourceInfo == null)
                {
                    throw new Exception("resourceInfo is null!!!");
                }


            }

            try
            {
                bool result;

                // The control is created and disposed inside the timed call, so every attempt gets
                // a fresh control. A non-OK SetSource result is only logged.
                FSTimeoutCall.FunctionCall<object> TimerFunctionCall = o => {
                    using (ISourceControl aMainControl = TVServiceAPI.Instance().CreateSourceControl(
                                Tizen.TV.Broadcast.TVService.Types.Profile.MAIN_BROADCASTING_DTV, 0))
                    {
                        // The cast maps the source type to the TV service Source enum by its
                        // underlying numeric value.
                        int iResult = aMainControl.SetSource((Tizen.TV.Broadcast.TVService.Types.Source)sourceInfo.SourceType, "NoAppId");

                        if (iResult != (int)Tizen.TV.Broadcast.TVService.API.Exception.Result.OK)
                        {
                            FSLogger.ErrorC($"Cannot get SetSource!!! result : {iResult}");
                        }
                    }
                };

                // A false result means the 5000 ms limit passed. That is only logged, so the
                // caller is not told.
                result = FSTimeoutCall.Run(TimerFunctionCall, null, 5000);

                if (false == result)
                {
                    FSLogger.ErrorC("Timeout - TVServiceAPI.CreateSourceControl, ISourceControl.SetSource");
                }
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }
    }

    class SourceChangeViaAppControl : SourceChangeStrategy
    {
        public override void ChangeSource(SourceInfo sourceInfo, Tuple<string, string> resourceInfo, string prefixtitle)
        {
            FSLogger.InfoC("ChangeSource - SourceChangeViaAppControl");

            try
            {
                Dictionary<string, string> parameters = new Dictionary<string, string>();
                string appId;
                // Only USB is supported. Any other type logs and returns without launching
                // anything.
                switch (sourceInfo.SourceType)
                {
                    case SourceType.USB:
                        // Both checks must pass. Otherwise the user sees a try-again popup and
                        // nothing is launched.
                        if (false == SourceManager.GetInstance().IsSourceServiceReady()
                            || false == USBInfo.IsValidMountPath(sourceInfo.UsbDevicePath))
                        {
                            FSLogger.ErrorC($"source service is not ready or {sourceInfo.UsbDevicePath} is invalid mount path");
                            Globals.ShowUpdatingTryAgainMessageBySysPopup();
                            return;
                        }
                        appId = "com.quavilor.tv.mycontents";
                        // When the name is null or empty, a display title is derived through
                        // SourceRawTitle with the UsbConnected component type. The title passed in
                        // is that same empty name.
                        if (string.IsNullOrEmpty(sourceInfo.UsbDeviceName))
                        {
                            var commonData = new SourceCommonData();
                            commonData.source = sourceInfo.SourceType.ToString();
                            commonData.title = sourceInfo.UsbDeviceName;
                            parameters.Add("device_name", SourceRawTitle(commonData, ComponentType.UsbConnected));
                        }
                        else
                        {
                            parameters.Add("device_name", sourceInfo.UsbDeviceName);
                        }
                        // If UsbDevicePath is null, the source's UniqueKey is sent as the device
                        // path instead.
                        parameters.Add("device_path", sourceInfo.UsbDevicePath ?? sourceInfo.UniqueKey);
                        parameters.Add("device_type", SourceType.USB.ToString());
                        // Both called_app and the relocate-below key carry this package's name.
                        parameters.Add("called_app", DB.PACKAGE_NAME);
                        parameters.Add("__K_SPLASH_SCREEN", "LA_UI_DEFAULT");
                        parameters.Add("__K_RELOCATE_BELOW", DB.PACKAGE_NAME);
                        parameters.Add("__K_EX_ENABLE_HOME_RETURN", "true");

                        break;

                    default:
                        FSLogger.InfoC("Invalid Source Type");
                        return;
                }

                // This is reached only from the USB case, because default returns, so appId is
                // always assigned here.
                CompSourceCommon.LaunchApp(appId, parameters);
            }
            catch (Exception e)
            {
                FSLogger.Exception(e);
            }
        }
    }
}
