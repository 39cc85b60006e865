/*
 * Drives the CoBA source manager and current-source monitor against the platform's source list and
 * vconf keys, and checks how source IDs are built. StartSourceManager writes the ready marker and
 * starts the engine threads before it fetches the manager singleton, so the manager is created
 * with the marker already present and can post its events. The monitor test starts the engine
 * threads itself and reads the listener's flags from a queue, with timeouts.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.System;
using Xunit;
using PlatformSourceList = Tizen.TV.Service.SourceList.SourceList;

namespace Tests.P120
{
    public class ManagerTests
    {
        // The file the platform's source service makes when it is up (a literal path of the code).
        private const string SourceServiceReady = "/run/user/5001/source_service_ready";

        /// <summary>
        /// Queues every flag the monitor reports, so the test thread can take them in order with a
        /// timeout.
        /// </summary>
        private sealed class CurrentListener : ICurrentSource
        {
            public readonly BlockingCollection<bool> Got = new BlockingCollection<bool>();

            public void OnCurrentSourceChanged(bool changed)
            {
                Got.Add(changed);
            }
        }

        private static SourceManager StartSourceManager()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(SourceServiceReady));
            File.WriteAllText(SourceServiceReady, "");
            Engine.StartThreads(); // the events the manager posts run on the engine's event thread
            return SourceManager.GetInstance();
        }

        [Fact]
        public void SourceChangedOnThePlatformReachesTheListHandlers()
        {
            SourceManager sources = StartSourceManager();
            // A new name each run: the source cache of an earlier run may hold the source already,
            // so the change comes as added or as modified.
            string name = "P120-" + Guid.NewGuid().ToString("N");
            var changed = new ManualResetEventSlim();
            // Fires only for an AV2 change that carries this run's name, so changes of other
            // sources or leftovers from earlier runs don't release the wait.
            SourceManager.SourceListChangedEvent handler = (sender, e) =>
            {
                if ((e.addedList.Contains("AV2") || e.modifiedList.Contains("AV2")) && e.sourceInfoList["AV2"].DetectedName == name)
                {
                    changed.Set();
                }
            };
            sources.RegisterEventHandler(handler);

            // AV2 (source type 2) with no MBR activity: its ID is the type name.
            Assert.True(PlatformSourceList.SetSourceDetectedNameAndDeviceType(2, name, 0, -1));

            Assert.True(changed.Wait(30000));
            // The cached info must hold the new name too, not only the event's lists.
            sources.GetSourceInfo("AV2", out SourceInfo info);
            Assert.Equal(name, info.DetectedName);
            sources.UnregisterEventHandler(handler);
        }

        [Fact]
        public void UsbWithoutAMountPathIsNotTheCurrentSourceOfAnotherUsb()
        {
            Engine.StartThreads();
            const string viewer = "p120.usb.viewer";
            var listener = new CurrentListener();
            var monitor = new CurrentSourceMonitor("USB/sdb1.disk", new List<string> { viewer }, listener);
            Vconf.SetString("memory/appfw/current_fullscreen_appid", viewer);
            Vconf.SetString("memory/visualcontroller/vs_top_app_id", viewer);
            // With the fullscreen app and the top app both set to the monitored viewer, and the
            // current source a USB whose mount path is sdb1, the monitor reports true for
            // USB/sdb1.disk.
            Vconf.SetString("memory/eden/source/current_source", "{\"source_type\":\"usb\",\"mount_path\":\"sdb1\"}");
            Assert.True(listener.Got.TryTake(out bool current, 30000) && current);

            // A bare "usb" names no mount path, so the same source is no longer current and false
            // follows.
            Vconf.SetString("memory/eden/source/current_source", "usb");
            Assert.True(listener.Got.TryTake(out current, 10000) && !current);
            monitor.Dispose();
        }

        [Fact]
        public void SourceIDNamesTheActivityOrTheDevice()
        {
            SourceManager sources = StartSourceManager();

            // HDMI2 with activity index 1 gives "HDMI2/1", and with no index just "HDMI2"; a USB
            // source takes its UniqueKey instead, so index 1 still gives "USB/sda1".
            Assert.Equal("HDMI2/1", sources.GenerateSourceID(new SourceInfo { SourceType = SourceType.HDMI2, MbrActivityIndex = (SourceMbrActivityIndex)1 }));
            Assert.Equal("HDMI2", sources.GenerateSourceID(new SourceInfo { SourceType = SourceType.HDMI2 }));
            Assert.Equal("USB/sda1", sources.GenerateSourceID(new SourceInfo { SourceType = SourceType.USB, UniqueKey = "sda1", MbrActivityIndex = (SourceMbrActivityIndex)1 }));
        }
    }
}
