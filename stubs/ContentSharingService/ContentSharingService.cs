// Stand-in for the TV's content sharing service app (com.quavilor.tv.coss, not in the first commit): it listens on
// 121's IPC port and serves each connected client with a resolver of its own in standalone mode (the providers of
// the registry's packages, loaded in this process), answering in the keys and message types 121's service-mode
// resolver reads; a call that throws answers with the exception.
using System;
using System.Collections.Generic;
using Tizen.Applications;
using Tizen.TV.Service.CoBA.Common;
using Tizen.TV.Service.CoBA.Common.CustomIPC.Stub;
using Tizen.TV.Service.ContentSharing.Common;
using Tizen.TV.Service.ContentSharing.Resolver;

namespace Tizen.TV.Service.ContentSharing
{
    internal class ContentSharingService : ServiceApplication
    {
        private Stub stub;

        protected override void OnCreate()
        {
            base.OnCreate();
            DB.Initialize(Globals.COSS_SERVICE_APPID);
            FSEventManager.Initialize();
            FSParallelThread.Initialize(4);
            stub = new Stub(Globals.IPC_PORT);
            stub.Listen(typeof(ClientService));
        }

        private static void Main(string[] args)
        {
            new ContentSharingService().Run(args);
            // The platform ends the app's process with its main loop (the engine's command monitors are threads that
            // never end).
            Environment.Exit(0);
        }
    }

    public class ClientService : ServiceBase, IContentResolverListener
    {
        private readonly ContentResolver resolver;
        private readonly List<IPCListener> listeners = new List<IPCListener>();

        public ClientService()
        {
            resolver = new ContentResolver(this, RuntimeMode.Standalone);
            RegisterFunction();
        }

        protected override void RegisterFunction()
        {
            functionList.Add("GetContentSharingFrameworkInfo", Answer(input =>
            {
                resolver.GetContentSharingFrameworkInfo(out ContentSharingFrameworkInfo info);
                var reply = Reply(Globals.MessageKey.COSS_RESERVED_MESSAGE, Serializer.Serialize(info.AllContentProviders));
                reply.AddItem(Globals.MessageKey.COSS_RESERVED_VERSION, info.Version ?? "");
                return reply;
            }));
            functionList.Add("GetContentProviderInfo", Answer(input =>
            {
                resolver.GetContentProviderInfo(out ContentProviderInfo info);
                return Reply(Globals.MessageKey.COSS_RESERVED_MESSAGE, Serializer.Serialize(info));
            }));
            functionList.Add("SetUserConfigurationInfo", Answer(input =>
            {
                resolver.SetUserConfigurationInfo(Read<UserConfigurationInfo>(input, Globals.RequestKey.COSS_RESERVED_DATA));
                return new Bundle();
            }));
            AddRequest<SqlInsert>(RequestType.Insert, resolver.Insert);
            AddRequest<SqlQuery>(RequestType.Query, resolver.Query);
            AddRequest<SqlUpdate>(RequestType.Update, resolver.Update);
            AddRequest<SqlDelete>(RequestType.Delete, resolver.Delete);
            AddRequest<SqlRefresh>(RequestType.Refresh, resolver.Refresh);
            AddRequest<SqlCopyTo>(RequestType.CopyTo, resolver.CopyTo);
            functionList.Add("GetResponseInfo", Answer(input =>
            {
                resolver.GetResponseInfo(Read<Request>(input, Globals.RequestKey.COSS_RESERVED_REQUEST_ID), out ResponseInfo info);
                return Reply(Globals.RequestKey.COSS_RESERVED_DATA, Serializer.Serialize(info));
            }));
            functionList.Add(RequestType.CancelRequest.ToString(), Answer(input =>
            {
                resolver.CancelRequest(input == null ? null : Read<List<Request>>(input, Globals.RequestKey.COSS_RESERVED_REQUEST_ID));
                return new Bundle();
            }));
        }

        private void AddRequest<T>(RequestType type, Func<T, Request> send) where T : SqlBase
        {
            functionList.Add(type.ToString(), Answer(input =>
                Reply(Globals.RequestKey.COSS_RESERVED_REQUEST_ID, Serializer.Serialize(send(Read<T>(input, Globals.RequestKey.COSS_RESERVED_DATA))))));
        }

        private static FunctionDelegate Answer(FunctionDelegate function)
        {
            return input =>
            {
                try
                {
                    return function(input);
                }
                catch (Exception e)
                {
                    return Reply(Globals.MessageKey.COSS_RESERVED_EXCEPTION, Serializer.Serialize(e));
                }
            };
        }

        private static T Read<T>(Bundle input, string key)
        {
            input.TryGetItem(key, out string text);
            return Serializer.Deserialize<T>(text);
        }

        private static Bundle Reply(string key, string value)
        {
            var reply = new Bundle();
            reply.AddItem(key, value);
            return reply;
        }

        private void Push(string messageType, string message)
        {
            var bundle = Reply(Globals.MessageKey.COSS_RESERVED_MESSAGETYPE, messageType);
            bundle.AddItem(Globals.MessageKey.COSS_RESERVED_MESSAGE, message);
            lock (listeners)
            {
                listeners.ForEach(listener => listener.Invoke(bundle));
            }
        }

        public void OnRequestDone(RequestDoneEventArgs e) => Push("Request", Serializer.Serialize(e));

        public void OnContentProviderChanged(ContentProviderEventArgs e) => Push("ContentProviderEvent", Serializer.Serialize(e));

        public void OnContentSharingFrameworkChanged() { }

        public override void OnConnected() { }

        public override void OnTerminate()
        {
            resolver.Dispose();
        }

        public override void RegisterListener(IPCListener listener)
        {
            lock (listeners)
            {
                listeners.Add(listener);
            }
        }

        public override void UnregisterListener(IPCListener listener)
        {
            lock (listeners)
            {
                listeners.RemoveAll(item => item.ListenerId == listener.ListenerId);
            }
        }
    }
}
