using System;
using System.Collections.Generic;
using System.Text.Json;

namespace SmartView
{
    /// <summary>
    /// This defines a client of a SmartView service.
    /// </summary>
    public class Client
    {
        private const string LogTag = "smartviewsdk-api";

        /// <summary>
        /// The channel of this client.
        /// </summary>
        public Channel Channel { get; }
        /// <summary>
        /// Gets the id of the client.
        /// </summary>
        public string Id { get; }

        /// <summary>
        /// Gets the host of the client.
        /// </summary>
        public bool Host { get; }

        /// <summary>
        /// Gets the connection time of the client.
        /// </summary>
        public long ConnectTime { get; }

        /// <summary>
        /// Gets the attributes of the client.
        /// </summary>
        public Dictionary<string, string> Attributes { get; }

        private const string ID_KEY = "id";
        private const string IS_HOST_KEY = "isHost";
        private const string CONNECT_TIME_KEY = "connectTime";
        private const string ATTRIBUTES_KEY = "attributes";
        private static PrivilegeUtil privTest = new PrivilegeUtil();

        /// <summary>
        /// Creates a client instance of the SmartView service.
        /// </summary>
        /// <param name="channel"> The Channel of the client. </param>
        /// <param name="data"> The client value. </param>
        /// <returns> A client instance. </returns>
        public static Client Create(Channel channel, Dictionary<string, object> data)
        {
            // Every key read here must be present in data, or the indexer throws
            // KeyNotFoundException; a null value throws when ToString is called on it.
            string id = data[ID_KEY].ToString();
            Tizen.Log.Info(LogTag, "IS_HOST_KEY  " + data[IS_HOST_KEY].ToString());
            bool isHost = false;
            // Only the exact strings "True" or "true" count as host; any other value, such as "1"
            // or "TRUE", leaves isHost false without throwing.
            if (data[IS_HOST_KEY].ToString() == "True" || data[IS_HOST_KEY].ToString() == "true")
            {
                Tizen.Log.Info(LogTag, $" IS_HOST_KEY:: {Boolean.Parse(data[IS_HOST_KEY].ToString())}");
                isHost = true;
            }
            Tizen.Log.Info(LogTag, "CONNECT_TIME_KEY  " + data[CONNECT_TIME_KEY].ToString());
            // long.Parse throws FormatException on a non-numeric time and OverflowException on a
            // value outside the long range.
            long connectTime = long.Parse(data[CONNECT_TIME_KEY].ToString());
            // The attributes value must be a JSON object whose values are all strings; a number or
            // nested object in it makes the deserializer throw.
            Dictionary<string, string> attributes = JsonSerializer.Deserialize<Dictionary<string, string>>(data[ATTRIBUTES_KEY].ToString());
            return new Client(channel,id, isHost, connectTime, attributes);
        }

        private Client(Channel channel, string id, bool host, long time, Dictionary<string, string> attributes)
        {
            // The privilege check runs before any field is set, so a denied caller never gets a
            // partly built client.
            try
            {
                // Call privilege checker
                privTest.PrivilegeChecker();
                this.Channel = channel;
                this.Id = id;
                this.Host = host;
                this.ConnectTime = time;
                this.Attributes = attributes;
            }
            catch (MethodAccessException e)
            {
                Tizen.Log.Fatal(LogTag, "MethodAccessException , Access Denied for Method");
                // Rethrowing with "throw e" resets the stack trace to this line.
                throw e ;
            }
        }

        /// <summary>
        /// Gets the string representation for the client.
        /// </summary>
        /// <returns> A string that represents the current client object. </returns>
        public override string ToString()
        {
            return "Client id: " + Id + "\nis host: " + Host.ToString() +
                "\nConnect time: " + ConnectTime.ToString();
        }
    }
}
