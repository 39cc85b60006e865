/*
 * Changes the channel in one of two ways. TuneLiveTV sends a launch request to the tv-viewer
 * application, with the source and service ID in its extra data. TurnSTBTV passes major and minor
 * numbers through Mbr together with TvSourceMgr.CurrentSource, so that source should be set before
 * it is called.
 */
using System;
using Tizen.Applications;
using Tizen.TV.System.Mbr;
namespace Com.Quavilor.TV.VirtualRemote
{
	internal class TurnChannelMgr
    {
        public static void TuneLiveTV(string source, string serviceId)
        {
            CommLogger.Error(source + ", " + serviceId);

            if (source == null || serviceId == null)
            {
                CommLogger.Error("Null parameter, Can not tune channel!!");
                return;
            }

            AppControl control = new Tizen.Applications.AppControl();
            control.Operation = "http://tizen.org/appcontrol/operation/default";
            control.ApplicationId = "org.tizen.tv-viewer";
            control.ExtraData.Add("mbrIndex", "-2");
            control.ExtraData.Add("change_source", source);
            control.ExtraData.Add("change_source_with_svcid", serviceId);
            control.ExtraData.Add("show_by_service_id", "1");
            CommLogger.Error("Turn Channel, serviceId:" + serviceId + ", source: " + source);

            // The request is only sent; nothing here waits for or checks the result of the launch.
            AppControl.SendLaunchRequest(control);
        }

        public static void TurnSTBTV(int major, int minor)
        {
            try
            {
                CommLogger.Error(major + " - " + minor + " : " + TvSourceMgr.CurrentSource);
                Mbr.SendChannelNumberWithSourceType(major, minor, (int)TvSourceMgr.CurrentSource);
            }
            catch (Exception e)
            {
                // A failed send is logged and ignored, so the caller gets no sign that the channel
                // did not change.
                CommLogger.Error(e.Message ?? "");
                return;
            }
        }
    }
}
