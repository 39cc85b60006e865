using System;

namespace SmartView
{
    /// <summary>
    /// This defines messages for the SmartView service.
    /// </summary>
    public class Message
    {
        private const string LogTag = "smartviewsdk-api";

        /// <summary>
        /// Constant message fields.
        /// </summary>
        public const string TARGET_BROADCAST = "broadcast";

        /// <summary>
        /// Constant message fields.
        /// </summary>
        public const string TARGET_ALL = "all";

        /// <summary>
        /// Constant message fields.
        /// </summary>
        public const string TARGET_HOST = "host";

        /// <summary>
        /// Constant message fields.
        /// </summary>
        public const string MEHOD_APPLICATION_GET = "ms.application.get";

        /// <summary>
        /// Constant message fields.
        /// </summary>
        public const string MEHOD_APPLICATION_START = "ms.application.start";

        /// <summary>
        /// Constant message fields.
        /// </summary>
        public const string MEHOD_APPLICATION_STOP = "ms.application.stop";

        /// <summary>
        /// Constant message fields.
        /// </summary>
        public const string MEHOD_APPLICATION_Install = "ms.application.install";

        /// <summary>
        /// Constant message fields.
        /// </summary>
        public const string MEHOD_WEB_APPLICATION_GET = "ms.webapplication.get";

        /// <summary>
        /// Constant message fields.
        /// </summary>
        public const string MEHOD_WEB_APPLICATION_START = "ms.webapplication.start";

        /// <summary>
        /// Constant message fields.
        /// </summary>
        public const string MEHOD_WEB_APPLICATION_STOP = "ms.webapplication.stop";

        /// <summary>
        /// Constant message fields.
        /// </summary>
        public const string METHOD_Emit = "ms.channel.emit";

        /// <summary>
        /// Constant message fields.
        /// </summary>
        public const string PROPERTY_meSSAGE_ID = "id";

        /// <summary>
        /// Constant message fields.
        /// </summary>
        public const string PROPERTY_METHOD = "method";

        /// <summary>
        /// Constant message fields.
        /// </summary>
        public const string PROPERTY_PARAMS = "params";

        /// <summary>
        /// Constant message fields.
        /// </summary>
        public const string PROPERTY_EVENT = "event";

        /// <summary>
        /// Constant message fields.
        /// </summary>
        public const string PROPERTY_DATA = "data";

        /// <summary>
        /// Constant message fields.
        /// </summary>
        public const string PROPERTY_TO = "to";

        /// <summary>
        /// Constant message fields.
        /// </summary>
        public const string PROPERTY_meSSAGE = "message";

        /// <summary>
        /// Constant message fields.
        /// </summary>
        public const string PROPERTY_ID = "id";

        /// <summary>
        /// Constant message fields.
        /// </summary>
        public const string PROPERTY_CLIENTS = "clients";

        /// <summary>
        /// Constant message fields.
        /// </summary>
        public const string PROPERTY_FROM = "from";

        /// <summary>
        /// Constant message fields.
        /// </summary>
        public const string PROPERTY_OS = "os";

        /// <summary>
        /// Constant message fields.
        /// </summary>
        public const string PROPERTY_LIBRARY = "library";

        /// <summary>
        /// Constant message fields.
        /// </summary>
        public const string PROPERTY_VERSION = "version";

        /// <summary>
        /// Constant message fields.
        /// </summary>
        public const string PROPERTY_MOD_NUMBER = "modelNumber";

        /// <summary>
        /// Constant message fields.
        /// </summary>
        public const string PROPERTY_URL = "url";

        private const string PROPERTY_ARGS = "args";

        /// <summary>
        /// Constant message fields.
        /// </summary>
        public const string PROPERTY_RESULT = "result";

        /// <summary>
        /// Constant message fields.
        /// </summary>
        public const string PROPERTY_ERROR = "error";
        private const string PROPERTY_APP_NAme = "appName";
        private Channel channel;
        private byte[] payload;
        private static PrivilegeUtil privTest = new PrivilegeUtil();

        /// <summary>
        /// Initializes a new instance of the Message class.
        /// </summary>
        /// <param name="channel"> The Channel instance to connect to the SmartView service.</param>
        /// <param name="eventName"> The name of the event for the Message.</param>
        /// <param name="data"> The data value for the Message.</param>
        /// <param name="from"> The Client instance sends the Message.</param>
        /// <param name="payload"> A file value in the SmartView service.</param>
        public Message(Channel channel, string eventName, object data, Client from, byte[] payload)
        {
            try
            {
                // Call privilege checker
                privTest.PrivilegeChecker();
                this.channel = channel;
                EventName = eventName;
                Data = data;
                From = from;
                // The payload array is stored as given, so later changes by the caller are visible
                // here.
                this.payload = payload;
            }
            catch (MethodAccessException e)
            {
                Tizen.Log.Fatal(LogTag, "MethodAccessException , Access Denied for Method");
                throw e;
            }
        }

        /// <summary>
        /// Gets the event name of the message.
        /// </summary>
        public string EventName { get; }

        /// <summary>
        /// Gets the data of the message.
        /// </summary>
        public object Data { get; }

        /// <summary>
        /// Gets the client object.
        /// </summary>
        public Client From { get; }
    }
}
