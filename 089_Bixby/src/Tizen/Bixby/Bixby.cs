using System;
using System.Collections.Generic;

namespace Tizen.Bixby
{
    /// <summary>
    /// The root Bixby access object
    /// </summary>
    public class Bixby : IDisposable
    {
        static private Bixby _instance = null;
        private EventHandler<StateRequestEventArgs> _stateRequestHandler = null;
        private bool isDisposed = false;
        /// <summary>
        /// Pending requests, keyed by the native handle's address and shared by state and action
        /// requests. An entry lives from the callback until the matching Complete call removes it.
        /// </summary>
        public static Dictionary<long, IntPtr> _requestKeyAddressMap;

        /// Private constructor
        /// @see #Instance()
        private Bixby()
        {
            Interop.Log.Debug("[QX] Bixby service initialized started");
            _stateRequestHandler = null;
            ActionExecutionRequestedEventHandler = new ExecutionRequestHandlerMap(ExecutionRequestCallback);
            _requestKeyAddressMap = new Dictionary<long, IntPtr>();
            // The handler map and key map are created before Interop.Initialize, so both exist
            // before any request callback can run.
            Interop.Initialize();
            Interop.Log.Debug("Bixby service initialized");
        }

        /// <summary>
        /// Singleton Instance
        /// </summary>
        /// <return> Bixby Instance </return>
        static public Bixby Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new Bixby();
                }
                return _instance;
            }
        }

        /// <summary>
        /// Registers an Application State request event handler
        /// </summary>
        ///
        /// <see cref="StateRequestEventArgs" />
        public EventHandler<StateRequestEventArgs> ApplicationStateRequestedEventHandler
        {
            set
            {
                if (isDisposed)
                    throw new ObjectDisposedException("Bixby object is already disposed");
                // Assignment replaces the single handler rather than adding to it. Null
                // unregisters the native callback.
                if (value == null)
                {
                    Interop.ClearStateRequestCallback();
                }
                else if (_stateRequestHandler == null)
                {
                    Interop.SetStateRequestCallback(StateRequestCallback);
                }
                else
                {
                    // When a handler is replaced, the native callback is cleared and registered
                    // again.
                    Interop.ClearStateRequestCallback();
                    Interop.SetStateRequestCallback(StateRequestCallback);
                }
                _stateRequestHandler = value;
            }
        }

        /// <summary>
        /// Application Action execution request event handler
        /// Action name is the action id.
        /// for eg; Bixby.Instance.ActionExecutionRequestedEventHandler[action_name]
        ///
        /// </summary>
        /// <see cref="ActionRequestEventArgs" />
        public ExecutionRequestHandlerMap ActionExecutionRequestedEventHandler { get; internal set; }

        /// <summary>
        /// To complete the request if app state request has been handled asynchronously
        /// </summary>
        /// <param name="appStateHandlerKey">Handle of the app state request to be completed</param>
        /// <param name="ApplicationState">Name of the Application State request</param>
        public void CompleteApplicationStateRequestHandler(int appStateHandlerKey, string ApplicationState)
        {
            // After disposal, completing a request is a silent no-op.
            if (isDisposed)
                return;
            // Unknown or already completed keys are ignored. The entry is removed before the
            // native call, so a key cannot be completed twice.
            long stateKey = appStateHandlerKey;
            foreach (long k in _requestKeyAddressMap.Keys)
            {
                if ((int)k == appStateHandlerKey)
                {
                    stateKey = k;
                    break;
                }
            }
            if (_requestKeyAddressMap.ContainsKey(stateKey))
            {
                IntPtr temp = _requestKeyAddressMap[stateKey];
                _requestKeyAddressMap.Remove(stateKey);
                Interop.CompleteApplicationStateRequest(temp, ApplicationState);
            }
        }

        /// <summary>
        /// To complete the request if action request has been handled asynchronously
        /// </summary>
        /// <param name="actionHandlerkey">Handle of the action request to be completed</param>
        /// <param name="response">Action response</param>
        public void CompleteExecutionRequestHandler(long actionHandlerkey, string response)
        {
            if (isDisposed)
                return;
            if (_requestKeyAddressMap.ContainsKey(actionHandlerkey))
            {
                IntPtr temp = _requestKeyAddressMap[actionHandlerkey];
                _requestKeyAddressMap.Remove(actionHandlerkey);
                Interop.CompleteExecutionRequest(temp, response);
            }
        }

        /// <summary>
        /// Callback to handle Application State requests from Bixby
        /// </summary>
        /// <param name="appStateHandler">State request handle</param>
        private void StateRequestCallback(IntPtr appStateHandler, IntPtr userData)
        {
            Interop.Log.Debug("Processing application state request");
            // With no handler set, the request is dropped and never enters the map.
            if (isDisposed || _stateRequestHandler == null)
                return;
            long temp = appStateHandler.ToInt64();
            // Add throws if the same handle is still pending.
            _requestKeyAddressMap.Add(temp, appStateHandler);
            var stateRequestEventArgs = new StateRequestEventArgs(temp);
            _stateRequestHandler(this, stateRequestEventArgs);
            // A handler that set ApplicationState instead of completing the request is answered with it.
            if (stateRequestEventArgs.ApplicationState != null)
                CompleteApplicationStateRequestHandler((int)temp, stateRequestEventArgs.ApplicationState);
        }

        /// <summary>
        /// Callback to handle action execution requests from Bixby
        /// </summary>
        /// <param name="actionHandler">Action request handle</param>
        /// <param name="requestParameters">Action parameters list</param>
        private void ExecutionRequestCallback(IntPtr actionHandler, IntPtr requestParameters, IntPtr userData)
        {
            Interop.Log.Debug("Processing action execution request");
            int temp = actionHandler.ToInt32();
            // The int key widens to long here, so completing with the value from
            // ActionRequestEventArgs finds this entry.
            _requestKeyAddressMap.Add(temp, actionHandler);
            string temp1 = " ";
            Interop.GetNameRequest(actionHandler, out temp1);
            // Handlers are looked up by the action name read from the native request.
            var actionHandlerList = ActionExecutionRequestedEventHandler[temp1];
            if (actionHandlerList == null)
                return;
            var actionRequestEventArgs = new ActionRequestEventArgs(temp, requestParameters);
            actionHandlerList(this, actionRequestEventArgs);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated Dispose calls, or a finalizer run after Dispose, do nothing.
            if (!isDisposed)
            {
                isDisposed = true;
                ActionExecutionRequestedEventHandler?.Clear();
                if (_stateRequestHandler != null)
                {
                    Interop.ClearStateRequestCallback();
                }
                Interop.actionExecutionCallbackHolderList.Clear();
                Interop.appStateCallbackHolderList.Clear();
                Interop.Deinitialize();
                Interop.Log.Debug("Bixby service de-initialized");
                _stateRequestHandler = null;
                // Clearing the singleton lets the next Instance access build and initialize a
                // fresh object.
                _instance = null;
            }
        }

        ~Bixby()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
