/*
 * Exercises the shared worker threads, storage paths, config store, line files and IPC of the
 * common layer. The event manager is started on a LoopContext thread, and posted jobs are checked
 * for order and thread. The parallel thread is created once per process: a "created already" error
 * means another test made it, and its threads are reused. Static singletons such as DB are shared
 * across the process, so the DB test initializes a freshly loaded copy. The IPC tests point ports
 * at a temp folder, then connect a Proxy either to a listening Stub or to a port nobody serves.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Common.CustomIPC.Proxy;
using Tizen.TV.Service.CoBA.Common.CustomIPC.Stub;
using Xunit;

namespace Tests.P119
{
    /// <summary>
    /// Each test waits on a ManualResetEventSlim with a timeout instead of sleeping, so a lost job
    /// fails the test after 5 seconds instead of hanging it.
    /// </summary>
    public class CoBACommonThreadTests
    {
        /// <summary>
        /// A thread that runs what is posted to its context, in order.
        /// </summary>
        internal sealed class LoopContext : SynchronizationContext
        {
            /// <summary>
            /// The queue is unbounded and never completed. The loop thread blocks on it for the
            /// rest of the process, running each action in the order it was posted.
            /// </summary>
            private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
            /// <summary>
            /// ThreadId is written on the loop thread before ready is set, so it is filled in by
            /// the time the constructor returns.
            /// </summary>
            public int ThreadId;

            /// <summary>
            /// The constructor blocks until onStart has finished on the new thread. Anything
            /// onStart sets up is ready before the caller continues.
            /// </summary>
            public LoopContext(Action onStart)
            {
                var ready = new ManualResetEventSlim();
                var t = new Thread(() =>
                {
                    // The context is installed before onStart runs, so code in onStart that
                    // captures SynchronizationContext.Current captures this loop.
                    SetSynchronizationContext(this);
                    ThreadId = Environment.CurrentManagedThreadId;
                    onStart();
                    ready.Set();
                    foreach (var action in queue.GetConsumingEnumerable())
                    {
                        action();
                    }
                }) { IsBackground = true };
                t.Start();
                // Waits here for the thread to finish onStart, which matches the ready.Set call
                // inside the thread.
                ready.Wait();
            }

            /// <summary>
            /// Only Post is queued. Send is not overridden, so the base SynchronizationContext runs
            /// it at once on the calling thread.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) => queue.Add(() => d(state));
        }

        [Fact]
        public void EventManagerRunsPostedJobsInOrderOnItsThread()
        {
            // FSEventManager.Initialize runs on the loop thread, and the test then expects every
            // job sent to it to run there.
            var loop = new LoopContext(FSEventManager.Initialize);
            var ran = new List<(int value, int thread)>();
            var done = new ManualResetEventSlim();
            for (int i = 0; i < 5; i++)
            {
                // Each job records its value and thread under a lock, because the test thread
                // reads the list afterwards. The job with value 4 is the last one sent, so it
                // signals done.
                FSEventManager.Send<int>(v => { lock (ran) { ran.Add((v, Environment.CurrentManagedThreadId)); } if (v == 4) done.Set(); }, i);
            }
            Assert.True(done.Wait(5000));
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, ran.ConvertAll(r => r.value));
            // Every job must report the loop's thread id, not the test thread's.
            Assert.All(ran, r => Assert.Equal(loop.ThreadId, r.thread));
        }

        [Fact]
        public void ParallelThreadHandsBackTheResultOfASyncTask()
        {
            try
            {
                // Initialize throws if the worker threads already exist in this process. The catch
                // below accepts only that case and keeps using the existing threads.
                FSParallelThread.Initialize(2);
            }
            catch (Exception e) when (e.Message.Contains("created already"))
            {
            }
            // With the last argument true, the result comes back from the call itself: 21 passed
            // as o gives 21 * 2 = 42.
            object result = FSParallelThread.Task(o => (int)o * 2, 21, true);
            Assert.Equal(42, result);
        }

        [Fact]
        public void LazyThreadRunsRegisteredJobsInOrder()
        {
            FSLazyThread.Initialize();
            var ran = new List<int>();
            var done = new ManualResetEventSlim();
            FSLazyThread.RegisterJob(o => { lock (ran) ran.Add((int)o); }, 1);
            // Only the second job signals done, so once done is set both jobs have run and their
            // order can be checked as 1, 2.
            FSLazyThread.RegisterJob(o => { lock (ran) ran.Add((int)o); done.Set(); }, 2);
            Assert.True(done.Wait(5000));
            Assert.Equal(new[] { 1, 2 }, ran);
        }

        [Fact]
        public void AnAuthCodeRequestLeavesNothingOnTheCallersToken()
        {
            // SsoUtil is looked up by name and invoked through reflection instead of being called
            // directly.
            var getAuthCode = typeof(FSConfigAdapter).Assembly.GetType("Tizen.TV.Service.CoBA.Common.SsoUtil").GetMethod("GetAuthCodeAsync");
            using (var cts = new CancellationTokenSource())
            {
                // The sign-in stand-in answers at once with no code.
                var request = (Task<string>)getAuthCode.Invoke(null, new object[] { "p119.client", cts.Token });
                // The failed request faults its task. Wait wraps the error in an
                // AggregateException, whose inner message is checked.
                Assert.Equal("failed to get auth code", Assert.Throws<AggregateException>(() => request.Wait()).InnerException.Message);
                // Cancelling the caller's token later must not reach the finished request.
                cts.Cancel();
            }
        }
    }

    public class CoBACommonDataTests
    {
        [Fact]
        public void DBPathsComeFromTheAppFoldersAndTheRootVariable()
        {
            // The root is a temp folder, set in AUL_ROOT_PATH before Initialize reads it.
            string root = Path.Combine(Path.GetTempPath(), "p119root");
            Environment.SetEnvironmentVariable("AUL_ROOT_PATH", root);
            // Only the first DB.Initialize in a process counts, and other parts' tests make one: a fresh copy.
            Type db = FreshLoad.Part("Tizen.TV.Service.CoBA.Common").GetType(typeof(DB).FullName);
            // The copy from FreshLoad has its own static state, so this Initialize is the first
            // one for that copy even if other tests initialized the shared DB.
            db.GetMethod(nameof(DB.Initialize)).Invoke(null, new object[] { "org.tizen.p119", null });
            // Each path may be a static field or a static property. The lookup tries the field
            // first and falls back to a property of the same name.
            string Get(string name) => (string)(db.GetField(name)?.GetValue(null) ?? db.GetProperty(name).GetValue(null));
            // Root and res paths come from the variable with a trailing slash: the temp root plus
            // "/", and plus "/res/".
            Assert.Equal(root + "/", Get(nameof(DB.PATH_ROOT)));
            Assert.Equal(root + "/res/", Get(nameof(DB.PATH_RES)));
            // Data and shared paths come from the app id "org.tizen.p119" under the apps folder,
            // not from the root variable.
            Assert.Equal("/home/owner/apps_rw/org.tizen.p119/data/", Get(nameof(DB.PATH_DATA)));
            Assert.Equal("/home/owner/apps_rw/org.tizen.p119/shared/trusted/", Get(nameof(DB.PATH_SHARED_TRUSTED)));
        }

        /// <summary>
        /// Records every change it is told about, in arrival order.
        /// </summary>
        private sealed class IntListener : IConfigIntListener
        {
            public readonly List<(FSConfigAdapter.IntKey key, int value)> Changes = new List<(FSConfigAdapter.IntKey, int)>();

            public void OnChange(FSConfigAdapter.IntKey key, int changedValue) => Changes.Add((key, changedValue));
        }

        [Fact]
        public void ConfigListenerHearsAChangedValue()
        {
            var adapter = FSConfigAdapter.GetInstance();
            var listener = new IntListener();
            Assert.True(adapter.RegisterConfigIntChanged(FSConfigAdapter.IntKey.SleepTimerSaveTime, listener));
            // The Contains check runs right after SetConfigInt with no wait, so the listener must
            // be called before SetConfigInt returns.
            Assert.True(adapter.SetConfigInt(FSConfigAdapter.IntKey.SleepTimerSaveTime, 37));
            Assert.Contains((FSConfigAdapter.IntKey.SleepTimerSaveTime, 37), listener.Changes);
            // Reading the key back returns the value just set, 37.
            Assert.True(adapter.GetConfigInt(FSConfigAdapter.IntKey.SleepTimerSaveTime, out int value));
            Assert.Equal(37, value);
        }

        [Fact]
        public void IntListenerHearsAPathThatIsAlsoABoolKey()
        {
            // running-valsalin-vod is a bool key and an int key: the int listener hears it too.
            var adapter = FSConfigAdapter.GetInstance();
            var listener = new IntListener();
            Assert.True(adapter.RegisterConfigIntChanged(FSConfigAdapter.IntKey.ValsalinVodRunning, listener));
            // The int value 2 on the shared path must reach the listener under the int key.
            Assert.True(adapter.SetConfigInt(FSConfigAdapter.IntKey.ValsalinVodRunning, 2));
            Assert.Contains((FSConfigAdapter.IntKey.ValsalinVodRunning, 2), listener.Changes);
        }

        [Fact]
        public void FailSafeFileKeepsABlankLine()
        {
            string file = Path.Combine(Path.GetTempPath(), "p119failsafe");
            // Any files with the .1 and .2 suffixes are removed first, so nothing from an earlier
            // run can be read back.
            File.Delete(file + ".1");
            File.Delete(file + ".2");
            using (var writer = new FSStreamWriter(file))
            {
                writer.WriteLine("a");
                writer.WriteLine("");
                writer.WriteLine("b");
            }
            var lines = new List<string>();
            using (var reader = new FSStreamReader(file))
            {
                // EndOfStream is a method here, checked before each ReadLine.
                while (!reader.EndOfStream())
                {
                    lines.Add(reader.ReadLine());
                }
            }
            // The empty line written between "a" and "b" must come back as its own empty entry.
            Assert.Equal(new[] { "a", "", "b" }, lines);
        }
    }

    public class CoBACommonIpcTests
    {
        /// <summary>
        /// The service that the stub runs for the test. It answers "echo" by returning the received
        /// text with "!" appended.
        /// </summary>
        public class EchoService : ServiceBase
        {
            public EchoService()
            {
                // Functions are registered in the constructor, so the "echo" entry exists before
                // any call can arrive.
                RegisterFunction();
            }

            protected override void RegisterFunction()
            {
                functionList.Add("echo", b =>
                {
                    // The result of TryGetItem is ignored. If "text" is missing, text is null and
                    // the reply is just "!".
                    b.TryGetItem("text", out string text);
                    var reply = new Bundle();
                    reply.AddItem("text", text + "!");
                    return reply;
                });
            }

            /// <summary>
            /// The lifecycle and listener overrides do nothing, because the test only needs the
            /// echo function.
            /// </summary>
            public override void OnConnected() { }
            public override void OnTerminate() { }
            public override void RegisterListener(Tizen.TV.Service.CoBA.Common.CustomIPC.Stub.IPCListener listener) { }
            public override void UnregisterListener(Tizen.TV.Service.CoBA.Common.CustomIPC.Stub.IPCListener listener) { }
        }

        [Fact]
        public void ProxyAndStubExchangeAMessage()
        {
            // Port files go to a temp folder named by this variable, which is set before the stub
            // or proxy is made.
            Environment.SetEnvironmentVariable("TV_RPCPORT_DIR", Path.Combine(Path.GetTempPath(), "p119rpc"));
            // A GUID in the port name keeps this stub apart from stubs of other runs or tests.
            string port = "p119." + Guid.NewGuid().ToString("N");
            using (var stub = new Stub(port))
            {
                // The stub is given the service type, not an instance, and must report that it is
                // listening before the proxy connects.
                stub.Listen(typeof(EchoService));
                Assert.True(stub.IsListening());
                using (var proxy = new Proxy(ApplicationRegistry.CurrentApplicationId, port))
                {
                    var connected = new ManualResetEventSlim();
                    proxy.Connected += (s, e) => connected.Set();
                    // Connect returns before the link is up. The test waits for the Connected
                    // event before it sends anything.
                    proxy.Connect();
                    Assert.True(connected.Wait(5000));
                    var param = new Bundle();
                    param.AddItem("text", "hello");
                    // SendSync blocks for the reply: "hello" goes out and "hello!" comes back.
                    Bundle reply = proxy.SendSync("echo", param);
                    Assert.True(reply.TryGetItem("text", out string text));
                    Assert.Equal("hello!", text);
                }
            }
        }

        [Fact]
        public void ProxyIsRejectedWhenNoStubListens()
        {
            Environment.SetEnvironmentVariable("TV_RPCPORT_DIR", Path.Combine(Path.GetTempPath(), "p119rpc"));
            // No stub listens on "p119.none", so Connect must end in the Rejected event within 5
            // seconds.
            using (var proxy = new Proxy(ApplicationRegistry.CurrentApplicationId, "p119.none"))
            {
                var rejected = new ManualResetEventSlim();
                proxy.Rejected += (s, e) => rejected.Set();
                proxy.Connect();
                Assert.True(rejected.Wait(5000));
            }
        }
    }
}
