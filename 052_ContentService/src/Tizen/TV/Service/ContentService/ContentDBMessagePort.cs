using System;

namespace Tizen.TV.Service.ContentService
{
    /// <summary>
    /// Provides the message port.
    /// </summary>
    public class ContentDBMessagePort : IDisposable
    {
        /// <summary>
        /// The EventHandler of the preview updated event.
        /// </summary>
        private static event EventHandler<ContentDBEventArgs> dbEventHandler;

        /// <summary>
        /// The message port.
        /// </summary>
        private Tizen.Applications.Messages.MessagePort dbMessagePort;

        /// <summary>
        /// the mesasge port count.
        /// </summary>
        private static uint portCount = 0;

        /// <summary>
        /// the message port's name for registering preview updated event
        /// </summary>
        private const string updatePreviewPortName = "preview_refresh_port";

        /// <summary>
        /// Message port's key name for requesting command
        /// </summary>
        private const string requestCommand = "request_type";

        /// <summary>
        /// Message Port's key value for subscribing preview updated event to Content Service
        /// </summary>
        private const string subscribingRequest = "SubscribePreviewEvent";

        /// <summary>
        /// Message Port's key value for unsubscribing preview updated event to Content Service
        /// </summary>
        private const string unsubscribingRequest = "UnsubscribePreviewEvent";

        /// <summary>
        /// application ID of Content Service
        /// </summary>
        private const string previewPortAppID = "org.tizen.content-tiles-provider";

        /// <summary>
        /// Message port's name of the Content Service
        /// </summary>
        private const string previewPortName = "preview-event-receiver";

        /// <summary>
        /// Package name name of the preview updated content pacakge is came from event
        /// </summary>
        private const string keyAppPkgName = "app_pkg_name";

        /// <summary>
        /// Section ID name of the preview updated content pacakge is came from event
        /// </summary>
        private const string keySectionID = "section_id";

        /// <summary>
        /// Operation Type name of the preview update event
        /// </summary>
        private const string keyOperation = "OPERATION";

        /// <summary>
        /// check for start listening preview updated event.
        /// </summary>
        private bool isListening = false;

        /// <summary>
        /// The object for locking
        /// </summary>
        private static readonly object mLock = new object();

        /// <summary>
        /// Constructor of the ContentDBMessagePort class.
        /// Create message port for listening the preview updated message port.
        /// </summary>
        public ContentDBMessagePort()
        {
            // portCount is static, so the lock serializes name generation across instances.
            lock (mLock)
            {
                // Each instance gets its own local port name, e.g. preview_refresh_port0, then
                // preview_refresh_port1. The false argument makes it a non-trusted port.
                dbMessagePort = new Tizen.Applications.Messages.MessagePort(updatePreviewPortName + portCount, false);

                portCount++;
                // The counter wraps after 1023, so the 1025th instance reuses
                // preview_refresh_port0.
                portCount %= 1024;
            }
            // The callback is static, so messages from every instance go to the one shared
            // dbEventHandler.
            dbMessagePort.MessageReceived += ContentDBMessageCallback;
        }

        /// <summary>
        /// Request to listen the all preview updated event to the Content Service.
        /// </summary>
        /// <exception cref="System.InvalidOperationException"> Thrown when crash occurs from MessagePort or invalid handle. </exception>
        /// <since_tizen> 3 </since_tizen>
        public void Listen()
        {
            // isListening is set only after the subscribe request is sent, so a second call sends
            // nothing.
            if (isListening)
            {
                Log.Info(Constants.LOGTAG, "Already listen");
                return;
            }

            try
            {
                // An exception from the local Listen is only logged, and the subscribe request is
                // still sent.
                dbMessagePort.Listen();
            }catch{
                Log.Info(Constants.LOGTAG, "Listen Exception");
            }

            Log.Info(Constants.LOGTAG, "Start to listen");

            // Create listen request
            using (Tizen.Applications.Bundle msg = new Tizen.Applications.Bundle())
            {
                // The Content Service reads request_type to tell a subscribe request from an
                // unsubscribe request.
                msg.AddItem(requestCommand, subscribingRequest);

                try
                {
                    // Send listening request to Content Service
                    dbMessagePort.Send(msg, previewPortAppID, previewPortName);
                    Log.Info(Constants.LOGTAG, "Sent subscribing event ");
                    // If Send throws, this stays false, so a later Listen sends the request again.
                    isListening = true;
                }
                catch (Exception err)
                {
                    throw new InvalidOperationException(err.Message);
                }
            }
        }

