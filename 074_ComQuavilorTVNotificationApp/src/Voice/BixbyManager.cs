/*
 * Connects the app to the Bixby voice assistant on products other than LFD. Init registers
 * handlers for the tvLauncher.Open and tvLauncher.Close actions and for application-state queries;
 * DeInit clears them and disposes the Bixby instance. Each action handler reads its target from
 * the request's item parameter and opens or closes the notification center, settings popup or
 * banner. It then always answers Bixby with a JSON result_code of SUCCESS or FAIL, keyed by the
 * request's ActionHandlerKey.
 */
namespace Com.Quavilor.TV.NotificationApp.Voice
{
    using System;
    using Tizen.Bixby;
    using Tizen.Applications;
    using NotificationEventListener = Tizen.Applications.NotificationEventListener;
    using LitJson;

    public static class BixbyManager
    {
        private enum Response { SUCCESS=0, FAIL=1 }

        private const string notiCenter = "noticenter";
        private const string settings = "settings";

        /// <summary>
        /// Set by Init and cleared by DeInit; SendResponse and DeInit use it.
        /// </summary>
        private static Bixby bixby = null;
        private static VoiceCtrlHandler vcHandler = null;

        /// <summary>
        /// These fields hold the same delegates that are registered with Bixby, and DeInit sets
        /// them back to null.
        /// </summary>
        private static EventHandler<StateRequestEventArgs> stateRequestedCallback = null;
        private static EventHandler<ActionRequestEventArgs> openRequestedCallback = null;
        private static EventHandler<ActionRequestEventArgs> closeRequestedCallback = null;

        /// <summary>
        /// Returns at once on LFD products. Bixby registration and VoiceCtrlHandler creation sit in
        /// separate try blocks, so a failure in one still lets the other run.
        /// </summary>
        public static void Init()
        {
	    if (SystemConfig.CurrentProductType == SystemConfig.ProductType.LFD)
	    {
			NotiLogger.Error("Bixby NOT supported");	
			return;
	    }
            try
            {
                NotiLogger.Error("Init");
		bixby = Bixby.Instance;
                stateRequestedCallback = OnBixbyStateRequest;
                openRequestedCallback = OnOpenRequsted;
                closeRequestedCallback = OnCloseRequested;
				bixby.ActionExecutionRequestedEventHandler["tvLauncher.Open"] = openRequestedCallback;
				bixby.ActionExecutionRequestedEventHandler["tvLauncher.Close"] = closeRequestedCallback;
				bixby.ApplicationStateRequestedEventHandler = stateRequestedCallback;
            }
            catch(Exception e)
            {
                NotiLogger.Error(e.ToString());
            }

            try
            {
                vcHandler = new VoiceCtrlHandler();
            }
            catch(Exception e)
            {
                NotiLogger.Error(e.ToString());
            }
        }

        /// <summary>
        /// Also skipped on LFD. Handlers are unregistered before Dispose. An exception at any step
        /// is logged and the remaining steps are skipped, for example when bixby is null because
        /// Init failed before setting it.
        /// </summary>
        public static void DeInit()
        {
	    if (SystemConfig.CurrentProductType == SystemConfig.ProductType.LFD)
	    {
			NotiLogger.Error("Bixby NOT supported");	
			return;
	    }
            try
            {
            	stateRequestedCallback = null;
                openRequestedCallback = null;
                closeRequestedCallback = null;
				bixby.ActionExecutionRequestedEventHandler["tvLauncher.Open"] = null;
				bixby.ActionExecutionRequestedEventHandler["tvLauncher.Close"] = null;
				bixby.ApplicationStateRequestedEventHandler = null;
                bixby?.Dispose();
                bixby = null;
            }
            catch (Exception e)
            {
                NotiLogger.Error(e.ToString());
            }
        }

        private static void PrintArgs(ActionRequestEventArgs e)
        {
            if (e == null || e.Parameters == null)
                return;
            foreach(var key in e.Parameters.Keys)
            {
                NotiLogger.Error(string.Format("key : {0} value : {1}", key, e.Parameters.GetItem(key)));
            }
        }

