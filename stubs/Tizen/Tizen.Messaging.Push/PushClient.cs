// Stand-in for the Tizen platform's push client (Tizen.Messaging.Push.PushClient): there is no push
// server here, so a connection stays unregistered, registering answers a server error and no
// message arrives.
using System;
using System.Threading.Tasks;

namespace Tizen.Messaging.Push
{
    public static class PushClient
    {
        public static event EventHandler<PushConnectionStateEventArgs> StateChanged;

        public static event EventHandler<PushMessageEventArgs> NotificationReceived;

        private static string ConnectedAppId { get; set; }

        /// <summary>
        /// Connects to the push service; the state (unregistered) is raised at once.
        /// </summary>
        public static void PushConnect(string pushAppId)
        {
            if (string.IsNullOrEmpty(pushAppId))
            {
                throw new ArgumentException("Invalid push app id", nameof(pushAppId));
            }
            ConnectedAppId = pushAppId;
            StateChanged?.Invoke(null, new PushConnectionStateEventArgs(PushConnectionStateEventArgs.PushState.Unregistered, null));
        }

        public static void PushDisconnect()
        {
            ConnectedAppId = null;
        }

        public static Task<ServerResponse> PushServerRegister()
        {
            if (ConnectedAppId == null)
            {
                throw new InvalidOperationException("Not connected to the push service");
            }
            return Task.FromResult(new ServerResponse(ServerResponse.Result.ServerError, "no push server"));
        }

        /// <summary>
        /// Raises NotificationReceived for each message kept while offline: none here.
        /// </summary>
        public static void GetUnreadNotifications()
        {
            if (ConnectedAppId == null)
            {
                throw new InvalidOperationException("Not connected to the push service");
            }
        }
    }
}
