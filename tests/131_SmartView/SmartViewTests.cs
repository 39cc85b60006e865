/*
 * Runs the SmartView client against `LoopbackTv`, a TV served on loopback. The static constructor
 * points the SDK's settings at that server through environment variables before any test touches
 * the SDK; one server instance serves every test. The tests cover reading service and device info
 * over HTTP, the error for a host that does not answer, search and UDP discovery announcements,
 * and a WebSocket channel. For the channel they check its client list, the frame `Publish` sends,
 * and replies, including one long enough to span several receive chunks.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using SmartView;
using Xunit;

namespace Tests.P131
{
    // A small TV on loopback: the service and device info over HTTP, and a channel over WebSocket
    // that lists its clients on connect, records what it is sent and answers with an event.
    internal sealed class LoopbackTv
    {
        /// <summary>
        /// The port is found by starting a TCP listener on port 0, reading the number it was given
        /// and stopping it. The `HttpListener` then binds that number.
        /// </summary>
        public readonly int Port;
        /// <summary>
        /// Every text message the channel sends, in arrival order.
        /// </summary>
        public readonly BlockingCollection<string> Received = new BlockingCollection<string>();
        private readonly HttpListener listener = new HttpListener();

        public LoopbackTv()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            listener.Start();
            // `Serve` runs in the background and is never awaited.
            Task.Run(Serve);
        }

        public string Uri => "http://127.0.0.1:" + Port + "/api/v2/";

        // Two-byte characters from an odd offset, so one of them straddles the 1024-byte receive chunks.
        public static readonly string LongText = "x" + new string('\u00e9', 600);

        /// <summary>
        /// Each request gets its own task, so an open WebSocket does not block later HTTP requests.
        /// </summary>
        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context = await listener.GetContextAsync();
                _ = Task.Run(() => Answer(context));
            }
        }

        private async Task Answer(HttpListenerContext context)
        {
            if (context.Request.IsWebSocketRequest)
            {
                WebSocket socket = (await context.AcceptWebSocketAsync(null)).WebSocket;
                // The first frame is the connect event. It names this client "me-1" and lists
                // "tv-host", marked `isHost`.
                await Send(socket, "{\"event\":\"ms.channel.connect\",\"data\":{\"id\":\"me-1\",\"clients\":["
                    + "{\"id\":\"me-1\",\"isHost\":false,\"connectTime\":2,\"attributes\":{}},"
                    + "{\"id\":\"tv-host\",\"isHost\":true,\"connectTime\":1,\"attributes\":{\"name\":\"TV\"}}]}}");
                var buffer = new byte[4096];
                while (socket.State == WebSocketState.Open)
                {
                    // Each receive into the 4096-byte buffer is taken as one whole message.
                    WebSocketReceiveResult result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        // A close frame from the client is answered with a normal close, which
                        // ends the loop.
                        await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None);
                        break;
                    }
                    string text = Encoding.UTF8.GetString(buffer, 0, result.Count);
                    Received.Add(text);
                    // Replies with the event "p131.say" from "tv-host": `LongText` when the
                    // message contains "p131.long", otherwise "hello".
                    await Send(socket, "{\"event\":\"p131.say\",\"data\":\"" + (text.Contains("p131.long") ? LongText : "hello") + "\",\"from\":\"tv-host\"}");
                }
                return;
            }
            // Any plain HTTP request, whatever its path, gets this one body. It holds the service
            // fields and a "device" object. `isSupport` is itself a JSON string, escaped inside
            // the string.
            string body = "{\"id\":\"uuid:p131\",\"version\":\"2.0.25\",\"name\":\"[TV] Living room\",\"type\":\"Quavilor SmartTV\","
                + "\"uri\":\"" + Uri + "\",\"isSupport\":\"{\\\"remote_available\\\":\\\"true\\\"}\","
                + "\"device\":{\"duid\":\"uuid:p131\",\"model\":\"P131\",\"description\":\"TV\",\"networkType\":\"wired\",\"ssid\":\"\","
                + "\"ip\":\"127.0.0.1\",\"firmwareVersion\":\"1.0\",\"name\":\"[TV] Living room\",\"id\":\"uuid:p131\",\"udn\":\"uuid:p131\","
                + "\"resolution\":\"1920x1080\",\"countryCode\":\"GB\",\"OS\":\"Tizen\",\"wifiMac\":\"00:00:00:00:00:00\"}}";
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.ContentType = "application/json";
            await context.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        private static Task Send(WebSocket socket, string text)
        {
            return socket.SendAsync(new ArraySegment<byte>(Encoding.UTF8.GetBytes(text)), WebSocketMessageType.Text, true, CancellationToken.None);
        }
    }

    /// <summary>
    /// Queues each found service; the other callbacks do nothing.
    /// </summary>
    internal sealed class FoundListener : Search.ISearchListener, Search.IOnServiceFoundListener
    {
        public readonly BlockingCollection<Service> Found = new BlockingCollection<Service>();

        /// <summary>
        /// Empty: the tests wait only on the `Found` queue.
        /// </summary>
        public void OnStart() { }

        public void OnStop() { }

        public void OnFound(Service service) => Found.Add(service);

        public void OnLost(Service service) { }

        public void OnFoundOnlyBLE(string nameOfTV) { }
    }

    [Collection("Cynara grants")]
    public class SmartViewTests
    {
        private static readonly LoopbackTv Tv;
        private static readonly int DiscoveryPort;

        // The SmartView settings point every address at this machine before the SDK reads them.
        static SmartViewTests()
        {
            // All settings are set in this static constructor, before any test in the class runs
            // and so before the SDK reads them.
            Tv = new LoopbackTv();
            string arp = Path.Combine(Path.GetTempPath(), "p131-arp-" + Tv.Port);
            File.WriteAllText(arp, "IP address       HW type     Flags       HW address            Mask     Device\n"
                + "127.0.0.1        0x1         0x2         00:16:6c:01:02:03     *        lo\n");
            // A free UDP port is found the same way and released when the client is disposed; it
            // becomes the discovery port.
            using (var probe = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                DiscoveryPort = ((IPEndPoint)probe.Client.LocalEndPoint).Port;
            }
            Environment.SetEnvironmentVariable("SMARTVIEW_LOCAL_URI", Tv.Uri);
            Environment.SetEnvironmentVariable("SMARTVIEW_ARP_TABLE", arp);
            Environment.SetEnvironmentVariable("SMARTVIEW_SERVICE_PORT", Tv.Port.ToString());
            Environment.SetEnvironmentVariable("SMARTVIEW_MULTICAST_GROUP", "127.0.0.1");
            Environment.SetEnvironmentVariable("SMARTVIEW_MULTICAST_PORT", DiscoveryPort.ToString());
        }

        /// <summary>
        /// Waits up to 10 seconds for the `GetLocal` callback. The error argument is ignored, so
        /// the returned service may be null.
        /// </summary>
        private static Service LocalService()
        {
            var result = new TaskCompletionSource<Service>();
            Service.GetLocal((service, er) => result.TrySetResult(service));
            Assert.True(result.Task.Wait(10000));
            return result.Task.Result;
        }

        [Fact]
        public void LocalServiceAndItsDeviceAreReadOverHttp()
        {
            Service service = LocalService();
            Assert.Equal("uuid:p131", service.Id);
            Assert.Equal("[TV] Living room", service.Name);
            Assert.Equal(Service.TYPE_SMART_TV, service.Type);
            // The service's `Uri` is the base URI that the JSON reported.
            Assert.Equal(new Uri(Tv.Uri), service.Uri);

            var device = new TaskCompletionSource<Device>();
            service.GetDeviceInfo((d, er) => device.TrySetResult(d));
            Assert.True(device.Task.Wait(10000));
            Assert.Equal("P131", device.Task.Result.Model);
            Assert.Equal("127.0.0.1", device.Task.Result.Ip);
        }

        [Fact]
        public void ServiceThatDoesNotAnswerGivesAnErrorNamedByItsHost()
        {
            // A port is taken and released, so nothing listens on it.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int closed = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            var result = new TaskCompletionSource<(Service, Error)>();
            // `GetByURI` is given 2000 as its timeout.
            Service.GetByURI(new Uri("http://127.0.0.1:" + closed + "/api/v2/"), 2000, (service, er) => result.TrySetResult((service, er)));
            Assert.True(result.Task.Wait(10000));
            // The callback carries no service, and an error whose `Name` is the host.
            Assert.Null(result.Task.Result.Item1);
            Assert.Equal("127.0.0.1", result.Task.Result.Item2.Name);
        }

        [Fact]
        public void SearchFindsTheServiceOfANeighbour()
        {
            var listener = new FoundListener();
            // No announcement is sent in this test; the service must be found from the settings
            // alone.
            Search search = Service.ServiceSearch();
            search.OnServiceFoundListener = listener;
            search.Start();
            try
            {
                // Only the first service found is checked.
                Assert.True(listener.Found.TryTake(out Service found, 10000));
                Assert.Equal("uuid:p131", found.Id);
            }
            finally
            {
                search.Stop();
            }
        }

        [Fact]
        public void DiscoveryAnnouncementLeadsToTheAnnouncedService()
        {
            var listener = new FoundListener();
            SearchProvider provider = MSFDSearchProvider.Create(listener);
            provider.Start();
            try
            {
                using (var tv = new UdpClient())
                {
                    // An "up" announcement carrying the service id, a ttl and the v2 URI of the
                    // loopback TV.
                    byte[] up = Encoding.ASCII.GetBytes("{\"type\":\"up\",\"sid\":\"uuid:p131\",\"ttl\":8000,\"data\":{\"v2\":{\"uri\":\"" + Tv.Uri + "\"}}}");
                    tv.Send(up, up.Length, new IPEndPoint(IPAddress.Loopback, DiscoveryPort));
                }
                Assert.True(listener.Found.TryTake(out Service found, 10000));
                // The name matches the HTTP body, so the found service was read from the announced
                // URI.
                Assert.Equal("[TV] Living room", found.Name);
            }
            finally
            {
                provider.Stop();
            }
        }

        [Fact]
        public void DiscoveryStartedAgainWhileSearchingStillHearsAnnouncements()
        {
            var listener = new FoundListener();
            SearchProvider provider = MSFDSearchProvider.Create(listener);
            provider.Start();
            // Starting a provider that is already running must leave it still listening on the
            // discovery port.
            provider.Start();
            try
            {
                using (var tv = new UdpClient())
                {
                    byte[] up = Encoding.ASCII.GetBytes("{\"type\":\"up\",\"sid\":\"uuid:p131\",\"ttl\":8000,\"data\":{\"v2\":{\"uri\":\"" + Tv.Uri + "\"}}}");
                    tv.Send(up, up.Length, new IPEndPoint(IPAddress.Loopback, DiscoveryPort));
                }
                // Only arrival is checked: the announcement must still come through after the
                // second `Start`.
                Assert.True(listener.Found.TryTake(out Service found, 10000));
            }
            finally
            {
                provider.Stop();
            }
        }

        [Fact]
        public void ChannelListsItsClientsPublishesAndReceivesEvents()
        {
            Channel channel = LocalService().CreateChannel("p131.channel");
            var messages = new BlockingCollection<Message>();
            channel.AddOnMessageListener("p131.say", messages.Add);
            channel.Connect();
            // Polls up to 800 times, 25 ms apart (about 20 seconds), until the connect event's
            // client list names this client.
            for (int i = 0; i < 800 && channel.Clients.Me() == null; i++)
            {
                Thread.Sleep(25);
            }

            Assert.True(channel.IsConnected());
            Assert.Equal("me-1", channel.Clients.Me().Id);
            Assert.Equal("tv-host", channel.Clients.GetHost().Id);

            channel.Publish("p131.hello", "hi", Message.TARGET_HOST);
            Assert.True(Tv.Received.TryTake(out string sent, 10000));
            // `Publish` wraps the event in "ms.channel.emit", and `TARGET_HOST` is written as
            // "host".
            Assert.Equal("{\"method\":\"ms.channel.emit\",\"params\":{\"event\":\"p131.hello\",\"data\":\"hi\",\"to\":\"host\"}}", sent);
            Assert.True(messages.TryTake(out Message message, 10000));
            Assert.Equal("hello", message.Data);
            // `From` is resolved to the host client listed at connect.
            Assert.Equal("tv-host", message.From.Id);

            channel.Publish("p131.long", "hi", Message.TARGET_HOST);
            Assert.True(messages.TryTake(out message, 10000));
            // The long reply must arrive whole and equal to `LongText` after decoding.
            Assert.Equal(LoopbackTv.LongText, message.Data);

            Client left = null;
            channel.Disconnect((client, er) => left = client);
            // `left` is read right after `Disconnect` returns, so the callback has already run by
            // then.
            Assert.Equal("me-1", left.Id);
            // Polls up to 800 times, 25 ms apart, until the channel reports it is disconnected.
            for (int i = 0; i < 800 && channel.IsConnected(); i++)
            {
                Thread.Sleep(25);
            }
            Assert.False(channel.IsConnected());
        }
    }
}
