// Stand-in for the Tizen platform's application control (Tizen.Applications.AppControl): keeps its
// handle, application id, operation and extra data, and the launch requests that wait for a reply
// (the main loop's input line "reply <app id> key=value ..." answers one).
namespace Tizen.Applications
{
    public class AppControl
    {
        private SafeAppControlHandle _handle;

        public AppControl()
        {
            _handle = new SafeAppControlHandle();
        }

        public AppControl(SafeAppControlHandle handle)
        {
            _handle = handle;
        }

        public SafeAppControlHandle SafeAppControlHandle
        {
            get { return _handle; }
        }

        public string ApplicationId { get; set; }

        public string Operation { get; set; }

        public string Uri { get; set; }

        public AppControlLaunchMode LaunchMode { get; set; } = AppControlLaunchMode.Single;

        public ExtraDataCollection ExtraData { get; } = new ExtraDataCollection();

        /// <summary>
        /// Sends a launch request: only this process runs here, so a request to an app of the
        /// registry is logged with its extra data, and one to an app that is not there is rejected.
        /// </summary>
        public static void SendLaunchRequest(AppControl launchRequest)
        {
            if (launchRequest == null)
            {
                throw new System.ArgumentNullException(nameof(launchRequest));
            }
            if (ApplicationRegistry.Find(launchRequest.ApplicationId) == null)
            {
                throw new System.InvalidOperationException("Application not found: " + launchRequest.ApplicationId);
            }
            var extra = new System.Text.StringBuilder();
            foreach (string key in launchRequest.ExtraData.GetKeys())
            {
                object value = launchRequest.ExtraData.Get(key);
                extra.Append(" " + key + "=" + (value as string ?? string.Join(",", (System.Collections.Generic.IEnumerable<string>)value)));
            }
            Log.Info("APPCONTROL", "launch request to " + launchRequest.ApplicationId + " (" + launchRequest.Operation + ")" + extra);
        }

        /// <summary>
        /// SendLaunchRequest on a worker task.
        /// </summary>
        public static System.Threading.Tasks.Task SendLaunchRequestAsync(AppControl launchRequest)
        {
            return System.Threading.Tasks.Task.Run(() => SendLaunchRequest(launchRequest));
        }

        /// <summary>
        /// The waiting SendLaunchRequest on a worker task.
        /// </summary>
        public static System.Threading.Tasks.Task SendLaunchRequestAsync(AppControl launchRequest, AppControlReplyCallback replyAfterLaunching)
        {
            return System.Threading.Tasks.Task.Run(() => SendLaunchRequest(launchRequest, replyAfterLaunching));
        }

        private static readonly System.Collections.Generic.Dictionary<string, (AppControl Request, AppControlReplyCallback Reply)> s_waitingReplies = new System.Collections.Generic.Dictionary<string, (AppControl, AppControlReplyCallback)>();

        /// <summary>
        /// Sends a launch request that waits for a reply: as above; the launched app runs elsewhere,
        /// so its reply comes as the main loop's input line "reply &lt;app id&gt; key=value ..." (the
        /// reply's extra data), which calls replyAfterLaunching once.
        /// </summary>
        public static void SendLaunchRequest(AppControl launchRequest, AppControlReplyCallback replyAfterLaunching)
        {
            SendLaunchRequest(launchRequest);
            if (replyAfterLaunching != null)
            {
                lock (s_waitingReplies)
                {
                    s_waitingReplies[launchRequest.ApplicationId] = (launchRequest, replyAfterLaunching);
                }
                MainLoop.AddCommand("reply", Reply);
            }
        }

        private static void Reply(string[] words)
        {
            (AppControl Request, AppControlReplyCallback Reply) waiting;
            lock (s_waitingReplies)
            {
                if (words.Length == 0 || !s_waitingReplies.Remove(words[0], out waiting))
                {
                    Log.Info("APPCONTROL", "no launch request waits for a reply from " + (words.Length == 0 ? "" : words[0]));
                    return;
                }
            }
            var reply = new AppControl { ApplicationId = words[0] };
            foreach (string word in words[1..])
            {
                int eq = word.IndexOf('=');
                reply.ExtraData.Add(eq < 0 ? word : word.Substring(0, eq), eq < 0 ? "" : word.Substring(eq + 1));
            }
            waiting.Reply(waiting.Request, reply, AppControlReplyResult.Succeeded);
        }

        /// <summary>
        /// The app control's extra data: string (or string list) values by key, in the order added.
        /// </summary>
        public class ExtraDataCollection
        {
            private readonly System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, object>> _items = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<string, object>>();

            private int IndexOf(string key) => _items.FindIndex(i => i.Key == key);

            public int Count() => _items.Count;

            public void Add(string key, string value) => Set(key, value);

            public void Add(string key, System.Collections.Generic.IEnumerable<string> value) => Set(key, new System.Collections.Generic.List<string>(value));

            private void Set(string key, object value)
            {
                if (key == null || value == null)
                {
                    throw new System.ArgumentNullException(key == null ? nameof(key) : nameof(value));
                }
                int index = IndexOf(key);
                if (index >= 0)
                {
                    _items[index] = new System.Collections.Generic.KeyValuePair<string, object>(key, value);
                }
                else
                {
                    _items.Add(new System.Collections.Generic.KeyValuePair<string, object>(key, value));
                }
            }

            public object Get(string key)
            {
                int index = IndexOf(key);
                if (index < 0)
                {
                    throw new System.Collections.Generic.KeyNotFoundException(key);
                }
                return _items[index].Value;
            }

            public T Get<T>(string key) where T : class => Get(key) as T;

            public System.Collections.Generic.IEnumerable<string> GetKeys() => _items.ConvertAll(i => i.Key);

            public bool TryGet(string key, out string value)
            {
                int index = IndexOf(key);
                value = index >= 0 ? _items[index].Value as string : null;
                return value != null;
            }

            public bool TryGet(string key, out System.Collections.Generic.IEnumerable<string> value)
            {
                int index = IndexOf(key);
                value = index >= 0 ? _items[index].Value as System.Collections.Generic.IEnumerable<string> : null;
                return value != null && !(_items[index].Value is string);
            }

            // Whether the value under the key is a string list (false for a string or no value).
            public bool IsCollection(string key)
            {
                int index = IndexOf(key);
                return index >= 0 && !(_items[index].Value is string);
            }

            public bool Remove(string key)
            {
                int index = IndexOf(key);
                if (index >= 0)
                {
                    _items.RemoveAt(index);
                }
                return index >= 0;
            }
        }
    }
}
