/*
 * Binds one SmartView channel to a ProxyWebSocket. The constructor derives the channel URI from
 * the service URI, Connect opens the socket on a background task, and the socket feeds frames back
 * through CallInternalCallback. That callback keeps the Clients roster in step with the service's
 * connect and disconnect events, and fans every other named event out to the listeners added for
 * that name. Publish serialises an emit request onto the same socket, and Disconnect closes it and
 * empties the roster. Failures from connecting, sending, the socket or the service all reach the
 * single error listener.
 */
using System;
using System.Collections.Generic;
using System.Net.WebSockets;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Tizen;

namespace SmartView
{
    /// <summary>
    /// A channel of a service: a WebSocket connection to the service's channel endpoint
    /// (ws://host:port/api/v2/channels/id), over which the channel's clients send each other events.
    /// The service tells the channel who is connected (ms.channel.connect, clientConnect,
    /// clientDisconnect) and hands on the events other clients emit; Publish emits one.
    /// </summary>
    public class Channel
    {
        private const string LogTag = "smartviewsdk-api";
        private const string EVENT_CONNECT = "ms.channel.connect";
        private const string EVENT_CLIENT_CONNECT = "ms.channel.clientConnect";
        private const string EVENT_CLIENT_DISCONNECT = "ms.channel.clientDisconnect";
        private const string EVENT_ERROR = "ms.error";
        /// <summary>
        /// Shared by all channels; every constructor call runs its privilege check before anything
        /// else is set up.
        /// </summary>
        private static PrivilegeUtil privTest = new PrivilegeUtil();

        private readonly ProxyWebSocket socket;
        /// <summary>
        /// Keyed by event name and guarded by locking the dictionary itself. Dispatch in
        /// CallInternalCallback and the add and remove methods therefore never interleave.
        /// </summary>
        private readonly Dictionary<string, List<Action<Message>>> messageListeners = new Dictionary<string, List<Action<Message>>>();
        private OnErrorHandler errorListener;

        protected Channel(Service service, string id)
        {
            privTest.PrivilegeChecker();
            Service = service;
            Id = id;
            UriBuilder builder = new UriBuilder(service.Uri);
            // Only https maps to wss; every other scheme, including http, becomes ws.
            builder.Scheme = builder.Scheme == "https" ? "wss" : "ws";
            // Trimming the trailing slash avoids a double slash. For example, path /api/v2/ with
            // id "my chat" becomes /api/v2/channels/my%20chat.
            builder.Path = builder.Path.TrimEnd('/') + "/channels/" + Uri.EscapeDataString(id);
            Uri = builder.Uri;
            Clients = new Clients(this);
            // Created last, once Uri is set, because the socket is handed this channel.
            socket = new ProxyWebSocket(this);
        }

        internal static Channel Create(Service service, string id)
        {
            return new Channel(service, id);
        }

        public Service Service { get; }

        public string Id { get; }

        public Uri Uri { get; }

        public Clients Clients { get; }

        public bool IsConnected()
        {
            return socket.IsConnected();
        }

        /// <summary>
        /// Connects in the background; the service's connect event then lists the clients.
        /// </summary>
        public void Connect()
        {
            // Returns at once. A failed connect reaches only the error listener with code -1,
            // never the caller.
            Task.Run(async () =>
            {
                if (!await socket.SetConnectAsync(Uri.Port, Uri.ToString()))
                {
                    errorListener?.Invoke(Error.Create(-1, "connect", "Failed to connect " + Uri));
                }
            });
        }

        /// <summary>
        /// Sends the close: the socket's listening ends when the service answers it (or, between two
        /// messages, when it sees the close sent), and the socket's own disconnect closes it and marks
        /// it disconnected.
        /// </summary>
        public void Disconnect(OnResultHandler<Client> callback)
        {
            // Captured before the roster is reset, so the callback still receives this side's own
            // client entry.
            Client me = Clients.Me();
            Error error = null;
            try
            {
                // Waits at most 5000 ms for the close to be sent. A timeout does not throw, so
                // SetDisconnect still runs; a faulted send throws and is caught below.
                socket.WebSocket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None).Wait(5000);
                socket.SetDisconnect();
            }
            catch (Exception e)
            {
                error = Error.Create(e);
            }
            // The roster is emptied even when closing failed, and the callback always runs with
            // the error, if any.
            Clients.Reset();
            callback?.Invoke(me, error);
        }

        public void SetOnErrorListener(OnErrorHandler listener)
        {
            // Replaces any earlier listener; only one error listener is kept at a time.
            errorListener = listener;
        }

        public void AddOnMessageListener(string eventName, Action<Message> listener)
        {
            lock (messageListeners)
            {
                if (!messageListeners.TryGetValue(eventName, out List<Action<Message>> listeners))
                {
                    // The per-event list is created on first use and stored before the listener is
                    // appended.
                    messageListeners[eventName] = listeners = new List<Action<Message>>();
                }
                listeners.Add(listener);
            }
        }

        public void RemoveOnMessageListeners(string eventName)
        {
            lock (messageListeners)
            {
                // Drops every listener for that one event name; other events keep theirs.
                messageListeners.Remove(eventName);
            }
        }

