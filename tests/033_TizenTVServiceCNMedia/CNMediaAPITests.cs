/*
 * Tests two CNMedia calls. One sends its widget request through the CoBA service manager, where a
 * recording service registered for the command captures what is sent. The other returns quickly
 * when the system information has no Android feature.
 */
using System.Collections.Generic;
using System.Diagnostics;
using Tizen.TV.Service.CNMedia;
using Tizen.TV.Service.CoBA.Core;
using Xunit;

namespace Tests.P033
{
    public class CNMediaAPITests
    {
        /// <summary>
        /// Records each command with its values and never calls the reply callback.
        /// </summary>
        private class WidgetService : IHandleService
        {
            public readonly List<(string, Dictionary<string, string>)> Commands = new List<(string, Dictionary<string, string>)>();

            public void OnCommand(string command, Dictionary<string, string> values, ServiceManager.ReplyCallback callback)
            {
                Commands.Add((command, values));
            }
        }

        [Fact]
        public void TheAuthWidgetIsAskedOfTheServiceThatShowsIt()
        {
            var service = new WidgetService();
            // The returned object is the handle needed to unregister. The second argument is left
            // empty.
            object registered = ServiceManager.GetInstance().RegisterCommand("CNShowMangoWidget", "", service);
            try
            {
                CNMediaAPI.Instance().InvokeTVAuthWidget();
            }
            finally
            {
                // Unregistering in finally keeps the recorder from receiving later tests'
                // commands.
                ServiceManager.GetInstance().UnregisterCommand(registered);
            }

            var (command, values) = Assert.Single(service.Commands);
            Assert.Equal("CNShowMangoWidget", command);
            // The request carries exactly these two entries.
            Assert.Equal(new Dictionary<string, string> { ["data"] = "data", ["callbackId"] = "mangowidget" }, values);
        }

        [Fact]
        public void WithoutAndroidOnTizenThereIsNoWaitForWaydroid()
        {
            // The system information stand-in has no custom features: the flag is off.
            var clock = Stopwatch.StartNew();
            // The argument is 3, yet the call must return in well under a second.
            CNMediaAPI.Instance().WaitingWaydroidReady(3);
            Assert.True(clock.ElapsedMilliseconds < 1000);
        }
    }
}
