/*
 * Finds services on the local network by reading the kernel neighbour (ARP) table and probing each
 * listed IPv4 address over HTTP. Start installs a result handler and launches a background thread.
 * That thread repeatedly parses the table with ParseProcNetArp and asks Service.GetByURI about
 * every address that has not yet answered and has not failed too often. It also calls ReapServices
 * periodically to re-probe known services. Results come back through the handler, and the thread,
 * handler and ReapServices touch the shared maps under the static lockObj. A generation counter
 * lets a newer Start retire an older thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml.Serialization;
using Tizen.TV.Security;

namespace SmartView
{
    /// <summary>
    /// Class for Searching MSF Service
    /// </summary>
    public class MSFServiceFinder : SearchProvider
    {
        private const string LogTag = "smartviewsdk-api";
        private const int SOCKET_TImeOUT = 500;
        private const long DISCOVER_Start_DELAY = 100;
        /// <summary>
        /// Used as milliseconds by Thread.Sleep: each loop pass sleeps 5 × 1000 = 5000 ms before
        /// the reap check and 30 × 1000 = 30000 ms after it.
        /// </summary>
        private const long DISCOVER_INTERVAL = 1000;
        /// <summary>
        /// Serves two roles in Start: an address whose error count exceeds 3 is no longer probed,
        /// and ReapServices runs when the pass counter is a multiple of 3.
        /// </summary>
        private const int MAX_DISCOVER_NUM = 3;
        /// <summary>
        /// Passed as the timeout argument of every Service.GetByURI probe, both in discovery and in
        /// ReapServices.
        /// </summary>
        private const int SERVICE_CHECK_TImeOUT = 2000;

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

        private static readonly string ArpTablePath = Environment.GetEnvironmentVariable("SMARTVIEW_ARP_TABLE") ?? "/proc/net/arp"; // setting: the neighbour table read
        private static readonly string ServicePort = Environment.GetEnvironmentVariable("SMARTVIEW_SERVICE_PORT") ?? "8001"; // setting: the port services answer on
        private const bool resolveName = true;

        private static readonly string pattern =
            @"^((?:[0-9]{1,3}\.){3}[0-9]{1,3})(?:\s+\w+){2}\s+((?:[0-9A-Fa-f]{2}[:-]){5}(?:[0-9A-Fa-f]{2}))";

        /// <summary>
        /// Keyed by service Id; the result handler sets a first response to 0 and keeps an existing
        /// value, UpdateAlive stores an expiry time, and a lost service's entry is removed.
        /// </summary>
        private volatile Dictionary<string, long> aliveMap = new Dictionary<string, long>();
        /// <summary>
        /// Services that answered a probe, keyed by the host of their URI, which is the IP string
        /// the thread checks, so an answered address is not probed again; ReapServices re-checks
        /// each value.
        /// </summary>
        private volatile Dictionary<string, Service> responseSent = new Dictionary<string, Service>();
        /// <summary>
        /// Failure count per error Name; the discovery loop looks it up by IP string, so it only
        /// limits probing when the error's Name is that address.
        /// </summary>
        private volatile Dictionary<string, int> uriErrorComes = new Dictionary<string, int>();
        private static int upCount = 0;
        /// <summary>
        /// Incremented by each Start; a thread keeps looping only while its captured generation
        /// equals this value, so a newer Start makes older threads exit.
        /// </summary>
        private volatile int searchGeneration = 0;
        /// <summary>
        /// Callback passed to every GetByURI call; replaced on each Start.
        /// </summary>
        private OnResultHandler<Service> handler = null;
        /// <summary>
        /// Static, so all finder instances share this one lock for their maps.
        /// </summary>
        private static object lockObj = new object();
        private static PrivilegeUtil privTest = new PrivilegeUtil();

        /// <summary>
        /// Key/value pair that XmlSerializer writes as the attributes Key and Value rather than as
        /// child elements.
        /// </summary>
        internal class Item
        {
            [XmlAttribute]
            public string Key;

            [XmlAttribute]
            public string Value;
        }

        /// <summary>
        /// Function to get MSFServiceFinder object
        /// </summary>
        /// <param name="searchListener">SearchListener object</param>
        public MSFServiceFinder(Search.ISearchListener searchListener) : base(searchListener)
        {

        }

        /// <summary>
        /// Function to get MSFServiceFinder object
        /// </summary>
        public MSFServiceFinder()
        {

        }

        /// <summary>
        /// Property to get Searching
        /// </summary>
        public bool Searching { get; private set; }

        /// <summary>
        /// Function to create MSFServiceFinder object
        /// </summary>
        /// <returns>MSFServiceFinder object</returns>
        public static SearchProvider Create()
        {
            return new MSFServiceFinder();
        }

        /// <summary>
        /// Function to create MSFServiceFinder object
        /// </summary>
        /// <param name="searchListener">SearchListener object</param>
        /// <returns>SearchProvider object of type MSFServiceFinder</returns>
        /// <exception cref="MethodAccessException">if no permission</exception>
        public static SearchProvider Create(Search.ISearchListener searchListener)
        {
            // The privilege check runs before construction, so without permission no finder is
            // created; the MethodAccessException is logged and passed on to the caller.
            try
            {
                privTest.PrivilegeChecker();
                return new MSFServiceFinder(searchListener);
            }
            catch (MethodAccessException eMethod)
            {
                Tizen.Log.Fatal(LogTag, "MethodAccessException , Access Denied for Method");
                throw eMethod;
            }
        }

        /// <summary>
        /// Function to get Time
        /// </summary>
        /// <returns>Returns time</returns>
        public static long GetTime()
        {
            //using UniversalTime guarantees no influence from daylight-saving time...
            DateTime unixEpoch = new DateTime(1970, 1, 1);
            // Milliseconds since the Unix epoch in UTC, rounded to the nearest whole number by
            // adding 0.5 before the cast truncates: 1.4 ms gives 1, 1.6 ms gives 2.
            return (long)((DateTime.Now.ToUniversalTime() - unixEpoch).TotalMilliseconds + 0.5);
        }

        /// <summary>
        /// Records when the id stops counting as alive: now plus ttl, e.g. now 10000 and ttl 5000
        /// gives 15000; removing then adding replaces any earlier expiry.
        /// </summary>
        private void UpdateAlive(string id, long ttl)
        {
            long at = GetTime();
            long thingExp = at + ttl;

            if (aliveMap.ContainsKey(id))
            {
                aliveMap.Remove(id);
                Tizen.Log.Fatal(LogTag, " updated service " + id + " to " + thingExp);
            }
            aliveMap.Add(id, thingExp);
        }

        /// <summary>
        /// Re-probes every service that has answered so far, and the handler drops any whose probe
        /// fails. The values are copied under the lock so the probes run without holding it, since
        /// the handler takes the same lock. Exceptions are logged and swallowed so the discovery
        /// thread keeps running.
        /// </summary>
        private void ReapServices()
        {
            try
            {
                Tizen.Log.Fatal(LogTag, "Reap Services MSF Finders");
                if (handler != null)
                {
                    List<Service> services;
                    lock (lockObj)
                    {
                        services = new List<Service>(responseSent.Values);
                    }
                    foreach (var service in services)
                    {
                        Tizen.Log.Fatal(LogTag, $"URI {service.Uri}");
                        Service.GetByURI(service.Uri, SERVICE_CHECK_TImeOUT, handler);
                    }
                }
                else
                {
                    Tizen.Log.Fatal(LogTag, "Handler is empty");
                }
            }
            catch (Exception ex)
            {
                Tizen.Log.Fatal(LogTag, "Exception in Reap Services");
            }
        }

        /// <summary>
        /// Returns the IPv4 addresses from a neighbour-table stream, skipping the first (header)
        /// line, lines containing "huart" and lines the pattern rejects. Blank lines are only
        /// logged, then fail the pattern. On any exception the addresses gathered so far are
        /// returned, including when a FormatException becomes PlatformNotSupportedException, since
        /// the outer catch takes it.
        /// </summary>
        private List<string> ParseProcNetArp(Stream content)
        {
            List<string> result = null;
            try
            {
                result = new List<string>();
                StreamReader reader = new StreamReader(content);

                reader.ReadLine();
                while (!reader.EndOfStream)
                {
                    string line = reader.ReadLine();
                    if (string.IsNullOrWhiteSpace(line))
                    {
                        Tizen.Log.Fatal(LogTag, "Line is Empty");
                    }

                    try
                    {
                        if (line.Contains("huart"))
                        {
                            continue;
                        }
                        Match match = Regex.Match(line, pattern);
                        // The pattern defines two groups, so a successful match has three entries
                        // counting the whole match.
                        if (!match.Success || (match.Groups.Count != 3))
                        {
                            Tizen.Log.Fatal(LogTag, "Line not support arp format");
                            continue;
                        }
                        Tizen.Log.Fatal(LogTag, "IPs : " + match.Groups[1].Value);
                        result.Add(match.Groups[1].Value);
                    }
                    catch (FormatException e)
                    {
                        throw new PlatformNotSupportedException();
                    }
                }
            }
            catch (Exception ex)
            {
                Tizen.Log.Fatal(LogTag, "Exception");
                return result;
            }
            return result;
        }

        /// <summary>
        /// Function to Start Search Service
        /// </summary>
        public override void Start()
        {
            // These locals are captured by the handler and thread lambdas; generation is assigned
            // below before the thread starts, so the thread compares against the new search
            // generation.
            string uri_result;
            int timer_service = 0;
            int generation = 0;
            try
            {
                // Declared outside the loop, so when the table file is missing the previous pass's
                // address list is probed again.
                List<string> arpFinding = null;
                // Runs for every probe result, from discovery and from ReapServices, under the
                // shared lock.
                handler = (result, er) =>
                {
                    lock (lockObj)
                    {
                    Tizen.Log.Fatal(LogTag, "Result Handler of getbyuri Name [" + result?.Name + "]");
                    // A failure raises the count under er.Name. If that name is an answered host,
                    // the matching service is removed with notification and forgotten, so a later
                    // pass probes it again while its count stays at or below the limit.
                    if (er != null)
                    {
                        Tizen.Log.Fatal(LogTag, "Error comes " + er.Name);
                        int value = 0;
                        if (uriErrorComes.ContainsKey(er.Name))
                        {
                            value = uriErrorComes[er.Name];
                        }
                        value++;
                        Tizen.Log.Fatal(LogTag, $"{er.Name} :: {value}");
                        uriErrorComes[er.Name] = value;
                        if (responseSent.ContainsKey(er.Name))
                        {
                            Tizen.Log.Fatal(LogTag, "Error For :   " + er.Name);
                            Service service = GetServiceByIP(er.Name);
                            if (service != null)
                            {
                                Tizen.Log.Fatal(LogTag, $"on lost call for  Name [{service.Name}]  &&  URI [{service.Uri}]");
                                RemoveServiceAndNotify(service);
                                aliveMap.Remove(service.Id);
                            }
                            else
                            {
                                Tizen.Log.Fatal(LogTag, "Service Not found");
                            }
                            responseSent.Remove(er.Name);
                        }
                    }
                    else if (result != null)
                    {
                        long count_till;
                        try
                        {
                            // A first response throws KeyNotFoundException here and is caught,
                            // giving 0. The assignment after the try block writes count_till back,
                            // so the entry ends with its earlier value, or 0 for a first response.
                            count_till = aliveMap[result.Id];
                            Tizen.Log.Fatal(LogTag, $"resultID {result.Id} - result.Uri.Host -{result.Uri.Host}:: count_till {count_till}");
                            aliveMap[result.Id] = count_till + 1;
                        }
                        catch (Exception ex)
                        {
                            Tizen.Log.Fatal(LogTag, $"{ex}");
                            count_till = 0;
                        }
                        aliveMap[result.Id] = count_till;
                        // Keyed by host so the discovery loop, which checks IP strings, skips this
                        // address from now on.
                        responseSent[result.Uri.Host] = result;
                        AddService(result);
                    }
                    }
                };
                // Each pass reads and parses the table, probes unanswered addresses, sleeps 5 s,
                // reaps on every third pass and sleeps 30 s. timer_service is post-incremented in
                // the log call, so it reads 1 after the first read and reaping happens on passes
                // 3, 6, 9 and so on.
                Thread thread = new Thread(() =>
                {
                    while (Searching && generation == searchGeneration)
                    {
                        Tizen.Log.Fatal(LogTag, $"Reading all IPs {timer_service++}");
                        if (File.Exists(ArpTablePath))
                        {
                            FileStream stream = new FileStream(ArpTablePath, FileMode.Open, FileAccess.Read);
                            arpFinding = ParseProcNetArp(stream);
                        }
                        else
                        {
                            Tizen.Log.Fatal(LogTag, "File is not exist");
                        }
                        Tizen.Log.Fatal(LogTag, $" ip found ::  {arpFinding?.Count}  ");
                        if (arpFinding != null)
                        {
                            foreach (var ipAdd in arpFinding)
                            {
                                try
                                {
                                    int value = 0;
                                    uri_result = "http://" + ipAdd + ":" + ServicePort + "/api/v2/";
                                    Uri uri = new Uri(uri_result);
                                    bool sent;
                                    lock (lockObj)
                                    {
                                    sent = responseSent.ContainsKey(ipAdd);
                                    if (uriErrorComes.ContainsKey(ipAdd))
                                    {
                                        try
                                        {
                                            value = uriErrorComes[ipAdd];
                                        }
                                        catch (Exception ex)
                                        {
                                            Tizen.Log.Fatal(LogTag, "Try GetVale exception for " + ipAdd);
                                        }
                                    }
                                    }

                                    // An address is skipped once it has answered, or after more
                                    // than MAX_DISCOVER_NUM failures: counts 0 to 3 are probed, 4
                                    // and above are not until ClearServices empties the counts.
                                    if (sent || value > MAX_DISCOVER_NUM)
                                    {
                                        Tizen.Log.Fatal(LogTag, "Service Sent to Process || Not Reachable already " + ipAdd);
                                    }
                                    else
                                    {
                                        Tizen.Log.Fatal(LogTag, "Request for URI :  " + uri.ToString());
                                        Service.GetByURI(uri, SERVICE_CHECK_TImeOUT, handler);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Tizen.Log.Fatal(LogTag, "Exception occurs for " + ipAdd);
                                }
                            }
                        }

                        Thread.Sleep((int)DISCOVER_INTERVAL * 5);
                        // The generation check keeps a superseded thread from re-probing services
                        // that a newer search has collected.
                        if (timer_service % (MAX_DISCOVER_NUM) == 0 && generation == searchGeneration)
                        {
                            ReapServices();
                        }
                        Thread.Sleep((int)DISCOVER_INTERVAL * 30);
                        // Stop or a newer Start is only noticed here and at the loop condition, so
                        // an old thread can stay in its sleeps for up to 35 s before it exits.
                        if (!Searching || generation != searchGeneration) break;
                    }
                });

                // Restarting stops the current search first; the generation bump below then ends
                // its thread at its next check.
                if (Searching)
                {
                    Stop();
                }
                ClearServices();
                // Pre-increment gives the new thread a generation that no older thread holds.
                generation = ++searchGeneration;
                Searching = true;
                thread.IsBackground = true;
                thread.Start();
            }
            catch (Exception ex)
            {
                Tizen.Log.Fatal(LogTag, ex.ToString());
            }
        }

        /// <summary>
        /// Clears the base collection and then, under the lock, every map, so failure counts reset
        /// and all addresses become eligible for probing again.
        /// </summary>
        private void ClearServices()
        {
            Tizen.Log.Fatal(LogTag, " Clear Services ");
            base.ClearServices();
            lock (lockObj)
            {
                responseSent.Clear();
                uriErrorComes.Clear();
                aliveMap.Clear();
            }
        }

        /// <summary>
        /// Function to Stop Search Service
        /// </summary>
        /// <returns>true / false</returns>
        public override bool Stop()
        {
            // Does not wait for the thread: it clears state and lowers Searching, and the thread
            // exits at its next check; always returns true.
            Tizen.Log.Fatal(LogTag, " STOP Discovery ");
            ClearServices();
            Searching = false;
            return true;
        }
    }
}
