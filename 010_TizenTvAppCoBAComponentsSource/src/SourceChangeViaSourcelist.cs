/*
 * Switches to content, MagicInfo and camera sources through the SourceList service. When the
 * source service is not ready, a camera request launches the camera launcher app and any other
 * request shows a try-again popup. When the service is ready, the request needs a non-empty
 * UniqueKey, and the switch runs under a 5000 ms timeout. A timeout or a failure of the switch is
 * logged and not rethrown, but an empty key throws to the caller.
 */
using System;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.Applications;
using Tizen.Applications.Exceptions;

namespace Tizen.Tv.App.CoBA.Components.Source
{
    class SourceChangeViaSourcelist : SourceChangeStrategy
    {
        override public void ChangeSource(SourceInfo sourceInfo, Tuple<string, string> resourceInfo, string prefixtitle)
        {
            FSLogger.InfoC("ChangeSource - SourceChangeViaSourcelist");
            FSLogger.InfoC("  Source Type:[%s1], UniqueKey:[%s2]", s1: FSLogger.GetEnumName(sourceInfo.SourceType), s2: sourceInfo.UniqueKey);

            // what if Source Manager is Not ready?
            if ( !SourceManager.GetInstance().IsSourceServiceReady() ) {
                FSLogger.InfoC("SourceService is not ready");

                // Only the camera has a fallback while the service is down; every other type gets
                // the popup, and no switch is attempted.
                if (sourceInfo.SourceType == SourceType.CAMERA)
                {
                    LaunchCameraLauncher();
                }
                else
                {
                    Globals.ShowUpdatingTryAgainMessageBySysPopup();
                }
            } else {
                // A null UniqueKey yields null here, and null > 0 is false, so null and empty keys
                // both reach the "Invalid Request" throw.
                if (sourceInfo.UniqueKey?.Length > 0) {
                    try
                    {
                        // The delegate runs with a 5000 ms limit; Run returns false when the limit
                        // was hit.
                        var isNotTimeout = FSTimeoutCall.Run<object>(delegate (object o)
                        {
                            switch (sourceInfo.SourceType)
                            {
                                case SourceType.MYCONTENTS:
                                case SourceType.MYCONTENTS_RECMEDIA:
                                    {
                                        // For the content types, focus is set to the content app's
                                        // view before the source is changed.
                                        CompSourceMultiviewCommon.RequestToSetFocusedVSID("com.quavilor.tv.mycontents");
                                        break;
                                    }
                            }
                            
                            // The camera switch uses only the type, so its UniqueKey is checked
                            // above but never passed.
                            if (sourceInfo.SourceType == SourceType.CAMERA)
                            {
                                Tizen.TV.Service.SourceList.SourceList.ChangeSource(Convert.ToInt32(sourceInfo.SourceType));
                            }
                            else
                            {
                                Tizen.TV.Service.SourceList.SourceList.ChangeSourceWithUniqueKey(Convert.ToInt32(sourceInfo.SourceType), sourceInfo.UniqueKey);
                            }
                        }, null, 5000);

                        if (!isNotTimeout)
                        {
                            // This throw is caught by the handler just below, so a timeout ends up
                            // only as a log entry.
                            throw new InvalidOperationException("Timeout - SourceChangeViaSourcelist");
                        }
                    }
                    catch (Exception e)
                    {
                        FSLogger.ErrorC("Cannot change to [%s1][%s2] : %s3", s1: FSLogger.GetEnumName(sourceInfo.SourceType), s2: sourceInfo.UniqueKey, s3: e.Message);
                    }
                } else {
                    throw new Exception("Invalid Request");
                }
            }
        }
        /// <summary>
        /// Sends a launch request with extras for returning to home and for the camera start type;
        /// rejection, timeout and any other exception are logged and not rethrown.
        /// </summary>
        private void LaunchCameraLauncher()
        {
            try
            {
                FSLogger.InfoC("Launch camera launcher");
                AppControl ac = new AppControl()
                {
                    ApplicationId = "com.quavilor.tv.camera-launcher"
                };
                ac.ExtraData.Add("__K_EX_ENABLE_HOME_RETURN", "true");
                ac.ExtraData.Add("__caller", "usbcam-sourceprovider");
                ac.ExtraData.Add("__start_type", "START_TYPE_SOURCE_CAM");
                AppControl.SendLaunchRequest(ac);
            }
            catch (LaunchRejectedException e)
            {
                FSLogger.InfoC("AppControl LaunchRejectedException!: %s1", s1: e.Message);
            }
            catch (TimeoutException te)
            {
                FSLogger.InfoC("AppControl TimeoutException: %s1", s1: te.Message);
            }
            catch (Exception e)
            {
                FSLogger.Error(e.Message);
            }
        }
    }
}
