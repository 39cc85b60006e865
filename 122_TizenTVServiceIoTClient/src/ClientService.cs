/*
 * Wraps each call to the SESClient layer in a static method that turns a false result into a
 * ClientException carrying the call name and, for most calls, its argument. Output values pass
 * straight through out parameters, except the client status, which arrives as an int and is cast
 * to ClientStatus. InitClient logs and swallows every exception. DeinitClient, Unsubscribe and
 * UnsubscribeClientEvent ignore the SESClient result, so they never throw a ClientException. Event
 * callbacks go through a shared static dictionary: a delegate is added after a successful
 * subscribe and removed on unsubscribe.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;
using Tizen;

namespace Tizen.TV.Service.IoT.Client
{
    internal class ClientService
    {

        /// <summary>
        /// Keyed by the subscribed delegate and holding that delegate with the function pointer
        /// made from it. The static reference keeps the delegate reachable, so the garbage
        /// collector cannot reclaim it while the pointer may still be called. It is a
        /// ConcurrentDictionary because subscribe and unsubscribe may run on different threads.
        /// </summary>
        public static ConcurrentDictionary<SESClient.EventCallback, System.Tuple<SESClient.EventCallback, IntPtr>> callbackRef = new ConcurrentDictionary<SESClient.EventCallback, System.Tuple<SESClient.EventCallback, IntPtr>>();

        /// <summary>
        /// Errors are only logged, so a caller cannot tell whether init succeeded. The
        /// ThreadInterruptedException clause must come before the general clause, which would
        /// otherwise catch it first; the null check on Message keeps the log call from getting
        /// null.
        /// </summary>
        public static void InitClient()
        {
            try
            {
                SESClient.InitClient();
            }
            catch (ThreadInterruptedException e)
            {
                Log.Error(Constant.tag, "ThreadInterruptedException!  " + e.Message);
            }
            catch (Exception e)
            {
                Log.Error(Constant.tag, e.Message ?? "");
            }
        }

        /// <summary>
        /// Any result from SESClient is discarded, so this never raises a ClientException.
        /// </summary>
        public static void DeinitClient()
        {
            SESClient.DeinitClient();
        }

        public static void GetClientInfo(out string client_info)
        {
            if (SESClient.GetClientInfo(out client_info) == false)
            {
                throw new ClientException("Fail to SESClient.GetClientInfo");
            }
        } //GetClientInfo

        public static void GetConnectionStatus(out bool is_connected)
        {
            if (SESClient.GetConnectionStatus(out is_connected) == false)
            {
                throw new ClientException("Fail to SESClient.GetConnectionStatus");
            }
        }

        /// <summary>
        /// The raw int is cast with no range check. A value with no named ClientStatus member still
        /// becomes a ClientStatus value and is returned without error.
        /// </summary>
        public static void GetClientStatus(out ClientStatus clientStatus)
        {
            int status = 0;
            if (SESClient.GetClientStatus(out status) == false)
            {
                throw new ClientException("Fail to SESClient.GetConnectionStatus");
            }
            clientStatus = (ClientStatus)status;
        }

        public static void GetValue(string properties, out string value)
        {
            if (SESClient.GetValue(properties, out value) == false)
            {
                throw new ClientException("Fail to SESClient.GetValue: " + properties);
            }
        }

        public static void RequestValueRefresh(string properties)
        {
            if (SESClient.RequestValue(properties) == false)
            {
                throw new ClientException("Fail to SESClient.RequestValue: " + properties);
            }
        }

        /// <summary>
        /// Mode.Execute sends its JSON mode execution request through this call.
        /// </summary>
        public static void SetValue(string properties)
        {
            if (SESClient.SetValue(properties) == false)
            {
                throw new ClientException("Fail to SESClient.SetValue: " + properties);
            }
        }

        public static void GetUiMeta(string mnmn, string vid, out string ui_meta)
        {
            if (SESClient.GetUiMeta(mnmn, vid, out ui_meta) == false)
            {
                throw new ClientException("Fail to SESClient.GetUiMeta: " + mnmn + " : " + vid);
            }
        }

        public static void RequestAccessoryList()
        {
            if (SESClient.RequestAccessoryList() == false)
            {
                throw new ClientException("Fail to SESClient.GetAccessoryList");
            }
        }

        public static void GetConnectedSsoUid(out string uid)
        {
            if (SESClient.GetConnectedSsoUid(out uid) == false)
            {
                throw new ClientException("Fail to SESClient.GetConnectedSsoUid");
            }
        }

        /// <summary>
        /// Notification.RegisterApp passes the JSON SetAppLaunchCondition request it builds through
        /// here; the matching unset and registration checks follow the same pattern.
        /// </summary>
        public static void SetAppLaunchCondition(string applaunchdata)
        {
            if (SESClient.SetAppLaunchCondition(applaunchdata) == false)
            {
                throw new ClientException("Fail to SESClient.SetAppLaunchCondition");
            }
        }

        public static void UnsetAppLaunchCondition(string applaunchdata)
        {
            if (SESClient.UnsetAppLaunchCondition(applaunchdata) == false)
            {
                throw new ClientException("Fail to SESClient.UnsetAppLaunchCondition");
            }
        }

        public static void IsConditionRegistered(string applaunchdata, out Boolean isRegistered)
        {
            if (SESClient.IsConditionRegistered(applaunchdata, out isRegistered) == false)
            {
                throw new ClientException("Fail to SESClient.IsConditionRegistered");
            }
        }

        /// <summary>
        /// The delegate is recorded only after SESClient reports success, so a failed subscribe
        /// leaves callbackRef unchanged. TryAdd does nothing when the same delegate is already a
        /// key, so subscribing it twice keeps the first entry.
        /// </summary>
        public static void SubscribeClientEvent(SESClient.EventCallback cb, IntPtr user_data)
        {
            if (SESClient.SubscribeClientEvent(cb, user_data) == false)
            {
                throw new ClientException("Fail to SESClient.SubscribeClientEvent");
            }
            // GetFunctionPointerForDelegate gives the pointer for this delegate. Keeping the
            // delegate in the tuple is what ties the pointer's lifetime to the entry.
            callbackRef.TryAdd(cb, new Tuple<SESClient.EventCallback, IntPtr>(cb, System.Runtime.InteropServices.Marshal.GetFunctionPointerForDelegate(cb)));
        }

        /// <summary>
        /// SESClient is told first and the entry is dropped afterwards, so the delegate stays
        /// reachable until the unsubscribe call has returned. A delegate that was never recorded
        /// only reaches SESClient.
        /// </summary>
        public static void UnsubscribeClientEvent(SESClient.EventCallback cb)
        {
            SESClient.UnsubscribeClientEvent(cb);
            if (callbackRef.ContainsKey(cb))
            {
                Tuple<SESClient.EventCallback, IntPtr> elem;
                callbackRef.TryRemove(cb, out elem);
            }
        }

        public static void Subscribe(string subscribe_info)
        {
            if (SESClient.Subscribe(subscribe_info) == false)
            {
                throw new ClientException("Fail to SESClient.Subscribe: " + subscribe_info);
            }
        }

        /// <summary>
        /// The SESClient result is discarded, so an unknown subscribe_info raises no error here.
        /// </summary>
        public static void Unsubscribe(string subscribe_info)
        {
            SESClient.Unsubscribe(subscribe_info);
        }

        public static void RegisterAppForNotification(string noti_param)
        {
            if (SESClient.RegisterAppForNotification(noti_param) == false)
            {
                throw new ClientException("Fail to SESClient.RegisterAppForNotification: " + noti_param);
            }
        }

        public static void UnregisterAppForNotification(string noti_param)
        {
            if (SESClient.UnregisterAppForNotification(noti_param) == false)
            {
                throw new ClientException("Fail to SESClient.UnregisterAppForNotification: " + noti_param);
            }
        }

        public static void IsNotificationRegistered(string noti_param, out Boolean isRegistered)
        {
            if (SESClient.IsNotificationRegistered(noti_param, out isRegistered) == false)
            {
                throw new ClientException("Fail to SESClient.IsNotificationRegistered: " + noti_param);
            }
        }
    }
}
