/*
 * Finds services on the local network over UDP. Start binds a UdpClient to the configured port and
 * joins the group when the address is multicast. It then gives that one socket to a DiscoverTask,
 * which sends a small JSON "discover" request a few times, and to a ListenerTask, which reads
 * replies on a background task. The listener keeps service ids mapped to expiry times in epoch
 * milliseconds. It adds a service only after Service.GetByURI resolves its v2 endpoint, and drops
 * a service on "down" or once its expiry passes. Stop halts both tasks and closes the socket;
 * Start calls Stop itself if a search is already running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Timers;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Tizen.TV.Security;
using System.Text.Json;

namespace SmartView
{
    public class MSFDSearchProvider : SearchProvider
    {
        private const string TAG = "MSFDSearchProvider";
        private const string LogTag = "smartviewsdk-api";
        private const long MAX_GET_SERVICE_INFO_WAIT_TIme = 15000L;
        /// <summary>
        /// Read once when the type is initialized, so changing the environment variable later has
        /// no effect in a running process.
        /// </summary>
        private static readonly string MULTICAST_GROUP = Environment.GetEnvironmentVariable("SMARTVIEW_MULTICAST_GROUP") ?? "224.0.0.7"; // setting: where discovery is sent
        /// <summary>
        /// Used both to bind the local socket and as the destination port of discover packets.
        /// int.TryParse returns false on a missing or non-numeric variable, which selects the
        /// default.
        /// </summary>
        private static readonly int MULTICAST_PORT = int.TryParse(Environment.GetEnvironmentVariable("SMARTVIEW_MULTICAST_PORT"), out int port) ? port : 8001;
        private const int SOCKET_TImeOUT = 500;
        /// <summary>
        /// Timer schedule: the first tick only switches modes, then discover is sent every
        /// interval. For example, with 100 and 1000 ms, sends happen at about 1100, 2100 and 3100
        /// ms after Start, and the tick at 4100 ms stops the timer.
        /// </summary>
        private const long DISCOVER_Start_DELAY = 100L;
        private const long DISCOVER_INTERVAL = 1000L;
        private const int MAX_DISCOVER_NUM = 3;
        /// <summary>
        /// Timeout in milliseconds passed to Service.GetByURI when resolving a newly announced
        /// service.
        /// </summary>
        private const int SERVICE_CHECK_TImeOUT = 2000;
        /// <summary>
        /// One key carries both the request type ("discover") and a service state ("up", "down",
        /// "alive"). The listener reads this single field to tell its own requests apart from
        /// announcements.
        /// </summary>
        private const string KEY_TYPE_STATE = "type";
        private const string KEY_TTL = "ttl";
        private const string KEY_SID = "sid";
        private const string KEY_DATA = "data";
        private const string KEY_VERSION_1 = "v1";
        private const string KEY_VERSION_2 = "v2";
        private const string KEY_URI = "uri";
        private const string TYPE_DISCOVER = "discover";
        private const string STATE_UP = "up";
        private const string STATE_DOWN = "down";
        private const string STATE_ALIVE = "alive";
        private DiscoverTask discoverTask;
        /// <summary>
        /// Shared by the discover sender and the receive loop. Each Start replaces it and Stop
        /// closes it.
        /// </summary>
        public UdpClient udpClient;
        private ListenerTask listenerTask;

        /// <summary>
        /// Builds a provider with no listener. Unlike the other overload, it runs no privilege
        /// check.
        /// </summary>
        public static SearchProvider Create()
        {
            return new MSFDSearchProvider();
        }

        /// <summary>
        /// The privilege check runs before construction. A MethodAccessException from it is logged
        /// and rethrown, so no provider is returned unless the check passes.
        /// </summary>
        public static SearchProvider Create(Search.ISearchListener searchListener)
        {
            try
            {
                privTest.PrivilegeChecker();
                return new MSFDSearchProvider(searchListener);
            }
            catch (MethodAccessException)
            {
                Tizen.Log.Fatal(LogTag, "MethodAccessException , Access Denied for Method", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-smartview-1.0.1/Tizen.TV.SmartView/Tizen.TV.SmartView/MSFDSearchProvider.cs", "Create");
                throw;
            }
        }
        
        /// <summary>
        /// Runs the receive loop on the shared socket. It turns announcements into AddService and
        /// RemoveServiceAndNotify calls on the owning provider and tracks each id's expiry in
        /// aliveMap.
        /// </summary>
        public class ListenerTask
        {
            /// <summary>
            /// Loop condition of Listen. Listen sets it true and Stop sets it false.
            /// </summary>
            public bool Receive { get; set; }
            private volatile UdpClient udpclient;
            private volatile MSFDSearchProvider searchProvider;
            private volatile Task listenerTask = null;
            private CancellationTokenSource cancellation;
            public ListenerTask(UdpClient client, MSFDSearchProvider provider)
            {
                this.searchProvider = provider;
                this.udpclient = client;
                Receive = false;

            }
            /// <summary>
            /// Maps service id to expiry time (GetTime plus ttl). Every access is under a lock on
            /// this dictionary, because both the receive loop and GetByURI callbacks change it.
            /// </summary>
            private volatile Dictionary<string,long> aliveMap = new Dictionary<string, long>();
            /// <summary>
            /// Values come back as boxed JsonElement. Nested objects are reached by calling
            /// ToString on a value, which gives an object's raw JSON text, and then parsing again.
            /// Only InvalidCastException is caught here, so a JsonException goes to the caller's
            /// try block.
            /// </summary>
            public static Dictionary<string, object> ParseList(string data)
            {
                Dictionary<string, object> dataMap = new Dictionary<string, object>();

                if (data == null)
                    return dataMap;
                else
                {
                    try
                    {
                        dataMap = JsonSerializer.Deserialize<Dictionary<string, object>>(data, (JsonSerializerOptions)null);
                    }
                    catch (InvalidCastException ex)
                    {
                        Tizen.Log.Fatal(LogTag, ex.ToString(), "/home/abuild/rpmbuild/BUILD/csapi-tv-service-smartview-1.0.1/Tizen.TV.SmartView/Tizen.TV.SmartView/MSFDSearchProvider.cs", "ParseList");
                    }

                    return dataMap;
                }
            }
            ///////////////////////////////////////////////////////////////////
            /// Stop
            //////////////////////////////////////////////////////////////////
            public void Stop()
            {
                if (listenerTask != null && this.cancellation != null)
                {
                    this.cancellation.Cancel();
                    Receive = false;
                    this.cancellation.Token.WaitHandle.WaitOne();
                    this.cancellation.Dispose();
                    this.cancellation = null;
                }
            }
            ///////////////////////////////////////////////////////////////////
            /// ReapServices
            //////////////////////////////////////////////////////////////////
            private void ReapServices()
            {
                Console.WriteLine("MSFDSearchProvider ReapServices ");
                lock (aliveMap)
                {
                    long now = GetTime();
                    // The keys are copied to an array first, because removing from a Dictionary
                    // while enumerating its Keys throws InvalidOperationException.
                    string[] keys = new string[aliveMap.Keys.Count];
                    aliveMap.Keys.CopyTo(keys, 0);
                    foreach (string key in keys)
                    {
                        long expires = aliveMap[key];
                        Tizen.Log.Fatal(LogTag, "ReapServices check service " + key + " expires: " + expires, "/home/abuild/rpmbuild/BUILD/csapi-tv-service-smartview-1.0.1/Tizen.TV.SmartView/Tizen.TV.SmartView/MSFDSearchProvider.cs", "ReapServices");
                        // Example: an entry set at now=10000 with ttl 5000 expires at 15000. It is
                        // reaped on the first pass where GetTime returns 15001 or more.
                        if (expires < now)
                        {
                            Tizen.Log.Fatal(LogTag, " expires service " + key + " expires: " + expires+ " now:  "+ now, "/home/abuild/rpmbuild/BUILD/csapi-tv-service-smartview-1.0.1/Tizen.TV.SmartView/Tizen.TV.SmartView/MSFDSearchProvider.cs", "ReapServices");
                            Service result = searchProvider.GetServiceById(key);
                            aliveMap.Remove(key);
                            if (result != null)
                            {
                                searchProvider.RemoveServiceAndNotify(result);
                            }
                        }
                    }
                }
            }
            ///////////////////////////////////////////////////////////////////
            /// UpdateAlive
            //////////////////////////////////////////////////////////////////
            private void UpdateAlive(string id, long ttl)
            {
                lock (aliveMap)
                {
                    long now = GetTime();
                    long expire = now + ttl;
                    if (aliveMap.ContainsKey(id))
                    {
                        aliveMap.Remove(id);
                        Tizen.Log.Fatal(LogTag, " updated service " + id + " to " + expire, "/home/abuild/rpmbuild/BUILD/csapi-tv-service-smartview-1.0.1/Tizen.TV.SmartView/Tizen.TV.SmartView/MSFDSearchProvider.cs", "UpdateAlive");
                    }
                    aliveMap.Add(id, expire);
                }
            }
            
            /// <summary>
            /// Rounds to the nearest millisecond by adding 0.5 before truncating, so 1234.6 ms
            /// gives 1235. DateTime subtraction ignores Kind, so the Unspecified epochStart acts as
            /// UTC midnight.
            /// </summary>
            public static long GetTime()
            {
                DateTime epochStart = new DateTime(1970, 1, 1);
                return (long)((DateTime.Now.ToUniversalTime() - epochStart).TotalMilliseconds + 0.5);
            }
            ///////////////////////////////////////////////////////////////////
            /// Listen
            //////////////////////////////////////////////////////////////////
            public void Listen()
            {
                this.aliveMap.Clear();
                Receive = true;
                cancellation = new CancellationTokenSource();
                listenerTask = Task.Run(async () =>
                {
                    while (Receive)
                    {
                        try
                        {
                            ReapServices();
                            // Awaited without a token, so the wait ends only when a datagram
                            // arrives or the socket fails or closes.
                            UdpReceiveResult receivedResults = await udpclient.ReceiveAsync();
                            if (receivedResults.Buffer.Length == 0)
                            {
                                continue;
                            }
                            Dictionary<string, object> responseMap;
                            try
                            {
                                String response = Encoding.ASCII.GetString(receivedResults.Buffer);
                                responseMap = ParseList(response);
                            }
                            catch (Exception ex)
                            {
                                Tizen.Log.Fatal(LogTag, " parse response exception: " + ex.ToString(), "/home/abuild/rpmbuild/BUILD/csapi-tv-service-smartview-1.0.1/Tizen.TV.SmartView/Tizen.TV.SmartView/MSFDSearchProvider.cs", "Listen");
                                continue;
                            }
                            object state = null;
                            // Examples: {"type":"up","sid":"x"} passes and {"type":"discover"} is
                            // skipped. A map with no "type" key also passes, but state stays null,
                            // so neither state branch below matches.
                            if ((responseMap != null && responseMap.Count() > 0) && !(responseMap.TryGetValue(KEY_TYPE_STATE, out state) && TYPE_DISCOVER.Equals(state?.ToString())))
                            {
                                Tizen.Log.Fatal(LogTag, " responseMap : " + responseMap.ToString(), "/home/abuild/rpmbuild/BUILD/csapi-tv-service-smartview-1.0.1/Tizen.TV.SmartView/Tizen.TV.SmartView/MSFDSearchProvider.cs", "Listen");
                                object id = null;
                                if (responseMap.TryGetValue(KEY_SID, out id))
                                {
                                    Service service = searchProvider.GetServiceById(id.ToString());
                                    if (STATE_ALIVE.Equals(state?.ToString()) || STATE_UP.Equals(state?.ToString()))
                                    {
                                        long ttl = 0L;
                                        if (responseMap.ContainsKey(KEY_TTL))
                                        {
                                            // On failure TryParse leaves ttl at 0, so a malformed
                                            // ttl acts as immediate expiry.
                                            long.TryParse(responseMap[KEY_TTL]?.ToString(), out ttl);
                                        }
                                        bool alive;
                                        // A lookup starts only for an sid that is neither a known
                                        // service nor already in aliveMap. Being in aliveMap is
                                        // what marks a lookup in flight. Repeated "up" packets
                                        // during that lookup only refresh its expiry through the
                                        // else branch.
                                        lock (aliveMap) alive = aliveMap.ContainsKey(id.ToString());
                                        if (service == null && !alive)
                                        {
                                            // The id is recorded before the asynchronous lookup so
                                            // that duplicate announcements cannot start a second
                                            // one.
                                            UpdateAlive(id.ToString(), ttl);
                                            if (responseMap.ContainsKey(KEY_DATA))
                                            {
                                                Dictionary<string, object> dataMap;
                                                try
                                                {
                                                    // "data" holds an object whose "v2" member holds
                                                    // another object with a "uri" string. Each level is
                                                    // re-parsed from its ToString text. A parse failure
                                                    // skips the packet but leaves the id in aliveMap
                                                    // until it expires.
                                                    dataMap = ParseList(responseMap[KEY_DATA].ToString());
                                                }
                                                catch (Exception ex)
                                                {
                                                    Tizen.Log.Fatal(LogTag, " parse response exception: " + ex.ToString(), "/home/abuild/rpmbuild/BUILD/csapi-tv-service-smartview-1.0.1/Tizen.TV.SmartView/Tizen.TV.SmartView/MSFDSearchProvider.cs", "Listen");
                                                    continue;
                                                }

                                                if (dataMap != null)
                                                {
                                                    if (dataMap.ContainsKey(KEY_VERSION_2))
                                                    {
                                                        Dictionary<string, object> endpointMap;
                                                        try
                                                        {
                                                            endpointMap = ParseList(dataMap[KEY_VERSION_2].ToString());
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            Tizen.Log.Fatal(LogTag, " parse response exception: " + ex.ToString(), "/home/abuild/rpmbuild/BUILD/csapi-tv-service-smartview-1.0.1/Tizen.TV.SmartView/Tizen.TV.SmartView/MSFDSearchProvider.cs", "Listen");
                                                            continue;
                                                        }

                                                        if (endpointMap != null)
                                                        {
                                                            if (endpointMap.ContainsKey(KEY_URI))
                                                            {
                                                                string url = endpointMap[KEY_URI].ToString();
                                                                // An invalid uri string throws UriFormatException.
                                                                // The outer general handler logs it and the loop
                                                                // goes on.
                                                                var uri = new Uri(url);
                                                                // Runs when GetByURI completes. On success, the
                                                                // expiry is stored under result.Id, which need not
                                                                // equal the announced sid, and the service is added.
                                                                // On error, the announced sid is removed so a later
                                                                // announcement can retry.
                                                                OnResultHandler<Service> handler = delegate (Service result, Error error)
                                                                 {
                                                                     if (result != null)
                                                                     {
                                                                         UpdateAlive(result.Id, ttl);
                                                                         searchProvider.AddService(result);
                                                                     }
                                                                     if (error != null)
                                                                     {
                                                                         lock (aliveMap) aliveMap.Remove(id.ToString());
                                                                     }
                                                                 };
                                                                Service.GetByURI(uri, SERVICE_CHECK_TImeOUT, handler);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // For a known service or a pending lookup, only the
                                            // expiry is pushed forward.
                                            UpdateAlive(id.ToString(), ttl);
                                        }
                                    }
                                    else if (service != null && STATE_DOWN.Equals(state?.ToString()))
                                    {
                                        lock (aliveMap) aliveMap.Remove(id.ToString());
                                        searchProvider.RemoveServiceAndNotify(service);
                                    }
                                }
                            }
                            state = null;
                        }
                        catch (SocketException ex)
                        {
                            // Every socket error, timeout or not, ends the loop for good. Other
                            // exceptions are logged and the loop goes on.
                            if (ex.SocketErrorCode == SocketError.TimedOut)
                            {
                                Tizen.Log.Fatal(LogTag, " listen socket timeout exception: " + ex.ToString(), "/home/abuild/rpmbuild/BUILD/csapi-tv-service-smartview-1.0.1/Tizen.TV.SmartView/Tizen.TV.SmartView/MSFDSearchProvider.cs", "Listen");
                                break;
                            }
                            else
                            {
                                Tizen.Log.Fatal(LogTag, " listen socket exception: " + ex.ToString(), "/home/abuild/rpmbuild/BUILD/csapi-tv-service-smartview-1.0.1/Tizen.TV.SmartView/Tizen.TV.SmartView/MSFDSearchProvider.cs", "Listen");
                                break;
                            }
                        }
                        catch (Exception ex)
                        {
                            Tizen.Log.Fatal(LogTag, " listen exception: " + ex.Message + " " + ex.StackTrace, "/home/abuild/rpmbuild/BUILD/csapi-tv-service-smartview-1.0.1/Tizen.TV.SmartView/Tizen.TV.SmartView/MSFDSearchProvider.cs", "Listen");
                        }
                    }
                }, this.cancellation.Token);
            }
        }
        /// <summary>
        /// Sends the discover request to the group endpoint from a System.Timers.Timer. One timer
        /// serves for both the one-shot start delay and the repeating interval, and sends stop
        /// after MAX_DISCOVER_NUM.
        /// </summary>
        public class DiscoverTask
        {
            private readonly System.Timers.Timer taskTimer;
            /// <summary>
            /// Incremented on every tick, including the one that stops the timer, and never reset.
            /// A DiscoverTask therefore sends at most three times; Start builds a new one for each
            /// search.
            /// </summary>
            private int numDiscover = 0;
            UdpClient udpClient = null;
            string discovermessage = null;
            IPEndPoint ep = null;
            public DiscoverTask(UdpClient client)
            {
                taskTimer = new System.Timers.Timer() { AutoReset = false, Interval = DISCOVER_Start_DELAY };
                taskTimer.Elapsed += StartTask; // after the start delay, call the following method
                udpClient = client;
                // IPAddress.Parse throws FormatException on an invalid group string. Construction
                // happens inside Start's try block, so such a failure leaves Searching false and
                // closes the socket.
                ep = new IPEndPoint(IPAddress.Parse(MULTICAST_GROUP), MULTICAST_PORT);
                discovermessage = CreateDiscovermessage();
            }
            /// <summary>
            /// Built once per task. The map holds only type=discover, serialized with indentation.
            /// </summary>
            private string CreateDiscovermessage()
            {
                JsonSerializerOptions options = new JsonSerializerOptions()
                {
                    WriteIndented = true,
                };
                // create a Discover message
                Dictionary<string, object> discoverMap = new Dictionary<string, object>();
                discoverMap.Add(KEY_TYPE_STATE, TYPE_DISCOVER);
                return JsonSerializer.Serialize<Dictionary<string, object>>(discoverMap, options);
            }
            public void Start()
            {
                taskTimer.Start();
            }
            public void Stop()
            {
                taskTimer.Stop();
            }
            /// <summary>
            /// Fires once after the start delay. It switches the same timer to repeating mode with
            /// ExecuteTask as its handler, so the start delay applies only before the first tick.
            /// </summary>
            private void StartTask(Object sender, ElapsedEventArgs e)
            {
                taskTimer.Stop();
                // Handlers are swapped while the timer is stopped, so no later tick reaches
                // StartTask.
                taskTimer.Elapsed -= StartTask;
                taskTimer.Interval = DISCOVER_INTERVAL;
                taskTimer.AutoReset = true;
                taskTimer.Elapsed += ExecuteTask;
                taskTimer.Start();
            }
            /// <summary>
            /// Each tick sends one datagram until the limit is reached, then stops the timer.
            /// Exceptions, such as a send on a socket Stop has closed, are logged rather than
            /// thrown on the timer thread.
            /// </summary>
            public void ExecuteTask(Object sender, ElapsedEventArgs e)
            {
                try
                {
                    // The post-increment compares the old value: ticks that see 0, 1 and 2 send,
                    // and the tick that sees 3 stops the timer.
                    if (numDiscover++ < MAX_DISCOVER_NUM)
                    {
                        // send the discover packets
                        var sendBytes = Encoding.ASCII.GetBytes(discovermessage);
                        Tizen.Log.Fatal(LogTag, " send discovery packets send", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-smartview-1.0.1/Tizen.TV.SmartView/Tizen.TV.SmartView/MSFDSearchProvider.cs", "ExecuteTask");
                        udpClient.Send(sendBytes, sendBytes.Length, ep);
                    }
                    else
                    {
                        taskTimer.Stop();
                    }
                }
                catch (Exception ex)
                {
                    Tizen.Log.Fatal(LogTag, "discovery packets send exception: " + ex.ToString(), "/home/abuild/rpmbuild/BUILD/csapi-tv-service-smartview-1.0.1/Tizen.TV.SmartView/Tizen.TV.SmartView/MSFDSearchProvider.cs", "ExecuteTask");
                }
            }
        }
        /// <summary>
        /// Key/value pair whose two fields XmlSerializer writes as attributes.
        /// </summary>
        internal class Item
        {
            [XmlAttribute]
            public string Key;
            [XmlAttribute]
            public string Value;
            public Item() { }
        }
        /// <summary>
        /// Constructors are private, so instances come only from the Create overloads.
        /// </summary>
        private MSFDSearchProvider() : base()
        {
            
        }
        private MSFDSearchProvider(Search.ISearchListener searchListener) : base(searchListener)
        {
        }

        // MSFDSearchProvider method
        // override from Searchprovider
        public override void Start()
        {
            if (Searching)
            {
                Stop();
                // Closed here synchronously so the port is free before the bind below. The close
                // that Stop schedules may then find it already closed.
                udpClient.Close();
            }
            ClearServices();
            try
            {
                udpClient = new UdpClient(MULTICAST_PORT);
                udpClient.Client.ReceiveTimeout = SOCKET_TImeOUT;
                // join listenings for Multicast
                IPAddress multicastAddress = IPAddress.Parse(MULTICAST_GROUP);
                // The first-byte test treats 224 and above as multicast, which is where the IPv4
                // multicast range begins.
                if (multicastAddress.GetAddressBytes()[0] >= 224) udpClient.JoinMulticastGroup(multicastAddress); // a unicast setting is sent to directly
                // start the Discover Packet Task
                discoverTask = new DiscoverTask(udpClient);
                discoverTask.Start();
                // Set before the listener starts, so an exception from Listen is logged but still
                // leaves Searching true and the socket open.
                Searching = true;
                // start the Listener to receive the Multicast messages.
                listenerTask = new ListenerTask(udpClient, this);
                listenerTask.Listen();
                
            }
            catch (Exception ex)
            {
                Tizen.Log.Fatal(LogTag, ex.ToString(), "/home/abuild/rpmbuild/BUILD/csapi-tv-service-smartview-1.0.1/Tizen.TV.SmartView/Tizen.TV.SmartView/MSFDSearchProvider.cs", "Start");

            }
            if (!Searching)
            {
                if (udpClient != null)
                {
                    try
                    {
                        udpClient.Close();
                    }
                    catch (Exception ex)
                    {
                        Tizen.Log.Fatal(LogTag, ex.ToString(), "/home/abuild/rpmbuild/BUILD/csapi-tv-service-smartview-1.0.1/Tizen.TV.SmartView/Tizen.TV.SmartView/MSFDSearchProvider.cs", "Start");
                    }
                }
            }

        }
        /// <summary>
        /// Returns false if no search is running. Otherwise it clears Searching first, so repeated
        /// calls do nothing, then stops the timer and the loop and returns true. The socket is
        /// closed on a worker task, so the caller does not block on Close.
        /// </summary>
        public override bool Stop()
        {
            if (!Searching)
            {
                return false;
            }
            Searching = false;
            if (discoverTask != null)
            {
                discoverTask.Stop();
            }
            if (listenerTask != null)
            {
                listenerTask.Stop();
            }
            if (udpClient != null)
            {
                // A local copy is captured so that this task closes the old socket, not one that a
                // later Start assigns to the field.
                UdpClient clientToClose = udpClient;
                Task.Run(() =>
                {
                    try
                    {
                        Tizen.Log.Info(LogTag, "udpClient Close", "/home/abuild/rpmbuild/BUILD/csapi-tv-service-smartview-1.0.1/Tizen.TV.SmartView/Tizen.TV.SmartView/MSFDSearchProvider.cs", "Stop");
                        clientToClose.Close();
                    }
                    catch (Exception e)
                    {
                        Tizen.Log.Fatal(LogTag, "discovery packets send exception: " + e.ToString(), "/home/abuild/rpmbuild/BUILD/csapi-tv-service-smartview-1.0.1/Tizen.TV.SmartView/Tizen.TV.SmartView/MSFDSearchProvider.cs", "Stop");
                    }
                });
            }
            return true;
        }
    
    /// <summary>
    /// Its PrivilegeChecker guards the Create overload that takes a listener. It is created when
    /// the type's statics are initialized, before that overload first runs.
    /// </summary>
    private static PrivilegeUtil privTest = new PrivilegeUtil();
    
}
}
