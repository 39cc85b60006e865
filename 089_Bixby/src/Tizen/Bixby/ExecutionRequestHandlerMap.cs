using System;
using System.Collections.Generic;

namespace Tizen.Bixby
{
    /// <summary>
    /// ActionRequestEventArgs provides the data for the action request event.
    /// </summary>
    public class ActionRequestEventArgs : EventArgs
    {
        internal ActionRequestEventArgs(long key, IntPtr message)
        {
            Parameters = null;
            ActionHandlerKey = key;
            // The bundle handle is created without ownership, so the parameters bundle is not
            // freed here; it belongs to the native caller.
            Tizen.Applications.SafeBundleHandle handle = new Tizen.Applications.SafeBundleHandle(message, false);
            Parameters = new Tizen.Applications.Bundle(handle);
        }

        /// <summary>
        /// Gets or sets the action handler key.
        /// </summary>
        public long ActionHandlerKey { get; internal set; }

        /// <summary>
        /// Gets or sets the parameters.
        /// </summary>
        public Tizen.Applications.Bundle Parameters { get; internal set; }

        /// <summary>
        /// Sets or gets the response.
        /// </summary>
        public string Response { internal get; set; } = null;
    }

    /// <summary>
    /// Provides the interfaces to manage(set or unset) action execution callbacks.
    /// </summary>
    public class ExecutionRequestHandlerMap
    {
        private Interop.ExecutionRequestCallback _callback;
        private Dictionary<string, EventHandler<ActionRequestEventArgs>> _executionCallbacks;

        /// <summary>
        /// Initialization.
        /// </summary>
        /// <param name="callback">Action execution request callback.</param>
        internal ExecutionRequestHandlerMap(Interop.ExecutionRequestCallback callback)
        {
            _callback = callback;
            _executionCallbacks = new Dictionary<string, EventHandler<ActionRequestEventArgs>>();
        }

        /// <summary>
        /// Gets, Sets execution request callback for action id.
        /// </summary>
        /// <param name="key">Key (action id).</param>
        public EventHandler<ActionRequestEventArgs> this[string key]
        {
            internal get { return _executionCallbacks[key]; }
            set
            {
                // Setting a non-null handler throws if the key already has one; setting null
                // unregisters natively before removing the local entry.
                if (value != null)
                {
                    _executionCallbacks.Add(key, value);
                    // The same instance method is registered for every action id; dispatch happens
                    // by the name native code reports.
                    Interop.SetActionExecutionCallback(key, ExecutionRequestCallback1);
                }
                else
                {
                    Interop.ClearActionExecutionCallback(key);
                    _executionCallbacks.Remove(key);
                }
            }
        }
        
        /// <summary>
        /// Execution request callback.
        /// </summary>
        /// <param name="actionHandler">Action execution request handler.</param>
        /// <param name="requestParameters">Parameters.</param>
        private void ExecutionRequestCallback1(IntPtr actionHandler, IntPtr requestParameters, IntPtr userData)
        {
            Interop.Log.Debug( "Processing action execution request");
            // The handle's address doubles as the public key so the app can later pass back a long
            // instead of a pointer.
            long key = actionHandler.ToInt64();
            // Dictionary.Add throws if the same handle address arrives again before its entry is
            // removed.
            Bixby._requestKeyAddressMap.Add(key, actionHandler);
            string actionId = "";
            Interop.GetNameRequest(actionHandler, out actionId);
            // The indexer throws KeyNotFoundException when no handler is stored for the reported
            // action id.
            EventHandler<ActionRequestEventArgs> handler = _executionCallbacks[actionId];
            if (handler == null)
                return;
            ActionRequestEventArgs e = new ActionRequestEventArgs(key, requestParameters);
            handler.Invoke(this, e);
        }

        /// <summary>
        /// Unset all callbacks.
        /// </summary>
        internal void Clear()
        {
            // Unregisters every action id natively before dropping the local map, so native code
            // stops calling into removed handlers.
            foreach (KeyValuePair<string, EventHandler<ActionRequestEventArgs>> entry in _executionCallbacks)
            {
                Interop.ClearActionExecutionCallback(entry.Key);
            }
            _executionCallbacks.Clear();
        }
    }
}
