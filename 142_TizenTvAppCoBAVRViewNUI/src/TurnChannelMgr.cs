/*
 * Starts channel changes in two ways. TuneLiveTV sends an AppControl launch request to the TV
 * viewer app, naming the source and service ID in its extra data. TurnSTBTV sends major and minor
 * numbers plus the current source type through Mbr. Neither method reports failure to its caller.
 */
using System;

using Tizen.Applications;
using Tizen.TV.Broadcast.Hybridcast;
using Tizen.TV.Broadcast.Hybridcast.Types;
using Tizen.TV.Broadcast.TVService;
using Tizen.TV.System.Mbr;

namespace Tizen.Tv.App.CoBA.VRView.NUI
{
    using HybridcastAPIFactory = Tizen.TV.Broadcast.Hybridcast.HybridcastAPIFactory;
    internal class TurnChannelMgr
    {
        public static void TuneLiveTV(string source, string serviceId)
        {
            CommLogger.Error(source + ", " + serviceId);

            // Either null argument stops the request before any launch; only a log line records
            // it.
            if (source == null || serviceId == null)
            {
                CommLogger.Error("Null parameter, Can not tune channel!!");
                return;
            }

            AppControl app_control = new AppControl();

            app_control.Operation = AppControlOperations.Default;

            app_control.ApplicationId = "org.tizen.tv-viewer";
            app_control.ExtraData.Add("mbrIndex", "-2");

            app_control.ExtraData.Add("change_source", source);
            app_control.ExtraData.Add("change_source_with_svcid", serviceId);

            app_control.ExtraData.Add("show_by_service_id", "1");

            CommLogger.Error("Turn Channel, serviceId:" + serviceId + ", source: " + source);

            AppControl.SendLaunchRequest(app_control);
        }

        public static void TurnSTBTV(int major, int minor)
        {
            try
            {
                CommLogger.Error(string.Format("{0} - {1} : {2}", major, minor, TvSourceMgr.CurrentSource));
                // Mbr takes the source as an int, so the current source enum is cast to its
                // numeric value.
                int sourceType = (int)(TvSourceMgr.CurrentSource);

                Mbr.SendChannelNumberWithSourceType(major, minor, sourceType);
            }
            catch (Exception e)
            {
                // Mbr failures and failures reading the current source are logged here and not
                // rethrown.
                CommLogger.Error(e.Message ?? "");
            }
        }
    }

}
