using System.Collections.Generic;
using System.Threading;
using System;
using Tizen.TV.Security;

namespace SmartView
{
    /// <summary>
    /// This defines search provider for the SmartView service.
    /// </summary>
    public class MDNSSearchProvider : SearchProvider
    {


        #region private static member
        private const string LogTag = "smartviewsdk-api";
        /// <summary>
        /// These discovery constants are not read by the Start path shown here.
        /// </summary>
        private const string MULTICAST_GROUP = "224.0.0.7";
        private const int MULTICAST_PORT = 8001;
        private const int SOCKET_TImeOUT = 500;
        private const long DISCOVER_Start_DELAY = 100;
        private const long DISCOVER_INTERVAL = 1000;
        private const int MAX_DISCOVER_NUM = 3;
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
        private static PrivilegeUtil privTest = new PrivilegeUtil();
        #endregion

        #region private member
        private Interop.Query.CallbackDiscoveryValues callback;
        /// <summary>
        /// volatile only makes the reference read fresh; concurrent Add and Remove from the
        /// discovery threads are not synchronized.
        /// </summary>
        private volatile Dictionary<string, long> aliveMap = new Dictionary<string, long>();
        #endregion

        #region constructor
        /// <summary>
        /// Initializes a new instance of the MDNSSearchProvider class.
        /// </summary>
        public MDNSSearchProvider(Search.ISearchListener searchListener) : base(searchListener)
        {
        }

        /// <summary>
        /// Initializes a new instance of the MDNSSearchProvider class.
        /// </summary>
        public MDNSSearchProvider()
        {
        }

        #endregion

        /// <summary>
        /// Creates a SearchProvider instance of the SmartView service.
        /// </summary>
        /// <returns> A SearchProvider instance. </returns>
        public static SearchProvider Create()
        {
            return new MDNSSearchProvider();
        }

        /// <summary>
        /// Creates a SearchProvider instance of the SmartView service.
        /// </summary>
        /// <param name="searchListener"> The ISearchListener instance to search the services. </param>
        /// <returns> A SearchProvider instance. </returns>
        public static SearchProvider Create(Search.ISearchListener searchListener)
        {
            try
            {
                // Call privilege checker
                privTest.PrivilegeChecker();
                return new MDNSSearchProvider(searchListener);
            }
            catch (MethodAccessException e)
            {
                Tizen.Log.Fatal(LogTag, "MethodAccessException , Access Denied for Method");
                throw e;
            }
        }

        /// <summary>
        /// Gets the value of the discovery.
        /// </summary>
        public bool Searching
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets the local time.
        /// </summary>
        /// <returns> A local time. </returns>
        public static long GetTime()
        {
            DateTime Jan1st1970 = new DateTime(1970, 1, 1);
            // Milliseconds since the Unix epoch in UTC, rounded to the nearest millisecond by
            // adding 0.5 before truncation.
            return (long)((DateTime.Now.ToUniversalTime() - Jan1st1970).TotalMilliseconds + 0.5);
        }

        #region private method
        private void UpdateAlive(string id, long ttl)
        {
            long now = GetTime();
            // Expiry is absolute: for example now = 1000000 with ttl = 10000 gives 1010000.
            long newTTL = now + ttl;

            // Remove before Add because Dictionary.Add throws on an existing key.
            if (aliveMap.ContainsKey(id))
            {
                // To avoid fresh date override
                aliveMap.Remove(id);
                Tizen.Log.Fatal(LogTag, " updated service " + id + " to " + newTTL);
            }
            aliveMap.Add(id, newTTL);
        }

        #endregion

        /// <summary>
        /// Starts searching the SmartView service.
        /// </summary>
        public override void Start()
        {
            Tizen.Log.Fatal(LogTag, " -------------------START-------------- ");

            // Stop returns without doing anything, so a restart only clears the found services.
            if (Searching)
            {
                Stop();
            }
            ClearServices();
            try
            {
                // Interop for ServiceDiscovery
                Tizen.Log.Fatal(LogTag, " START INTEROP ");
                // Only assigns the callback; it runs when discovery values are delivered to it.
                callback = (discoveryValues) =>
                {
                    Tizen.Log.Fatal(LogTag, "Discovery Values are  " + discoveryValues);
                    // Each discovery value is resolved on its own background thread so the
                    // callback returns at once and a slow service check does not block the next
                    // one.
                    new Thread(() =>
                    {
                        // An unparseable discovery string throws UriFormatException on that
                        // thread.
                        Uri uri = new Uri(discoveryValues);
                        OnResultHandler<Service> cb = (result, er) =>
                        {
                            if (result != null)
                            {
                                // Services found here are kept alive for 10000 ms.
                                UpdateAlive(result.Id, 10000);
                                AddService(result);
                            }
                            if (er != null)
                            {
                                // The failure path removes by the raw discovery string, while
                                // success adds by the service id.
                                aliveMap.Remove(discoveryValues.ToString());
                            }
                        };
                        Service.GetByURI(uri, SERVICE_CHECK_TImeOUT, cb);
                    })
                    { IsBackground = true }.Start();
                };
                // Searching becomes true even before any value is received.
                Searching = true;
            }
            catch (Exception e)
            {
                Tizen.Log.Fatal(LogTag, e.ToString());
            }
        }

        private void ClearServices()
        {
            base.ClearServices();
        }

        /// <summary>
        /// Stops searching the SmartView service.
        /// </summary>
        public override bool Stop()
        {
            // Searching is left true and the callback stays assigned.
            Tizen.Log.Fatal(LogTag, " STOP INTEROP-- skip ");
            return true;
        }

        internal class Item
        {
            [System.Xml.Serialization.XmlAttribute]
            public string Key;
            [System.Xml.Serialization.XmlAttribute]
            public string Value;
        }
    }
}
