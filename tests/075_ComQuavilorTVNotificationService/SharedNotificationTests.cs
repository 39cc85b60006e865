using System;
using System.Collections.Generic;
using Tizen.Applications.NotificationEventListener;
using Tizen.Applications.Notifications;
using Xunit;

namespace Tests.P075
{
    /// <summary>
    /// The service posts in this process; the notification app runs as a program of its own (another process of the
    /// TV) on the same notification store.
    /// </summary>
    [Collection("Host")]
    public class SharedNotificationTests
    {
        [Fact]
        public void AnOcfNotiShowsInTheAppsCenterAndItsCloseButtonDeletesItForTheService()
        {
            NotificationListenerManager.DeleteAll();
            string device = "Washer " + Guid.NewGuid();
            ServiceHost.Launch(@"ocf_noti={""x.com.quavilor.code"":""DA_WM_T_0001"",""x.com.quavilor.data"":{""dname"":""" + device
                + @""",""dt"":""oic.d.washer""},""x.org.iotivity.ns.contenttext"":""Washing is done""}");

            // The centre's row has the focus on its first button (Close).
            string output = TestInput.RunProgram("Com.Quavilor.TV.NotificationApp", new[] { "view=center" },
                new Dictionary<string, string> { ["TV_VCONF"] = "memory/global-notification/visualize=i:1" },
                "hold Shift_L 3000", "screen", "Return", "hold Shift_L 1000", "screen", "quit");

            string[] screens = output.Split("Window title=");
            Assert.Contains("TextBox name=\"Title\" text=\"" + device + "\"", screens[1]);
            Assert.Contains("text=\"TV_SID_THERE_NO_NOTIFICATIONS\"", screens[2]);
            Assert.Throws<ArgumentException>(() => NotificationManager.Load("com.quavilor.notification.iotDA_WM_T_0001"));
        }
    }
}
