/*
 * Checks the TV application helpers through their static members: naming a thread, announcing and
 * storing a virtual geometry for an app id, switching the UI type and recording the current app of
 * an operation. The event tests subscribe one handler that fills a list, drive the call and
 * compare the recorded sequence. They unsubscribe in finally because the events are static and
 * would otherwise keep collecting in later tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Tizen.TV.Application;
using Xunit;

namespace Tests.P091
{
    public class ThreadUtilTests
    {
        [Fact]
        public void SetNameNamesTheNativeAndTheManagedThread()
        {
            string nativeName = null, managedName = null;
            // A new thread keeps the name off the test runner's own threads.
            var thread = new Thread(() =>
            {
                ThreadUtil.SetName("tvworker");
                // Linux exposes the kernel's name of the calling thread in this file, with a
                // trailing newline. The kernel keeps at most 15 characters, and the 8 of
                // "tvworker" fit.
                nativeName = File.ReadAllText("/proc/thread-self/comm").TrimEnd('\n');
                managedName = Thread.CurrentThread.Name;
            });
            thread.Start();
            thread.Join();

            Assert.Equal("tvworker", nativeName);
            Assert.Equal("tvworker", managedName);
        }
    }

    public class AppControlExtensionTests
    {
        [Fact]
        public void VirtualGeometryIsAnnouncedKeptAndUnset()
        {
            var requests = new List<VirtualGeometryRequestedEventArgs>();
            EventHandler<VirtualGeometryRequestedEventArgs> handler = (s, e) => requests.Add(e);
            AppControlExtension.VirtualGeometryRequestedSetPre += handler;
            AppControlExtension.VirtualGeometryRequestedSetPost += handler;
            AppControlExtension.VirtualGeometryRequestedUnsetPre += handler;
            try
            {
                AppControlExtension.SetVirtualGeometry("org.tizen.p091.geometry", 10, 20, 960, 540);

                Assert.Equal(new[] { VirtualGeometryRequestedCallbackType.SetPre, VirtualGeometryRequestedCallbackType.SetPost },
                    requests.ConvertAll(e => e.CallbackType));
                // requests[1] is the SetPost announcement, and the coordinates are read from it.
                Assert.Equal((10, 20, 960, 540), (requests[1].XCoordinate, requests[1].YCoordinate, requests[1].Width, requests[1].Height));
                // GetGeometry hands back width first, then x, y and height: 960, 10, 20, 540 for
                // the values set above.
                Assert.Equal((960, 10, 20, 540), AppManagerExtension.GetGeometry("org.tizen.p091.geometry"));

                AppControlExtension.UnsetVirtualGeometry("org.tizen.p091.geometry");

                // Of the unset events only UnsetPre is subscribed, so it becomes the third entry.
                Assert.Equal(VirtualGeometryRequestedCallbackType.UnsetPre, requests[2].CallbackType);
                Assert.Throws<InvalidOperationException>(() => AppManagerExtension.GetGeometry("org.tizen.p091.geometry"));
                Assert.Throws<ArgumentNullException>(() => AppControlExtension.SetVirtualGeometry("", 0, 0, 1, 1));
            }
            finally
            {
                AppControlExtension.VirtualGeometryRequestedSetPre -= handler;
                AppControlExtension.VirtualGeometryRequestedSetPost -= handler;
                AppControlExtension.VirtualGeometryRequestedUnsetPre -= handler;
            }
        }
    }

    public class AppContextExtensionTests
    {
        [Fact]
        public void SetUITypeAnnouncesTheNewTypeAndRefusesUnknown()
        {
            var changes = new List<UIType>();
            EventHandler<AppUITypeChangeEventArgs> handler = (s, e) => changes.Add(e.Type);
            AppContextExtension.AppUITypeChanged += handler;
            try
            {
                // The refused Unknown must raise no event, which the single-entry list below
                // confirms.
                Assert.Throws<ArgumentException>(() => AppContextExtension.SetUIType(UIType.Unknown));
                AppContextExtension.SetUIType(UIType.Partial);

                Assert.Equal(new[] { UIType.Partial }, changes);
            }
            finally
            {
                AppContextExtension.AppUITypeChanged -= handler;
            }
        }
    }

    public class AppOperationTests
    {
        [Fact]
        public void CurrentAppOfAnOperationIsSetAndReset()
        {
            AppOperation.SetCurrentApp(AppOperationName.EPG, "org.tizen.p091.epg");
            Assert.Equal("org.tizen.p091.epg", AppOperation.GetCurrentApp(AppOperationName.EPG));

            AppOperation.ResetCurrentApp(AppOperationName.EPG);
            Assert.Null(AppOperation.GetCurrentApp(AppOperationName.EPG));
            // A second reset, with no current app left, throws instead of being ignored.
            Assert.Throws<InvalidOperationException>(() => AppOperation.ResetCurrentApp(AppOperationName.EPG));
        }
    }
}
