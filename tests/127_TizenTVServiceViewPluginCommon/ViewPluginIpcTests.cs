/*
 * Sends view-plug-in messages over three routes. `IPCManager` sends a selection to a DGB_STUB stub
 * hosted here by `Companion`. A `Proxy` sends a request to the framework's DGP_STUB, which hands
 * it to this class as the `IReceived` listener. `SocketClient` writes JSON to a background app's
 * home.sock Unix socket, served by a task in this test. Every side pushes a string into the shared
 * `Got` queue. `Next` takes them in arrival order, so each step must consume exactly its own entry
 * before the next step starts.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Common.CustomIPC;
using Tizen.TV.Service.CoBA.Common.CustomIPC.Proxy;
using Tizen.TV.Service.CoBA.Common.CustomIPC.Stub;
using Tizen.TV.Service.ViewPlugin.Common;
using Xunit;
using StubListener = Tizen.TV.Service.CoBA.Common.CustomIPC.Stub.IPCListener;

namespace Tests.P127
{
    public class ViewPluginIpcTests : IReceived
    {
        /// <summary>
        /// Static because the stub creates `Companion` from its type, and that instance has no
        /// reference to the test object.
        /// </summary>
        private static readonly BlockingCollection<string> Got = new BlockingCollection<string>();

        // The companion app's side of DGB_STUB: the calls the view plug-ins send it.
        public sealed class Companion : ServiceBase
        {
            /// <summary>
            /// `RegisterFunction` fills `functionList` when the stub creates the instance.
            /// </summary>
            public Companion() { RegisterFunction(); }
            protected override void RegisterFunction()
            {
                // Records the first and second parameters. Returning null sends no reply data.
                functionList.Add("OnSelected", b => { Got.Add("DGB " + b.GetItem(CommonKey.KEY_FIRST_PARAM) + "/" + b.GetItem(CommonKey.KEY_SECOND_PARAM)); return null; });
            }
            public override void OnConnected() { }
            public override void OnTerminate() { }
            public override void RegisterListener(StubListener listener) { }
            public override void UnregisterListener(StubListener listener) { }
        }

        /// <summary>
        /// Called for requests arriving at DGP_STUB; records the function name and the bundle's
        /// "to" item.
        /// </summary>
        public void Received(string process, string funcName, Bundle data) => Got.Add("DGP " + funcName + " " + data.GetItem("to"));

        private static string Next()
        {
            // Fails the test if nothing arrives within 10 seconds.
            Assert.True(Got.TryTake(out string item, 10000));
            return item;
        }

        [Fact]
        public void RequestsCrossTheIpcPortsAndTheHomeSocket()
        {
            // The event queue that the workers' watchdog posts to, as the host's CoBA start makes it.
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new SynchronizationContext());
            FSEventManager.Initialize();
            SynchronizationContext.SetSynchronizationContext(previous);
            // A worker pool created earlier in the process makes `Initialize` throw "created
            // already". Only that exception is swallowed.
            try { FSParallelThread.Initialize(4); } catch (Exception e) when (e.Message.Contains("created already")) { }
            string me = ApplicationRegistry.CurrentApplicationId;
            // The file is written, with empty content, before any stub or proxy starts.
            File.WriteAllText("/run/.amd_ready", "");

            // Tile selected: the view plug-in side sends it to the companion's DGB_STUB.
            var companion = new Stub("DGB_STUB");
            // The stub is given the service type and builds the `Companion` itself.
            companion.Listen(typeof(Companion));
            // The expected entry "DGB uid7/apps@1" shows the uid travels as the first parameter
            // and the component id as the second.
            Singleton<IPCManager>.GetInstance().SendOnSelected("uid7", me, "apps@1");
            Assert.Equal("DGB uid7/apps@1", Next());

            // The companion asks the framework's DGP_STUB to move a tile.
            Singleton<IPC_Stub>.GetInstance().RegisterListener(this);
            Singleton<IPC_Stub>.GetInstance().Initialize();
            var proxy = new Proxy(me, "DGP_STUB");
            var connected = new ManualResetEventSlim();
            proxy.Connected += (s, e) => connected.Set();
            // Tries `Connect` up to 50 times, waiting up to 100 ms after each try and ignoring its
            // exceptions, until the `Connected` event fires (about 5 seconds in all).
            for (int i = 0; i < 50 && !connected.IsSet; i++)
            {
                try { proxy.Connect(); } catch (Exception) { }
                connected.Wait(100);
            }
            var move = new Bundle();
            move.AddItem("to", "3");
            proxy.SendAsync("RequestMove", move);
            Assert.Equal("DGP RequestMove 3", Next());

            // The home socket of a background app: a selection, then a focus question answered.
            string folder = "/home/owner/apps_rw/p127.bp/shared/trusted";
            Directory.CreateDirectory(folder);
            // A socket file left from an earlier run would make `Bind` fail, so it is removed
            // first.
            File.Delete(folder + "/home.sock");
            using var server = new Socket(AddressFamily.Unix, SocketType.Stream, ProtocolType.Unspecified);
            server.Bind(new UnixDomainSocketEndPoint(folder + "/home.sock"));
            server.Listen(2);
            // Accepts exactly two connections, the selection and then the focus question. It reads
            // one `Receive` of up to 1024 bytes from each.
            Task.Run(() =>
            {
                for (int i = 0; i < 2; i++)
                {
                    using Socket client = server.Accept();
                    var buffer = new byte[1024];
                    string request = Encoding.ASCII.GetString(buffer, 0, client.Receive(buffer));
                    Got.Add(request);
                    if (request.Contains("WantToFocus"))
                    {
                        // Only the focus question gets an answer, naming "tile@9" as the
                        // candidate.
                        client.Send(Encoding.ASCII.GetBytes("{\"eventType\":\"WantToFocus\",\"candidateId\":\"tile@9\"}"));
                    }
                }
            });
            // The socket sits under the folder named by the app id passed here.
            Assert.True(Singleton<SocketClient>.GetInstance().SendOnSelected("uid8", "p127.bp", "apps@2"));
            string selected = Next();
            Assert.Contains("\"eventType\":\"OnSelected\"", selected);
            Assert.Contains("\"uid\":\"uid8\",\"componentId\":\"apps@2\"", selected);
            // The candidate id is taken from the reply's "candidateId" field.
            Assert.True(Singleton<SocketClient>.GetInstance().GetWantToFocusID("p127.bp", out string candidate));
            Assert.Contains("WantToFocus", Next());
            Assert.Equal("tile@9", candidate);
        }
    }
}
