/*
 * Implements the content resolver by sending each call over IPC, through a Proxy, to a separate
 * service. Queries and other data requests are serialized and sent synchronously. The reply holds
 * only a Request handle; the result comes later as a message to a listener that is registered each
 * time the proxy connects. Incoming messages are routed by type: request completions and provider
 * events go to the app's listener on a parallel task, failure details go into the process-wide
 * ResponsePool, and framework changes update the cached framework info, which autolock guards. A
 * reply that carries a serialized exception is rethrown to the caller.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.ContentSharing.Common;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common.CustomIPC.Proxy;
using Tizen.TV.Service.CoBA.Common.CustomIPC;

namespace Tizen.TV.Service.ContentSharing.Resolver
{
    internal class ContentResolverService : IContentResolver, IDisposable
    {
        /// <summary>
        /// The IPC channel to the service; Dispose releases it and sets it to null.
        /// </summary>
        private Proxy proxy;
        /// <summary>
        /// Set to true on Connected and to false on Disconnected; a rejection leaves it unchanged.
        /// </summary>
        private bool connected = false;
        /// <summary>
        /// Held weakly so this resolver does not keep the app's listener alive. Callbacks quietly
        /// skip when the target has been collected, and Dispose clears the reference.
        /// </summary>
        private WeakReference<IContentResolverListener> contentResolverListener = null;
        /// <summary>
        /// A new GUID for each instance, used only in the Dispose log line.
        /// </summary>
        private String sessionID = null;
        /// <summary>
        /// Holds the last configuration that the service accepted in SetUserConfigurationInfo.
        /// </summary>
        private UserConfigurationInfo userInfo = null;

        // cached to be used on client-side
        private ContentSharingFrameworkInfo cossInfo = null;
        /// <summary>
        /// Guards cossInfo, which callers read and which IPC event handlers fill or update from
        /// other threads.
        /// </summary>
        private Object autolock = null;

        public ContentResolverService(IContentResolverListener listener, UserConfigurationInfo userConfigurationInfo)
        {
            FSLogger.Info("[CoSS] ");

            autolock = new Object();

            this.contentResolverListener = new WeakReference<IContentResolverListener>(listener);

            this.proxy = new Proxy(Globals.COSS_SERVICE_APPID, Globals.IPC_PORT);
            // The connection handlers are attached before Connect is called, so the first
            // connection event already has a subscriber.
            this.proxy.Connected += OnConnected;
            this.proxy.Disconnected += OnDisconnected;
            this.proxy.Rejected += OnRejected;
            this.proxy.Connect();
            sessionID = Guid.NewGuid().ToString();

            // A non-null configuration is rejected with ArgumentException. The check comes after
            // Connect, so by then the proxy is already created and its handlers are attached.
            if (userConfigurationInfo != null)
            {
                throw new ArgumentException("Service Mode doesn't support creating ContentResolver w/ UserConfigurationInfo!");
            }
        }

        /// <summary>
        /// Registers the message listener, with a new listener ID, on every Connected event. It
        /// then tells the app through the same callback path that provider events use.
        /// </summary>
        private void OnConnected(object sender, EventArgs e)
        {
            FSLogger.Info($"[CoSS] ");
            this.connected = true;

            RegisterListener();

            ContentProviderEventArgs args = new ContentProviderEventArgs();
            args.EventType = ContentProviderEventType.Connected;

            ProcessContentProviderEventArgs(args);
        }

        private void OnDisconnected(object sender, EventArgs e)
        {
            FSLogger.Info($"[CoSS] ");

            this.connected = false;

            ContentProviderEventArgs args = new ContentProviderEventArgs();
            args.EventType = ContentProviderEventType.NotConnected;

            ProcessContentProviderEventArgs(args);
        }
 
        /// <summary>
        /// The app sees a rejection as NotConnected, the same as a disconnect.
        /// </summary>
        private void OnRejected(object sender, EventArgs e)
        {
            FSLogger.Info("[CoSS] ");

            ContentProviderEventArgs args = new ContentProviderEventArgs();
            args.EventType = ContentProviderEventType.NotConnected;

            ProcessContentProviderEventArgs(args);
        }

        /// <summary>
        /// Returns the cached info if there is one. Otherwise it queries the service, deserializes
        /// the provider list and version, and caches the result. The lock is not held during the
        /// IPC call, so two first callers may both query, and the result of the later one stays
        /// cached. The cached object itself is handed out, so later framework events that update it
        /// in place are visible to earlier callers. On failure the out value is set to null and the
        /// exception is rethrown.
        /// </summary>
        public void GetContentSharingFrameworkInfo(out ContentSharingFrameworkInfo cossInfo)
        {
            lock (autolock)
            {
                if (this.cossInfo != null)
                {
                    cossInfo = this.cossInfo;
                    return;
                }
            }

            try
            {
                cossInfo = new ContentSharingFrameworkInfo();

                using (Bundle recvMsg = proxy.SendSync("GetContentSharingFrameworkInfo"))
                {
                    // A reply that carries a serialized exception throws here, before any field is
                    // read.
                    TryCheckException(recvMsg);

                    // Get the AllContentProviderInfo
                    recvMsg.TryGetItem(Globals.MessageKey.COSS_RESERVED_MESSAGE, out string readString);
					cossInfo.AllContentProviders = Serializer.Deserialize<List<ContentProviderInfo>>(readString);

                    // Get the version of Content Sharing Framework
                    recvMsg.TryGetItem(Globals.MessageKey.COSS_RESERVED_VERSION, out string version);
                    cossInfo.Version = version;
                }

                lock (autolock)
                {
                    this.cossInfo = cossInfo;
                }
            }
            catch (Exception e)
            {
                FSLogger.Error($"[CoSS] Exception: {e}");
                cossInfo = null;
                throw e;
            }
        }

        /// <summary>
        /// Not cached: each call makes a synchronous round trip to the service.
        /// </summary>
        public void GetContentProviderInfo(out ContentProviderInfo cpInfo)
        {
            try
            {
                using (Bundle recvMsg = proxy.SendSync($"GetContentProviderInfo"))
                {
                    TryCheckException(recvMsg);

                    recvMsg.TryGetItem(Globals.MessageKey.COSS_RESERVED_MESSAGE, out string readString);
                    cpInfo = Serializer.Deserialize<ContentProviderInfo>(readString);
                }
            }
            catch (Exception e)
            {
                FSLogger.Error($"[CoSS] Exception: {e}");
                cpInfo = null;
                throw e;
            }
        }

        /// <summary>
        /// The local userInfo changes only after the service reply contains no exception.
        /// </summary>
        public void SetUserConfigurationInfo(UserConfigurationInfo configurationInfo)
        {
            try
            {
                using (Bundle sendMsg = new Bundle())
                {
                    sendMsg.AddItem(Globals.RequestKey.COSS_RESERVED_DATA, Serializer.Serialize<UserConfigurationInfo>(configurationInfo));
                    using (Bundle recvMsg = proxy.SendSync("SetUserConfigurationInfo", sendMsg))
                    {
                        TryCheckException(recvMsg);
                    }
                }

                this.userInfo = configurationInfo;
            }
            catch (Exception e)
            {
                FSLogger.Error($"[CoSS] Exception: {e}");
                throw e;
            }
        }

        /// <summary>
        /// Each of the six request methods serializes its SQL object and sends it under its
        /// RequestType name through SendRequest.
        /// </summary>
        public Request Insert(SqlInsert sql)
        {
            string data = Serializer.Serialize(sql);

            return SendRequest(RequestType.Insert.ToString(), data);
        }

        public Request Query(SqlQuery sql)
        {
            string data = Serializer.Serialize(sql);

            return SendRequest(RequestType.Query.ToString(), data);
        }

        public Request Update(SqlUpdate sql)
        {
            string data = Serializer.Serialize(sql);

            return SendRequest(RequestType.Update.ToString(), data);
        }

        public Request Delete(SqlDelete sql)
        {
            string data = Serializer.Serialize(sql);

            return SendRequest(RequestType.Delete.ToString(), data);
        }

        public Request Refresh(SqlRefresh sql)
        {
            string data = Serializer.Serialize(sql);

            return SendRequest(RequestType.Refresh.ToString(), data);
        }

        public Request CopyTo(SqlCopyTo sql)
        {
            string data = Serializer.Serialize(sql);

            return SendRequest(RequestType.CopyTo.ToString(), data);
        }

        /// <summary>
        /// The function ID is the RequestType name, and the SQL goes in the data entry. The reply's
        /// request-ID entry holds a serialized Request that callers can later pass to
        /// GetResponseInfo or CancelRequest. The actual outcome arrives separately as a Request
        /// message handled by ProcessRequestMessage.
        /// </summary>
        private Request SendRequest(String functionID, String sqlData)
        {
            try
            {
                Request req;
                using (Bundle sendMsg = new Bundle())
                {
                    sendMsg.AddItem(Globals.RequestKey.COSS_RESERVED_DATA, sqlData);
                    using (Bundle recvMsg = proxy.SendSync(functionID, sendMsg))
                    {
                        TryCheckException(recvMsg);

                        recvMsg.TryGetItem(Globals.RequestKey.COSS_RESERVED_REQUEST_ID, out string sReqId);
                        req = Serializer.Deserialize<Request>(sReqId);
                    }
                }

                return req;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Asks the service directly rather than reading the local ResponsePool. Unlike the other
        /// calls, the reply is not passed to TryCheckException, so the result is whatever the data
        /// entry deserializes to.
        /// </summary>
        public void GetResponseInfo(Request request, out ResponseInfo responseInfo)
        {
            try
            {
                using (Bundle sendMsg = new Bundle())
                {

                    sendMsg.AddItem(Globals.RequestKey.COSS_RESERVED_REQUEST_ID, Serializer.Serialize(request));
                    using (Bundle recvMsg = proxy.SendSync("GetResponseInfo", sendMsg))
                    {
                        recvMsg.TryGetItem(Globals.RequestKey.COSS_RESERVED_DATA, out string readString);
                        responseInfo = Serializer.Deserialize<ResponseInfo>(readString);
                    }
                }
            }
            catch (Exception e)
            {
                responseInfo = null;
                throw e;
            }
        }

        /// <summary>
        /// With a null list, the cancel is sent with no payload bundle. It is sent with SendAsync,
        /// so there is no reply and no exception check.
        /// </summary>
        public void CancelRequest(List<Request> requestList = null)
        {
            try
            {
                Bundle sendMsg = null;

                if (requestList != null)
                {
                    sendMsg = new Bundle();
                    sendMsg.AddItem(Globals.RequestKey.COSS_RESERVED_REQUEST_ID, Serializer.Serialize(requestList));
                }
                proxy.SendAsync(RequestType.CancelRequest.ToString(), sendMsg);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #region IDisposable Support
        private bool disposedValue = false;
        /// <summary>
        /// Guarded by disposedValue, so repeat calls only log. The listener reference is dropped
        /// only on an explicit Dispose, while the proxy is disposed on both paths, including the
        /// finalizer.
        /// </summary>
        private void Dispose(bool disposing)
        {
            FSLogger.Info("[CoSS] Dispose -> [" + sessionID + "]");

            if (!disposedValue)
            {
                if (disposing)
                {
                    this.contentResolverListener = null;
                }

                if (this.proxy != null)
                {
                    this.proxy.Dispose();
                    this.proxy = null;
                }

                disposedValue = true;
            }
        }

        ~ContentResolverService()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        private void RegisterListener()
        {
            // The IPCListener is given false as its argument and a GUID-suffixed ID, so each
            // registration is distinct.
            IPCListener listener = new IPCListener(false);
            listener.Received += new IPCListener.Callback(OnContentResolverEvent);
            listener.ListenerId = "OnContentResolverEvent" + Guid.NewGuid().ToString();

            try
            {
                this.proxy.RegisterListener(listener);
            }
            catch(Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Routes a message by its message-type entry; unknown or missing types are ignored.
        /// </summary>
        private void OnContentResolverEvent(Bundle message)
        {
            message.TryGetItem(Globals.MessageKey.COSS_RESERVED_MESSAGETYPE, out string msgType);
            FSLogger.Info("[CoSS] MessageTyp:[" + msgType + "]");
            switch (msgType)
            {
                case "Request":
                    this.ProcessRequestMessage(message);
                    break;
                case "ContentProviderEvent":
                    this.ProcessContentProviderEvent(message);
                    break;
                case "ResponseInfo":
                    this.ProcessResponseInfoMessage(message);
                    break;
                case "ContentSharingFrameworkEvent":
                    this.ProcessContentSharingFrameworkEvent(message);
                    break;
            }
        }

        /// <summary>
        /// Skips all work, including the pool update, when Dispose has already cleared the listener
        /// reference.
        /// </summary>
        private void ProcessRequestMessage(Bundle bundle)
        {
            if (contentResolverListener == null)
            {
                FSLogger.Info("[CoSS] contentResolverListener is null");
                return;
            }

            RequestDoneEventArgs args = new RequestDoneEventArgs();
            try
            {
                bundle.TryGetItem(Globals.MessageKey.COSS_RESERVED_MESSAGE, out string readString);
                // A payload that fails to deserialize is logged and dropped, and the app is not
                // called back.
                args = Serializer.Deserialize<RequestDoneEventArgs>(readString);

                FSLogger.Info("[CoSS] Message in string");
            }
            catch (Exception e)
            {
                FSLogger.Error($"[CoSS] Exception : {e}");
                return;
            }

            FSLogger.Info(($"[CoSS] REQFLOW[{args.RequestID}] - End, Result : {args.Result}]"));
            // When Result is false, the ResponseInfo is stored under its request ID before the
            // callback is queued, so the app can look it up from inside OnRequestDone.
            if (!args.Result)
            {
                // if failed, stores ResponseInfo. User can get ResponseInfo by GetResponseInfo(Request) API anytime before release the ContentResolver instance
                Singleton<ResponsePool>.GetInstance().Add(args.RequestID, args.ResponseInfo);
            }

            // callback to app
            FSParallelThread.Task((o) =>
            {
                // Checked again inside the task because Dispose may clear the reference after the
                // task was queued.
                if (contentResolverListener != null)
                {
                    if (contentResolverListener.TryGetTarget(out IContentResolverListener callback))
                    {
                        if (callback == null)
                            return null;

                        callback.OnRequestDone(args);
                    }
                }

                return null;
            }, null, false, 5000);
        }

        /// <summary>
        /// Turns a pushed ContentProviderEvent into args and forwards it; malformed payloads are
        /// logged and dropped.
        /// </summary>
        private void ProcessContentProviderEvent(Bundle bundle)
        {
            ContentProviderEventArgs args = new ContentProviderEventArgs();
            try
            {
                bundle.TryGetItem(Globals.MessageKey.COSS_RESERVED_MESSAGE, out string readString);
                args = Serializer.Deserialize<ContentProviderEventArgs>(readString);

                FSLogger.Info("[CoSS] Message in string");
            }
            catch (Exception e)
            {
                FSLogger.Error($"[CoSS] Exception : {e}");
                return;
            }

            ProcessContentProviderEventArgs(args);
        }

        /// <summary>
        /// Shared by the connection handlers and service events. The listener is called on a
        /// parallel task, so the IPC or connection thread is not blocked by app code.
        /// </summary>
        private void ProcessContentProviderEventArgs(ContentProviderEventArgs args)
        {
            if (contentResolverListener == null)
            {
                FSLogger.Info("[CoSS] contentResolverListener is null");
                return;
            }

            // callback to app
            FSParallelThread.Task((o) =>
            {
                if (contentResolverListener != null)
                {
                    if (contentResolverListener.TryGetTarget(out IContentResolverListener callback))
                    {
                        if (callback == null)
                            return null;

                        callback.OnContentProviderChanged(args);
                    }
                }

                return null;
            }, null, false, 5000);
        }

        /// <summary>
        /// Stores failure details that the service pushes for a request. Both the request ID and
        /// the message must be non-empty, and nothing is forwarded to the app.
        /// </summary>
        private void ProcessResponseInfoMessage(Bundle bundle)
        {
            bundle.TryGetItem(Globals.RequestKey.COSS_RESERVED_REQUEST_ID, out String requestId);
            bundle.TryGetItem(Globals.MessageKey.COSS_RESERVED_MESSAGE, out String message);

            FSLogger.Info("[CoSS] RequestID:[" + requestId + "] ResponseInfo:[" + message + "]");
            if (string.IsNullOrEmpty(requestId) || string.IsNullOrEmpty(message))
            {
                FSLogger.Info("[CoSS] No requestID or info");
                return;
            }

            try
            {
                ResponseInfo info = Serializer.Deserialize<ResponseInfo>(message);
                Singleton<ResponsePool>.GetInstance().Add(requestId, info);
            }
            catch(Exception e)
            {
                FSLogger.Error($"[CoSS] Exception : {e}");
            }
        }

        // ProcessContentSharingFrameworkEvent
        private void ProcessContentSharingFrameworkEvent(Bundle bundle)
        {
            // Only the AllContentProviderInfo event type is handled; any other type is logged and
            // ignored.
            bundle.TryGetItem(Globals.MessageKey.COSS_RESERVED_EVENTTYPE, out String eventType);
            FSLogger.Info("[CoSS] EventType:[" + eventType + "]");
            switch (eventType)
            {
                case "AllContentProviderInfo":
                    List<ContentProviderInfo> allCPInfo = null;
                    String version = null;

                    try
                    {
                        bundle.TryGetItem(Globals.MessageKey.COSS_RESERVED_MESSAGE, out string newInfo);
                        allCPInfo = Serializer.Deserialize<List<ContentProviderInfo>>(newInfo);

                        FSLogger.Info("[CoSS] Message in string");

                        bundle.TryGetItem(Globals.MessageKey.COSS_RESERVED_VERSION, out version);
                    }
                    catch (Exception e)
                    {
                        FSLogger.Error($"[CoSS] Exception : {e}");

                        // On a parse failure the cache is left unchanged and the listener is not
                        // notified.
                        return;
                    }

                    FSLogger.Info("[CoSS] CoSS Version: [" + version + "]");
                    foreach (ContentProviderInfo cpInfo in allCPInfo)
                    {
                        FSLogger.Info($"[CoSS] READ - ID:{cpInfo.ID}|Name:{cpInfo.Name}|BasePath:{cpInfo.BasePath}|Description:{cpInfo.Description}");
                    }

                    // The cache is updated in place only if GetContentSharingFrameworkInfo has
                    // already filled it. Otherwise the new data is discarded, and the next call
                    // fetches it from the service.
                    lock (autolock)
                    {
                        if (this.cossInfo != null)
                        {
                            this.cossInfo.Version = version;
                            this.cossInfo.AllContentProviders = allCPInfo;
                        }
                    }

                    // The notification carries no data; the updated info is read through
                    // GetContentSharingFrameworkInfo.
                    FSParallelThread.Task((o) =>
                    {
                        if (contentResolverListener != null)
                        {
                            if (contentResolverListener.TryGetTarget(out IContentResolverListener callback))
                            {
                                if (callback == null)
                                    return null;

                                callback.OnContentSharingFrameworkChanged();
                            }
                        }

                        return null;
                    }, null, false, 5000);
                    break;
            }
        }

        /// <summary>
        /// The service reports failure by putting a serialized Exception under the exception key. A
        /// missing or empty entry means success; anything else is deserialized and thrown.
        /// </summary>
        private void TryCheckException(Bundle bundle)
        {
            bundle.TryGetItem(Globals.MessageKey.COSS_RESERVED_EXCEPTION, out String readString);
            if (!String.IsNullOrEmpty(readString))
            {
                throw Serializer.Deserialize<Exception>(readString);
            }
        }
    }
}
