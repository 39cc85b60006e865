/*
 * Singleton test helper that posts Tizen notifications to exercise the banner and the notification
 * center. It covers a banner built from app-control extra data, a random dummy, a progress
 * sequence updated in place, and an invisible video notification. Each path builds its
 * notification through CreateNotification, which adds an active style with numbered buttons and
 * fixed hide and remove times. It then posts or updates the notification through
 * NotificationManager and disposes it.
 */
using System;
using System.Threading;
using Tizen.Applications.Notifications;
using Tizen.Applications;

using Notification = Tizen.Applications.Notifications.Notification;

namespace Com.Quavilor.TV.NotificationApp.Tests
{
    class Test
    {
        private static Test instance = null;
        private Test()
        {
        }

        public static Test Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new Test();
                }
                return instance;
            }
        }

        internal void SendBannerViewTestNotification(ReceivedAppControl appControl)
        {
            // Stays -1 when no currentValue extra is given, which posts the banner without
            // progress.
            int currentValue = -1;
            var extraData = appControl.ExtraData;
            if (extraData == null)
            {
                NotiLogger.Error("appControl.ExtraData null!");
                return;
            }
            // Every missing extra falls back to a default, so the test can be launched with only
            // some keys set.
            if (!extraData.TryGet("appID", out string appID))
            {
                appID = "com.quavilor.tv.notification-app";
            }

            if (!extraData.TryGet("buttonNum", out string buttonNumText))
            {
                buttonNumText = "1";
            }

            if (!extraData.TryGet("iconPath", out string iconPath))
            {
                iconPath = "-";
            }

            if (!extraData.TryGet("titleText", out string titleText))
            {
                titleText = " ";
            }

            if (!extraData.TryGet("msgText", out string msgText))
            {
                msgText = " ";
            }

            if (!extraData.TryGet("uid", out string uniqueId))
            {
                uniqueId = "9999";
            }
            if (!int.TryParse(buttonNumText, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out int buttonNumDefault))
            {
                buttonNumDefault = 1;
            }
            // Only an upper bound is applied: 5 becomes 3. A count of 0 or below yields no
            // buttons, because the loop in CreateNotification does not run.
            if (buttonNumDefault > 3)
            {
                buttonNumDefault = 3;
            }
            if (!int.TryParse(uniqueId, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out int uniqueNumber))
            {
                uniqueNumber = 9999;
            }
            if (extraData.TryGet("thumbnail", out string thumbnail))
            {
                // A given thumbnail that fails IsValidUri is replaced by the bundled banner
                // background.
                if (!thumbnail.IsValidUri())
                {
                    NotiLogger.Error("invalid uri");
                    thumbnail = Resource.BannerBG;
                }
            }
            if (extraData.TryGet("currentValue", out string tmpCurrentValue))
            {
                // Unparsable text gives 10, and parsed values are clamped to 0..100, so 150
                // becomes 100 and -5 becomes 0.
                if (!int.TryParse(tmpCurrentValue, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out currentValue))
                {
                    currentValue = 10;
                }
                else
                {
                    if (currentValue > 100)
                    {
                        currentValue = 100;
                    }
                    else if (currentValue < 0)
                    {
                        currentValue = 0;
                    }
                }
            }
            try
            {
                // Any earlier notification with the same tag is deleted first, so repeated runs
                // with one uid replace it rather than stack; failures are ignored.
                Notification notification = NotificationManager.Load(uniqueId.ToString());
                if (notification != null)
                {
                    NotificationManager.Delete(notification);
                    notification.Dispose();
                }
            }
            catch
            {
                //do nothing
            }
            // A currentValue of exactly 0, including -5 clamped to 0, starts the background
            // progress test instead of posting this banner.
            if (currentValue == 0)
            {
                TestProgressNotification();
            }
            else
            {
                using (var notification = CreateNotification(titleText, msgText, iconPath, thumbnail, buttonNumDefault))
                {
                    notification.Tag = uniqueId.ToString();
                    // Positive values post percent progress out of 100; the -1 default posts
                    // without progress.
                    if (currentValue > 0)
                    {
                        notification.Progress = new Notification.ProgressType(ProgressCategory.Percent, currentValue, 100);
                    }
                    NotificationManager.Post(notification);
                    notification.Dispose();
                }
            }
        }

        internal void SendDummyNotification()
        {
            var iconPaths = new string[] {
                "https://lh3.googleusercontent.com/oKsgcsHtHu_nIkpNd-mNCAyzUD8xo68laRPOfvFuO0hqv6nDXVNNjEMmoiv9tIDgTj8=w170",
                "http://images.example/wp-content/uploads/2013/10/skype.png",
                "https://s3-us-west-2.amazonaws.com/adsconfig/v1/staging/remind/200200_bigbang.jpg" };

            // Two Random instances seeded the same way pick the icon among the three paths. An
            // even draw from 0 to 8 uses the banner background as thumbnail, otherwise the
            // thumbnail is empty. Three buttons are added.
            using (var notification = CreateNotification(@"title",
                                                        @"Msg " + DateTime.Now.ToLongTimeString(),
                                                        iconPaths[new Random(DateTime.Now.Millisecond.GetHashCode()).Next(3)],
                                                        new Random(DateTime.Now.Millisecond.GetHashCode()).Next(9) % 2 == 0 ? Resource.BannerBG : "",
                                                        3))
            {
                NotificationManager.Post(notification);
                notification.Dispose();
            }
        }

        internal void TomatoTest()
        {
            NotiLogger.Info("[NotificationApp] test");
        }

        internal void TestProgressNotification()
        {
            // Runs on a pool thread so the caller is not blocked. i steps 0, 2, ..., 100 with one
            // second between posts, and the loop stops when i reaches 102, giving 51 calls.
            ThreadPool.QueueUserWorkItem(new WaitCallback(
              delegate (object state)
              {
                  int i = 0;
                  int max = 100;
                  while (!(i == max + 2))
                  {
                      SendProgressNotification(i, max);
                      System.Threading.Thread.Sleep(1000);
                      i += 2;
                  }
              }));
        }

        //========================private methods======================
        private void SendProgressNotification(int current, int max = 100)
        {
            if (current > max)
            {
                //do nothing
                return;
            }

            // The first call creates and posts the notification under tag progress_test, with one
            // button, hide time 10 and remove time 3. Later calls load it by that tag and update
            // it, so 0 must come first.
            if (current == 0)
            {
                var notification = CreateNotification("ProgressTest", "Downloading...",
                     null, null, 1, 10, 3);
                notification.Tag = "progress_test";
                notification.Progress = new Notification.ProgressType(ProgressCategory.Time, current, max);
                // The remaining value is shown as mm:ss and stored as time_info/value, which
                // NotificationInfo.ProgressTime reads back. For example, current 30 of 100 leaves
                // 70, giving 01:10.
                int restTime = max - current;
                int min = restTime / 60;
                int sec = restTime % 60;
                string timeValue = String.Format("{0:D2}", min) + ":" + String.Format("{0:D2}", sec);
                NotiLogger.Info("time value " + timeValue);
                Bundle bundle = new Bundle();
                bundle.AddItem("value", timeValue);
                notification.SetExtraData("time_info", bundle);
                NotificationManager.Post(notification);

                //must dispose
                notification.Dispose();
                //must dispose
            }
            else
            {
                Notification notification = NotificationManager.Load("progress_test");
                // If the notification is gone, for example removed meanwhile, this step is logged
                // and skipped.
                if (notification == null)
                {
                    NotiLogger.Error("no valid noti!");
                    return;
                }
                notification.Progress = new Notification.ProgressType(ProgressCategory.Time, current, max);
                int restTime = max - current;
                int min = restTime / 60;
                int sec = restTime % 60;
                string timeValue = String.Format("{0:D2}", min) + ":" + String.Format("{0:D2}", sec);
                NotiLogger.Info("time value " + timeValue);
                Bundle bundle = new Bundle();
                bundle.AddItem("value", timeValue);
                notification.SetExtraData("time_info", bundle);
                NotificationManager.Update(notification);

                //must dispose
                notification.Dispose();
                //must dispose
            }
        }

        /// <summary>
        /// create notification
        /// </summary>
        private Notification CreateNotification(string title, string content,
           string icon = null, string thumbnail = null, int buttonCount = 1, int hideTime = 100, int removeTime = 1000)
        {
            // Icon and thumbnail may be null; the thumbnail becomes SubIcon, which
            // NotificationInfo reads as ThumbnailPath.
            Notification notification = new Notification
            {
                Title = title,
                Content = content,
                Icon = icon,
                SubIcon = thumbnail,
                TimeStamp = DateTime.Now
            };

            //active style
            var style = new Notification.ActiveStyle();
            for (int i = 0; i < buttonCount; i++)
            {
                // Buttons are labelled Button0, Button1 and so on, each with an empty AppControl,
                // and each index is the loop counter cast to ButtonIndex.
                style.AddButtonAction(new Notification.ButtonAction()
                {
                    Text = @"Button" + i.ToString(),
                    Action = new AppControl(),
                    Index = (ButtonIndex)i
                });
            }
            //active style

            style.SetRemoveTime(hideTime, removeTime);
            // The hide and remove times set just above go into the active style, where
            // NotificationInfo reads them as its hide and delete timeouts. Auto remove is off.
            style.IsAutoRemove = false;

            notification.AddStyle(style);

            notification.IsVisible = true;
            return notification;
        }

        public void TestVideoNotification()
        {
            // Posted invisible with an rtsp uri in video_info. NotificationInfo therefore treats
            // it as an IoT video, shows it as a Rich banner unless in flip mode, and reports
            // IsDisabledShowInCenter as true.
            Notification notification = CreateNotification("Video Notification", "Video is running", null, null, 1, 100, 1000);
            notification.IsVisible = false; //用以測試notification是否可播video
            Bundle bundle = new Bundle();
            bundle.AddItem("uri", "rtsp://192.168.1.18:2869/upnphost/udhisapi.dll?content=uuid:5d8233e6-7125-4b87-a2b3-cd7601a36f5c");
            notification.SetExtraData("video_info", bundle);
            NotificationManager.Post(notification);

            //must dispose
            notification.Dispose();
            //must dispose
        }
    }
}