        private static void OnBixbyStateRequest(object sender, StateRequestEventArgs e)
        {
            NotiLogger.Info("StateRequest");
            // Reports "noticenter" while the notification center is the current status, and a
            // single space otherwise.
            e.ApplicationState = AppStatus.CurrentStatus == AppStatus.StatusValue.Center ? notiCenter : " ";
        }

        /// <summary>
        /// An item of "noticenter" shows the notification center and "settings" shows the settings
        /// popup; any other or missing item does nothing but still answers SUCCESS. Only an
        /// exception turns the reply into FAIL.
        /// </summary>
        private static void OnOpenRequsted(object sender, ActionRequestEventArgs e)
        {
            NotiLogger.Error("............................. ");
            PrintArgs(e);
            var resp = Response.SUCCESS;
            try
            {
                switch(GetItemFromActionURI(e))
                {
                    case notiCenter:
                    NotificationApp.Instance.ShowNotificationCenter();
                    break;
                    case settings:
                    NotificationApp.Instance.ShowSettingPopup();
                    break;
                }
            }
            catch (Exception ex)
            {
                NotiLogger.Error(ex.ToString());
                resp = Response.FAIL;
            }
            SendResponse(e.ActionHandlerKey, resp);
        }

        /// <summary>
        /// An item of "settings" destroys an open settings popup. Every other value, including a
        /// missing item, closes the banner when one is shown, first reporting its notification as
        /// hidden by the user. With no banner, it removes all views and calls
        /// AppStatus.TryExitAfter(5).
        /// </summary>
        private static void OnCloseRequested(object sender, ActionRequestEventArgs e)
        {
            NotiLogger.Error("............................. ");
            PrintArgs(e);
            var resp = Response.SUCCESS;
            try
            {
                switch(GetItemFromActionURI(e))
                {
                    case settings:
                    if (ViewManager.Instance.SettingPopup != null)
                    {
                        ViewManager.Instance.SettingPopup.Destroy();
                    }
                    break;
                    default:
                    if (ViewManager.Instance.Banner != null)
                    {
			    if (ViewManager.Instance.Banner.info != null)
			    {
				NotificationDataController.Instance.SendEvent(
					ViewManager.Instance.Banner.info,
					NotificationEventListener.UserEventType.HiddenByUser);
			    }
                        ViewManager.Instance.Banner.Destroy();
                    }
                    else {
                        ViewManager.Instance.RemoveAll();
                        AppStatus.TryExitAfter(5);
                    }
                    break;
                }
            }
            catch (Exception ex)
            {
                NotiLogger.Error(ex.ToString());
                resp = Response.FAIL;
            }
            SendResponse(e.ActionHandlerKey, resp);
        }

        /// <summary>
        /// Response.ToString gives the enum name, so the payload is {"result_code":"SUCCESS"} or
        /// {"result_code":"FAIL"}. Any exception here is swallowed, and the log line is written
        /// only after the reply has been handed to Bixby.
        /// </summary>
        private static void SendResponse(long actionHandlerKey, Response response)
        {
            try
            {
                var json = new JsonData
                {
                    ["result_code"] = response.ToString()
                };
                bixby.CompleteExecutionRequestHandler(actionHandlerKey, json.ToJson());
                NotiLogger.Info(json.ToJson());
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// Extension method that returns the item parameter, or null when the arguments, their
        /// parameters or the item entry are missing. A null result matches no case label in the
        /// callers' switches, so OnOpenRequsted does nothing and OnCloseRequested takes its default
        /// branch.
        /// </summary>
        private static string GetItemFromActionURI(this ActionRequestEventArgs e)
        {
            if (e == null || e.Parameters == null)
                return null;
            string item;
            if (!e.Parameters.TryGetItem("item", out item))
                return null;
            return item;
        }


    }
}
