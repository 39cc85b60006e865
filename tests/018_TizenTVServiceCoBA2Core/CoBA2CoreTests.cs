/*
 * Exercises the CoBA2 core managers inside this test process, each class driving one manager
 * through the shared singletons and platform libraries it reads. Category priorities are derived
 * from sources named and set up through the source list and MBR. Component events are queued on a
 * SynchronizationContext the test controls. The media launcher list is read from a cache file,
 * app-control data is checked in Vdb, and BPIFactory's presentation is swapped to watch create
 * requests and teardown order. MbrManager, SourceManager, Vdb and BPIFactory's presentation are
 * process-wide, so what one test sets can reach the others.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.BPI;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Core;
using Tizen.TV.Service.CoBA.Core.Manager;
using Tizen.TV.Service.CoBA2.BPI;
using Tizen.TV.Service.CoBA2.Core;
using Newtonsoft.Json;
using Xunit;
using LibMbr = Tizen.TV.System.Mbr;
using PlatformSourceList = Tizen.TV.Service.SourceList.SourceList;

namespace Tests.P018
{
    /// <summary>
    /// Ranks sources through CategoryManager.CheckAddSourcePri once their names, device types and
    /// setup methods are in place.
    /// </summary>
    public class CategoryManagerTests
    {
        // The setup wizard's side of the platform's source service (stubs/native/source-api.c).
        [DllImport("/usr/lib/libsource-api.so", EntryPoint = "tvnative_source_set_up")]
        private static extern bool SetUpSource(int sourceType, int settingMethod, int mbrActivityIndex);

        [Fact]
        public void SourcePriorityFollowsHowTheSourceWasSetUp()
        {
            // The source service and MBR are up; the cable box on HDMI2 is in MBR.
            Directory.CreateDirectory("/run/user/5001");
            File.WriteAllText("/run/user/5001/source_service_ready", "");
            File.WriteAllText("/run/user/5001/mbr_service_ready", "");
            // An MBR manager made by an earlier program in this process looks for the ready mark every 100 ms before it
            // listens to MBR: the box is set up after that.
            Thread.Sleep(300);
            // Registers the cable box on HDMI2 as a manual OBE activity, then reads back its
            // activity info so the finally block can remove it by index.
            LibMbr.Mbr.SetActivity((int)SourceType.HDMI2, (int)LibMbr.MbrDeviceType.DeviceSTBCable, "Box", "C1", false, LibMbr.MBRSettingType.ManualOBE);
            LibMbr.Mbr.GetActivityInfoBySource((int)SourceType.HDMI2, out LibMbr.ActivityInfoUnit boxActivity);
            Tests.P120.Engine.StartThreads(); // the source manager (120) posts its events on the thread pool and keeps its source cache
            // An MBR manager made earlier in this process, while MBR had no activity (the stand-in then reports it
            // unsupported), never listens to MBR: its cache is built again now that the box is set up.
            MbrManager mbrManager = Singleton<MbrManager>.GetInstance();
            ((MbrCache)typeof(MbrManager).GetField("cache", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(mbrManager)).Build();
            SourceManager sources = SourceManager.GetInstance();
            // HDMI4 comes last, under a new name each run, so its listing shows all four.
            string name = "P018-" + Guid.NewGuid().ToString("N");
            var listed = new ManualResetEventSlim();
            // Lists raised for earlier changes, or carrying a name left by an older run, are
            // ignored, and TryGetValue keeps a list without HDMI4 from throwing.
            SourceManager.SourceListChangedEvent handler = (sender, e) =>
            {
                if (e.sourceInfoList.TryGetValue("HDMI4", out SourceInfo info) && info.DetectedName == name)
                {
                    listed.Set();
                }
            };
            sources.RegisterEventHandler(handler);
            try
            {
                // Each HDMI input gets a detected name and device type, and SetUpSource records
                // how it was set up: HDMI1 by HDMI, HDMI2 and HDMI3 through the tuner. HDMI4 is
                // named but never set up.
                PlatformSourceList.SetSourceDetectedNameAndDeviceType((int)SourceType.HDMI1, "Console", (uint)DeviceType.Game, -1);
                SetUpSource((int)SourceType.HDMI1, (int)SourceSettingMethod.SSM_HDMI, -1);
                PlatformSourceList.SetSourceDetectedNameAndDeviceType((int)SourceType.HDMI2, "Box", (uint)DeviceType.CableSTB, -1);
                SetUpSource((int)SourceType.HDMI2, (int)SourceSettingMethod.SSM_Tuner, -1);
                PlatformSourceList.SetSourceDetectedNameAndDeviceType((int)SourceType.HDMI3, "IPTV", (uint)DeviceType.IPTV, -1);
                SetUpSource((int)SourceType.HDMI3, (int)SourceSettingMethod.SSM_Tuner, -1);
                PlatformSourceList.SetSourceDetectedNameAndDeviceType((int)SourceType.HDMI4, name, (uint)DeviceType.PC, -1);
                // The listing arrives through the event handler and MBR availability is polled, so
                // both are awaited for up to 30 s before any priority is read.
                Assert.True(listed.Wait(30000));
                Assert.True(SpinWait.SpinUntil(() => mbrManager.IsAvailable(SourceType.HDMI2), 30000));

                // Start values are 0 where a change is expected and 5 elsewhere, so a call that
                // leaves its argument alone shows up in the final check.
                int tvkey = 0, hdmi = 0, box = 0, iptv = 5, pc = 5, none = 5;
                // The ref argument is the priority going in and coming out; the bool is the call's
                // verdict on the id.
                Assert.True(CategoryManager.CheckAddSourcePri(ref tvkey, "s/livetv@TVKEY/p018"));
                Assert.True(CategoryManager.CheckAddSourcePri(ref hdmi, "s/source@HDMI1"));
                Assert.True(CategoryManager.CheckAddSourcePri(ref box, "s/source@HDMI2"));
                Assert.False(CategoryManager.CheckAddSourcePri(ref iptv, "s/source@HDMI3"));
                Assert.True(CategoryManager.CheckAddSourcePri(ref pc, "s/source@HDMI4"));
                Assert.False(CategoryManager.CheckAddSourcePri(ref none, "s/source@P018NONE"));

                // Traced: the live TV key id becomes 100, HDMI1 (set up by HDMI) and HDMI2
                // (tuner-set cable box in MBR) become 10, HDMI3 (tuner-set, not in MBR) is refused
                // and stays 5, HDMI4 is accepted at 5, and the unknown source is refused and stays
                // 5.
                Assert.Equal(new[] { 100, 10, 10, 5, 5, 5 }, new[] { tvkey, hdmi, box, iptv, pc, none });
            }
            finally
            {
                // Cleanup runs even when an assertion fails, so later list changes do not reach
                // this handler and later tests in the process start without the box's MBR
                // activity.
                sources.UnregisterEventHandler(handler);
                LibMbr.Mbr.RemoveActivity(boxActivity.activityIndex);
            }
        }
    }

    public class ComponentEventManagerTests
    {
        // The UI loop: posts wait until the test runs them.
        private sealed class Loop : SynchronizationContext
        {
            /// <summary>
            /// Posted callbacks in arrival order; nothing runs until RunOne takes the oldest.
            /// </summary>
            public readonly Queue<(SendOrPostCallback, object)> Posted = new Queue<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback d, object state) => Posted.Enqueue((d, state));

            /// <summary>
            /// Queue.Dequeue throws InvalidOperationException on an empty queue, so each call here
            /// expects a post to be pending.
            /// </summary>
            public void RunOne()
            {
                var (d, state) = Posted.Dequeue();
                d(state);
            }
        }

        [Fact]
        public void UrgentEventsGoFirstAndNoneRunsWhileTheSystemIsInUse()
        {
            var loop = new Loop();
            var old = SynchronizationContext.Current;
            // Initialize runs with the test loop as the current context, which is why the
            // manager's posts land in loop.Posted; the old context is restored straight after.
            SynchronizationContext.SetSynchronizationContext(loop);
            ComponentEventManager.Initialize();
            SynchronizationContext.SetSynchronizationContext(old);
            var ran = new List<string>();
            var vdb = Singleton<Vdb>.GetInstance();

            // Status 1 holds the events back while it is set, as the asserts below show; Idle is
            // restored in finally so a failing assertion does not leave the system marked busy.
            vdb.Set(Vdb.IntegerKey.SYSTEM_USAGE_STATUS, 1);
            try
            {
                ComponentEventManager.Send<string>(s => ran.Add(s), "low1", ComponentEventManager.Priority.Low);
                ComponentEventManager.Send<string>(s => ran.Add(s), "low2", ComponentEventManager.Priority.Low);
                ComponentEventManager.Send<string>(s => ran.Add(s), "high", ComponentEventManager.Priority.High);
                // The pending pass runs while the system is busy: no event runs and exactly one
                // post is left behind, so the queued events wait for a later pass.
                loop.RunOne();

                Assert.Empty(ran);
                Assert.Single(loop.Posted);
            }
            finally
            {
                vdb.Set(Vdb.IntegerKey.SYSTEM_USAGE_STATUS, (int)Vdb.UsageStatus.Idle);
            }
            // With the status Idle again, one pass runs all three events, the high one first and
            // then the low ones in send order, and posts nothing further.
            loop.RunOne();

            Assert.Equal(new[] { "high", "low1", "low2" }, ran);
            Assert.Empty(loop.Posted);
        }
    }

    public class MediaLauncherManagerTests
    {
        [Fact]
        public void ResetDropsTheWebAppsAndTheStreamingTileAndKeepsTheRestInOrder()
        {
            FSEventManager.Initialize();
            // DB.PATH_DATA comes from this initialization and is created so the cache file can be
            // written into it.
            DB.Initialize("p018.coba");
            Directory.CreateDirectory(DB.PATH_DATA);
            // A new cache name on each run, so no file left by an earlier run is read.
            string cache = "p018.media." + Guid.NewGuid().ToString("N");
            using (var writer = new FSStreamWriter(DB.PATH_DATA + cache))
            {
                foreach (var id in new[] { "s/livetv@HDMI1", "d/webapp@store1", "s/livetv@TVPLUS", "d/app@one" })
                {
                    writer.WriteLine(id);
                }
            }
            // The cache name written above is the last argument; the list checked below is derived
            // from its four ids.
            var media = new MediaLauncherManager("s/app.layer", "p018.category", cache);

            media.ClearLauncherList();

            // Of the four ids, d/webapp@store1 and s/livetv@TVPLUS are dropped, while HDMI1 and
            // d/app@one keep their original order.
            Assert.Equal(new[] { "s/livetv@HDMI1", "d/app@one" }, media.GetCurrentList());
        }
    }

    public class CoBAMainTests
    {
        [Fact]
        public void AppControlIsKeptForTheComponentsWithItsCaller()
        {
            var main = new Tizen.TV.Service.CoBA2.Core.CoBAMain(null, false);
            var control = new Dictionary<string, string> { ["entry_point"] = "booting" };

            // The caller id is given both in the received control and in the args.
            main.OnAppControlReceived(new AppControlEventArgs
            {
                receivedApp = new ReceivedAppControl("com.quavilor.tv.csfs") { CallerApplicationId = "p018.caller" },
                CallerAppId = "p018.caller",
                control = control,
            });

            var vdb = Singleton<Vdb>.GetInstance();
            Assert.Equal("p018.caller", vdb.Data(Vdb.StringKey.CallerAppId));
            // The control is stored as JSON text and compared after deserializing it back into a
            // dictionary, so key order in the text does not matter.
            Assert.Equal(control, JsonConvert.DeserializeObject<Dictionary<string, string>>(vdb.Data(Vdb.StringKey.AppControlData)));
        }
    }

    // BPIFactory's presentation is process-wide: these run with the other tests that set it.
    [Collection("Cynara grants")]
    public class CommandManagerTests
    {
        // A presentation that hands the requests of its entity views to the handler CoBA gives it.
        private sealed class Presentation : Tests.P120.TreePresentation
        {
            /// <summary>
            /// Set by CoBA through SetRequestHandler; the test calls it to stand in for a view's
            /// request.
            /// </summary>
            public RequestHandler Request;

            public override void SetRequestHandler(RequestHandler handler) => Request = handler;
        }

        private sealed class Listener : IComponentListener
        {
            public readonly List<(CompNotifyType, string)> Got = new List<(CompNotifyType, string)>();

            public bool OnCompPreCondition(CompEventType eventType, object obj) => false;
            public void OnCompPostCondition(CompEventType eventType, object obj) { }
            public void OnCompNotify(CompNotifyType notifyType, object obj) => Got.Add((notifyType, (obj as Component)?.ID));
        }

        [Fact]
        public void ACreateRequestMakesTheComponentAndTellsItWasAdded()
        {
            FSEventManager.Initialize();
            var presentation = new Presentation();
            BPIFactory.SetInstance(presentation);
            // The singleton is fetched only for its side effect; the request below relies on
            // Request having been set through SetRequestHandler by then.
            Singleton<CommandManager>.GetInstance();
            var listener = new Listener();
            // The mask 1 << ADD selects ADD notifications only.
            Singleton<ComponentObserver>.GetInstance().SubscribeListener(listener, 1u << (int)CompNotifyType.ADD);

            presentation.Request(RequestType.Create, "p018.unknown@one", null, true);

            // Exactly one ADD is seen, for this id, and the presentation records the component in
            // Added.
            Assert.Equal(new[] { (CompNotifyType.ADD, "p018.unknown@one") }, listener.Got);
            Assert.Contains(presentation.Added, added => added.id == "p018.unknown@one");
        }
    }

    // BPIFactory's presentation is process-wide: these run with the other tests that set it.
    [Collection("Cynara grants")]
    public class VirtualComponentTests
    {
        // A component in a tree of its own, noting when it exits; a slow one takes a while to.
        private sealed class Part : Component
        {
            /// <summary>
            /// Shared by every part of a tree and locked on, because OnExit may run off the test
            /// thread, which is why the test polls with SpinUntil.
            /// </summary>
            private readonly List<string> exited;
            /// <summary>
            /// Delay in milliseconds before OnExit records the exit; 0 by default.
            /// </summary>
            private readonly int ms;

            public Part(Component parent, string id, List<string> exited, int ms = 0) : base(parent, "p018.part", id)
            {
                this.exited = exited;
                this.ms = ms;
                // Each part gets its own ComponentControl and joins its parent's listComponent, so
                // a parent's list holds its children in creation order; a null parent makes a
                // root.
                m_control = new ComponentControl(this);
                parent?.m_control.listComponent.Add(this);
            }

            public override void OnExit()
            {
                // Sleeping before recording means a slow part is recorded only after its delay has
                // passed.
                Thread.Sleep(ms);
                lock (exited)
                {
                    exited.Add(InstanceID);
                }
                base.OnExit();
            }
        }

        [Fact]
        public void DestroyExitsEveryChildBeforeItsParentAlsoAcrossAPause()
        {
            BPIFactory.SetInstance(new Tests.P120.TreePresentation());
            var exited = new List<string>();
            var root = new Part(null, "root", exited);
            var row = new Part(root, "row", exited);
            new Part(row, "slow", exited, 20); // past the 10 ms window: the teardown pauses before the next one
            new Part(row, "last", exited);

            // Destroy can return before the teardown ends, so the test waits up to 5 s for all
            // four exits.
            VirtualComponent.Destroy(root);

            Assert.True(SpinWait.SpinUntil(() => { lock (exited) { return exited.Count == 4; } }, 5000));
            // Children of row exit first in creation order (slow, then last), then row, then root,
            // even though slow's 20 ms delay crosses the window.
            Assert.Equal(new[] { "slow", "last", "row", "root" }, exited);
        }
    }
}