        /// <summary>
        /// Request to stop to listen the all preview updated event to the Content Service.
        /// </summary>
        /// <exception cref="System.InvalidOperationException"> Thrown when message port crash or invalid handle. </exception>
        /// <since_tizen> 3 </since_tizen>
        public void StopListening()
        {

            // Returns without contacting the Content Service when no subscribe request succeeded.
            if (!isListening)
            {
                Log.Info(Constants.LOGTAG, "Already stopped listen");
                return;
            }

            using (Tizen.Applications.Bundle msg = new Tizen.Applications.Bundle())
            {
                msg.AddItem(requestCommand, unsubscribingRequest);

                try
                {
                    // Send cancelling request to Content Service
                    dbMessagePort.Send(msg, previewPortAppID, previewPortName);
                    Log.Info(Constants.LOGTAG, "Sent unsubscribing event ");
                }
                catch (Exception err)
                {
                    throw new InvalidOperationException(err.Message);
                }
            }
            Log.Info(Constants.LOGTAG, "Stop listening ");
            try
            {
                // Unsubscribe is sent before the local port stops. If Send throws, the port keeps
                // listening and isListening stays true.
                dbMessagePort.StopListening();
            }
            catch (Exception err)
            {
                throw new InvalidOperationException(err.Message);
            }
            // Cleared only after both the unsubscribe request and the local stop succeed.
            isListening = false;

        }
        /// <summary>
        /// Preview updated event callback function from Content Service.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The string event data. "Package Name" and "Operation Type" and "ID(number)"</param>
        private static void ContentDBMessageCallback(object sender, Tizen.Applications.Messages.MessageReceivedEventArgs e)
        {
            Log.Info(Constants.LOGTAG, "Preview updated Message Received ");
            try
            {
                if (e.Message != null)
                {
                    string packageName, strId, strOperation;
                    ContentDBOperationType operation = ContentDBOperationType.Undefined;
                    e.Message.TryGetItem(keyAppPkgName, out packageName);
                    e.Message.TryGetItem(keySectionID, out strId);
                    e.Message.TryGetItem(keyOperation, out strOperation);

                    // A message without a package name is dropped, and handlers are not called.
                    if (string.IsNullOrEmpty(packageName))
                    {
                        Log.Error(Constants.LOGTAG, "PackageID is NULL or EMPTY. Wrong event is come. SKIP callback");
                        return;
                    }

                    // "MODIFY" maps to Modify whatever section_id holds. Otherwise, a missing
                    // section_id maps to InsertAll and "delete" maps to DeleteAll. Any other
                    // section_id leaves Undefined and passes that ID through. InsertTile and
                    // InsertSection are never produced here.
                    if (strOperation == "MODIFY")
                    {
                        operation = ContentDBOperationType.Modify;
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(strId))
                            operation = ContentDBOperationType.InsertAll;
                        else if (strId == "delete")
                        {
                            operation = ContentDBOperationType.DeleteAll;
                            // "delete" is a marker, not an ID, so handlers receive an empty ID.
                            strId = string.Empty;
                        }
                    }
                    Log.Info(Constants.LOGTAG, "app_pkg_name : {" + packageName + "}");
                    Log.Info(Constants.LOGTAG, "OPERATION : {" + operation.ToString() + "}");
                    Log.Info(Constants.LOGTAG, "section_id : {" + strId + "}");

                    ContentDBEventArgs newArgs = new ContentDBEventArgs(packageName, operation, strId);
                    // Handlers run while mLock is held. AddCallback, RemoveCallback and new
                    // instances wait until every handler returns.
                    lock (mLock)
                    {
                        if (dbEventHandler != null)
                        {
                            // post event
                            dbEventHandler(sender, newArgs);
                        }
                        else
                        {
                            Log.Warn(Constants.LOGTAG, "EventHandler is not registered");
                        }
                    }

                }
                else
                {
                    Log.Error(Constants.LOGTAG, "e.Message is empty");
                }
            }
            catch (Exception err)
            {
                // Exceptions from handlers are caught and logged here and never reach the message
                // port.
                Log.Error(Constants.LOGTAG, "Exception was occurred at ContentDBMessageCallback() : " + err.Message);
            }
        }

        /// <summary>
        /// Add callback to listen preview updated event.
        /// </summary>
        /// <param name="handler">The EventHandler of the preview updated event.</param>
        public void AddCallback(EventHandler<ContentDBEventArgs> handler)
        {
            lock (mLock)
            {
                // Adding the same handler twice registers it twice, so it is invoked twice per
                // message.
                dbEventHandler += handler;
            }
        }

        /// <summary>
        /// Remove callback to stop listening preview updated event.
        /// </summary>
        /// <param name="handler">The EventHandler of the preview updated event.</param>
        public void RemoveCallback(EventHandler<ContentDBEventArgs> handler)
        {
            lock (mLock)
            {
                dbEventHandler -= handler;
            }
        }
        /// <summary>
        /// Get the message port name
        /// </summary>
        /// <returns>message port name</returns>
        public string GetPortName()
        {
            return dbMessagePort.PortName;
        }

        /// <summary>
        /// Dispose the memory
        /// </summary>
        /// <param name="disposing">true if this object is being disposed, false if it is being garbage collected.</param>
        /// <since_tizen> 3 </since_tizen>
        protected virtual void Dispose(bool disposing)
        {
            // Unsubscribes only when subscribed. Errors from StopListening are logged instead of
            // thrown.
            if (isListening)
            {
                try
                {
                    StopListening();
                }
                catch (Exception e)
                {
                    Log.Warn(this.GetType().Namespace, "Exception in Dispose :" + e.Message);
                }
            }
        }

        /// <summary>
        /// Dispose the memory
        /// </summary>
        /// <since_tizen> 3 </since_tizen>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
