namespace Tizen.TV.Service.IoT.Client
{
    /// <summary>
    /// ThingsPlugIn API Class
    /// </summary>
    /// <remarks>
    /// The class that creates and destroys the client object that has all plug-in functions.
    /// </remarks>
    public class ClientFactory
    {
        /// <summary>
        /// Creates ThingsPlugin manager object.
        /// </summary>
        /// <remarks>
        /// This method is used to create ThingsPlugin manager object. This object can be used to request ThingsPlugIn operations.
        /// </remarks>
        public static IClient Create()
        {
            Log.Debug(Constant.tag, "Tizen.TV.Service.IoT.Client >>>>>>>>>>>>>>");

            // The client is initialised before it is returned, so callers never get an
            // uninitialised instance.
            IoTClient client = new IoTClient();
            client.Init();
            return client;
        }
        /// <summary>
        /// Destroys ThingsPlugin manager object.
        /// </summary>
        /// <remarks>
        /// This method is used to free ThingsPlugin manager object.
        /// After this method is called, all further operations are rejected.
        /// </remarks>
        public static void Destroy(IClient iclient)
        {
            // Only clients that this factory creates are deinitialised. Null, or any other IClient
            // implementation, is ignored.
            IoTClient client = iclient as IoTClient;
            if (client != null)
            {
                client.Deinit();
            }
        }
    }
}