        public void RemoveOnMessageListeners()
        {
            lock (messageListeners)
            {
                messageListeners.Clear();
            }
        }

        /// <summary>
        /// Emits an event with its data to a client id, or to "all", "host" or "broadcast".
        /// </summary>
        public void Publish(string eventName, object data, string target)
        {
            // The emit request holds the emit method plus params with the event name, the data and
            // the target. Data is serialised by System.Text.Json according to its runtime type.
            var emit = new Dictionary<string, object>
            {
                [Message.PROPERTY_METHOD] = Message.METHOD_Emit,
                [Message.PROPERTY_PARAMS] = new Dictionary<string, object>
                {
                    [Message.PROPERTY_EVENT] = eventName,
                    [Message.PROPERTY_DATA] = data,
                    [Message.PROPERTY_TO] = target,
                },
            };
            // A false return from SendMessage is reported as "not connected", with the event name
            // as the error's second value.
            if (!socket.SendMessage(JsonSerializer.Serialize(emit), null, out _))
            {
                errorListener?.Invoke(Error.Create(-1, eventName, "Channel is not connected"));
            }
        }

        internal void CallInternalCallback(ProxyCallbackTypes type, object data)
        {
            // Socket errors carry their text in data; a null data becomes the word "error".
            if (type == ProxyCallbackTypes.ProxyCallbackOnError)
            {
                errorListener?.Invoke(Error.Create(data?.ToString() ?? "error"));
                return;
            }
            // Callback types other than error and message are ignored.
            if (type != ProxyCallbackTypes.ProxyCallbackOnMessage)
            {
                return;
            }

            try
            {
                using (JsonDocument document = JsonDocument.Parse(data.ToString()))
                {
                    JsonElement root = document.RootElement;
                    // A frame without an event property yields null, which the switch below
                    // ignores.
                    string eventName = root.TryGetProperty(Message.PROPERTY_EVENT, out JsonElement ev) ? ev.GetString() : null;
                    // When data is absent, body stays a default element with ValueKind Undefined.
                    // The error and default branches test for that; the connect branches would
                    // throw InvalidOperationException and land in the catch.
                    root.TryGetProperty(Message.PROPERTY_DATA, out JsonElement body);
                    switch (eventName)
                    {
                        case EVENT_CONNECT:
                            // The connect event carries the full roster, so the roster is rebuilt
                            // from scratch before this side's own id is recorded.
                            Clients.Reset();
                            foreach (JsonElement client in body.GetProperty(Message.PROPERTY_CLIENTS).EnumerateArray())
                            {
                                Clients.Add(Client.Create(this, ToMap(client)));
                            }
                            Clients.SetMyClientId(body.GetProperty(Message.PROPERTY_ID).GetString());
                            break;
                        case EVENT_CLIENT_CONNECT:
                            Clients.Add(Client.Create(this, ToMap(body)));
                            break;
                        case EVENT_CLIENT_DISCONNECT:
                            // A disconnect for an id not in the roster is ignored.
                            Client gone = Clients.Get(body.GetProperty(Message.PROPERTY_ID).GetString());
                            if (gone != null)
                            {
                                Clients.Remove(gone);
                            }
                            break;
                        case EVENT_ERROR:
                            // The service's error body is passed on as JSON text, or "error" when
                            // there is none.
                            errorListener?.Invoke(Error.Create(body.ValueKind == JsonValueKind.Undefined ? "error" : body.ToString()));
                            break;
                        case null:
                            break;
                        default:
                            // The sender is looked up in the roster by its from id, which is null
                            // when the frame has none.
                            string from = root.TryGetProperty(Message.PROPERTY_FROM, out JsonElement f) ? f.GetString() : null;
                            // Data is not parsed further: a JSON string arrives as its value, any
                            // other kind as its raw JSON text.
                            object value = body.ValueKind == JsonValueKind.Undefined ? null : body.ToString();
                            var message = new Message(this, eventName, value, Clients.Get(from), null);
                            List<Action<Message>> listeners;
                            lock (messageListeners)
                            {
                                // The listener list is copied under the lock so listeners run
                                // outside it and may add or remove listeners themselves.
                                listeners = messageListeners.TryGetValue(eventName, out listeners) ? new List<Action<Message>>(listeners) : null;
                            }
                            listeners?.ForEach(listener => listener(message));
                            break;
                    }
                }
            }
            catch (Exception e) when (e is JsonException || e is InvalidOperationException || e is KeyNotFoundException || e is ArgumentException || e is FormatException)
            {
                // Malformed frames end up here (bad JSON, wrong element kinds, missing properties)
                // and are logged, not rethrown. A listener throwing one of these types is logged
                // the same way.
                Log.Error(LogTag, "Unreadable channel message: " + e.Message);
            }
        }

        private static Dictionary<string, object> ToMap(JsonElement element)
        {
            var map = new Dictionary<string, object>();
            foreach (JsonProperty property in element.EnumerateObject())
            {
                // Clone detaches each value from the JsonDocument, which is disposed when the
                // using block in CallInternalCallback ends. Without it the stored elements could
                // not be read afterwards.
                map[property.Name] = property.Value.Clone();
            }
            return map;
        }
    }
}
