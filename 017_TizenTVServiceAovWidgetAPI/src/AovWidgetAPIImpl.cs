using System;
using System.Reflection;

using Tizen.Applications;
using Tizen.Applications.Messages;

namespace Tizen.TV.Service.AovWidgetAPI
{
    /// <summary>
    /// Internal implementation class for AovWidgetAPI
    /// </summary>
    internal class AovWidgetAPIImpl
    {
        /// <summary>
        /// Tag for logging 
        /// </summary>
        private const string LOG_TAG = "aov-widget-api";

        /// <summary>
        /// Internal singleton instance of AovWidgetAPIImpl
        /// </summary>
        private static AovWidgetAPIImpl _instance;

        /// <summary>
        /// Get internal instance of AovWidgetAPIImpl
        /// </summary>
        internal static AovWidgetAPIImpl Instance
        {
            get
            {
                if (null == _instance)
                {
                    _instance = new AovWidgetAPIImpl();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Default constructor of AovWidgetAPIImpl
        /// </summary>
        private AovWidgetAPIImpl()
        {
            Log.Info(LOG_TAG, "AovWidgetAPIImpl()");
        }

        /// <summary>
        /// Current widget state
        /// </summary>
        private AOVWidgetState widgetState = AOVWidgetState.None;

        /// <summary>
        /// Callback function for show
        /// </summary>
        private AovWidgetCallback_Show showCallback = null;

        /// <summary>
        /// Callback function for hide
        /// </summary>
        private AovWidgetCallback_Hide hideCallback = null;

        /// <summary>
        /// Callback function for dimmed
        /// </summary>
        private AovWidgetCallback_Dimmed dimmedCallback = null;

        /// <summary>
        /// Callback function for dim_removed
        /// </summary>
        private AovWidgetCallback_DimRemoved dimRemovedCallback = null;

        /// <summary>
        /// Pointer to user data
        /// </summary>
        private IntPtr mUserData = IntPtr.Zero;

        /// <summary>
        /// MessagePort instance
        /// </summary>
        private MessagePort msgPort = null;

        /// <summary>
        /// PortName of the MessagePort
        /// </summary>
        private string portName = "";

        ~AovWidgetAPIImpl()
        {
            Log.Info(LOG_TAG, "~AovWidgetAPIImpl()");
        }

        /// <seealso cref="AovWidgetAPI.InitializeAovWidgetAPI" />
        internal bool InitializeAovWidgetAPI(string AppId, AovWidgetCallbacks callbacks, IntPtr pData)
        {
            try
            {
                Log.Info(LOG_TAG, "AppId: " + AppId);

                // The state becomes Launch before any check. A null callbacks object then throws
                // and returns false, yet leaves this state and portName changed.
                widgetState = AOVWidgetState.Launch;

                // The AppId serves as both the local port name and the remote port name used in
                // every Send to the widget viewer.
                this.portName = AppId;
                this.showCallback = callbacks.OnShow;
                this.hideCallback = callbacks.OnHide;
                this.dimmedCallback = callbacks.OnDimmed;
                this.dimRemovedCallback = callbacks.OnDimRemoved;
                this.mUserData = pData;

                // Errors in port setup are logged inside and rethrown, so this method returns
                // false when no port was opened.
                InitMessageHandling();

                return true;
            }
            catch (Exception e)
            {
                Log.Error(LOG_TAG, "[catch error] : " + e.Message);
                return false;
            }
        }

        /// <seealso cref="AovWidgetAPI.FinalizeAovWidgetAPI" />
        internal bool FinalizeAovWidgetAPI()
        {
            try
            {
                // Finalize only logs port removal errors, so it returns true even when the port
                // could not be stopped.
                widgetState = AOVWidgetState.Exit;

                mUserData = IntPtr.Zero;

                showCallback = null;
                hideCallback = null;
                dimmedCallback = null;
                dimRemovedCallback = null;

                RemoveMsgPort();

                return true;
            }
            catch (Exception e)
            {
                Log.Error(LOG_TAG, "[catch error] : " + e.Message);
                return false;
            }
        }

        /// <seealso cref="AovWidgetAPI.GetAOVWidgetState" />
        internal AOVWidgetState GetAOVWidgetState()
        {
            return widgetState;
        }

        /// <seealso cref="AovWidgetAPI.NotifyWidgetStatus" />
        internal bool NotifyWidgetStatus(string key, string value)
        {
            try
            {
                Log.Info(LOG_TAG, "called");

                // An empty key or value is rejected here. A null one throws on .Length, and both
                // paths end in the catch and return false.
                if (0 == key.Length || 0 == value.Length)
                {
                    throw new ArgumentNullException("0 == key.Length || 0 == value.Length");
                }

                var bundle = new Bundle();
                bundle.AddItem(key, value);
                // If the API was never initialized or is already finalized, msgPort is null and
                // the call fails into the catch, returning false.
                msgPort.Send(bundle, CommonDefine.WIDGET_VIEWER_ID, portName);
                bundle.Dispose();

                return true;
            }
            catch (Exception e)
            {
                Log.Error(LOG_TAG, "[catch error] : " + e.Message);
                return false;
            }
        }

        /// <summary>
        /// Internal method for initializing Message Port.
        /// This will register port name using appId that is passed when we initialize with constructor.
        /// If there ane already the port created, remove the port, because the port name is static and same.
        /// </summary>
        private void InitMessageHandling()
        {
            try
            {
                Log.Info(LOG_TAG, "Message PortName : " + portName);

                // The port name is the same on every initialize, so any earlier port must be
                // removed before a new one with that name is created.
                RemoveMsgPort();

                msgPort = new MessagePort(portName, false);
                // The handler is attached before Listen so that no early message arrives
                // unhandled.
                msgPort.MessageReceived += OnMessage;
                msgPort.Listen();

                // This runs after Listen so the viewer's reply to the Launch notice can be
                // received.
                NotifyLaunchToWidgetViewer();
            }
            catch (Exception e)
            {
                Log.Error(LOG_TAG, "[catch error] : " + e.Message);
                throw;
            }
        }

        /// <summary>
        /// internal method to remove Message port
        /// </summary>
        private void RemoveMsgPort()
        {
            try
            {
                if (null != msgPort)
                {
                    Log.Info(LOG_TAG, "remove MessagePort ,Name : " + portName);
                    // Listening stops before Dispose, and the field is cleared so later calls see
                    // no port.
                    msgPort.StopListening();
                    msgPort.Dispose();
                    msgPort = null;
                }
            }
            catch (Exception e)
            {
                Log.Error(LOG_TAG, "[catch error] : " + e.Message);
            }
        }

        /// <summary>
        /// internal method to notify launch to widget viewer with status Launch.
        /// </summary>
        private void NotifyLaunchToWidgetViewer()
        {
            try
            {
                Log.Info(LOG_TAG, "called");

                var bundle = new Bundle();
                // The viewer gets both the status and the sender's AppId in one bundle.
                bundle.AddItem("Status", "Launch");
                bundle.AddItem("AppID", portName);
                msgPort.Send(bundle, CommonDefine.WIDGET_VIEWER_ID, portName);
                bundle.Dispose();
            }
            catch (Exception e)
            {
                Log.Error(LOG_TAG, "[catch error] : " + e.Message);
            }
        }

        /// <summary>
        /// internal method to handle messages from Widget Viewer
        /// </summary>
        private void OnMessage(object sender, MessageReceivedEventArgs e)
        {
            try
            {
                foreach (string key in e.Message.Keys)
                {
                    Log.Info(LOG_TAG, string.Format("key[{0}], value[{1}]", key, e.Message.GetItem(key)));
                }

                string status;
                // Without an "Event" item, status stays null, no branch matches, and the state and
                // callbacks are left as they were.
                e.Message.TryGetItem("Event", out status);
                if ("Show" == status)
                {
                    widgetState = AOVWidgetState.Show;

                    // Callbacks are null after finalize or if the caller left them unset. An
                    // exception thrown by a callback is caught and logged below.
                    showCallback?.Invoke(mUserData);
                }
                else if ("Hide" == status)
                {
                    widgetState = AOVWidgetState.Hide;

                    hideCallback?.Invoke(mUserData);
                }
                else if ("Dimmed" == status)
                {
                    widgetState = AOVWidgetState.Dimmed;

                    dimmedCallback?.Invoke(mUserData);
                }
                else if ("DimRemoved" == status)
                {
                    // There is no separate undimmed state, so DimRemoved returns the state to
                    // Show.
                    widgetState = AOVWidgetState.Show;

                    dimRemovedCallback?.Invoke(mUserData);
                }
            }
            catch (Exception ex)
            {
                Log.Error(LOG_TAG, "[catch error] : " + ex.Message);
            }
        }
    }
}
