/*
 * Walks the AOV widget API through its life. It initializes with an app id and callbacks, sends
 * viewer events as bundles over a MessagePort, checks the state after each event and notifies a
 * status. After FinalizeAovWidgetAPI, a send throws, notifications fail, and each callback has run
 * exactly once with the data given at initialization.
 */
using System;
using System.Collections.Generic;
using Tizen.Applications;
using Tizen.Applications.Messages;
using Tizen.TV.Service.AovWidgetAPI;
using Xunit;

namespace Tests.P017
{
    // One class: the widget API is one instance per process.
    public class AovWidgetAPITests
    {
        private const string AppId = "p017.widget";

        /// <summary>
        /// Sends a bundle with the "Event" key from a port named WIDGET_VIEWER_ID to the port AppId
        /// of app AppId; the port is disposed after each send.
        /// </summary>
        private static void ViewerSends(string evt)
        {
            var bundle = new Bundle();
            bundle.AddItem("Event", evt);
            using (var viewer = new MessagePort(CommonDefine.WIDGET_VIEWER_ID, false))
            {
                viewer.Send(bundle, AppId, AppId);
            }
        }

        [Fact]
        public void ViewerEventsSetTheStateAndReachTheCallbacksUntilFinalized()
        {
            var calls = new List<string>();
            // Each callback records its event and the data it received, here the IntPtr 7 passed
            // to InitializeAovWidgetAPI.
            var callbacks = new AovWidgetCallbacks
            {
                OnShow = data => calls.Add("show:" + data),
                OnHide = data => calls.Add("hide:" + data),
                OnDimmed = data => calls.Add("dimmed:" + data),
                OnDimRemoved = data => calls.Add("dimremoved:" + data),
            };
            IAovWidgetAPI api = AovWidgetAPI.GetInstance();

            Assert.True(api.InitializeAovWidgetAPI(AppId, callbacks, (IntPtr)7));
            Assert.Equal(AOVWidgetState.Launch, api.GetAOVWidgetState());
            ViewerSends("Show");
            Assert.Equal(AOVWidgetState.Show, api.GetAOVWidgetState());
            ViewerSends("Dimmed");
            Assert.Equal(AOVWidgetState.Dimmed, api.GetAOVWidgetState());
            // A dim removed is shown again.
            ViewerSends("DimRemoved");
            Assert.Equal(AOVWidgetState.Show, api.GetAOVWidgetState());
            ViewerSends("Hide");
            Assert.Equal(AOVWidgetState.Hide, api.GetAOVWidgetState());
            Assert.True(api.NotifyWidgetStatus("Focus", "On"));
            // An empty status value is refused.
            Assert.False(api.NotifyWidgetStatus("Focus", ""));

            Assert.True(api.FinalizeAovWidgetAPI());
            Assert.Equal(AOVWidgetState.Exit, api.GetAOVWidgetState());
            // After finalizing, a send to the app's port throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => ViewerSends("Show"));
            Assert.False(api.NotifyWidgetStatus("Focus", "On"));
            Assert.Equal(new[] { "show:7", "dimmed:7", "dimremoved:7", "hide:7" }, calls);

            // A port that can't be made (an empty name) fails the initialization.
            Assert.False(api.InitializeAovWidgetAPI("", callbacks, (IntPtr)7));
        }
    }
}
