/*
 * Wraps the Seal launch and tuning calls in static methods that check their input, forward to
 * SealLaunchHelper, SealTuneHelper or SealTune, and log the returned message without passing it
 * back. TuneAntenna chooses between tuning by program source id and by major and minor numbers.
 * ConnectWebSocket starts the websocket loading and initialisation on background tasks.
 */
using System.Threading.Tasks;
using LitJson;
using Tizen.TV.Service.Seal;
using System.Threading;

namespace Com.Quavilor.TV.NotificationServiceApp
{
    class SealHelper
    {
        /// <summary>
        /// Launch application by deeplink
        /// </summary>
        /// <param name="appId">application id</param>
        /// <param name="contentId">content id</param>
        /// <param name="amazonType">amazon type</param>
        /// <param name="payLoad">payload</param>
        /// <param name="datail">datail</param>
        public static void LaunchApp(string appId, string contentId, string amazonType, string payLoad, JsonData datail)
        {
            // A null or empty appId is logged and dropped before anything reaches
            // SealLaunchHelper.
            if (string.IsNullOrEmpty(appId))
            {
                ComUtil.LOGE("appId is null");
                return;
            }

            // The launch type is fixed to "deeplink"; the result comes back through
            // LaunchHelperCallbackReceive, which only logs it.
            SealLaunchHelper.LaunchApp("deeplink", appId, "", contentId, amazonType, payLoad, datail, LaunchHelperCallbackReceive);
        }

        public static void TuneChannel(string serviceid)
        {
            // Major and minor go in as 0 and the id as a string; serviceid must not be null.
            string retMsg = SealTuneHelper.SetAntennaUsingPrgSrcId("Antenna", 0, 0, serviceid.ToString());
            ComUtil.LOGI("SetAntennaUsingPrgSrcId: " + retMsg);
        }

        public static void TuneChannel(int major, int minor)
        {
            // Major must be at least 1 and minor at least 0: 10-1 passes, while 0-1 is logged and
            // dropped.
            if (major <= 0 || minor < 0)
            {
                ComUtil.LOGE("channel info is invalid");
                return;
            }
            string retMsg = SealTune.SetChannel(major, minor);
            ComUtil.LOGI("SetChannel: " + retMsg);
        }

        public static void TuneAntenna(int major, int minor, string serviceid)
        {
            // A non-empty serviceid wins and major and minor are then ignored: (5, 1, null) tunes
            // 5-1, (5, 1, "123") tunes by id.
            if (string.IsNullOrEmpty(serviceid))
            {
                TuneChannel(major, minor);
            }
            else
            {
                TuneChannel(serviceid);
            }
            return;
        }

        public static void TuneMBR(int major, int minor, int source)
        {
            string retMsg = SealTune.SetChannelNumberInfo(major, minor, source);
            ComUtil.LOGI("SetChannelNumberInfo: " + retMsg);
        }

        public static void TuneMVPD(string url)
        {
            string retMsg = SealTune.SetMVPDChannel(url);
            ComUtil.LOGI("SetMVPDChannel: " + retMsg);
        }

        public static void TuneRVU(string channel)
        {
            string retMsg = SealTune.SetRVUChannel(channel);
            ComUtil.LOGI("SetRVUChannel: " + retMsg);
        }

        public static void ConnectWebSocket()
        {
            // The two tasks are started independently and neither waits for the other, so loading
            // and init have no fixed order.
            Task.Factory.StartNew(() =>
            {
                ComUtil.LOGE("LoadWebsocketSO IN");
                WebsocketConnection.LoadWebsocketSO(ComUtil.AppId);
                ComUtil.LOGE("LoadWebsocketSO OUT");
            });

            Task.Run(() =>
            {
                ComUtil.LOGE("start Websocket!!!");
                // TaskScheduler.Current and Thread.CurrentThread here belong to the Task.Run
                // worker, not to the caller of ConnectWebSocket.
                WebsocketConnection.SetScheduler(TaskScheduler.Current, Thread.CurrentThread);
                WebsocketConnection.init();
                ComUtil.LOGE("End Websocket!!!");      
            });
        }

        /// <summary>
        /// LaunchHelper action done callback
        /// </summary>
        /// <param name="retValue"></param>
        private static void LaunchHelperCallbackReceive(JsonData retValue)
        {
            ComUtil.LOGD("LaunchHelperCallbackReceive // RetValue : " + retValue.ToString());
        }

        /// <summary>
        /// Launch type, Native or DeepLink
        /// </summary>
        private enum LaunchTypeEnum
        {
            Native,
            DeepLink,
        }
    }
}
