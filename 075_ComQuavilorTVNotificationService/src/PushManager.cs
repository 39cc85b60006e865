using System;
using Tizen.Messaging.Push;

namespace Com.Quavilor.TV.NotificationServiceApp
{
    /// <summary>
    /// The service's push channel: connects to the push service, registers with the push server
    /// while the connection is unregistered, and hands each received message's data to
    /// NotiReceivedEvent; a connection or registration failure goes to NotiReceivedError.
    /// </summary>
    class PushManager
    {
        /// <summary>
        /// The id the push service knows the service by.
        /// </summary>
        private const string PushAppId = ComUtil.AppId;

        /// <summary>
        /// False only while a connection waits for its registration, so ExitManager lets the app
        /// exit once no registration is pending.
        /// </summary>
        public static bool IsCompleteRegisterPush { get; private set; } = true;

        public event Action<string> NotiReceivedEvent;

        public event Action<string> NotiReceivedError;

        public void PushConnect()
        {
            ComUtil.LOGI("push connect");
            IsCompleteRegisterPush = false;
            PushClient.StateChanged += OnStateChanged;
            PushClient.NotificationReceived += OnNotificationReceived;
            try
            {
                PushClient.PushConnect(PushAppId);
            }
            catch (ArgumentException e)
            {
                OnPushError(e.Message);
            }
            catch (InvalidOperationException e)
            {
                OnPushError(e.Message);
            }
        }

        public void PushDisconnect()
        {
            ComUtil.LOGI("push disconnect");
            PushClient.StateChanged -= OnStateChanged;
            PushClient.NotificationReceived -= OnNotificationReceived;
            PushClient.PushDisconnect();
            IsCompleteRegisterPush = true;
        }

        private async void OnStateChanged(object sender, PushConnectionStateEventArgs e)
        {
            ComUtil.LOGI("push state:" + e.State);
            switch (e.State)
            {
                case PushConnectionStateEventArgs.PushState.Registered:
                    IsCompleteRegisterPush = true;
                    PushClient.GetUnreadNotifications();
                    break;
                case PushConnectionStateEventArgs.PushState.Unregistered:
                    try
                    {
                        ServerResponse response = await PushClient.PushServerRegister();
                        if (response.ServerResult != ServerResponse.Result.Success)
                        {
                            OnPushError("register failed:" + response.ServerMessage);
                        }
                    }
                    catch (InvalidOperationException ex)
                    {
                        OnPushError(ex.Message);
                    }
                    break;
                default:
                    OnPushError(e.Error);
                    break;
            }
        }

        private void OnNotificationReceived(object sender, PushMessageEventArgs e)
        {
            ComUtil.LOGI("push message received");
            NotiReceivedEvent?.Invoke(e.AppData);
        }

        private void OnPushError(string message)
        {
            ComUtil.LOGE("push error:" + message);
            IsCompleteRegisterPush = true;
            NotiReceivedError?.Invoke(message);
        }
    }
}
