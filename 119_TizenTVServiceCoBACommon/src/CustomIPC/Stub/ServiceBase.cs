/*
 * Base for the per-connection service object the stub creates for each client instance. The stub
 * fills Sender and Instance, looks up calls by function ID through GetFunction, and forwards
 * listener registration and connection lifecycle to the abstract members.
 */
using System;
using System.Collections.Generic;
using Tizen.Applications;

namespace Tizen.TV.Service.CoBA.Common.CustomIPC.Stub
{
    public abstract class ServiceBase
    {
        public string Sender { get; internal set; }

        public string Instance { get; internal set; }

        protected ServiceBase() { }

        ~ServiceBase()
        {
            FSLogger.DebugC("");
            Dispose(false);
        }

        private bool disposed = false;

        /// <summary>
        /// Maps function IDs to handlers, filled by subclasses in RegisterFunction; GetFunction
        /// yields null for an unknown ID.
        /// </summary>
        protected Dictionary<string, FunctionDelegate> functionList = new Dictionary<string, FunctionDelegate>();

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            FSLogger.DebugC("dispoe: %s1", Instance);
            if (disposed != false)
            {
                return;
            }

            // Only an explicit Dispose empties and drops the table; the finalizer path just marks
            // the object disposed.
            if (disposing != false)
            {
                functionList.Clear();
                functionList = null;
            }

            disposed = true;
        }

        protected abstract void RegisterFunction();

        internal void GetFunction(string functionID, out FunctionDelegate function)
        {
            functionList.TryGetValue(functionID, out function);
        }

        public abstract void OnConnected();
        public abstract void OnTerminate();

        public abstract void RegisterListener(IPCListener listener);

        public abstract void UnregisterListener(IPCListener listener);
    }
}
