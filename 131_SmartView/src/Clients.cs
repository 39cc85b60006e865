using System;
using System.Collections.Generic;

namespace SmartView
{
    /// <summary>
    /// This defines a list of clients of a SmartView service.
    /// </summary>
    public class Clients
    {
        private const string LogTag = "smartviewsdk-api";

        /// <summary>
        /// The id can be set before the matching client arrives; Me() looks it up again on each
        /// call so a late Add is picked up.
        /// </summary>
        private string myClientId;
        /// <summary>
        /// Cached on the first GetHost call that finds a host; GetHost looks again once that
        /// client is no longer in the list.
        /// </summary>
        private Client host;
        private Client myClient;
        private Dictionary<string, Client> clients = new Dictionary<string, Client>();
        private Channel channel;
        private static PrivilegeUtil privTest = new PrivilegeUtil();

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="ch"> The Channel of the client. </param>
        public Clients(Channel ch)
        {
            try
            {
                // Call privilege checker
                privTest.PrivilegeChecker();
                channel = ch;
            }
            catch (MethodAccessException e)
            {
                Tizen.Log.Fatal(LogTag, "MethodAccessException , Access Denied for Method");
                throw e;
            }
        }

        /// <summary>
        /// Gets a client instance of the SmartView service for the specified id.
        /// </summary>
        /// <param name="clientId"> The client id. </param>
        /// <returns> A client instance of the SmartView service. </returns>
        public Client Get(string clientId)
        {
            if (clientId == null)
            {
                // Dictionary lookup with a null key would throw ArgumentNullException, so null is
                // answered with null instead.
                return null;
            }
            Client client;
            clients.TryGetValue(clientId, out client);
            return client;
        }

        /// <summary>
        /// Gets a host instance in the list by client id.
        /// </summary>
        /// <returns> A host instance. </returns>
        public Client GetHost()
        {
            // Only the first client flagged as host is taken; dictionary enumeration order is not
            // defined, so with several hosts the pick is arbitrary.
            if (this.host == null || !clients.ContainsValue(this.host))
            {
                this.host = null;
                foreach (var client in clients.Values)
                {
                    if (client.Host)
                    {
                        this.host = client;
                        break;
                    }
                }
            }
            return host;
        }

        /// <summary>
        /// Gets myself by the client id.
        /// </summary>
        /// <returns> A host instance. </returns>
        public Client Me()
        {
            if (myClientId != null)
            {
                Client newMyself = Get(myClientId);
                // Equals is reference equality here, so a client re-added under the same id with a
                // new object replaces the cached one.
                if (newMyself != null && !newMyself.Equals(myClient))
                {
                    myClient = newMyself;
                }
            }
            return myClient;
        }

        /// <summary>
        /// Checks if the SmartView client is yourself.
        /// </summary>
        /// <param name="client"> The Client of myself. </param>
        /// <returns>true if the SmartView client is yourself, otherwise false.</returns>
        public bool IsMe(Client client)
        {
            // Throws if client is null; returns false while no id has been set.
            return client.Id.Equals(myClientId);
        }

        /// <summary>
        /// Gets the size of all the clients connected by the service.
        /// </summary>
        /// <returns> The size of all the clients connected to the service.</returns>
        public int Size()
        {
            return clients.Count;
        }

        /// <summary>
        /// Sets the myself client id and default client.
        /// </summary>
        /// <param name="clientId"> The client Id of the client. </param>
        public void SetMyClientId(string clientId)
        {
            myClientId = clientId;
            Client newMyself = Get(myClientId);
            // An id not yet in the list leaves the previous myClient in place.
            if (newMyself != null) myClient = newMyself;
        }

        /// <summary>
        /// Resets all clients connected by the service.
        /// </summary>
        public void Reset()
        {
            // myClient and host stay cached, so Me() can still return a client from before the
            // reset.
            myClientId = null;
            clients.Clear();
        }

        /// <summary>
        /// Adds host devices to the SmartView service.
        /// </summary>
        /// <param name="clientList"> A list of clients. </param>
        public void Add(List<Client> clientList)
        {
            // A duplicate partway through stops the loop, leaving earlier clients added and later
            // ones skipped.
            foreach (var client in clientList)
            {
                Add(client);
            }
        }

        /// <summary>
        /// Adds a client to the SmartView service.
        /// </summary>
        /// <param name="client"> A client. </param>
        public void Add(Client client)
        {
            // Dictionary.Add throws ArgumentException on a duplicate id, so adding a client
            // already present fails instead of replacing it.
            clients.Add(client.Id, client);
        }

        /// <summary>
        /// Removes a client from the SmartView service.
        /// </summary>
        /// <param name="client"> A client. </param>
        public void Remove(Client client)
        {
            // Removing an id not in the list is a no-op.
            clients.Remove(client.Id);
        }
    }
}
